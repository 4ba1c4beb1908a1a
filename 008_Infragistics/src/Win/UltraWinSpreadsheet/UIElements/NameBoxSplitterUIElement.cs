using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSpreadsheet.UIElements
{
    /// <summary>
    /// A <see cref="UIElement"/> that is used to split the 'NameBox' from the 'FormulaTextBox'.
    /// </summary>
    public class NameBoxSplitterUIElement : SplitterUIElement
    {
        #region Member Variables
        /// <summary>
        /// The name box width captured when a drag starts. Every delta during the drag is measured
        /// from this value, not added up step by step.
        /// </summary>
        private int originalNameBoxWidth;
        #endregion Member Variables

        #region Constructor/Initializer
        /// <summary>
        /// Initializes a new instance of the <see cref="NameBoxSplitterUIElement"/> class.
        /// </summary>
        /// <param name="parent">The parent of the element.</param>
        public NameBoxSplitterUIElement( UIElement parent )
            : base( parent, true )
        {
        }
        #endregion Constructor/Initializer

        #region Methods

        #region Overrides

        #region ApplyAdjustment

        /// <summary>
        /// Applies the adjustment
        /// </summary>
        /// <param name="delta">The to add to or subtract from the element location or size.</param>
        public override void ApplyAdjustment(System.Drawing.Point delta)
        {
        }
        #endregion ApplyAdjustment

        #region BorderStyle

        /// <summary>
        /// Gets or sets the border style for the element.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.None; }
        }
        #endregion BorderStyle

        #region DrawAdjustmentBarWhileSizing

        /// <summary>
        /// Indicates if the drag bar handle should be drawn while resizing. Defaults to true.
        /// </summary>
        protected override bool DrawAdjustmentBarWhileSizing
        {
            // No bar is drawn while dragging; OnNewDeltaX resizes the name box live instead.
            get { return false; }
        }
        #endregion DrawAdjustmentBarWhileSizing

        #region DrawBackColor
        /// <summary>
        /// Draws the back color that was resolved in InitAppearance with the DCPEN_BGCOLOR option.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
        }
        #endregion DrawBackColor

        #region DrawImageBackground

        /// <summary>
        /// Draws the BackColor with the DCPEN_IMGBG_COLOR option.
        /// </summary>
        /// <param name="drawParams">UIElementDrawParams structure to pass to imaging.DrawRect call, modified to pass the DCPEN_IMGBG_COLOR option</param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
        }
        #endregion DrawImageBackground

        #region DrawImage
        /// <summary>
        /// Draws the element image.
        /// </summary>
        /// <param name="drawParams">UIElementDrawParams structure</param>
        /// <remarks>
        /// The appearance image is drawn if there is one, otherwise the cached name box splitter image is drawn.
        /// </remarks>
        protected override void DrawImage(ref UIElementDrawParams drawParams)
        {
            // The element image is resolved against the control's image list, if the control
            // provides one.
            IImageListProvider imageListProvider = this.Control as IImageListProvider;
            ImageList imageList = imageListProvider != null ? imageListProvider.ImageList : null;

            System.Drawing.Image image = drawParams.AppearanceData.GetImage(imageList);

            // Fall back to the NameBoxSplitterImage.
            if (image == null)
                image = SpreadsheetUtilities.GetCachedImage(CachedImages.NameBoxSplitterImage);

            // Nothing is drawn if neither the appearance nor the image cache supplies an image.
            if (image != null) // Sanity check
            {
                Rectangle clientRect = this.RectInsideBorders;
                Rectangle imageRect = new Rectangle(Point.Empty, image.Size);

                // The image keeps its natural size and is only aligned within the client
                // rectangle, following the appearance alignments.
                Infragistics.Win.DrawUtility.AdjustHAlign(drawParams.AppearanceData.ImageHAlign, ref imageRect, clientRect);
                Infragistics.Win.DrawUtility.AdjustVAlign(drawParams.AppearanceData.ImageVAlign, ref imageRect, clientRect);

                drawParams.DrawImage(image, imageRect, false, null);
            }
        }
        #endregion DrawImage

        #region GetAdjustableCursor

        /// <summary>
        /// Gets the cursor for the mouse over a sizeable element.
        /// </summary>
        /// <param name="point">The client point for the mouse</param>
        /// <returns> The cursor for the adjustable element.</returns>
        public override Cursor GetAdjustableCursor(Point point)
        {
            // The base result is thrown away. The resize cursor is shown only where left/right
            // adjustment is supported; everywhere else the result is null.
            base.GetAdjustableCursor(point);

            if (SupportsLeftRightAdjustmentsFromPoint(point))
                return StyleUtilities.GetCursor(this, RoleState.Custom1, Cursors.SizeWE);

            return null;
        }
        #endregion GetAdjustableCursor

        #region InitAppearance

        /// <summary>
        /// Initializes the appearance of the element.
        /// </summary>
        /// <param name="appearance">The AppearanceData to be modified.</param>
        /// <param name="requestedProps">Requested properties.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            FormulaBar formulaBar = SpreadsheetUtilities.GetFormulaBar(this);

            if (formulaBar != null)
            {
                // Resolve the NameBoxSplitterAppearance.
                formulaBar.ResolveNameBoxSplitterAppearance(ref appearance, ref requestedProps, States.None);
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }
        #endregion InitAppearance

        #region OnElementAdjustmentStart

        /// <summary>
        /// Called when the adjustment is beginning.
        /// </summary>
        /// <param name="isUpDownAdjustment"></param>
        /// <param name="initialUpDownAdjustmentPointInBottomBorder"></param>
        /// <param name="isLeftRightAdjustment"></param>
        /// <param name="initialLeftRightAdjustmentPointInRightBorder"></param>
        protected override void OnElementAdjustmentStart(bool isUpDownAdjustment, bool initialUpDownAdjustmentPointInBottomBorder, bool isLeftRightAdjustment, bool initialLeftRightAdjustmentPointInRightBorder)
        {
            base.OnElementAdjustmentStart(isUpDownAdjustment, initialUpDownAdjustmentPointInBottomBorder, isLeftRightAdjustment, initialLeftRightAdjustmentPointInRightBorder);

            FormulaBarUIElement formulaBarElement = this.GetAncestor(typeof(FormulaBarUIElement)) as FormulaBarUIElement;
            FormulaBar formulaBar = formulaBarElement != null ? formulaBarElement.FormulaBar : null;

            if ( formulaBar != null )
            {
                // If no formula bar ancestor is found, the start width keeps its previous value.
                originalNameBoxWidth = formulaBar.NameBoxWidth;
            }
        }
        #endregion OnElementAdjustmentStart

        #region OnMouseDown

        /// <summary>
        /// Handles MouseDown
        /// </summary>
        /// <param name="e"></param>
        /// <param name="adjustableArea"></param>
        /// <param name="captureMouseForElement"></param>
        /// <returns></returns>
        protected internal override bool OnMouseDown(
            MouseEventArgs e,
            bool adjustableArea,
            ref UIElement captureMouseForElement)
        {
            // If the user double-clicks on the splitter then reset the NameBoxWidth to the default value.
            if (this.Enabled &&
                 e.Button == MouseButtons.Left &&
                 e.Clicks == 2)
            {
                // On a left double click, the reset action is tried. Only when it succeeds is the
                // base mouse-down processing skipped.
                UltraSpreadsheet spreadsheet = SpreadsheetUtilities.GetSpreadsheet(this);

                if (spreadsheet != null &&
                    spreadsheet.PerformAction(UltraSpreadsheetAction.ResetNameBoxWidth))
                {
                    return true;
                }
            }

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion OnMouseDown

        #region OnNewDeltaX

        /// <summary>
        /// Called when the change in mouse position along the X axis is retrieved. MouseMove events are handled in the base.OnElementAdjustmentMouseMove method.
        /// </summary>
        /// <param name="newDeltaX">New AbsoluteInitialSizeAdjustmenetStartX + Delta X</param>
        protected override void OnNewDeltaX(int newDeltaX)
        {
            base.OnNewDeltaX(newDeltaX);

            FormulaBarUIElement formulaBarElement = this.GetAncestor(typeof(FormulaBarUIElement)) as FormulaBarUIElement;
            FormulaBar formulaBar = formulaBarElement != null ? formulaBarElement.FormulaBar : null;

            if (formulaBar != null)
            {
                // The new width is the start width plus the total drag offset. For example, 150
                // plus -20 gives 130.
                int newNameBoxWidth = this.originalNameBoxWidth + newDeltaX;

                // We want to make sure the name box is at LEAST 102 pixels wide and no wider than the
                // the space available - 30 pixels for the formula text box area -
                // 5 pixel margin - 3 pixels for the splitter element - the formula button area. This will ensure that the formula text box area
                // is at least 30 pixels wide.
                newNameBoxWidth = Math.Max(102,
                    newNameBoxWidth);

                // For example, a width of 400 inside the borders with a 60 pixel buttons area
                // leaves 400 - 5 - 30 - 3 - 60 = 302.
                int availableWidth = ((UIElement)formulaBarElement).RectInsideBorders.Width;
                availableWidth -= 5;     // 5 pixel padding between name box splitter and formula button area.
                availableWidth -= 30;      // 30 pixels needed for text box area.
                availableWidth -= 3;        // The width of the name box splitter.
                availableWidth -= formulaBar.GetResolvedButtonsAreaWidth();     // The width of formula button area.

                // The maximum is applied after the 102 minimum, so when there is very little room
                // the maximum wins and the width can fall below 102.
                newNameBoxWidth = Math.Min(availableWidth, newNameBoxWidth);

                formulaBar.NameBoxWidth = newNameBoxWidth;

                // Repaint right away so the name box follows the mouse while dragging.
                this.Control.Update();
            }
        }
        #endregion OnNewDeltaX

        #region UIRole

        /// <summary>
        /// Returns or sets the <see cref="UIRole"/> instance associated with this UIElement.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                UltraSpreadsheet spreadsheet = SpreadsheetUtilities.GetSpreadsheet(this);
                UltraSpreadsheetRole role = spreadsheet?.ComponentRole as UltraSpreadsheetRole;
                
                return role?.GetRole("SpreadsheetFormulaBarNameBoxSplitter");
            }
        }
        #endregion UIRole

        #endregion Overrides

        #endregion Methods
    }
}
