using Infragistics.Win.AppStyling;
using System.Drawing;

namespace Infragistics.Win.UltraWinSpreadsheet.UIElements
{
    /// <summary>
    /// A <see cref="UIElement"/> representing a the name box of the <see cref="UltraSpreadsheet"/>.
    /// </summary>
    public class NameBoxUIElement : EditorContainerUIElement
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the NameBoxUIElement class.
        /// </summary>
        /// <param name="parent">The parent of the element.</param>
        public NameBoxUIElement(UIElement parent) : base(parent)
        {
        }
        #endregion Constructor

        #region Methods

        #region Public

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
                    // Falls back to Solid when the element is not under a formula bar.
                    return UIElementBorderStyle.Solid;
                }

                return formulaBar.BorderStyleNameBoxResolved;
            }
        }
        #endregion BorderStyle

        #endregion Public

        #region Private/Internal Methods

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
                // The formula bar's name box appearance is applied before the base, so its values
                // take precedence.
                formulaBar.ResolveNameBoxAppearance(ref appearance, ref requestedProps, States.None);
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
            // The old children are detached so the editor element can be reused. If there is no
            // spreadsheet, the box is left with no children.
            this.childElementsCollection = null;

            UltraSpreadsheet spreadsheet = SpreadsheetUtilities.GetSpreadsheet(this);

            if (spreadsheet is null)
            {
                return;
            }

            // Get a reference to the client area
            Rectangle clientRect = this.RectInsideBorders;

            // Reuses the existing embeddable element for the name box editor if one is found among
            // the old children; the result fills the whole client area.
            EmbeddableUIElementBase editorContainerElement = this.GetEmbeddableElement(spreadsheet.NameBoxEditor, spreadsheet.NameBoxEditorOwner, spreadsheet.nameBoxEditorOwnerContext, childElements);
            editorContainerElement.Rect = clientRect;

            this.ChildElements.Add(editorContainerElement);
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

                // Returns null when there is no spreadsheet or when the role is of a different
                // type.
                return role?.GetRole("SpreadsheetFormulaBarNameBox");
            }
        }
        #endregion UIRole

        #endregion Private/Internal Methods

        #endregion Methods
    }
}
