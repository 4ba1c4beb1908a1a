// Stand-in for the Infragistics WinForms controls: UltraNumericEditor (Infragistics.Win.UltraWinEditors), the
// framework's NumericUpDown; Value is boxed as the NumericType (int, double or decimal) and kept within
// MinValue and MaxValue.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinEditors
{
    public enum NumericType { Integer, Double, Decimal }

    public class UltraNumericEditor : NumericUpDown, ISupportInitialize
    {
        NumericType numericType;
        string formatString;

        public UltraNumericEditor()
        {
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
        }

        public NumericType NumericType
        {
            get => numericType;
            set { numericType = value; SetDecimalPlaces(); }
        }

        /// <summary>The number format; its digits after the decimal point set the decimals shown.</summary>
        public string FormatString
        {
            get => formatString;
            set { formatString = value; SetDecimalPlaces(); }
        }

        void SetDecimalPlaces()
        {
            int places = 0;
            if (numericType != NumericType.Integer)
            {
                int dot = formatString?.IndexOf('.') ?? -1;
                if (dot < 0) places = formatString == null ? 2 : 0;
                else for (int i = dot + 1; i < formatString.Length && (formatString[i] == '0' || formatString[i] == '#'); i++) places++;
            }
            DecimalPlaces = places;
        }

        public object MaxValue { get => Maximum; set => Maximum = Convert.ToDecimal(value, CultureInfo.InvariantCulture); }

        public object MinValue { get => Minimum; set => Minimum = Convert.ToDecimal(value, CultureInfo.InvariantCulture); }

        public double SpinIncrement { get => (double)Increment; set => Increment = (decimal)value; }

        /// <summary>
        /// This stub stores the value but never uses it, so the NumericUpDown spin buttons always
        /// show. The Infragistics editor shows or hides them by this setting.
        /// </summary>
        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }

        /// <summary>The value, boxed as the NumericType.</summary>
        public new object Value
        {
            get
            {
                decimal v = base.Value;
                switch (numericType)
                {
                    case NumericType.Double: return (double)v;
                    case NumericType.Decimal: return v;
                    default: return (int)Math.Round(v);
                }
            }
            set
            {
                decimal v = value == null || value is DBNull ? 0m : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                base.Value = Math.Max(Minimum, Math.Min(Maximum, v));
            }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
