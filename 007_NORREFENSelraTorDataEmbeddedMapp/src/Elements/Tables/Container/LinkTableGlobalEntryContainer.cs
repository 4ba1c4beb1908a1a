using System;
using System.Reflection.Emit;
using System.Security.Permissions;
using NORREFEN.Common.Runtime.InteropServices;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Interfaces;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Container
{
    /// <summary>
    /// One entry of the global link table together with what the generator needs to finish it:
    /// the table it goes to, the variable it stands for, and the image fields whose offsets give
    /// its source and destination once the image classes are built.
    /// </summary>
    public class LinkTableGlobalEntryContainer : ISourceImageOffsetContainer, IDestinationImageOffsetContainer
    {
        private readonly LinkTableGlobalEntry entry = new LinkTableGlobalEntry();

        /// <summary>
        /// An entry for a link; the variable's source connector gives the connector id.
        /// </summary>
        public LinkTableGlobalEntryContainer(SelraTorVariable variable, Type targetLinkTableType)
            : this(checked((ushort)variable.Source.IDSimple), targetLinkTableType)
        {
            Variable = variable;
        }

        /// <summary>
        /// An entry for a connector alone (visualisation, logging); its id stands in for a variable.
        /// </summary>
        public LinkTableGlobalEntryContainer(ushort connectorId, Type targetLinkTableType)
        {
            if (targetLinkTableType == null)
                throw new ArgumentNullException("targetLinkTableType");

            TargetLinkTableType = targetLinkTableType;
            entry.ConnectorId = connectorId;
        }

        public LinkTableGlobalEntry Entry
        {
            get { return entry; }
        }

        /// <summary>
        /// The link table class (LinkTableInternalInput, ...) the entry is distributed to.
        /// </summary>
        public Type TargetLinkTableType { get; private set; }

        /// <summary>
        /// The variable of the link, or null for a connector entry.
        /// </summary>
        public SelraTorVariable Variable { get; private set; }

        /// <summary>
        /// True when the source lies in the cache, whose offsets are already relative to the image start.
        /// </summary>
        public bool IsSourceAddressCacheAddress { get; set; }

        /// <summary>
        /// True when the destination lies in the cache, whose offsets are already relative to the image start.
        /// </summary>
        public bool IsDestinationAddressCacheAddress { get; set; }

        public ClassFieldDetails FieldForSourceImageOffset { get; set; }

        /// <summary>
        /// Start of the source block's image (0 for the cache).
        /// </summary>
        public uint SourceBlockImageStart { get; set; }

        public ClassFieldDetails FieldForDestinationImageOffset { get; set; }

        /// <summary>
        /// Start of the destination block's image (0 for the cache).
        /// </summary>
        public uint DestinationBlockImageStart { get; set; }

        public void SetSourceLocalFullFunctionBlockId()
        {
            entry.SourceLocalFullFunctionBlockImageOffset = checked(SourceBlockImageStart + (uint)FieldForSourceImageOffset.FieldOffset);
        }

        public void SetDestinationLocalFullFunctionBlockId()
        {
            entry.DestinationLocalFullFunctionBlockImageOffset = checked(DestinationBlockImageStart + (uint)FieldForDestinationImageOffset.FieldOffset);
        }

        /// <summary>
        /// The marshalled entry.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public byte[] ToBytes(bool invertEndianness, PackingSize packingSize)
        {
            return entry.ToBytes(invertEndianness, packingSize);
        }
    }
}
