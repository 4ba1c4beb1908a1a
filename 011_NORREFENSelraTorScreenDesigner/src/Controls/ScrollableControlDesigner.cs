#region Using Directives

using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

#endregion

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    /// This component is a designer for the ToolStripControlHost-derivative that will contain a scrolling object.  When
    /// added to the Toolbox, it will allow a user to place a similar object directly in a form, without having to remember
    /// to wrap it in a ToolStripControlHost-derivative.
    /// </summary>
    public class ScrollableControlDesigner : ParentControlDesigner
    {
        #region Public Methods

        /*
         * Public Methods
         */

        /// <summary>
        /// Initializes the designer with the service provider that is passed to it.  It is also passed the component from the
        /// Toolstrip (the ToolStripControlHost-derivative) that the designer is for.
        /// </summary>
        /// <param name="component">The component from the Toolstrip (ToolStripControlHost-derivative) that the designer is for.</param>
        public override void Initialize(System.ComponentModel.IComponent component)
        {
            ScrollableControl control;
        
            base.Initialize(component);
        
            control = Control as ScrollableControl;
        
            if (control != null)
            {
                control.Scroll += TriggerSelection;
            }
        }
        #endregion

        #region Protected Properties

        /*
         * Protected Properties
         */

        /// <summary>
        /// This provides the pen used to draw the control's border and lends visibility to the ToolStripControl even when the
        /// controlContained does not have a visible border.
        /// </summary>
        protected Pen BorderPen
        {
            get
            {
                // Dark backgrounds, with brightness below 0.5, get a lighter outline and bright
                // ones a darker outline, so the dashes stay visible against either.
                return new Pen(Control.BackColor.GetBrightness() < 0.5 ? ControlPaint.Light(Control.BackColor) : ControlPaint.Dark(Control.BackColor))
                                   {
                                       DashStyle = DashStyle.Dash
                                   };
            }
        }

        #endregion
                        
        #region Internal Methods

        /*
         * Internal Methods
         */

        /// <summary>
        /// Handles the PaintAdornments event in order to draw the dashed border around the ToolStripControlHost-derivative.
        /// </summary>
        /// <param name="pe">The instance containing the event data.</param>
        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            // Adornments are painted after the control and its children, so the outline sits on
            // top of the control's own content.
            base.OnPaintAdornments(pe);

            DrawBorder(pe.Graphics);
        }

        /// <summary>
        /// Handles the HitTest event in order to ensure that a Click on the scrollbars allows events to be passed to the
        /// contained control.
        /// </summary>
        /// <param name="point">The Point to test for hits</param>
        /// <returns>True if the componentContext point is within a hit area, otherwise false.</returns>
        protected override bool GetHitTest(Point point)
        {
            bool      hitVertical = false, hitHorizontal = false;
            Rectangle bounds;
            bool      hitTest = true;
            ScrollableControl control = Control as ScrollableControl;

            if (control != null)
            {
                if (control.VerticalScrollBar != null && control.VerticalScrollBar.Visible)
                {
                    bounds        = control.VerticalScrollBar.ClientRectangle;
                    // The point is converted into the scrollbar's own client coordinates before
                    // being tested against its client rectangle.
                    hitVertical   = bounds.Contains(control.VerticalScrollBar.PointToClient(point));
                }

                // The horizontal bar is tested only when the vertical one was missed; one hit is
                // enough to pass the click to the control.
                if (!hitVertical && control.HorizontalScrollBar != null && control.HorizontalScrollBar.Visible)
                {
                    bounds          = control.HorizontalScrollBar.ClientRectangle;
                    hitHorizontal   = bounds.Contains(control.HorizontalScrollBar.PointToClient(point));
                }

                hitTest = hitVertical || hitHorizontal;

                // Anywhere outside a visible scrollbar, the default designer decides whether the
                // click goes to the control.
                if (!hitTest)
                {
                    hitTest = base.GetHitTest(point);
                }
            }
            else
            {
                hitTest = base.GetHitTest(point);
            }

            return hitTest;
        }

        #endregion
        #region Private Methods

        /*
         * Private Methods
         */

        /// <summary>
        /// Draws the component's "visible" dashed border around the ToolStripControl container when at least one of its
        /// scrollbars is shown.
        /// </summary>
        /// <param name="graphics">The Graphics object to draw within.</param>
        protected virtual void DrawBorder(Graphics graphics)
        {
            ScrollableControl control;
            Rectangle bounds;
            bool      hideScrolls;

            if (!Control.Visible)
            {
                return;
            }

            control = Control as ScrollableControl;

            // A null scrollbar skips the outline even when the other bar is shown; the outline
            // appears only when both bars exist and at least one is visible.
            hideScrolls = (control == null) || (control.VerticalScrollBar == null) || (control.HorizontalScrollBar == null) ||
                          (!control.VerticalScrollBar.Visible && !control.HorizontalScrollBar.Visible);

            if (hideScrolls)
            {
                return;
            }

            bounds = Control.ClientRectangle;

            // Padding is subtracted from the size only and the origin stays put, so the outline
            // shrinks toward the top-left corner.
            bounds.Width  -= Control.Padding.Horizontal;
            bounds.Height -= Control.Padding.Vertical;

            // Removing the bar's width keeps the dashed edge inside the scrolled area rather than
            // across the bar.
            if (control.VerticalScrollBar != null && control.VerticalScrollBar.Visible)
            {
                bounds.Width -= control.VerticalScrollBar.Width;
            }
            if (control.HorizontalScrollBar != null && control.HorizontalScrollBar.Visible)
            {
                bounds.Height -= control.HorizontalScrollBar.Height;
            }

            // DrawRectangle covers Width + 1 by Height + 1 pixels; without this step the right and
            // bottom edges fall one pixel outside the area, for example a 100 by 50 area would be
            // outlined 101 by 51.
            bounds.Width--;
            bounds.Height--;

            // Each read of BorderPen creates a new pen, so it is disposed here after one use.
            using (Pen borderPen = BorderPen)
            {
                graphics.DrawRectangle(borderPen, bounds);
            }
        }

        /// <summary>
        /// Handles the  Scroll event for scrollable Controls contained in the ToolStripControlHost-derivative.  This clears
        /// the current selection and refreshes the contained control when a user scrolls it.
        /// </summary>
        /// <param name="sender">The Control that generated the event.</param>
        /// <param name="e">The event data.</param>
        private void TriggerSelection(object sender, ScrollEventArgs e)
        {
            ScrollableControl        control;
            ISelectionService        selectionService;
            bool                     selected;

            selectionService = GetService(typeof(ISelectionService)) as ISelectionService;

            // With no selection service or nothing selected, the selection is left alone.
            selected   = selectionService != null ? selectionService.GetSelectedComponents().Count > 0 : false;

            if (selected)
            {
                // Passing null clears the designer's current selection.
                selectionService.SetSelectedComponents(null);
            }

            control    = sender as ScrollableControl;

            if (control != null)
            {
                // Update paints pending invalid regions at once, and Invalidate then queues a full
                // repaint of the scrolled control.
                control.Update();

                control.Invalidate();
            }
        }
        #endregion
    }
}
