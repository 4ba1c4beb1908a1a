using System;
using System.Collections.Generic;
using System.Collections;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data.Comparer
{
    /// <summary>
    /// Compares layers by their string representation, ignoring case
    /// </summary> 
    public class LayerComparer : IComparer<SelraTorLayer>
    {
        public static LayerComparer Default { get; } = new LayerComparer();
        #region Constructor
        private LayerComparer()
        {
        }
        #endregion
        #region Methods
        /// <summary>
        /// The order depends on whatever SelraTorLayer.ToString returns. Ordinal with case ignored
        /// is the same under any culture.
        /// </summary>
        public int Compare(SelraTorLayer x, SelraTorLayer y)
        {
            // A null layer counts as equal to anything.
            if (x == null || y == null)
            {
                return 0;
            }
            return string.Compare(x.ToString(), y.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
