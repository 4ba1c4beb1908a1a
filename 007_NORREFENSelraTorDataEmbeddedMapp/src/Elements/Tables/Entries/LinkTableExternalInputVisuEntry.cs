using System;
using System.Globalization;
using System.Runtime.InteropServices;
using NORREFEN.Common.Runtime.InteropServices;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries.Base;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries
{
    /// <summary>
    /// Record of the external input visu link table (EXIVLTAB): a value written by the visualisation (by connector id) into the cache.
    /// Field order is the binary layout (sequential, 4-byte packing).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public sealed class LinkTableExternalInputVisuEntry
    {
        private UInt16 connectorId;
        private UInt16 destinationLocalFunctionBlockId;
        private UInt32 destinationLocalFullFunctionBlockImageOffset;
        private LinkTableEntryIODetails ioDetails = new LinkTableEntryIODetails();

        internal static readonly String Caption = "ConnectorId;DestinationLocalFunctionBlockId;DestinationLocalFullFunctionBlockImageOffset;" + LinkTableEntryIODetails.CsvHeader;

        /// <summary>
        /// Size of one record in the table, rounded up to 4 bytes.
        /// </summary>
        public static readonly Int32 Size = Marshal.SizeOf(typeof(LinkTableExternalInputVisuEntry)).CalculateSizeAccordingAlignment(System.Reflection.Emit.PackingSize.Size4);

        /// <summary>
        /// Id of the connector whose value the entry moves (for a link, the source connector of the variable).
        /// </summary>
        public UInt16 ConnectorId
        {
            get { return connectorId; }
            set { connectorId = value; }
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
        /// One CSV row in the column order of Caption.
        /// </summary>
        public String GetCsv()
        {
            return connectorId.ToString(CultureInfo.InvariantCulture) + Globals.separator + destinationLocalFunctionBlockId.ToString(CultureInfo.InvariantCulture) + Globals.separator + destinationLocalFullFunctionBlockImageOffset.ToString(CultureInfo.InvariantCulture) + Globals.separator + ioDetails.GetCsv();
        }
    }
}
