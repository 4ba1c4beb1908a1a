using System;
using System.Globalization;
using System.Runtime.InteropServices;
using NORREFEN.Common.Runtime.InteropServices;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries.Base;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries
{
    /// <summary>
    /// Entry of the global link table that the generator fills for every link of a client. LinkTableGlobal.DistributeEntries copies each one, field by field with the same names, into the entry of the table it belongs to.
    /// Field order is the binary layout (sequential, 4-byte packing).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public sealed class LinkTableGlobalEntry
    {
        private UInt16 connectorId;
        private UInt16 sourceLocalFunctionBlockId;
        private UInt32 sourceLocalFullFunctionBlockImageOffset;
        private UInt16 destinationLocalFunctionBlockId;
        private UInt32 destinationLocalFullFunctionBlockImageOffset;
        private LinkTableEntryIODetails ioDetails = new LinkTableEntryIODetails();

        internal static readonly String CsvHeader = "ConnectorId;SourceLocalFunctionBlockId;SourceLocalFullFunctionBlockImageOffset;DestinationLocalFunctionBlockId;DestinationLocalFullFunctionBlockImageOffset;" + LinkTableEntryIODetails.CsvHeader;

        /// <summary>
        /// Size of one record in the table, rounded up to 4 bytes.
        /// </summary>
        public static readonly Int32 Size = Marshal.SizeOf(typeof(LinkTableGlobalEntry)).CalculateSizeAccordingAlignment(System.Reflection.Emit.PackingSize.Size4);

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

        /// <summary>
        /// Local id (call table index) of the block the value goes to.
        /// </summary>
        public UInt16 DestinationLocalFunctionBlockId
        {
            get { return destinationLocalFunctionBlockId; }
            set { destinationLocalFunctionBlockId = value; }
        }

        /// <summary>
        /// Offset of the destination value in the full image.
        /// </summary>
        public UInt32 DestinationLocalFullFunctionBlockImageOffset
        {
            get { return destinationLocalFullFunctionBlockImageOffset; }
            set { destinationLocalFullFunctionBlockImageOffset = value; }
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
            return connectorId.ToString(CultureInfo.InvariantCulture) + Globals.separator + sourceLocalFunctionBlockId.ToString(CultureInfo.InvariantCulture) + Globals.separator + sourceLocalFullFunctionBlockImageOffset.ToString(CultureInfo.InvariantCulture) + Globals.separator + destinationLocalFunctionBlockId.ToString(CultureInfo.InvariantCulture) + Globals.separator + destinationLocalFullFunctionBlockImageOffset.ToString(CultureInfo.InvariantCulture) + Globals.separator + ioDetails.GetCsv();
        }
    }
}
