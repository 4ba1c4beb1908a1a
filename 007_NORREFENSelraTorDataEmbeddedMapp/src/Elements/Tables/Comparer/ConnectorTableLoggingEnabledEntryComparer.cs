/*
 * Compares logging table entries so a sort puts nulls first, then orders by ascending connector id
 * and, for equal ids, by ascending source offset.
 */
using System.Collections.Generic;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Comparer
{
    /// <summary>
    /// Orders logged connectors by connector id, then source offset.
    /// </summary>
    public class ConnectorTableLoggingEnabledEntryComparer : IComparer<ConnectorTableLoggingEnabledEntry>
    {
        public int Compare(ConnectorTableLoggingEnabledEntry x, ConnectorTableLoggingEnabledEntry y)
        {
            // The same reference, both null included, counts as equal.
            if (ReferenceEquals(x, y))
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;

            int result = x.ConnectorId.CompareTo(y.ConnectorId);
            // Only equal ids reach the offset; ids 5 and 5 with offsets 8 and 4 return a positive
            // result.
            if (result == 0)
                result = x.SourceLocalFullFunctionBlockImageOffset.CompareTo(y.SourceLocalFullFunctionBlockImageOffset);
            return result;
        }
    }
}
