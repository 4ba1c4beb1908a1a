/*
 * Represents one typed configuration setting whose name, comment, limits, data type and security
 * level come from one row of a settings table. The value setter checks each new value against
 * those limits before storing it. Constructors chain from function block to catalogue to settings
 * table.
 */
using System;
using System.Data;
using System.Globalization;

namespace NORREFEN.SelraTor.Data.Elements
{
    public class ConfigurationItem<T> where T : IComparable
    {
        /// <summary>
        /// The constructors never set this, so it holds default(T), unvalidated, until Value is
        /// first assigned.
        /// </summary>
        private T _value;
        public T Value
        {
            get
            {
                return _value;
            }
            set
            {
                var result = value.ToString();

                // Doubles and floats are formatted with the invariant culture, so 1.5 becomes
                // "1.5" even where the current culture writes "1,5".
                if (typeof(T) == typeof(double))
                {
                    var outValue = (double)(object)value;
                    result = outValue.ToString(CultureInfo.InvariantCulture);
                }

                if (typeof(T) == typeof(float))
                {
                    var outValue = (float)(object)value;
                    result = outValue.ToString(CultureInfo.InvariantCulture);
                }

                // On failure the exception is thrown before the assignment below, so the previous
                // value is kept.
                if (!StringTool.ValidateLimits(DataType, result, Minimum, Maximum))
                    throw new ArgumentException(Name + @" out of range!"
                                                + Environment.NewLine
                                                + string.Format(@"Minimum: {0}{1}", Minimum, Environment.NewLine)
                                                + string.Format(@"Maximum: {0}{1}", Maximum, Environment.NewLine)
                                                + @"Value: " + result);

                _value = value;
            }
        }

        public SelraTorDataType DataType
        {
            get;
        }

        public double Maximum
        {
            get;
        }

        public double Minimum
        {
            get;
        }

        public string Comment
        {
            get;
        }

        public string Name
        {
            get;
        }

        public byte SecurityLevel
        {
            get;
        }

        public ConfigurationItem(SelraTorFunctionBlock functionBlock, int index) : this(functionBlock.Catalogue, index)
        {
        }

        public ConfigurationItem(SelraTorFunctionBlockCatalogue catalogue, int index) :
            this(SelraTorFunctionBlockConfiguration.GetSettingDataTable(catalogue), index)
        {
        }

        public ConfigurationItem(DataTable settings, int index)
        {
            if (settings == null) throw new ArgumentException("settings table null");

            // Valid indexes run from 0 to Rows.Count - 1, so an empty table rejects every index.
            if (index < 0 || index >= settings.Rows.Count) throw new ArgumentOutOfRangeException("index");

            var row = settings.Rows[index];

            Name = row["Name"].ToString();
            Comment = row["Comment"].ToString();
            // These casts unbox, so each column must hold exactly a double, the enum or a byte;
            // any other stored type throws InvalidCastException.
            Minimum = (double)row["Minimum"];
            Maximum = (double)row["Maximum"];
            DataType = (SelraTorDataType)row["DataType"];
            SecurityLevel = (byte)row["SecurityLevel"];
        }
    }

}
