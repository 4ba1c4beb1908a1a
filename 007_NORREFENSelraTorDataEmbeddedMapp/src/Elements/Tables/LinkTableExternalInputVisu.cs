/*
 * Serializes the external-input link table. GetBytes sorts the entries with
 * LinkTableExternalInputVisuEntryComparer and packs each one into a fixed
 * LinkTableExternalInputVisuEntry.Size slot with 4-byte packing. Save computes a CRC32 over those
 * bytes and writes them to EXIVLTAB.map in the output folder. When a debug folder is given, Save
 * also writes a CSV of the entries there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection.Emit;
using System.Security;
using System.Security.Permissions;
using NORREFEN.Common.Runtime.InteropServices;
using NORREFEN.Common.Security.Cryptography;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Comparer;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables
{
    /// <summary>
    /// A table to hold all external inputs to forward them to visu.
    /// </summary>
    public class LinkTableExternalInputVisu
    {
        private const string EXIV_TABLE_NAME = "EXIVLTAB";

        private List<LinkTableExternalInputVisuEntry> _entries = new List<LinkTableExternalInputVisuEntry>();

        public List<LinkTableExternalInputVisuEntry> Entries { get { return _entries; } }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Byte[] GetBytes()
        {
            // Fixed-size slots: for example, 3 entries with a Size of 8 give a 24-byte buffer,
            // with copies at offsets 0, 8 and 16; exactly Size bytes are taken from each ToBytes
            // result, so each result must be at least that long.
            Byte[] bytes = new Byte[_entries.Count * LinkTableExternalInputVisuEntry.Size];

            // Sorts the shared list in place, so Entries and any later GetCsv call see the sorted
            // order.
            _entries.Sort(new LinkTableExternalInputVisuEntryComparer());

            Int32 index = 0;
            foreach (LinkTableExternalInputVisuEntry entry in _entries)
            {
                Buffer.BlockCopy(entry.ToBytes(false, PackingSize.Size4), 0, bytes, index,
                    LinkTableExternalInputVisuEntry.Size);
                index += LinkTableExternalInputVisuEntry.Size;
            }

            return bytes;
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Boolean Save(String outputFolderName, out String errorMessage, out UInt32 checksum)
        {
            // Passing null for the debug folder turns off the CSV output.
            return this.Save(outputFolderName, null, out errorMessage, out checksum);
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Boolean Save(String outputFolderName, String debugOutputFolderName, out String errorMessage, out UInt32 checksum)
        {
            // A null or an empty folder name both disable debug output.
            Boolean isDebugMode = !String.IsNullOrEmpty(debugOutputFolderName);

            Byte[] data = GetBytes();
            String filename = Path.Combine(outputFolderName, EXIV_TABLE_NAME + ".map");
            String debugFilename = isDebugMode ? Path.Combine(debugOutputFolderName, EXIV_TABLE_NAME + GeneratorConstants.CSV_FILE_EXTENSION) : null;
            errorMessage = null;

            // calculate checksum
            checksum = (UInt32)CRC32.Calculate(data, 0, data.Length);

            // save.
            try
            {
                // The .map file is written before the CSV, so a failure in the CSV step returns
                // false although the binary file is already on disk; the output folder is not
                // created here, so a missing folder ends up in errorMessage.
                File.WriteAllBytes(filename, data);
                if (isDebugMode)
                {
                    if (!Directory.Exists(debugOutputFolderName)) Directory.CreateDirectory(debugOutputFolderName);
                    File.WriteAllText(debugFilename, GetCsv());
                }               
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }

            return true;
        }

        public String GetCsv()
        {
            // The caption line comes first, then one line per entry in the list's current order;
            // that order matches the binary file only after GetBytes or Save has sorted the list.
            String returnValue = String.Empty;

            returnValue = returnValue + LinkTableExternalInputVisuEntry.Caption + Environment.NewLine;
            foreach (LinkTableExternalInputVisuEntry entry in _entries)
            {
                returnValue = returnValue + entry.GetCsv() + Environment.NewLine;
            }

            return returnValue;
        }
    }
}
