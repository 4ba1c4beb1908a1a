using System;
using System.Globalization;
using System.Runtime.InteropServices;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.EmbeddedEnums;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries.Base
{
    /// <summary>
    /// Type, pooling and length of the value one link table entry moves. Every entry embeds one
    /// instance, marshalled inline with 4-byte packing.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public sealed class LinkTableEntryIODetails
    {
        /// <summary>
        /// Largest length a value may have (the size of a MySQL TEXT column).
        /// </summary>
        public const UInt16 MAX_MYSQL_TEXT_COLUMN_SIZE = UInt16.MaxValue;

        internal const string CsvHeader = "IOType;IOSubType;PoolingMode;EventEnabled;IOLength";

        private ConnectorDataTypes ioType;
        private ConnectorSubDataTypes ioSubType;
        private ConnectorPoolingModes poolingMode;
        [MarshalAs(UnmanagedType.I1)]
        private Boolean evenEnabled;
        private UInt16 ioLength;

        public ConnectorDataTypes IOType
        {
            get { return ioType; }
            set { ioType = value; }
        }

        public ConnectorSubDataTypes IOSubType
        {
            get { return ioSubType; }
            set { ioSubType = value; }
        }

        public ConnectorPoolingModes PoolingMode
        {
            get { return poolingMode; }
            set { poolingMode = value; }
        }

        public Boolean EvenEnabled
        {
            get { return evenEnabled; }
            set { evenEnabled = value; }
        }

        public UInt16 IOLength
        {
            get { return ioLength; }
            set { ioLength = value; }
        }

        internal string GetCsv()
        {
            return ioType.ToString() + Globals.separator + ioSubType.ToString() + Globals.separator + poolingMode.ToString() + Globals.separator +
                   (evenEnabled ? "1" : "0") + Globals.separator + ioLength.ToString(CultureInfo.InvariantCulture);
        }
    }
}
