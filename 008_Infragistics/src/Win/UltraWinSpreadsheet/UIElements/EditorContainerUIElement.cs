/*
 * Hosts embeddable editor elements inside the spreadsheet's element tree. The base container
 * builds an editor's element and offers it a matching element from an old child list to reuse. The
 * in-place subclass builds the cell editor's element once from the spreadsheet's cell editor,
 * owner and context, then caches it. On each layout it sizes that element to the container's rect,
 * less the cell's indents scaled by zoom. It is drawn and takes input only while the spreadsheet
 * is in edit mode.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UIElementDrawFilters;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSpreadsheet.UIElements
{
    /// <summary>
    /// An element derived from <see cref="UIElement"/> which holds an editor and manages the editor elements.
    /// </summary>
    public class EditorContainerUIElement : UIElement
    {
		/// <summary>
		/// Initializes a new <see cref="EditorContainerUIElement"/>
		/// </summary>
		/// <param name="parent">Parent <see cref="UIElement"/></param>
		public EditorContainerUIElement(UIElement parent)
            : base(parent)
        {       
        }

        internal EmbeddableUIElementBase GetEmbeddableElement(EmbeddableEditorBase editor, EmbeddableEditorOwnerBase owner, object ownerContext, UIElementsCollection oldElements)
        {
            Type embeddableElementType = editor.GetEmbeddableElementType();
            // The element pulled from oldElements by the editor's element type is offered to the
            // editor for reuse.
            EmbeddableUIElementBase oldEmbeddableElement = UIElement.ExtractExistingElement(oldElements, embeddableElementType, true) as EmbeddableUIElementBase;

            EmbeddableUIElementBase embeddableElement = editor.GetEmbeddableElement(this, owner, ownerContext, true, true, false, oldEmbeddableElement);
            return embeddableElement;
        }
    }

	/// <summary>
	/// An <see cref="EditorContainerUIElement"/> derivative used for 
    /// hosting the editor for the editing of <see cref="UltraSpreadsheet"/>'s area.
	/// </summary>
	public class InPlaceEditorContainerUIElement : EditorContainerUIElement
	{
        #region Member Variables

        /// <summary>
        /// Cached cell editor element, built on the first read of EmbeddableUIElement and kept
        /// afterwards.
        /// </summary>
        private EmbeddableUIElementBase embeddableUIElement;

        #endregion // Member Variables

		/// <summary>
		/// Initializes a new <see cref="InPlaceEditorContainerUIElement"/>
		/// </summary>
		/// <param name="parent">Parent
		/// <see cref="UIElement"/>
		/// .
		/// </param>
		public InPlaceEditorContainerUIElement(UIElement parent)
			: base(parent)
		{
		}

		#region Properties

        #region Public Properties

        #region IsElementDrawn

        /// <summary>
        /// Returns whether the element is drawn, which is only while the spreadsheet is in edit mode.
        /// </summary>
        public override bool IsElementDrawn
        {
            get { return this.Spreadsheet.IsInEditMode; }
        }

        #endregion // IsElementDrawn

        #endregion // Public Properties

        #region Internal Properties

        #region EmbeddableUIElement

        internal EmbeddableUIElementBase EmbeddableUIElement
        {
            get 
            {
                if (this.embeddableUIElement == null)
                {
                    UltraSpreadsheet spreadsheet = this.Spreadsheet;
                    // Built once with no old elements to reuse; later reads return the cached
                    // element.
                    this.embeddableUIElement = this.GetEmbeddableElement(spreadsheet.CellEditor, spreadsheet.CellEditorOwner, spreadsheet.cellEditorOwnerContext, null);
                }

                return this.embeddableUIElement; 
            }
        }

        #endregion // EmbeddableUIElement

        #region Spreadsheet

        internal UltraSpreadsheet Spreadsheet
        {
            get { return SpreadsheetUtilities.GetSpreadsheet(this); }
        }

        #endregion // Spreadsheet
        #endregion // Internal Properties
        #endregion // Properties

        #region Methods

        #region Internal Methods

        #region GetPreferredInPlaceEditorHeight

        internal int GetPreferredInPlaceEditorHeight(int maxWidth)
        {
		    UltraSpreadsheet spreadsheet = this.Spreadsheet;
		    EmbeddableEditorBase cellEditor = spreadsheet.CellEditor;
		    EmbeddableEditorOwnerBase cellEditorOwner = spreadsheet.CellEditorOwner;
		    object cellEditorOwnerContext = spreadsheet.cellEditorOwnerContext;

            EmbeddableUIElementBase embeddableUIElement = this.EmbeddableUIElement;

            // The editor measures its content for this element's owner and context, limited to
            // maxWidth, and only the height is returned.
            return embeddableUIElement.Editor.GetSize(embeddableUIElement.Owner, this.EmbeddableUIElement.OwnerContext, false, true, false, maxWidth).Height;
        }

        #endregion // GetPreferredInPlaceEditorHeight

        #endregion // Internal Methods

        #region Protected Methods

        #region DrawBackColor

        /// <summary>
        /// Left empty, together with DrawImageBackground, so the container paints no back color or
        /// image behind the editor.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
        }
        #endregion // DrawBackColor

        #region DrawImageBackground

        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
        }
        #endregion // DrawImageBackground

        #region PositionChildElements

        protected override void PositionChildElements()
        {
            UIElementsCollection oldElements = this.childElementsCollection;
            
            // The child list is reset so that the cached editor element is the only child after
            // layout.
            this.childElementsCollection = null;

            System.Drawing.Rectangle r = this.Rect;

            UltraSpreadsheet spreadsheet = this.Spreadsheet;

            if (spreadsheet != null && spreadsheet.IsInEditMode)
            {
                var editManager = spreadsheet.Implementation.CellEditManager;

                var valueInfo = editManager.EditInfo.ValueInfo;

                var zoom = editManager.SheetManager.ZoomLevel;

                // Indents are removed from the rect after zoom scaling, rounding halves away from
                // zero. Example: X 100, width 80, left indent 2, right indent 3 and zoom 1.5 give
                // X 103 and width 80 - round(7.5) = 72.
                r.X = r.X + (int)Math.Round(valueInfo.LeftIndent * zoom, MidpointRounding.AwayFromZero);
                r.Y = r.Y + (int)Math.Round(valueInfo.TopIndent * zoom, MidpointRounding.AwayFromZero);
                r.Width = r.Width - (int)Math.Round((valueInfo.LeftIndent + valueInfo.RightIndent) * zoom, MidpointRounding.AwayFromZero);
                r.Height = r.Height - (int)Math.Round((valueInfo.TopIndent + valueInfo.BottomIndent) * zoom, MidpointRounding.AwayFromZero);
            }

            // This sits outside the edit-mode block, so the editor always extends 2 pixels past
            // each side; in the example above, X becomes 101 and width 76.
            r.X -= 2;
            r.Width += 4;

            this.EmbeddableUIElement.Rect = r;
            this.ChildElements.Add(this.EmbeddableUIElement);
        }
        #endregion // PositionChildElements

        #region WantsInputNotification

        protected override bool WantsInputNotification( UIElementInputType inputType, System.Drawing.Point point )
        {
            // Outside edit mode the container declines all input, matching IsElementDrawn.
            if (!this.Spreadsheet.IsInEditMode)
                return false;

			return base.WantsInputNotification(inputType, point);
        }

        #endregion // WantsInputNotification

        #endregion // Protected Methods

        #endregion // Methods
    }
}
