/*
 * Sorts design items so that non-container items come before SelraTorContainer items. Two items of
 * the same kind compare equal, so only a stable sort keeps their input order. The shared Default
 * instance serves all callers.
 */
using System.Collections.Generic;
using System.Collections;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data.Comparer
{
    /// <summary>
    /// Orders design items so that plain items come before containers
    /// </summary> 
    public class DesignItemComparer: IComparer<DesignItem>
    {
        public static DesignItemComparer Default { get; } = new DesignItemComparer();
       
        #region Constructor
        private DesignItemComparer()
        {
        }
        #endregion


        #region Methods

        public int Compare(DesignItem x, DesignItem y)
        {
            // A null on either side counts as equal.
            if (x == null || y == null)
            {
                return 0;
            }
            bool isContainerX = x is SelraTorContainer;
            bool isContainerY = y is SelraTorContainer;
            if (!isContainerX && !isContainerY)
            {
                return 0;
            }
            if (isContainerX && isContainerY)
            {
                return 0;
            }
            // Only a mixed pair decides the order: the plain item ranks first (-1) and the
            // container second (1).
            if (!isContainerX && isContainerY)
            {
                return -1;
            }
            return 1;
        }

        #endregion
    }
}
