/*
 * Orders function block catalogues by their namespace-qualified names, comparing ordinal and
 * ignoring case, so the result does not vary with culture. The shared Default instance serves all
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data.Comparer
{
    /// <summary>
    /// Compares function block catalogues by their name including namespace, ignoring case
    /// </summary> 
    public class   FunctionBlockCatalogueComparer : IComparer<SelraTorFunctionBlockCatalogue>
    {
        public static FunctionBlockCatalogueComparer Default { get; } = new FunctionBlockCatalogueComparer();
        #region Constructor
        private FunctionBlockCatalogueComparer()
        {
        }
        #endregion
        #region Methods
        public int Compare(SelraTorFunctionBlockCatalogue x, SelraTorFunctionBlockCatalogue y)
        {
            // A null on either side counts as equal instead of sorting first.
            if (x == null || y == null)
            {
                return 0;
            }
            // With ordinal comparison and case ignored, "ab" and "AB" tie.
            return string.Compare(x.ToStringWithNamespace(), y.ToStringWithNamespace(), StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
