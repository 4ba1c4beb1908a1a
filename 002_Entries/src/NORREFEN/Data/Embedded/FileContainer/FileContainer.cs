using NORREFEN.Data.Embedded.FileContainer.Entries;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using NORREFEN.Common.Runtime.InteropServices;
using System.Security.Permissions;

namespace NORREFEN.Data.Embedded.FileContainer
{
  /// <summary>
  /// Binary file container: the magic identifier ("ACXFCv" and the version), the index entries of
  /// the files sorted by name, the terminator entry (id 65535), then the data of the files in index
  /// order. Each index entry holds the CRC32 of its own bytes and of its file's data.
  /// </summary>
  public static class FileContainer
  {
    /// <summary>
    /// Layouts are made once per version, because each one emits its own entry type.
    /// </summary>
    private static readonly Dictionary<int, FileIndexEntryLayout> Layouts = new Dictionary<int, FileIndexEntryLayout>();

    private static FileIndexEntryLayout GetLayout(int version)
    {
      lock (Layouts)
      {
        FileIndexEntryLayout layout;
        if (!Layouts.TryGetValue(version, out layout))
        {
          // Entries are written in host byte order and aligned to 4 bytes, like the tables that
          // are packed into the container.
          layout = new FileIndexEntryLayout(version, false, PackingSize.Size4);
          Layouts.Add(version, layout);
        }
        return layout;
      }
    }

    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public static bool Create(string containerFileName, string[] fileNames, int version, ref string errorMessage)
    {
      try
      {
        FileIndexEntryLayout layout = GetLayout(version);
        List<FileEntry> entries = fileNames.Select(fileName => new FileEntry(fileName)).ToList();
        entries.Add(FileEntry.CreateTerminator());
        entries.Sort(new FileEntryComparer());

        uint offset = (uint) (layout.MagicIdentifierData.Length + entries.Count * layout.FileEntrySize);
        using (FileStream stream = new FileStream(containerFileName, FileMode.Create, FileAccess.Write))
        {
          stream.Write(layout.MagicIdentifierData, 0, layout.MagicIdentifierData.Length);
          for (int i = 0; i < entries.Count; i++)
          {
            FileIndexEntry indexEntry = entries[i].IndexEntry;
            if (!entries[i].IsTerminator)
            {
              indexEntry.Id = (ushort) i;
              indexEntry.Offset = offset;
              offset += indexEntry.Length;
            }
            byte[] entryData = GetEntryData(layout, indexEntry);
            stream.Write(entryData, 0, entryData.Length);
          }
          foreach (FileEntry entry in entries)
            stream.Write(entry.Data, 0, entry.Data.Length);
        }
      }
      catch (Exception ex)
      {
        errorMessage = ex.Message;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Reads every file of a container and verifies the magic identifier and all checksums.
    /// </summary>
    /// <exception cref="NORREFEN.Common.Security.Cryptography.InvalidChecksumException">An entry or a file is damaged.</exception>
    /// <exception cref="InvalidDataException">The file is no container of this version, or it ends before its terminator.</exception>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public static List<FileEntry> Read(string containerFileName, int version)
    {
      FileIndexEntryLayout layout = GetLayout(version);
      byte[] data = File.ReadAllBytes(containerFileName);
      byte[] magic = layout.MagicIdentifierData;
      if (data.Length < magic.Length || !data.Take(magic.Length).SequenceEqual(magic))
        throw new InvalidDataException("File " + containerFileName + " is no file container of version " + version.ToString());

      List<FileEntry> entries = new List<FileEntry>();
      int position = magic.Length;
      while (true)
      {
        FileEntry entry = FileEntry.ReadEntry(data, position, layout, false, out position);
        if (entry == null)
          throw new InvalidDataException("File container " + containerFileName + " ends before its terminator entry");
        if (entry.IsTerminator)
          return entries;
        entries.Add(entry);
      }
    }

    /// <summary>
    /// Verifies a container and writes its files into a folder.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public static bool Extract(string containerFileName, int version, string outputFolderName, ref string errorMessage)
    {
      try
      {
        List<FileEntry> entries = Read(containerFileName, version);
        Directory.CreateDirectory(outputFolderName);
        foreach (FileEntry entry in entries)
        {
          if (!entry.SaveFile(outputFolderName, out errorMessage))
            return false;
        }
      }
      catch (Exception ex)
      {
        errorMessage = ex.Message;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Marshals an index entry in the layout and puts its checksum over all but the last four
    /// bytes into those bytes (the entry checksum field), as FileEntry.ReadEntry checks it.
    /// </summary>
    private static byte[] GetEntryData(FileIndexEntryLayout layout, FileIndexEntry indexEntry)
    {
      object alignedEntry = Activator.CreateInstance(layout.Type);
      indexEntry.CopyAllPossibleFieldsTo(alignedEntry);
      byte[] entryData = alignedEntry.ToBytes(layout.InvertEndianness, layout.Alignment);

      indexEntry.EntryChecksum = (uint) NORREFEN.Common.Security.Cryptography.CRC32.Calculate(entryData, 0, entryData.Length - 4);
      byte[] checksumData = BitConverter.GetBytes(layout.InvertEndianness ? indexEntry.EntryChecksum.InvertEndianness() : indexEntry.EntryChecksum);
      Buffer.BlockCopy(checksumData, 0, entryData, entryData.Length - 4, 4);
      return entryData;
    }
  }
}
