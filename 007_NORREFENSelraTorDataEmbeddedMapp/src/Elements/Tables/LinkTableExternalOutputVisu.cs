/*
 * Collects the entries of one link table and writes them out as a binary file, with an optional
 * CSV debug file. GetBytes sorts the shared list in place and lays every entry's bytes end to end.
 * Save writes that array and returns its CRC32, and it can also write GetCsv's text. Sorting
 * changes the list that Entries exposes, so GetCsv after a save lists rows in sorted order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;
using NORREFEN.Common.Runtime.InteropServices;
using NORREFEN.Common.Security.Cryptography;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Comparer;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables
{
    public class LinkTableExternalOutputVisu
    {
        private const string PreFixFileName = "EXOVLTAB";

        private List<LinkTableExternalOutputVisuEntry> entries = new List<LinkTableExternalOutputVisuEntry>();
        public List<LinkTableExternalOutputVisuEntry> Entries { get { return entries; } }


        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public byte[] GetBytes()
        {
            byte[] returnBytes;
            UInt32 stride;

            // The list itself is sorted, not a copy.
            entries.Sort(new LinkTableExternalOutputVisuEntryComparer());

            // With Size 12, three entries give a 36-byte array filled at offsets 0, 12 and 24, and
            // an empty list gives zero bytes.
            returnBytes = new byte[entries.Count * LinkTableExternalOutputVisuEntry.Size];

            stride = 0;
            foreach (LinkTableExternalOutputVisuEntry entry in entries)
            {
                // Copies exactly Size bytes of ToBytes's result and throws if that result is
                // shorter.
                Buffer.BlockCopy(entry.ToBytes(false, System.Reflection.Emit.PackingSize.Size4), 0, returnBytes, (int)stride, LinkTableExternalOutputVisuEntry.Size);
                stride += LinkTableExternalOutputVisuEntry.Size;
            }

            return returnBytes;
        }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Boolean Save(String outputFolderName, out String errorMessage, out UInt32 checksum)
        {
            return Save(outputFolderName, null, out errorMessage, out checksum);
        }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Boolean Save(String outputFolderName, String debugOutputFolderName, out String errorMessage, out UInt32 checksum)
        {
            Boolean writeDebug;
            byte[] content;
            String outputFileName, debugOutputFileName;

            writeDebug = !String.IsNullOrEmpty(debugOutputFolderName);

            content = GetBytes();

            outputFileName = Path.Combine(outputFolderName, Module1.w<String>(143313964u));
            debugOutputFileName = writeDebug ? Path.Combine(debugOutputFolderName, Module1.u<String>(3776183336u)) : null;

            errorMessage = null;

            // The checksum is taken before any write, so it is set even when false is returned.
            checksum = (UInt32)CRC32.Calculate(content, 0, content.Length);

            try
            {
                // Unlike the debug folder, the output folder is never created here, so a missing
                // one ends in the catch block. An existing file is overwritten.
                File.WriteAllBytes(outputFileName, content);

                if (writeDebug)
                {
                    if (!Directory.Exists(debugOutputFolderName))
                    {
                        Directory.CreateDirectory(debugOutputFolderName);
                    }

                    File.WriteAllText(debugOutputFileName, GetCsv());
                }
            }
            catch (Exception exception)
            {
                // A failure in the debug write also returns false, even though the binary file is
                // already on disk.
                errorMessage = exception.Message;
                return false;
            }

            return true;
        }

        public String GetCsv()
        {
            String content;

            content = String.Empty;
            content += LinkTableExternalOutputVisuEntry.CsvHeader + Environment.NewLine;
            foreach (LinkTableExternalOutputVisuEntry entry in entries)
            {
                content += entry.GetCsv() + Environment.NewLine;
            }

            return content;
        }
    }
}
