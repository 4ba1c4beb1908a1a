/*
 * Gives the spreadsheet fixed answers to touch-gesture queries. Scroll conversion returns its
 * input, drag selection never begins, press-and-hold is reported as supported, and no default
 * gesture action runs. No method reads its element, orientation, modifier keys, point or event
 * arguments, so every result is the same whatever the input.
 */
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;
using Infragistics.Win.UltraWinSpreadsheet.UIElements;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSpreadsheet
{
    internal static class GestureConsumer
    {
        #region ConvertItemsToScrollUnits

        /// <summary>
        /// One item counts as one scroll unit in either orientation; for example, 3 items give 3
        /// units.
        /// </summary>
        public static int ConvertItemsToScrollUnits(UIElement containerElement, Orientation orientation, int items)
            => items;
        #endregion //ConvertItemsToScrollUnits

        #region StartDragSelection
        public static bool StartDragSelection(UIElement containerElement, Keys modifierKeys, out IEnumerable<ISelectableItem> initialSelection, out Type selectableItemType)
        {
            // Both out values are set to null so they are assigned on return; the false result
            // tells the caller that no drag selection started.
            initialSelection = null;
            selectableItemType = null;
            return false;
        }
        #endregion //StartDragSelection

        #region SupportsPressAndHold
        public static bool SupportsPressAndHold(UltraSpreadsheet spreadsheet, Point clientPos)
            => true;
        #endregion //SupportsPressAndHold

        #region PerformDefaultAction

        public static bool PerformDefaultAction(GestureEventArgs eventArgs)
            => false;
        #endregion //PerformDefaultAction
    }
}
