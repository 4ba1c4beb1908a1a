using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    ///     Class to define helper extensions.
    /// </summary>
    public static class DragDropLayer
    {
        #region  ! PRIVATE CONSTANTS  !

        #endregion

        #region ! PRIVATE MEMBERS !

        private static Size _minDragSize;

        #endregion

        #region  ! EXTENSION  !

        /// <summary>
        ///     Gets the new size of the minimum draw frame that will initiate drag and drop operation.
        /// </summary>
        public static Size MinDragSize
        {
            get
            {
                // Size.Empty marks the value as not yet computed, so the system metrics are read
                // once on first access and then cached for the process.
                if (_minDragSize == Size.Empty)
                {
                    var dragSize = SystemInformation.DragSize;
                    var doubleClickSize = SystemInformation.DoubleClickSize;

                    _minDragSize.Width  = Math.Max(dragSize.Width, doubleClickSize.Width);
                    _minDragSize.Height = Math.Max(dragSize.Height, doubleClickSize.Height);
                }
                var result = _minDragSize;
                return result;
            }
        }

        /// <summary>
        /// Determines whether the minimum drag size exceeded by values of the given Point structure. 
        /// </summary>
        /// <param name="start">Start drag position.</param>
        /// <param name="end">Other drag position.</param>
        /// <returns>True - if minimum drag size was exceeded; otherwise - false.</returns>
        public static bool MinDragSizeExceeded(Point start, Point end)
        {
            // Each axis is compared against half the cached size, so with a 4x4 drag size a move
            // of 2 pixels on either axis already counts as a drag.
            var result = Math.Abs(start.X - end.X) >= MinDragSize.Width / 2 ||
                         Math.Abs(start.Y - end.Y) >= MinDragSize.Height / 2;
            return result;
        }

        #endregion
    }
}
