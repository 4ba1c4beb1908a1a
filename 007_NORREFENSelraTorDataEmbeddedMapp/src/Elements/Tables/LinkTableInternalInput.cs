/*
 * Serializes the internal-input link entries into a fixed-width binary table named IILTAB.bin and
 * can also emit a readable CSV. A caller fills Entries and then calls Save. Save calls GetBytes,
 * which sorts the shared list with the entry comparer and lays each entry into its own Size-byte
 * slot. Save then computes a CRC32 of that image and writes it. Failures while writing are caught
 * and reported as false with the exception message, while failures before the try still throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection.Emit;
using System.Security.Permissions;
using NORREFEN.Common.Runtime.InteropServices;
using NORREFEN.Common.Security.Cryptography;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Comparer;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables
{

    public class LinkTableInternalInput
    {

        #region Static

        /// <summary>
        /// Used as the file name stem for both outputs.
        /// </summary>
        private const String TableName = "IILTAB";

        #endregion

        /// <summary>
        /// Callers add entries here through the Entries property; sorting in GetBytes changes their
        /// order in place.
        /// </summary>
        private List<LinkTableInternalInputEntry> entries = new List<LinkTableInternalInputEntry>();

        public List<LinkTableInternalInputEntry> Entries
        {
            get
            {
                return this.entries;
            }
        }

        public LinkTableInternalInput()
        {

        }

        /// <summary>
        /// Sorts, allocates Count * Size bytes and fills the slots in sorted order. For example, 2
        /// entries fill offsets 0 and Size of a 2 * Size array, and no entries give an empty array.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Byte[] GetBytes()
        {

            Byte[] array = null;

            Int32 offset = 0;

            this.entries.Sort(comparer: new LinkTableInternalInputEntryComparer());

            // Checked arithmetic turns an oversized table into an OverflowException rather than a
            // short buffer.
            array = new Byte[checked(this.entries.Count * LinkTableInternalInputEntry.Size)];

            foreach (LinkTableInternalInputEntry entry in this.entries)
            {
                // BlockCopy takes exactly Size bytes from each ToBytes result and throws if that
                // result is shorter.
                Buffer.BlockCopy(entry.ToBytes(false, PackingSize.Size4), 0, array, offset, LinkTableInternalInputEntry.Size);

                offset = checked(offset + LinkTableInternalInputEntry.Size);
            }

            return array;
        }


        /// <summary>
        /// This overload never writes a CSV, because it passes a null debug folder.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Boolean Save(String outputFolderName, out String errorMessage, out UInt32 checksum)
        {
            return this.Save(outputFolderName: outputFolderName, debugOutputFolderName: null, errorMessage: out errorMessage, checksum: out checksum);
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Boolean Save(String outputFolderName, String debugOutputFolderName, out String errorMessage, out UInt32 checksum)
        {
            // Called before the try block, so exceptions from sorting or packing are not turned
            // into a false result.
            Byte[] bytes = GetBytes();

            Boolean useCsv = !String.IsNullOrEmpty(debugOutputFolderName);

            String filePath = Path.Combine(outputFolderName, LinkTableInternalInput.TableName + ".bin");

            String csvFilePath = useCsv ? Path.Combine(debugOutputFolderName, LinkTableInternalInput.TableName + ".csv") : null;

            errorMessage = null;

            // Computed over the image about to be written, and assigned even if the writes below
            // fail.
            checksum = (UInt32)CRC32.Calculate(bytes, 0, bytes.Length);

            Boolean result;

            try
            {

                // No directory is created for the binary file, so a missing output folder ends in
                // the catch.
                File.WriteAllBytes(filePath, bytes);

                if (useCsv == true)
                {
                    // Only the debug folder is created on demand.
                    if (Directory.Exists(debugOutputFolderName) == false)
                    {
                        Directory.CreateDirectory(debugOutputFolderName);
                    }

                    File.WriteAllText(csvFilePath, this.GetCsv());
                }

                result = true;
            }
            catch (Exception ex)
            {
                // Only the exception message is kept; the exception itself is discarded.
                errorMessage = ex.Message;

                result = false;
            }

            return result;
        }

        /// <summary>
        /// The header comes first, then each entry's row followed by a newline. Calling this before
        /// GetBytes lists the rows unsorted.
        /// </summary>
        public String GetCsv()
        {
            String csv = String.Empty;

            csv += LinkTableInternalInputEntry.CsvHeaderLine + Environment.NewLine;

            foreach (LinkTableInternalInputEntry entry in this.entries)
            {
                csv += entry.GetCsv() + Environment.NewLine;
            }

            return csv;
        }

    }

}
