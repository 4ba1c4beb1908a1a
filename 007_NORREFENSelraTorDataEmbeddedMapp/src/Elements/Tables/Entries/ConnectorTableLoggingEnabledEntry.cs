using System;
using System.Globalization;
using System.Runtime.InteropServices;
using NORREFEN.Common.Runtime.InteropServices;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries.Base;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries
{
    /// <summary>
    /// Record of the logging table (LoggingTable.dat): a connector (by id) whose value is logged, and where it lies in the full image.
    /// Field order is the binary layout (sequential, 4-byte packing).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public sealed class ConnectorTableLoggingEnabledEntry
    {
        private UInt16 connectorId;
        private UInt32 sourceLocalFullFunctionBlockImageOffset;
        private LinkTableEntryIODetails ioDetails = new LinkTableEntryIODetails();

        internal static readonly String CsvHeader = "ConnectorId;SourceLocalFullFunctionBlockImageOffset;" + LinkTableEntryIODetails.CsvHeader;

        /// <summary>
        /// Size of one record in the table, rounded up to 4 bytes.
        /// </summary>
        public static readonly Int32 Size = Marshal.SizeOf(typeof(ConnectorTableLoggingEnabledEntry)).CalculateSizeAccordingAlignment(System.Reflection.Emit.PackingSize.Size4);

        /// <summary>
        /// Id of the connector whose value the entry moves (for a link, the source connector of the variable).
        /// </summary>
        public UInt16 ConnectorId
        {
            get { return connectorId; }
            set { connectorId = value; }
        }

        /// <summary>
        /// Offset of the source value in the full image.
        /// </summary>
        public UInt32 SourceLocalFullFunctionBlockImageOffset
        {
            get { return sourceLocalFullFunctionBlockImageOffset; }
            set { sourceLocalFullFunctionBlockImageOffset = value; }
        }

        public LinkTableEntryIODetails IODetails
        {
            get { return ioDetails; }
        }

        /// <summary>
        /// One CSV row in the column order of CsvHeader.
        /// </summary>
        public String GetCsv()
        {
            return connectorId.ToString(CultureInfo.InvariantCulture) + Globals.separator + sourceLocalFullFunctionBlockImageOffset.ToString(CultureInfo.InvariantCulture) + Globals.separator + ioDetails.GetCsv();
        }
    }
}
