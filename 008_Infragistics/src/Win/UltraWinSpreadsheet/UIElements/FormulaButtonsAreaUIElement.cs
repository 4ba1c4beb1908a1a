using Infragistics.Win.AppStyling;
using System.Drawing;

namespace Infragistics.Win.UltraWinSpreadsheet.UIElements
{
    /// <summary>
    /// A <see cref="UIElement"/> representing the formula buttons area of the <see cref="UltraSpreadsheet"/>.
    /// </summary>
    public class FormulaButtonsAreaUIElement : UIElement
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the FormulaButtonsAreaUIElement class.
        /// </summary>
        /// <param name="parent">The parent of the element.</param>
        public FormulaButtonsAreaUIElement(UIElement parent)
            : base(parent)
        {
        }
        #endregion Constructor

        #region Methods

        #region Public Methods

        #region BorderStyle

        /// <summary>
        /// Gets or sets the border style for the element.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                FormulaBar formulaBar = SpreadsheetUtilities.GetFormulaBar(this);

                if (formulaBar is null)
                {
                    // Falls back to Solid when the element is not hosted under a formula bar.
                    return UIElementBorderStyle.Solid;
                }

                return formulaBar.BorderStyleButtonsAreaResolved;
            }
        }
        #endregion BorderStyle
        #endregion Public Methods

        #region Private/Internal Methods

        #region InitAppearance

        /// <summary>
        /// Initializes the appearance of the element.
        /// </summary>
        /// <param name="appearance">The AppearanceData to be modified.</param>
        /// <param name="requestedProps"> </param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            FormulaBar formulaBar = SpreadsheetUtilities.GetFormulaBar(this);

            if (formulaBar != null)
            {
                // The formula bar's appearance is applied before the base resolution. Values it
                // sets take precedence, and the base only fills in what is still requested.
                formulaBar.ResolveFormulaButtonsAreaAppearance(ref appearance, ref requestedProps, States.None);
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }
        #endregion InitAppearance

        #region PositionChildElements

        /// <summary>
        /// Positions the child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Transfer the child element collection to a temporary reference since we will need it
            // to be able to get preexisting elements off of it before we replace it with our new
            // collection.
            //
            // We don't want elements to be traversed until they are all laid out.

            UIElementsCollection childElements = this.childElementsCollection;
            // The old collection is detached here so that ExtractExistingElement can reuse its
            // button elements. If either early return below is taken, the area is left with no
            // children.
            this.childElementsCollection = null;

            UltraSpreadsheet spreadsheet = SpreadsheetUtilities.GetSpreadsheet(this);

            if (spreadsheet is null)
            {
                return;
            }

            FormulaBar formulaBar = spreadsheet.FormulaBar;

            if (formulaBar is null)
            {
                return;
            }

            // Get a reference to the client area
            Rectangle clientRect = this.RectInsideBorders;
            // Each button is as wide as the resolved formula text box height, so the buttons come
            // out square next to a one-line text box.
            int formulaTextBoxHeight = formulaBar.GetResolvedFormulaTextBoxHeight(1, true);

            // Cancel and confirm are enabled only while a cell is in edit mode, and this is
            // rechecked on every layout pass.
            bool isInEditMode = spreadsheet.IsInEditMode;

            // CANCEL BUTTON
            FormulaBarButtonUIElement cancelButtonUIElement = (FormulaBarButtonUIElement)ExtractExistingElement(childElements, typeof(FormulaBarButtonUIElement), true, FormulaBarButtonType.Cancel);

            if (cancelButtonUIElement is null)
            {
                cancelButtonUIElement = new FormulaBarButtonUIElement(this, FormulaBarButtonType.Cancel);
            }

            // The cancel button is placed 8 pixels in from the left edge. For example, with a
            // client X of 0 and a height of 20, it covers X from 8 to 28.
            Rectangle rect = new(clientRect.X + 8, clientRect.Y, formulaTextBoxHeight, clientRect.Height);

            cancelButtonUIElement.Rect = rect;
            cancelButtonUIElement.Enabled = isInEditMode;

            this.ChildElements.Add(cancelButtonUIElement);

            // ENTER BUTTON
            FormulaBarButtonUIElement enterButtonUIElement = (FormulaBarButtonUIElement)ExtractExistingElement(childElements, typeof(FormulaBarButtonUIElement), true, FormulaBarButtonType.Enter);

            if (enterButtonUIElement is null)
            {
                enterButtonUIElement = new FormulaBarButtonUIElement(this, FormulaBarButtonType.Enter);
            }

            // The enter button starts 8 pixels past the right edge of the cancel button.
            // Continuing the example, it covers X from 36 to 56.
            rect = new Rectangle(rect.Right + 8, clientRect.Y, formulaTextBoxHeight, clientRect.Height);

            enterButtonUIElement.Rect = rect;
            enterButtonUIElement.Enabled = isInEditMode;

            this.ChildElements.Add(enterButtonUIElement);
        }
        #endregion PositionChildElements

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
                
                return role?.GetRole("SpreadsheetFormulaBarButtonsArea");
            }
        }
        #endregion UIRole

        #endregion Private/Internal Methods

        #endregion Methods
    }
}
