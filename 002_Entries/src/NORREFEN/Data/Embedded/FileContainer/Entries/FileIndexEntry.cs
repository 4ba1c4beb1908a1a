/*
 * Holds one container index record: an Id, an 8.3 name, the content's Offset and Length in the
 * container, the last write time and date as packed FAT words, a CRC32 of the content and a CRC32
 * of the record itself. FileEntry fills it from disk files or from parsed records and compares
 * both checksums when reading.
 */
using System.Runtime.InteropServices;

namespace NORREFEN.Data.Embedded.FileContainer.Entries
{
  public class FileIndexEntry
  {
    private ushort m_Id;
    /// <summary>
    /// When marshaled, the name is a fixed inline buffer of 13 characters, which holds a
    /// 12-character 8.3 name plus its terminating null.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
    private string m_Name = string.Empty;
    private uint m_Offset;
    private uint m_Length;
    private ushort m_LastWriteTime;
    private ushort m_LastWriteDate;
    private uint m_FileChecksum;
    private uint m_EntryChecksum;

    public ushort Id
    {
      get
      {
        return m_Id;
      }
      set
      {
        m_Id = value;
      }
    }

    public string Name
    {
      get
      {
        return m_Name;
      }
      set
      {
        m_Name = value;
      }
    }

    public uint Offset
    {
      get
      {
        return m_Offset;
      }
      set
      {
        m_Offset = value;
      }
    }

    public uint Length
    {
      get
      {
        return m_Length;
      }
      set
      {
        m_Length = value;
      }
    }

    public ushort LastWriteTime
    {
      get
      {
        return m_LastWriteTime;
      }
      set
      {
        m_LastWriteTime = value;
      }
    }

    public ushort LastWriteDate
    {
      get
      {
        return m_LastWriteDate;
      }
      set
      {
        m_LastWriteDate = value;
      }
    }

    public uint FileChecksum
    {
      get
      {
        return m_FileChecksum;
      }
      set
      {
        m_FileChecksum = value;
      }
    }

    public uint EntryChecksum
    {
      get
      {
        return m_EntryChecksum;
      }
      set
      {
        m_EntryChecksum = value;
      }
    }
  }
}
