namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Reflection.Emit;
  using System.Security.Permissions;

  using Common.Runtime.InteropServices;
  using Common.Security.Cryptography;

  using Entries;
  using Comparer;

  /// <summary>
  /// Represents the <see cref="LinkTableExternalInput"/> group.
  /// </summary>
  public class LinkTableExternalInput
  {
    /// <summary>
    /// Gets the <see cref="Entries"/> of the <see cref="LinkTableExternalInput"/>.
    /// </summary>
    public List<LinkTableExternalInputEntry> Entries { get { return this.entries; } }

    /// <summary>
    /// Gets the bytes of the <see cref="LinkTableExternalInput"/>.
    /// </summary>
    /// <returns>A <see cref="byte"/> array of various length.</returns>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public byte[] GetBytes()
    {
      // Sorting happens in place, so the public Entries list keeps this order after the call, and
      // any CSV written afterwards follows it.
      this.Entries.Sort(new LinkTableExternalInputEntryComparer());

      // Every entry takes exactly Size bytes, so three entries give 3 * Size bytes and an empty
      // list gives an empty array.
      byte[] result = new byte[this.Entries.Count * LinkTableExternalInputEntry.Size];

      int index = 0;
      foreach (LinkTableExternalInputEntry entry in this.Entries)
      {
        // Only the first Size bytes of the packed entry are copied, so a longer array from ToBytes
        // is cut off at the slot boundary.
        System.Buffer.BlockCopy(entry.ToBytes(false, PackingSize.Size4), 0, result, index, LinkTableExternalInputEntry.Size);
        index += LinkTableExternalInputEntry.Size;
      }
      return result;
    }

    /// <summary>
    /// Saves the <see cref="LinkTableExternalInput"/>.
    /// </summary>
    /// <param name="outputFolderName">The folder to save the output to.</param>
    /// <param name="errorMessage">The error message.</param>
    /// <param name="checksum">The output checksum.</param>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public bool Save(string outputFolderName, out string errorMessage, out uint checksum)
    {
      // A null debug folder turns the CSV copy off.
      return this.Save(outputFolderName, null, out errorMessage, out checksum);
    }

    /// <summary>
    /// Saves the <see cref="LinkTableExternalInput"/>.
    /// </summary>
    /// <param name="outputFolderName">The folder to save the output to.</param>
    /// <param name="debugOutputFolderName">The debug folder to save the output to.</param>
    /// <param name="errorMessage">The error message.</param>
    /// <param name="checksum">The output checksum.</param>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public bool Save(string outputFolderName, string debugOutputFolderName, out string errorMessage, out uint checksum)
    {
      // An empty string also turns the CSV copy off, not just null.
      bool produceDebugOutput = !string.IsNullOrEmpty(debugOutputFolderName);

      const string filename = "LinkTableExternalInput.dat";
      string file = Path.Combine(outputFolderName, filename);

      const string csvFilename = "LinkTableExternalInput.csv";
      string csvFile = produceDebugOutput ? Path.Combine(debugOutputFolderName, csvFilename) : null;

      errorMessage = null;

      // GetBytes sorts first, so the checksum covers the sorted layout that is written to the
      // file.
      byte[] data = this.GetBytes();

      // The checksum is set before the try block, so it is assigned even when writing fails and
      // false is returned.
      checksum = (uint)CRC32.Calculate(data, 0, data.Length);

      try
      {
        File.WriteAllBytes(file, data);

        if (produceDebugOutput)
        {
          // Only the debug folder is created here; a missing output folder makes the data write
          // throw and return false.
          if (!Directory.Exists(debugOutputFolderName))
          {
            Directory.CreateDirectory(debugOutputFolderName);
          }

          File.WriteAllText(csvFile, this.GetCsv());
        }

      }
      catch (Exception ex)
      {
        // Any exception, including one from the CSV write after the data file was already written,
        // is reported through its message only.
        errorMessage = ex.Message;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Returns the CSV contents of all entries.
    /// </summary>
    public string GetCsv()
    {
      // The header line is written even when there are no entries.
      string result = string.Empty;

      result += LinkTableExternalInputEntry.CsvHeader + Environment.NewLine;
      foreach (LinkTableExternalInputEntry entry in this.Entries)
      {
        result += entry.GetCsv() + Environment.NewLine;
      }

      return result;
    }

    /// <summary>
    /// An entry list.
    /// </summary>
    private List<LinkTableExternalInputEntry> entries = new List<LinkTableExternalInputEntry>();

    /// <summary>
    /// A name of the node.
    /// </summary>
    private const string nodeName = "EXILTAB";
  }
}
