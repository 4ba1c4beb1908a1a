using System.Collections.Generic;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Comparer
{
    /// <summary>
    /// Orders internal links by destination block (its call order), then destination and source offset, so a block's inputs are copied together before it runs.
    /// </summary>
    public class LinkTableInternalInputEntryComparer : IComparer<LinkTableInternalInputEntry>
    {
        public int Compare(LinkTableInternalInputEntry x, LinkTableInternalInputEntry y)
        {
            if (ReferenceEquals(x, y))
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;

            int result = x.DestinationLocalFunctionBlockId.CompareTo(y.DestinationLocalFunctionBlockId);
            if (result == 0)
                result = x.DestinationLocalFullFunctionBlockImageOffset.CompareTo(y.DestinationLocalFullFunctionBlockImageOffset);
            if (result == 0)
                result = x.SourceLocalFullFunctionBlockImageOffset.CompareTo(y.SourceLocalFullFunctionBlockImageOffset);
            return result;
        }
    }
}
