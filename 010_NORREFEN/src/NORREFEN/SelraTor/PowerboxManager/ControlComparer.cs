/*
 * Orders controls for a sort. When both controls are ClientInformationControl, they compare by
 * ClientName in the direction fixed at construction; otherwise they compare by Name. Every
 * comparison is ordinal, so "B" sorts before "a".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.PowerboxManager
{
  /// <summary>
  /// Simple comparer to sort
  /// </summary>
  internal class ControlComparer : IComparer<Control>
  {
    private Sorting mSorting;

    public ControlComparer(Sorting sorting)
    {
      this.mSorting = sorting;
    }

    #region IComparer

    public int Compare(Control x, Control y)
    {
      var cx = x as ClientInformationControl;
      var cy = y as ClientInformationControl;

      // A mixed pair, where only one control is a client control, also falls back to Name, so
      // ClientName is used only when both sides have it.
      if (cx == null || cy == null)
        return string.Compare(x.Name, y.Name, StringComparison.Ordinal);

      switch (this.mSorting)
      {
        case Sorting.Asc:
          return string.Compare(cx.ClientName, cy.ClientName, StringComparison.Ordinal);
        case Sorting.Desc:
          return string.Compare(cy.ClientName, cx.ClientName, StringComparison.Ordinal);
        default:
          return string.Compare(x.Name, y.Name, StringComparison.Ordinal);
      }
    }

    #endregion IComparer
  }
}
