/*
 * Keeps an ordered list of global link entries, each held in a container that names a variable and
 * a target table type, and produces output from that list. GetBytes packs the entries into one
 * byte block with a fixed stride, and GetCsv writes a header followed by one line per entry.
 * DistributeEntries copies each entry into a new entry in the specific table that matches its
 * target type. ContainsVariable and FindContainer search the list in order. Callers fill Entries
 * first, because every other method reads that same list.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Security.Permissions;
using NORREFEN.Common.Runtime.InteropServices;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Container;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables
{
    public class LinkTableGlobal
    {
        /// <summary>
        /// Entries hands out this list itself, so whatever callers add is what later output shows,
        /// in insertion order.
        /// </summary>
        private readonly List<LinkTableGlobalEntryContainer> m_entries =
            new List<LinkTableGlobalEntryContainer>();

        public List<LinkTableGlobalEntryContainer> Entries
        {
            get { return m_entries; }
        }

        /// <summary>
        /// The link demand checks, at JIT time, that the immediate caller has unmanaged code
        /// permission.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public byte[] GetBytes()
        {
            // The size is exactly count times the entry size, so an empty list yields an empty
            // array.
            var retVal = new byte[m_entries.Count*LinkTableGlobalEntry.Size];
            var pos = 0;
            foreach (var entry in m_entries)
            {
                // Copies exactly Size bytes of each serialized entry. If ToBytes returns fewer
                // bytes, BlockCopy throws an ArgumentException; any extra bytes are dropped.
                Buffer.BlockCopy(
                    entry.ToBytes(false, PackingSize.Size4),
                    0,
                    retVal,
                    pos,
                    LinkTableGlobalEntry.Size
                    );

                // Entry i starts at offset i*Size; with Size 8, the third entry lands at byte 16.
                pos += LinkTableGlobalEntry.Size;
            }

            return retVal;
        }

        /// <summary>
        /// Appends to the target tables without clearing them, so a second call adds every entry
        /// again. An entry whose target type matches none of the six tables is skipped silently.
        /// </summary>
        public void DistributeEntries(
            LinkTableInternalInput tableInternalInput,
            LinkTableExternalInput tableExternalInput,
            LinkTableExternalInputVisu tableExternalInputVisu,
            LinkTableExternalOutput tableExternalOutput,
            LinkTableExternalOutputVisu tableExternalOutputVisu,
            ConnectorTableLoggingEnabled tableLogginEnabled
            )
        {
            // All six tables must be non-null even if no entry targets them. The exceptions carry
            // no parameter name.
            if (tableInternalInput == null)
                throw new ArgumentNullException();

            if (tableExternalInput == null)
                throw new ArgumentNullException();

            if (tableExternalInputVisu == null)
                throw new ArgumentNullException();

            if (tableExternalOutput == null)
                throw new ArgumentNullException();

            if (tableExternalOutputVisu == null)
                throw new ArgumentNullException();

            if (tableLogginEnabled == null)
                throw new ArgumentNullException();

            foreach (var entry in m_entries)
            {
                // Create corresponding inline entry
                var isInternalInput = entry.TargetLinkTableType == typeof (LinkTableInternalInput);
                // The test is exact Type equality, so an entry whose target type is a subclass of
                // a table type matches nothing.
                var isExternalInput = entry.TargetLinkTableType == typeof (LinkTableExternalInput);
                var isExternalInputVisu = entry.TargetLinkTableType == typeof(LinkTableExternalInputVisu);
                var isExternalOutput = entry.TargetLinkTableType == typeof (LinkTableExternalOutput);
                var isExternalOutputVisu = entry.TargetLinkTableType == typeof(LinkTableExternalOutputVisu);
                var isLoggingEnabled = entry.TargetLinkTableType == typeof (ConnectorTableLoggingEnabled);

                if (isInternalInput)
                {
                    var internalInputEntry = new LinkTableInternalInputEntry();

                    // Each global entry gets a fresh target entry, so the target tables never hold
                    // the global entry objects themselves.
                    entry.Entry.CopyAllPossibleFieldsTo(internalInputEntry);

                    tableInternalInput.Entries.Add(internalInputEntry);
                }
                else if (isExternalInput)
                {
                    var externalInputEntry = new LinkTableExternalInputEntry();

                    entry.Entry.CopyAllPossibleFieldsTo(externalInputEntry);

                    tableExternalInput.Entries.Add(externalInputEntry);
                }
                else if (isExternalInputVisu)
                {
                    var externalInputEntryVisu = new LinkTableExternalInputVisuEntry();

                    entry.Entry.CopyAllPossibleFieldsTo(externalInputEntryVisu);

                    tableExternalInputVisu.Entries.Add(externalInputEntryVisu);
                }
                else if (isExternalOutput)
                {
                    var externalOutputEntry = new LinkTableExternalOutputEntry();

                    entry.Entry.CopyAllPossibleFieldsTo(externalOutputEntry);

                    tableExternalOutput.Entries.Add(externalOutputEntry);
                }
                else if (isExternalOutputVisu)
                {
                    var externalOutputEntryVisu = new LinkTableExternalOutputVisuEntry();

                    entry.Entry.CopyAllPossibleFieldsTo(externalOutputEntryVisu);

                    tableExternalOutputVisu.Entries.Add(externalOutputEntryVisu);
                }
                else if (isLoggingEnabled)
                {
                    var loggingEnabled = new ConnectorTableLoggingEnabledEntry();

                    entry.Entry.CopyAllPossibleFieldsTo(loggingEnabled);

                    tableLogginEnabled.Entries.Add(loggingEnabled);
                }
            }
        }

        /// <summary>
        /// Returns true only when a single entry matches both the variable and the target type. The
        /// same variable under a different type does not count.
        /// </summary>
        public bool ContainsVariable(SelraTorVariable variable, Type targetLinkTableType)
        {
            foreach (var global in m_entries)
            {
                var match = global.TargetLinkTableType == targetLinkTableType;

                // Variables are compared with !=, so the match depends on how SelraTorVariable
                // defines that operator, and by default that is the same instance.
                if (global.Variable != variable) continue;

                if (match)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first container holding the variable, whatever its target type, or null if
        /// there is none. A variable may appear in several containers.
        /// </summary>
        public LinkTableGlobalEntryContainer FindContainer(SelraTorVariable variable)
        {
            foreach (var global in m_entries)
            {
                if (global.Variable != variable) continue;

                return global;
            }

            return null;
        }

        /// <summary>
        /// Every line, the header included, ends with Environment.NewLine. An empty list yields
        /// only the header line.
        /// </summary>
        public string GetCsv()
        {
            var content = String.Empty;

            content = content +
                      LinkTableGlobalEntry.CsvHeader + Environment.NewLine;

            foreach (var entryContainer in m_entries)
                content = content + entryContainer.Entry.GetCsv() + Environment.NewLine;

            return content;
        }
    }
}
