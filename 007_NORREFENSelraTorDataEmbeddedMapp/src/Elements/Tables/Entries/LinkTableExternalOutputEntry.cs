using System;
using System.Globalization;
using System.Runtime.InteropServices;
using NORREFEN.Common.Runtime.InteropServices;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries.Base;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries
{
    /// <summary>
    /// Record of the external output link table (EXOLTAB): a block output (by connector id) sent to other clients.
    /// Field order is the binary layout (sequential, 4-byte packing).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public sealed class LinkTableExternalOutputEntry
    {
        private UInt16 connectorId;
        private UInt16 sourceLocalFunctionBlockId;
        private UInt32 sourceLocalFullFunctionBlockImageOffset;
        private LinkTableEntryIODetails ioDetails = new LinkTableEntryIODetails();

        internal static readonly String CsvHeaderLine = "ConnectorId;SourceLocalFunctionBlockId;SourceLocalFullFunctionBlockImageOffset;" + LinkTableEntryIODetails.CsvHeader;

        /// <summary>
        /// Size of one record in the table, rounded up to 4 bytes.
        /// </summary>
        public static readonly Int32 Size = Marshal.SizeOf(typeof(LinkTableExternalOutputEntry)).CalculateSizeAccordingAlignment(System.Reflection.Emit.PackingSize.Size4);

        /// <summary>
        /// Id of the connector whose value the entry moves (for a link, the source connector of the variable).
        /// </summary>
        public UInt16 ConnectorId
        {
            get { return connectorId; }
            set { connectorId = value; }
        }

        /// <summary>
        /// Local id (call table index) of the block the value comes from.
        /// </summary>
        public UInt16 SourceLocalFunctionBlockId
        {
            get { return sourceLocalFunctionBlockId; }
            set { sourceLocalFunctionBlockId = value; }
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
        /// One CSV row in the column order of CsvHeaderLine.
        /// </summary>
        public String GetCsv()
        {
            return connectorId.ToString(CultureInfo.InvariantCulture) + Globals.separator + sourceLocalFunctionBlockId.ToString(CultureInfo.InvariantCulture) + Globals.separator + sourceLocalFullFunctionBlockImageOffset.ToString(CultureInfo.InvariantCulture) + Globals.separator + ioDetails.GetCsv();
        }
    }
}
