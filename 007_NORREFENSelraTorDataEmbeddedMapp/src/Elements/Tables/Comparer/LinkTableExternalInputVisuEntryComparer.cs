using System.Collections.Generic;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Comparer
{
    /// <summary>
    /// Orders visu inputs by connector id, then destination offset, so the controller can look up a connector by binary search.
    /// </summary>
    public class LinkTableExternalInputVisuEntryComparer : IComparer<LinkTableExternalInputVisuEntry>
    {
        public int Compare(LinkTableExternalInputVisuEntry x, LinkTableExternalInputVisuEntry y)
        {
            if (ReferenceEquals(x, y))
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;

            int result = x.ConnectorId.CompareTo(y.ConnectorId);
            if (result == 0)
                result = x.DestinationLocalFullFunctionBlockImageOffset.CompareTo(y.DestinationLocalFullFunctionBlockImageOffset);
            return result;
        }
    }
}
