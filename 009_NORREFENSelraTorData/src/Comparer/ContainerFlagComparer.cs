/*
 * Orders SelraTorContainerFlag values by their Index through one shared comparer instance, and
 * treats a null on either side as equal to anything.
 */
using NORREFEN.SelraTor.Data.Elements;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NORREFEN.SelraTor.Data.Comparer
{
    public class ContainerFlagComparer : IComparer<SelraTorContainerFlag>

    {
        /// <summary>
        /// The constructor is private, so this instance is the only one and callers pass it
        /// wherever an IComparer of flags is wanted.
        /// </summary>
        public static ContainerFlagComparer Default { get; } = new ContainerFlagComparer();

        #region Constructor

        private ContainerFlagComparer() { }

        #endregion

        #region IComparer<SelraTorContainerFlag> Members

        public int Compare(SelraTorContainerFlag x, SelraTorContainerFlag y)
        {
            // Neither null sorts first or last: the pair is reported as equal.
            if (object.ReferenceEquals(x, null) == true || object.ReferenceEquals(y, null) == true)
            {
                return 0;
            }

            int result;

            // The sign follows Index.CompareTo, so a flag with Index 2 against one with Index 5
            // gives a negative value and sorts first.
            result = x.Index.CompareTo(y.Index);
            return result;
        }

        #endregion
    }
}
