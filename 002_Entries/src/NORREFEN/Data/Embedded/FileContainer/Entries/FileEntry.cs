/*
 * Pairs one container entry's index record with its content bytes. An entry comes from a disk file
 * through the public constructor, from a container image through ReadEntry, which verifies the
 * record and content CRCs, or from CreateTerminator as an end marker. SaveFile writes the content
 * under the recorded name and restores the stored FAT timestamp. An entry read with indexOnly set
 * has no Data, so SaveFile throws for it until Data is assigned.
 */
using NORREFEN.Common;
using NORREFEN.Common.IO;
using NORREFEN.Common.Security.Cryptography;
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Permissions;

namespace NORREFEN.Data.Embedded.FileContainer.Entries
{
  [DebuggerDisplay("Name = {Entry.Name}, Offset = {Entry.Offset}, Length = {Entry.Length}, IsTerminator = {IsTerminator}")]
  public class FileEntry
  {
    /// <summary>
    /// Largest ushort value; an index record with this Id marks the terminator rather than a file.
    /// </summary>
    private const ushort TERMINATOR_ID = 65535;
    private FileIndexEntry m_IndexEntry;
    private byte[] m_Data;

    public FileIndexEntry IndexEntry
    {
      get
      {
        return m_IndexEntry;
      }
      set
      {
        m_IndexEntry = value;
      }
    }

    public byte[] Data
    {
      get
      {
        return m_Data;
      }
      set
      {
        m_Data = value;
      }
    }

    public bool IsTerminator
    {
      get
      {
        if (m_IndexEntry == null)
          return false;
        return m_IndexEntry.Id == TERMINATOR_ID;
      }
    }

    private FileEntry()
    {
    }

    /// <summary>
    /// Reads the whole file into memory and records its 8.3 name, byte count, last write time as
    /// packed FAT time and date words, and a CRC32 of the content; Offset and Id keep their default
    /// of zero.
    /// </summary>
    public FileEntry(string fileName)
    {
      m_Data = File.ReadAllBytes(fileName);
      FileInfo fileInfo = new FileInfo(fileName);
      m_IndexEntry = new FileIndexEntry();
      m_IndexEntry.Name = fileName.GetEightPointThreeFileName();
      m_IndexEntry.Length = (uint) m_Data.Length;

      ushort fatTime;
      ushort fatDate;

      fileInfo.LastWriteTime.GetFATDateTimeFromDateTime(out fatTime, out fatDate);
      m_IndexEntry.LastWriteTime = fatTime;
      m_IndexEntry.LastWriteDate = fatDate;
      m_IndexEntry.FileChecksum = (uint) NORREFEN.Common.Security.Cryptography.CRC32.Calculate(m_Data, 0, m_Data.Length);
    }

    public bool SaveFile(string outputFolderName, out string errorMessage)
    {
      if (string.IsNullOrEmpty(outputFolderName))
        throw new ArgumentNullException("string is null or empty", nameof (outputFolderName));
      if (this.m_Data == null)
        throw new InvalidOperationException("Unable to save file without file data");

      // Catches Data replaced after the index was built, since the written file would then
      // disagree with the recorded Length.
      if (Data.Length != IndexEntry.Length)
        throw new InvalidOperationException("FileData length differs from IndexEntry length");
      if (IsTerminator)
        throw new InvalidOperationException("This is a terminator file entry");

      errorMessage = null;

      // I/O failures and names rejected by GetPathInFolder come back as a false result with
      // errorMessage set instead of propagating.
      try
      {
        string path = GetPathInFolder(outputFolderName, IndexEntry.Name);
        File.WriteAllBytes(path, m_Data);
        File.SetLastWriteTime(path, NORREFEN.Common.DateTimeOperations.GetDateTimeFromFATDateTime(IndexEntry.LastWriteTime, IndexEntry.LastWriteDate));
      }
      catch (Exception ex)
      {
        errorMessage = ex.Message;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Throws unless fileName resolves strictly inside the folder. Example: folder C:\work\out\
    /// with name ..\x gives C:\work\x, which lacks the prefix; an empty name resolves to the folder
    /// itself and fails the length test.
    /// </summary>
    private static string GetPathInFolder(string folderName, string fileName)
    {
      string baseFolder = Path.GetFullPath(folderName);
      // The trailing separator keeps a sibling such as C:\work\outer from passing the prefix
      // check.
      if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
        baseFolder += Path.DirectorySeparatorChar;
      string path = Path.GetFullPath(Path.Combine(baseFolder, fileName ?? string.Empty));
      if (!path.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase) || path.Length == baseFolder.Length)
        throw new InvalidOperationException("File name " + fileName + " does not denote a file within the output folder");
      return path;
    }

    /// <summary>
    /// Builds the end marker: empty data and an index record whose only set field is the terminator
    /// Id.
    /// </summary>
    internal static FileEntry CreateTerminator()
    {
      return new FileEntry()
      {
        m_Data = new byte[0],
        m_IndexEntry = new FileIndexEntry()
        {
          Id = TERMINATOR_ID
        }
      };
    }

    /// <summary>
    /// Returns null with endPosition unchanged when fewer than FileEntrySize bytes remain;
    /// otherwise endPosition is the byte after the record, so callers can walk records in sequence.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    internal static FileEntry ReadEntry(byte[] data, int startPosition, FileIndexEntryLayout formatInfo, bool indexOnly, out int endPosition)
    {
      if (data == null)
        throw new ArgumentNullException("argument is null", nameof (data));
      if (formatInfo == null)
        throw new ArgumentNullException("argument is null", nameof (formatInfo));
      
      byte[] destinationArray = new byte[formatInfo.FileEntrySize];
      if (startPosition + formatInfo.FileEntrySize > data.Length)
      {
        endPosition = startPosition;
        return null;
      }

      Buffer.BlockCopy(data, startPosition, destinationArray, 0, formatInfo.FileEntrySize);

      FileEntry fileEntry = new FileEntry();
      fileEntry.IndexEntry = formatInfo.ParseEntry(destinationArray);

      // The record CRC covers every byte of the raw record except the last four.
      if (fileEntry.IndexEntry.EntryChecksum != (uint) NORREFEN.Common.Security.Cryptography.CRC32.Calculate(destinationArray, 0, destinationArray.Length - 4))
        throw new InvalidChecksumException("Header checksum invalid at address " + startPosition.ToString() + ", file name " + fileEntry.IndexEntry.Name);

      endPosition = startPosition + formatInfo.FileEntrySize;
      // Offset indexes data from its start, so the content must end within the whole array.
      if (fileEntry.IndexEntry.Offset + fileEntry.IndexEntry.Length > data.Length)
        throw new Exception("File entry range is no within file container");

      if (!indexOnly)
      {
        fileEntry.Data = new byte[(int) fileEntry.IndexEntry.Length];
        Buffer.BlockCopy(data, (int) fileEntry.IndexEntry.Offset, fileEntry.Data, 0, (int) fileEntry.IndexEntry.Length);

        uint fileChecksum = (uint) NORREFEN.Common.Security.Cryptography.CRC32.Calculate(fileEntry.Data, 0, fileEntry.Data.Length);
        if (fileEntry.IndexEntry.FileChecksum != fileChecksum)
          throw new InvalidChecksumException("File checksum invalid for extracted file " + fileEntry.IndexEntry.Name);
      }
      return fileEntry;
    }
  }
}
