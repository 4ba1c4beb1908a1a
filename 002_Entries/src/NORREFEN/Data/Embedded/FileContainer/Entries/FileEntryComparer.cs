/*
 * Orders entries by index name with culture-sensitive string comparison and places terminator
 * entries after all others, so the end marker sorts last.
 */
using System.Collections.Generic;

namespace NORREFEN.Data.Embedded.FileContainer.Entries
{
  public class FileEntryComparer : IComparer<FileEntry>
  {
    public int Compare(FileEntry x, FileEntry y)
    {
      if (x.IsTerminator)
        return 1;
      if (y.IsTerminator)
        return -1;
      return x.IndexEntry.Name.CompareTo(y.IndexEntry.Name);
    }
  }
}
