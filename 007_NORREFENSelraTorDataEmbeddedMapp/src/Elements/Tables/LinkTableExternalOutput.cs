/*
 * Packs the external-output link entries into one binary image and writes it as EXOLTAB.bin, with
 * an optional CSV copy for debugging. Callers fill Entries and then call Save, which calls
 * GetBytes to sort the list in place and copy each entry into consecutive fixed-size slots. Save
 * then computes a CRC32 over that image and writes the files. File errors come back through
 * errorMessage and a false result instead of an exception.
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
    public class LinkTableExternalOutput
    {

        #region Static

        /// <summary>
        /// Base name shared by the .bin and the .csv output files.
        /// </summary>
        private const String TableName = "EXOLTAB";

        #endregion

        /// <summary>
        /// Exposed directly through Entries, so callers add to this same list; GetBytes reorders it
        /// in place.
        /// </summary>
        private List<LinkTableExternalOutputEntry> entries = new List<LinkTableExternalOutputEntry>();

        public List<LinkTableExternalOutputEntry> Entries
        {
            get
            {
                return this.entries;
            }
        }

        /// <summary>
        /// Builds the image by sorting and then packing; an empty list yields a zero-length array.
        /// With 3 entries the array holds 3 * Size bytes, and the entries start at offsets 0, Size
        /// and 2 * Size.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Byte[] GetBytes()
        {
            Byte[] array = null;

            Int32 offset = 0;

            this.entries.Sort(comparer: new LinkTableExternalOutputEntryComparer());

            // The checked block makes an overflowing Count * Size throw OverflowException instead
            // of wrapping to a wrong length.
            array = new Byte[checked(this.entries.Count * LinkTableExternalOutputEntry.Size)];

            foreach (LinkTableExternalOutputEntry entry in this.entries)
            {
                // Exactly Size bytes are copied from each entry, so BlockCopy throws if ToBytes
                // returns fewer.
                Buffer.BlockCopy(entry.ToBytes(false, PackingSize.Size4), 0, array, offset, LinkTableExternalOutputEntry.Size);

                offset = checked(offset + LinkTableExternalOutputEntry.Size);
            }

            return array;
        }


        /// <summary>
        /// Passing a null debug folder turns off the CSV output.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Boolean Save(String outputFolderName, out String errorMessage, out UInt32 checksum)
        {
            return this.Save(outputFolderName: outputFolderName, debugOutputFolderName: null, errorMessage: out errorMessage, checksum: out checksum);
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public Boolean Save(String outputFolderName, String debugOutputFolderName, out String errorMessage, out UInt32 checksum)
        {
            // Runs outside the try, so sort, overflow or copy exceptions reach the caller instead
            // of producing a false result.
            Byte[] bytes = GetBytes();

            Boolean useCsv = !String.IsNullOrEmpty(debugOutputFolderName);

            String filePath = Path.Combine(outputFolderName, LinkTableExternalOutput.TableName + ".bin");

            String csvFilePath = useCsv ? Path.Combine(debugOutputFolderName, LinkTableExternalOutput.TableName + ".csv") : null;

            errorMessage = null;

            // The checksum is set before any write, so it holds a value even when Save returns
            // false.
            checksum = (UInt32)CRC32.Calculate(bytes, 0, bytes.Length);

            Boolean result;

            try
            {

                // The output folder is not created; if it is missing, the exception is caught and
                // the result is false.
                File.WriteAllBytes(filePath, bytes);

                if (useCsv == true)
                {
                    if (Directory.Exists(debugOutputFolderName) == false)
                    {
                        Directory.CreateDirectory(debugOutputFolderName);
                    }

                    // GetBytes has already sorted the list, so the CSV rows follow the order of
                    // the binary image.
                    File.WriteAllText(csvFilePath, this.GetCsv());
                }

                result = true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;

                result = false;
            }

            return result;
        }

        /// <summary>
        /// Writes a header line, then one line per entry in the list's current order, which is
        /// sorted only after GetBytes has run. An empty list gives just the header line.
        /// </summary>
        public String GetCsv()
        {
            String csv = String.Empty;

            csv += LinkTableExternalOutputEntry.CsvHeaderLine + Environment.NewLine;

            foreach (LinkTableExternalOutputEntry entry in this.entries)
            {
                csv += entry.GetCsv() + Environment.NewLine;
            }

            return csv;
        }

    }

}
