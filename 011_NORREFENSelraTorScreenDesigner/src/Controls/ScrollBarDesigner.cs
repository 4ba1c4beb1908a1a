using System;
using System.Drawing;
using System.Windows.Forms.Design;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    /// Designer that pins scroll bars placed inside a scrollable parent and lets clicks inside
    /// their display area reach the control at design time.
    /// </summary>
    public class ScrollBarDesigner : ControlDesigner
    {
        #region Public Properties
        /// <summary>
        /// Gets the selection rules that indicate the movement capabilities of a component.
        /// </summary>
        public override SelectionRules SelectionRules
        {
            get
            {
                SelectionRules selectionRules;

                // Inside a ScrollableControl the bar cannot be moved or resized; elsewhere the
                // default rules apply.
                if (Control.Parent is ScrollableControl)
                    selectionRules = SelectionRules.None;
                else
                    selectionRules = base.SelectionRules;

                return selectionRules;
            }
        }
        #endregion Public Properties

        #region Protected Methods
        /// <summary>
        /// Determines if the specified point overlaps the specified position.
        /// </summary>
        /// <returns>
        /// <c>True</c> if this part is under the specified point; otherwise, <c>false</c>.
        /// </returns>
        protected override bool GetHitTest(Point point)
        {
            bool fHit;

            if (ParentComponent is ScrollableControl)
            {
                // The incoming point is in screen coordinates, so it is converted before testing
                // against the client-relative display rectangle.
                point = Control.PointToClient(point);
                Rectangle displayRectangle = Control.DisplayRectangle;

                // Any point inside the display rectangle counts as a hit, so the control gets the
                // mouse instead of the designer starting a selection drag.
                if (displayRectangle.Contains(point))
                    fHit = true;
                else
                    fHit = base.GetHitTest(point);
            }
            else
                fHit = base.GetHitTest(point);

            return fHit;
        }
        #endregion Protected Methods
    }
}
