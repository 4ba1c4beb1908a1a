using System.Drawing;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.UltraWinSpreadsheet.UIElements
{
    /// <summary>
    /// A <see cref="UIElement"/> representing a formula text box of the <see cref="UltraSpreadsheet"/>.
    /// </summary>
    public class FormulaTextBoxEditorWithTextUIElement : EditorWithTextUIElement
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FormulaTextBoxEditorWithTextUIElement"/> class.
        /// </summary>
        /// <param name="parentElement">The parent UIElement.</param>
        /// <param name="owner">Owner of this element</param>
        /// <param name="editor">Control this element will be drawing and interacting with.</param>
        /// <param name="ownerContext">Context within the owner.</param>
        /// <param name="includeEditElements">Flag indicating whether or not the element should include 
        /// an embedded editor and edit buttons</param>
        /// <param name="reserveSpaceForEditElements">When adding a drop-down button or edit cards, reserve space by making the element smaller.</param>
        /// <param name="drawOuterBorders">Draw a border around the outside of the element.</param>
        /// <param name="isToolTip"></param>
        /// <remarks>
        /// <para storage="none" class="body">The <em>ownerContext</em> is an object that identifies a section of the 
        /// owner requesting this element. Owners can provide objects to distinguish pieces
        /// of the owner so that the element can be treated differently. The Cell area of
        /// the grid, for example, can provide header objects as the context for use in
        /// its bands. When the element knows that it is a header it draws itself differently.
        /// In the case of detecting card edit buttons shared with other owner elements it
        /// provides objects that the ButtonHelper knows how to find when determining if the
        /// button is intended for the element or not.</para>
        /// </remarks>
        public FormulaTextBoxEditorWithTextUIElement(UIElement parentElement,
                EmbeddableEditorOwnerBase owner,
                EmbeddableEditorBase editor,
                object ownerContext,
                bool includeEditElements,
                bool reserveSpaceForEditElements,
                bool drawOuterBorders, 
                bool isToolTip)
            : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
        {
        }
        #endregion Constructor

        #region Methods

        #region PositionChildElements

        /// <summary>
        /// Positions the child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            // The base lays out the editor and its buttons first; this override then corrects only
            // the height of the edit buttons.
            base.PositionChildElements();

            FormulaBar formulaBar = SpreadsheetUtilities.GetFormulaBar(this);

            if (formulaBar == null)
                return;

            // Make sure we set the drop down button height to the formula text box height. VisualStudio 7344.
            int formulaTextBoxHeight = formulaBar.GetResolvedFormulaTextBoxHeight(1, true);

            // Subtract off the height of the border. We have them set to draw the border outside of the base UIElement.
            UIElement parentUIElement = this.Parent;
            // The parent's border thickness is the difference between its full height and its
            // inside height. For example, 22 minus 20 leaves a 2 pixel border.
            int parentBorderHeight = parentUIElement.Rect.Height - parentUIElement.RectInsideBorders.Height;
            
            // The border is subtracted so that the buttons fit inside the parent's borders. In the
            // example, a resolved height of 20 becomes 18.
            formulaTextBoxHeight -= parentBorderHeight;
            
            
            foreach (UIElement uiElement in this.ChildElements)
            {
                // Only editor buttons are resized. X, Y and width are kept as the base laid them
                // out.
                if (uiElement is EditorButtonUIElement)
                {
                    uiElement.Rect = new Rectangle(uiElement.Rect.X, uiElement.Rect.Y, uiElement.Rect.Width, formulaTextBoxHeight);
                }
            }
        }
        #endregion PositionChildElements

        #endregion Methods
    }
}
