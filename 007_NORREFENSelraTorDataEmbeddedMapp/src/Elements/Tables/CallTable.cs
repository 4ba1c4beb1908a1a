/*
 * Collects call table entries in order and turns them into CallTable.bin, a back-to-back sequence
 * of fixed-size records. Save returns a CRC32 of those bytes and can also write a readable CSV
 * copy to a debug folder. GetBytes does the packing; Save calls it, computes the checksum and
 * writes the files; GetCsv renders the same entries as text.
 */
using NORREFEN.Common.Runtime.InteropServices;
using NORREFEN.Common.Security.Cryptography;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Container;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection.Emit;
using System.Security.Permissions;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables
{
    public class CallTable
    {
        private const string Identifier = "CALLTAB";

        private List<CallTableEntryContainer> _parameters = new List<CallTableEntryContainer>();

        public List<CallTableEntryContainer> Entries { get { return _parameters; } }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public byte[] GetBytes()
        {
            int offset;
            // Every entry gets exactly CallTableEntry.Size bytes at its index times Size, so three
            // entries give 3 × Size bytes, with the second starting at Size. An empty list yields
            // an empty array. Because the copy length is fixed, an entry that serializes shorter
            // than Size makes BlockCopy throw, and any longer tail is dropped.
            byte[] data = new byte[_parameters.Count * CallTableEntry.Size];
            offset = 0;
            foreach (CallTableEntryContainer entry in _parameters)
            {
                byte[] entryData = entry.Entry.ToBytes(packingSize: PackingSize.Size4);
                Buffer.BlockCopy(entryData, 0, data, offset, CallTableEntry.Size);
                offset += CallTableEntry.Size;
            }
            return data;
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public bool Save(string outputFolderName, out string errorMessage, out uint checksum)
        {
            // Passing null as the debug folder turns off the CSV output.
            return Save(outputFolderName, null, out errorMessage, out checksum);
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public bool Save(string outputFolderName, string debugOutputFolderName, out string errorMessage, out uint checksum)
        {
            var produceCSV = !string.IsNullOrEmpty(debugOutputFolderName);
            string filename;
            string csvFilename;
            byte[] data = GetBytes();
            filename = Path.Combine(outputFolderName, "CallTable.bin");
            csvFilename  = produceCSV ? Path.Combine(debugOutputFolderName, "CallTable.csv") : null;
            errorMessage = null;

            // The checksum is computed before any write, so it is set even when Save returns
            // false.
            checksum = (UInt32)CRC32.Calculate(data, 0, data.Length);
            try
            {
                // Unlike the debug folder, the output folder is not created, so a missing one ends
                // in the catch. If only the CSV write fails, CallTable.bin has already been
                // written.
                File.WriteAllBytes(filename, data);
                if (produceCSV)
                {
                    if (!Directory.Exists(debugOutputFolderName))
                    {
                        Directory.CreateDirectory(debugOutputFolderName);
                    }
                    File.WriteAllText(csvFilename, GetCsv());
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
            return true;
        }

        public string GetCsv()
        {
            string retVal = String.Empty;
            // The header comes first, then one line per entry in list order, each ending in a
            // newline.
            retVal = retVal + CallTableEntry.CsvHeader + Environment.NewLine;
            foreach(var entry in _parameters)
            {
                retVal = retVal + entry.Entry.GetCsv() + Environment.NewLine;
            }
            return retVal;
        }
    }
}
