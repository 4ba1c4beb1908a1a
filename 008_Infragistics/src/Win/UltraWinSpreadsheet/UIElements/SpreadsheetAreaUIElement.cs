/*
 * Hosts the spreadsheet's cells, headers, scroll bars, splitters, sheet tab area, in-place editor
 * and input message inside one WinForms UI element. The platform-neutral layout logic lives in the
 * base SpreadsheetAreaLayoutManager, and the nested WfSpreadsheetAreaLayoutManager answers its
 * create, measure, arrange and remove requests by building concrete UI elements and recording each
 * with a z-index. PositionChildElements drops the current children, runs Measure then Arrange over
 * the interior size, and copies the z-sorted list back into ChildElements. Drags begin in
 * StartDragOverride, which captures the mouse and raises IsDragInProgress; while it is set, mouse
 * moves and ups are forwarded to the layout manager.
 */
using Infragistics.Controls.Grid;
using Infragistics.Controls.Grids.Core;
using Infragistics.Controls.Primitives;
using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinScrollBar;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSpreadsheet.UIElements
{
    /// <summary>
    /// UI element with a spreadsheet control.
    /// </summary>
    public class SpreadsheetAreaUIElement : UIElement
    {
        #region Constants

        /// <summary>
        /// Inset used by ArrangeScrollBar for horizontal scroll bars only: the top edge moves down
        /// by this amount and the bottom edge moves up by twice this amount.
        /// </summary>
        private const int HorizontalScrollBarPadding = 5;

        #endregion

        #region Member Variables

        /// <summary>
        /// Created once in the constructor and reused for every layout pass; it keeps the child
        /// element list and scroll bar registry between passes.
        /// </summary>
        private readonly WfSpreadsheetAreaLayoutManager _layoutManager;
        /// <summary>
        /// Raised by StartDragOverride after capture succeeds and cleared by
        /// CancelElementDragOverride; OnMouseMove and OnMouseUp forward events only while it is
        /// true.
        /// </summary>
        private bool isDragInProgress;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="SpreadsheetAreaUIElement"/>.
        /// </summary>
        /// <param name="ultraSpreadsheetUIElement">Parent UI element.</param>
        public SpreadsheetAreaUIElement(UltraSpreadsheetUIElement ultraSpreadsheetUIElement)
            : base(ultraSpreadsheetUIElement)
        {
            // The layout manager keeps a back reference to this element, which it uses to convert
            // relative rects to absolute ones and to create child elements.
            _layoutManager = new WfSpreadsheetAreaLayoutManager(this);

            // The Spreadsheet property reads this context back with a cast, so it must hold the
            // owning UltraSpreadsheet.
            this.PrimaryContext = ultraSpreadsheetUIElement.Spreadsheet;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value that indicates whether the user is dragging an element.
        /// </summary>
        private bool IsDragInProgress
        {
            get
            {
                return isDragInProgress;
            }
            set
            {
                if (this.isDragInProgress == value)
                    return;

                this.isDragInProgress = value;
            }
        }

        /// <summary>
        /// Exposes the nested manager under its base type so callers reach the shared layout logic
        /// without the WinForms-specific members.
        /// </summary>
        internal SpreadsheetAreaLayoutManager LayoutManager
        {
            get { return _layoutManager; }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns null while no in-place editor has been created, because the layout manager
        /// checks for a missing editor container before reading its embeddable element.
        /// </summary>
        internal EmbeddableUIElementBase GetCellEditorElement()
        {
            return _layoutManager.GetCellEditorElement();
        }

        /// <summary>
        /// Converts control coordinates into coordinates relative to this element's top-left
        /// corner; for example, a mouse at X=200 over an element whose Rect.Left is 50 gives X=150.
        /// </summary>
        internal PointF GetRelativePoint(MouseEventArgs e)
        {
            return new PointF(e.X - Rect.Left, e.Y - Rect.Top);
        }

        /// <summary>
        /// Finds the scroll bar element whose ScrollBarInfo.Tag holds this scroll info, or null
        /// when none matches; the Tag is set in InitializeScrollBar.
        /// </summary>
        internal ScrollBarUIElement GetScrollBar(ScrollInfo scrollRegionInfo)
        {
            return _layoutManager.GetScrollBar(scrollRegionInfo);
        }
        #endregion

        #region Private/Internal/Protected Properties

        /// <summary>
        /// Gets the associated UltraSpreadsheet control.
        /// </summary>
        public UltraSpreadsheet Spreadsheet
        {
            // The cast works because the constructor stores the spreadsheet as PrimaryContext.
            get { return (UltraSpreadsheet)this.PrimaryContext; }
        }

        #endregion

        #region Overrides

        #region CancelCaptureOnEscape

        public override bool CancelCaptureOnEscape
        {
            get
            {
                // don't allow the escape key to cancel the capture mouse
                return false;
            }
        }
        #endregion CancelCaptureOnEscape

        #region ClipSelf

        /// <summary>
        /// Gets a value indicating whether clipping should be applied when drawing elements.
        /// </summary>
        protected override bool ClipSelf
        {
            get
            {
                return true;
            }
        }
        #endregion ClipSelf

        #region InitAppearance

        /// <summary>
        /// Initializes the appearance associated with this element. Typically, the base class.
        /// method will be called first to get any inherited values from your parent element.
        /// This method is only called if the report requests it. (e.g. If it needs to determine
        /// what font to draw the element with it will call it, but if it is already fully aware
        /// of its look it will not call it.)
        /// </summary>
        /// <param name="appearance">Appearance to initialize.</param>
        /// <param name="requestedProps">Properties requested.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            base.InitAppearance(ref appearance, ref requestedProps);
        }
        #endregion

        #region PositionChildElements

        /// <summary>
        /// Clears the existing child collection first, so the only children after this pass are the
        /// ones the layout manager lists. If no spreadsheet is attached, it returns with no
        /// children. Otherwise the manager gets the current spreadsheet implementation and pixel
        /// converter before Measure, then measures and arranges with the same interior size, and
        /// its children are copied in ascending z-index order.
        /// </summary>
        protected override void PositionChildElements()
        {
            this.childElementsCollection = null;

            UltraSpreadsheet spreadsheet = this.Spreadsheet;

            if (spreadsheet == null)
                return;

            // RectInsideBorders is used so children are laid out inside any border this element
            // draws.
            Rectangle rect = this.RectInsideBorders;
            Portable.Size size = Infragistics.Controls.Grids.Core.SpreadsheetUtilities.ToPortable(rect.Size);
            
            // Assigned on every pass, before Measure, so the layout always works against the
            // control's current implementation and pixel converter.
            _layoutManager.Spreadsheet = spreadsheet.Implementation;
            _layoutManager.PixelConverter = spreadsheet.Implementation.PixelConverter;
            
            _layoutManager.Measure(size);
            _layoutManager.Arrange(size);

            // Enumerating ChildElements sorts the manager's list first when new elements were
            // added since the last read.
            foreach (var child in _layoutManager.ChildElements)
                this.ChildElements.Add(child);
        }
        #endregion

        #region OnCaptureAborted

        /// <summary>
        /// Called when this element has captured the mouse but it has been taken away from the element.
        /// </summary>
        protected internal override void OnCaptureAborted()
        {
            // Lets the layout manager end any drag when capture is lost; the override below clears
            // IsDragInProgress and releases capture.
            _layoutManager.CancelElementDragInternal();

            base.OnCaptureAborted();
        }
        #endregion OnCaptureAborted

        #region OnMouseMove

        /// <summary>
        /// Drag moves are handled only after StartDragOverride succeeded; the base handler runs in
        /// every case.
        /// </summary>
        protected internal override void OnMouseMove(MouseEventArgs e)
        {
            if (this.IsDragInProgress)
            {
                // The layout manager expects element-relative coordinates, so the control point is
                // shifted by this element's origin.
                PointF point = this.GetRelativePoint(e);
                _layoutManager.OnElementDragMouseMoveInternal(point);
            }

            base.OnMouseMove(e);
        }
        #endregion

        #region OnMouseUp

        /// <summary>
        /// Forwards the mouse up to end the drag in the layout manager, but does not clear
        /// IsDragInProgress itself; the base result is always returned.
        /// </summary>
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            if (this.IsDragInProgress)
            {
                _layoutManager.OnElementDragMouseUpInternal();
            }

            return base.OnMouseUp(e);
        } 
        #endregion

        #endregion Overrides

        #region Private Classes

        /// <summary>
        /// Adapts the platform-neutral layout manager to WinForms. Each Create override builds a UI
        /// element, stores it in a field and registers it through AddElement with a z-index. Each
        /// Arrange override positions it through SetRelativeRect, and each Remove override
        /// unregisters it, which also disposes it. The row and column variants of splitters and
        /// previews share one method, chosen by the isRow flag.
        /// </summary>
        private class WfSpreadsheetAreaLayoutManager : SpreadsheetAreaLayoutManager
        {
            #region Member Variables

            private readonly SpreadsheetAreaUIElement _element;
            /// <summary>
            /// Set by AddElement and cleared when ChildElements sorts the list; removals keep the
            /// existing order, so they leave it unchanged.
            /// </summary>
            private bool _isChildElementOrderDirty;
            /// <summary>
            /// All child elements with their z-index, in insertion order until ChildElements sorts
            /// them.
            /// </summary>
            private List<OrderedElement> _childElements;
            /// <summary>
            /// Maps each adapter handed to the base class back to its ScrollBarInfo and element,
            /// because the base class refers to scroll bars only by adapter.
            /// </summary>
            private Dictionary<IPlatformScrollBarAdapter, ScrollBarCache> _scrollBars;
            
            /// <summary>
            /// True when we are measuring or arranging.
            /// </summary>
            private bool _isInMeasureOrArrange;
            
            /// <summary>
            /// Created and removed on request of the base class; each field is null until its
            /// Create method runs and again after its Remove method.
            /// </summary>
            private TabAreaUIElement tabAreaUIElement;
            private SelectAllButtonUIElement selectAllButtonUIElement;
            private RowColSplitterUIElement rowSplitterUIElement;
            private RowColSplitterUIElement colSplitterUIElement;
            private SplitterPreviewUIElement rowSplitterPreviewUIElement;
            private SplitterPreviewUIElement colSplitterPreviewUIElement;
            private RowColSplitterIntersectionUIElement rowColSplitterIntersectionUIElement;
            private TabAreaSplitterUIElement tabAreaSplitterUIElement;
            private TabAreaBackgroundUIElement tabAreaBackgroundUIElement;
            private TabAreaBorderUIElement tabAreaBorderUIElement;

            private InputMessageUIElement inputMessageUIElement;
            private InPlaceEditorBackgroundUIElement inPlaceEditorBackgroundUIElement;
            private InPlaceEditorContainerUIElement inPlaceEditorContainerUIElement;
            /// <summary>
            /// Size recorded by MeasureInPlaceEditor and read by GetPreferredInPlaceEditorHeight,
            /// so the measure call must come first.
            /// </summary>
            private SizeF inPlaceEditorSize;

            #endregion

            #region Constructor

            internal WfSpreadsheetAreaLayoutManager(SpreadsheetAreaUIElement element)
            {
                _element = element;
                _childElements = new List<OrderedElement>();
                _scrollBars = new Dictionary<IPlatformScrollBarAdapter, ScrollBarCache>();
            }

            #endregion

            #region Base Member Overrides

            #region CreateInPlaceEditor

            protected override void CreateInPlaceEditor()
            {
                // The editor container is created in front of the other elements through the
                // ZIndex_InPlaceEditor slot, and the field is kept so the editor can be arranged
                // and queried later.
                this.inPlaceEditorContainerUIElement = new InPlaceEditorContainerUIElement(_element);

                this.AddElement(this.inPlaceEditorContainerUIElement, ZIndex_InPlaceEditor);
            } 
            #endregion

            #region RemoveInPlaceEditor

            protected override void RemoveInPlaceEditor()
            {
                // RemoveElement finds the container in the child list and disposes it; the field
                // is then cleared so GetCellEditorElement returns null.
                this.RemoveElement(this.inPlaceEditorContainerUIElement);
                this.inPlaceEditorContainerUIElement.Dispose();
                this.inPlaceEditorContainerUIElement = null;
            } 
            #endregion

            #region MeasureInPlaceEditor

            protected override void MeasureInPlaceEditor(Portable.Size size)
            {
                // Only the size is stored; it is used later to compute the preferred editor
                // height.
                this.inPlaceEditorSize = new SizeF((float)size.Width, (float)size.Height);
            } 
            #endregion

            #region ArrangeInPlaceEditor

            /// <summary>
            /// Scales the width and height by the zoom level but leaves the position as given; for
            /// example, an 80×20 rect at zoom 2 becomes 160×40 at the same top-left. The scaling is
            /// done on the copy returned by Copy.
            /// </summary>
            protected override void ArrangeInPlaceEditor(Portable.Rect rect)
            {
                double zoomLevel = this.ZoomLevel;

                Portable.Rect zoomedRect = Infragistics.Controls.Grids.Core.SpreadsheetUtilities.Copy(rect);
                zoomedRect.Width *= zoomLevel;
                zoomedRect.Height *= zoomLevel;
                
                this.SetRelativeRect(this.inPlaceEditorContainerUIElement, zoomedRect);
            } 
            #endregion

            #region GetPreferredInPlaceEditorHeight

            /// <summary>
            /// Asks the editor for its height at the zoomed pixel width and converts the answer
            /// back to unzoomed units, rounding up both times. For example, width 100 at zoom 1.5
            /// gives a zoomed width of 150; if the editor answers 45, the result is ceil(45 / 1.5)
            /// = 30.
            /// </summary>
            protected override double GetPreferredInPlaceEditorHeight()
            {
                double zoomLevel = this.ZoomLevel;
                
                float width = this.inPlaceEditorSize.Width;
                int zoomedWidth = (int)Math.Ceiling(width * zoomLevel);

                int result = this.inPlaceEditorContainerUIElement.GetPreferredInPlaceEditorHeight(zoomedWidth);

                return Math.Ceiling((double)result / zoomLevel);
            } 
            #endregion

            #region CreateInPlaceEditorBackground

            protected override void CreateInPlaceEditorBackground()
            {
                this.inPlaceEditorBackgroundUIElement = new InPlaceEditorBackgroundUIElement(_element);

                // The background uses its own z-index slot, separate from the editor container.
                this.AddElement(this.inPlaceEditorBackgroundUIElement, ZIndex_InPlaceEditorBackground);
            } 
            #endregion

            #region RemoveInPlaceEditorBackground

            protected override void RemoveInPlaceEditorBackground()
            {
                this.RemoveElement(this.inPlaceEditorBackgroundUIElement);
                inPlaceEditorBackgroundUIElement.Dispose();
                this.inPlaceEditorBackgroundUIElement = null;
            } 
            #endregion

            #region MeasureInPlaceEditorBackground

            protected override void MeasureInPlaceEditorBackground(Portable.Size size)
            {
            } 
            #endregion

            #region ArrangeInPlaceEditorBackground

            /// <summary>
            /// The background always gets the full rect. A clip region is set only when
            /// intersecting with the pane area clip rect changes the rect, meaning part of the
            /// background lies outside the visible panes. Otherwise any earlier clip region is
            /// cleared, so a clip from a previous pass does not stay in place.
            /// </summary>
            protected override void ArrangeInPlaceEditorBackground(Portable.Rect backgroundRect, Portable.Rect paneAreaClipRect)
            {
                this.SetRelativeRect(this.inPlaceEditorBackgroundUIElement, backgroundRect);

                Portable.Rect clippedRect = Infragistics.Controls.Grids.Core.SpreadsheetUtilities.Copy(backgroundRect);
                clippedRect.Intersect(paneAreaClipRect);
                
                if (clippedRect != backgroundRect)
                {
                    // Converts the clipped portable rect to a drawing RectangleF for the element's
                    // clip region.
                    RectangleF finalClipRect = SpreadsheetUtilities.GetRectangleF(clippedRect);
                    this.inPlaceEditorBackgroundUIElement.SetClipRegionRect(finalClipRect);
                }
                else
                {
                    this.inPlaceEditorBackgroundUIElement.ClearClipRegionRect();
                }
            } 
            #endregion

            #region CreateInputMessageControl

            protected override void CreateInputMessageControl()
            {
                this.inputMessageUIElement = new InputMessageUIElement(_element);

                this.AddElement(this.inputMessageUIElement, ZIndex_InputMessage);
            } 
            #endregion

            #region RemoveInputMessageControl

            /// <summary>
            /// RemoveElement disposes the message element, so the field is only cleared here.
            /// </summary>
            protected override void RemoveInputMessageControl()
            {
                this.RemoveElement(this.inputMessageUIElement);
                this.inputMessageUIElement = null;
            } 
            #endregion

            #region ArrangeInputMessageControl

            protected override void ArrangeInputMessageControl(Portable.Rect rect)
            {
                this.SetRelativeRect(this.inputMessageUIElement, rect);
            } 
            #endregion

            #region MeasureInputMessageControl

            protected override void MeasureInputMessageControl(Portable.Size size)
            {
            } 
            #endregion

            #region HideInputMessageControl

            /// <summary>
            /// Does nothing, so the message element stays in the child list until
            /// RemoveInputMessageControl runs.
            /// </summary>
            protected override void HideInputMessageControl()
            {
            } 
            #endregion

            #region ShowInputMessageControl

            /// <summary>
            /// The parameters arrive as message then title but are passed to InitializeMessage as
            /// title then message.
            /// </summary>
            protected override void ShowInputMessageControl(string message, string title)
            {
                this.inputMessageUIElement.InitializeMessage(title, message);
            } 
            #endregion

            #region PreferredInputMessageControlWidth

            /// <summary>
            /// Both preferred dimensions come from the same GetIdealSize call, which is made again
            /// for each property read.
            /// </summary>
            protected override double PreferredInputMessageControlWidth
            {
                get { return this.inputMessageUIElement.GetIdealSize().Width; }
            } 
            #endregion

            #region PreferredInputMessageControlHeight

            protected override double PreferredInputMessageControlHeight
            {
                get { return this.inputMessageUIElement.GetIdealSize().Height; }
            } 
            #endregion

            #region GetRelativeLayerBounds

            /// <summary>
            /// Returns the layer's bounds relative to this element by subtracting this element's
            /// origin; for example, a layer at (130, 60) in an element at (10, 20) gives (120, 40).
            /// </summary>
            protected override Portable.Rect GetRelativeLayerBounds<T>(ElementLayerContainer<T> layer)
            {
                Rectangle rect = layer.Rect;
                Rectangle spreadsheetRect = _element.Rect;
                rect.Offset(-spreadsheetRect.X, -_element.Rect.Y);

                return Infragistics.Controls.Grids.Core.SpreadsheetUtilities.ToPortable(rect);
            }
            #endregion

            #region CreateHeaderLayer

            /// <summary>
            /// Each scroll region header gets its own element with a fixed z-index of 200; the
            /// returned element is the layer the base class later arranges and removes.
            /// </summary>
            protected override ElementLayerContainer<Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion> CreateHeaderLayer(
                Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion scrollRegion)
            {
                SpreadsheetScrollRegionUIElement scrollRegionUIElement =
                    new SpreadsheetScrollRegionUIElement(_element, scrollRegion);

                this.AddElement(scrollRegionUIElement, 200);

                return scrollRegionUIElement;
            }
            #endregion

            #region CreatePaneLayer

            /// <summary>
            /// Pane elements use z-index -1, which sorts them before all elements that have
            /// non-negative z-indexes, so they come first in the child list.
            /// </summary>
            protected override ElementLayerContainer<Infragistics.Controls.Grids.Core.SpreadsheetPane> CreatePaneLayer(Infragistics.Controls.Grids.Core.SpreadsheetPane pane)
            {
                SpreadsheetPaneUIElement paneUIElement = new SpreadsheetPaneUIElement(_element, pane);

                this.AddElement(paneUIElement, -1);

                return paneUIElement;
            }
            #endregion

            #region OnLayerContainerRemoved

            /// <summary>
            /// Layers leave the child list through the same path as other elements, which also
            /// disposes them.
            /// </summary>
            protected override void OnLayerContainerRemoved<T>(ElementLayerContainer<T> layer)
            {
                this.RemoveElement(layer);
            }
            #endregion

            #region MeasureLayerContainer

            protected override void MeasureLayerContainer<T>(ElementLayerContainer<T> layer, Portable.Size size)
            {
            }
            #endregion

            #region ArrangeLayerContainer

            /// <summary>
            /// Layers need no measuring; they get their bounds here only.
            /// </summary>
            protected override void ArrangeLayerContainer<T>(ElementLayerContainer<T> layer, Portable.Rect rect)
            {
                this.SetRelativeRect(layer, rect);
            }
            #endregion

            #region CreateScrollBar

            /// <summary>
            /// Builds a ScrollBarInfo with the matching WinForms orientation, the control's
            /// appearances and its scroll bar look, then wraps it in a ScrollBarUIElement. The
            /// cache creates the adapter, and the pair is registered under that adapter. Only the
            /// adapter is returned, so later calls from the base class must be mapped back through
            /// _scrollBars.
            /// </summary>
            protected override IPlatformScrollBarAdapter CreateScrollBar(ScrollInfoOrientation orientation)
            {
                // The `as` cast is followed by member access without a null check, so the owning
                // control must be an UltraSpreadsheet here.
                var spreadsheet = _element.Control as UltraSpreadsheet;
                var scrollBarInfo = new ScrollBarInfo(
                    spreadsheet, orientation == ScrollInfoOrientation.Horizontal ? Orientation.Horizontal : Orientation.Vertical, spreadsheet.Appearances)
                {
                    ScrollBarLook = (ScrollBarLook)spreadsheet.ScrollBarLook
                };
                
                ScrollBarUIElement scrollBarUIElement = new ScrollBarUIElement((UIElement)_element, scrollBarInfo);
                ScrollBarCache scrollBarCache = new ScrollBarCache(scrollBarInfo, scrollBarUIElement);
                _scrollBars[scrollBarCache.Adapter] = scrollBarCache;

                this.AddElement(scrollBarUIElement, ZIndex_ScrollBars);


                return scrollBarCache.Adapter;
            }
            #endregion

            #region RemoveScrollBar

            /// <summary>
            /// The adapter must be one returned by CreateScrollBar; the dictionary indexer throws
            /// KeyNotFoundException for any other. The entry is removed from the registry before
            /// the element is removed and disposed.
            /// </summary>
            protected override void RemoveScrollBar(IPlatformScrollBarAdapter scrollBar)
            {
                ScrollBarCache scrollBarCache = _scrollBars[scrollBar];
                _scrollBars.Remove(scrollBar);
                this.RemoveElement(scrollBarCache.Element);
            }
            #endregion

            #region InitializeScrollBar

            /// <summary>
            /// A null scroll info disables the bar. The info is stored in Tag, which lets
            /// GetScrollBar find the bar for a given scroll info.
            /// </summary>
            protected override void InitializeScrollBar(IPlatformScrollBarAdapter scrollBar, SpreadsheetScrollInfo scrollInfo)
            {
                ScrollBarInfo scrollBarInfo = _scrollBars[scrollBar].Info;

                scrollBarInfo.Enabled = scrollInfo != null;
                scrollBarInfo.Tag = scrollInfo;
            }
            #endregion

            #region ArrangeScrollBar

            /// <summary>
            /// Works on a new rect built from the given values. For horizontal bars the top moves
            /// down by HorizontalScrollBarPadding (5) and the bottom moves up by twice that amount
            /// (10); vertical bars keep the given rect.
            /// </summary>
            protected override void ArrangeScrollBar(IPlatformScrollBarAdapter scrollBar, Portable.Rect rect)
            {
                var relativeRect = new Portable.Rect(rect.Left, rect.Top, rect.Width, rect.Height);
                var scrollBarUIElement = _scrollBars[scrollBar].Element;
                if (scrollBarUIElement.Orientation == Orientation.Horizontal)
                {
                    relativeRect.Top += HorizontalScrollBarPadding;
                    relativeRect.Bottom -= 2 * HorizontalScrollBarPadding;
                }
                
                this.SetRelativeRect(scrollBarUIElement, relativeRect);
            }
            #endregion

            #region MeasureScrollBar

            protected override void MeasureScrollBar(IPlatformScrollBarAdapter scrollBar, Portable.Size size)
            {
            }
            #endregion

            #region GetPreferredScrollBarWidth

            /// <summary>
            /// Every scroll bar reports the control's resolved vertical bar width, whatever its
            /// orientation.
            /// </summary>
            protected override double GetPreferredScrollBarWidth(IPlatformScrollBarAdapter scrollBar)
            {
                var spreadsheet = _element.Control as UltraSpreadsheet;
                return spreadsheet.VerticalScrollBarWidthResolved;
            }
            #endregion

            #region GetPreferredScrollBarHeight

            /// <summary>
            /// Adds 10 to the resolved horizontal bar height, which equals twice
            /// HorizontalScrollBarPadding, the amount ArrangeScrollBar later takes from the bottom
            /// edge.
            /// </summary>
            protected override double GetPreferredScrollBarHeight(IPlatformScrollBarAdapter scrollBar)
            {
                var spreadsheet = _element.Control as UltraSpreadsheet;
                return spreadsheet.HorizontalScrollBarHeightResolved + 10;
            }
            #endregion

            #region CreateSelectAllButton

            protected override void CreateSelectAllButton()
            {
                this.selectAllButtonUIElement = new SelectAllButtonUIElement(_element);

                // The select-all button sits at a fixed z-index of 100, between the panes (-1) and
                // the header layers (200).
                this.AddElement(this.selectAllButtonUIElement, 100);
            }
            #endregion

            #region RemoveSelectAllButton

            protected override void RemoveSelectAllButton()
            {
                this.RemoveElement(this.selectAllButtonUIElement);
                this.selectAllButtonUIElement = null;
            }
            #endregion

            #region ArrangeSelectAllButton

            protected override void ArrangeSelectAllButton(Portable.Rect rect)
            {
                this.SetRelativeRect(this.selectAllButtonUIElement, rect);
            }
            #endregion

            #region MeasureSelectAllButton

            protected override void MeasureSelectAllButton(Portable.Size size)
            {
            }
            #endregion

            #region InvalidateSelectAllButton

            /// <summary>
            /// The base class can call this while no button exists, so the null check skips the
            /// repaint in that case.
            /// </summary>
            protected override void InvalidateSelectAllButton()
            {
                if (this.selectAllButtonUIElement != null)
                    this.selectAllButtonUIElement.Invalidate();
            }
            #endregion

            #region InitializeSplitter

            /// <summary>
            /// Applies state to the row or column splitter, which must already exist. Both regions
            /// are converted to their public objects through IWidgetInternalObject.ExternalObject.
            /// A null region would fail at that member access, so both regions must be non-null.
            /// </summary>
            protected override void InitializeSplitter(bool isRow,
                bool isEnabled,
                Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion regionBefore,
                Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion regionAfter)
            {
                RowColSplitterUIElement element = isRow ? this.rowSplitterUIElement : this.colSplitterUIElement;
                element.Enabled = isEnabled;
                element.RegionBefore = (SpreadsheetScrollRegion)((Infragistics.Portable.Runtime.IWidgetInternalObject)regionBefore).ExternalObject;
                element.RegionAfter = (SpreadsheetScrollRegion)((Infragistics.Portable.Runtime.IWidgetInternalObject)regionAfter).ExternalObject;
            }
            #endregion

            #region CreateSplitter

            /// <summary>
            /// Stores the new splitter in the row or column field by isRow, so that
            /// InitializeSplitter, ArrangeSplitter and GetPreferredSplitterThickness can find it
            /// later.
            /// </summary>
            protected override void CreateSplitter(bool isRow)
            {
                RowColSplitterUIElement element = new RowColSplitterUIElement(_element, isRow);

                if (isRow)
                    this.rowSplitterUIElement = element;
                else
                    this.colSplitterUIElement = element;

                this.AddElement(element, ZIndex_Splitter);
            }
            #endregion

            #region RemoveSplitter

            /// <summary>
            /// Removes the element for the given orientation and clears only that field; the other
            /// orientation's splitter is unaffected.
            /// </summary>
            protected override void RemoveSplitter(bool isRow)
            {
                RowColSplitterUIElement element = isRow ? this.rowSplitterUIElement : this.colSplitterUIElement;
                this.RemoveElement(element);

                if (isRow)
                    this.rowSplitterUIElement = null;
                else
                    this.colSplitterUIElement = null;
            }
            #endregion

            #region ArrangeSplitter

            protected override void ArrangeSplitter(bool isRow, Portable.Rect rect)
            {
                RowColSplitterUIElement element = isRow ? this.rowSplitterUIElement : this.colSplitterUIElement;
                this.SetRelativeRect(element, rect);
            }
            #endregion

            #region MeasureSplitter

            protected override void MeasureSplitter(bool isRow, Portable.Size size)
            {
            }
            #endregion

            #region GetPreferredSplitterThickness

            /// <summary>
            /// An enabled splitter is 3 pixels thick and a disabled one is 1 pixel. The splitter
            /// must exist, because Enabled is read without a null check.
            /// </summary>
            protected override double GetPreferredSplitterThickness(bool isRow)
            {
                RowColSplitterUIElement element = isRow ? this.rowSplitterUIElement : this.colSplitterUIElement;

                if (element.Enabled)
                    return 3;

                return 1;
            }
            #endregion

            #region CreateSplitterPreview

            /// <summary>
            /// Preview elements are kept apart from the splitters themselves and use their own
            /// z-index slot.
            /// </summary>
            protected override void CreateSplitterPreview(bool isRow)
            {
                SplitterPreviewUIElement previewElement = new SplitterPreviewUIElement(_element, isRow);

                if (isRow)
                    this.rowSplitterPreviewUIElement = previewElement;
                else
                    this.colSplitterPreviewUIElement = previewElement;

                this.AddElement(previewElement, ZIndex_SplitterPreview);
            }
            #endregion

            #region RemoveSplitterPreview

            protected override void RemoveSplitterPreview(bool isRow)
            {
                SplitterPreviewUIElement previewElement = isRow ? this.rowSplitterPreviewUIElement : this.colSplitterPreviewUIElement;
                this.RemoveElement(previewElement);

                if (isRow)
                    this.rowSplitterPreviewUIElement = null;
                else
                    this.colSplitterPreviewUIElement = null;
            }
            #endregion

            #region ArrangeSplitterPreview

            protected override void ArrangeSplitterPreview(bool isRow, Portable.Rect rect)
            {
                SplitterPreviewUIElement previewElement = isRow ? this.rowSplitterPreviewUIElement : this.colSplitterPreviewUIElement;
                this.SetRelativeRect(previewElement, rect);
            }
            #endregion

            #region MeasureSplitterPreview

            protected override void MeasureSplitterPreview(bool isRow, Portable.Size size)
            {
            }
            #endregion

            #region InitializeSplitterIntersectionRect

            /// <summary>
            /// Does nothing with the intersection rect; the intersection element gets its bounds in
            /// ArrangeSplitterIntersection.
            /// </summary>
            protected override void InitializeSplitterIntersectionRect(Portable.Rect intersectionRect)
            {
            }
            #endregion

            #region CreateSplitterIntersection

            protected override void CreateSplitterIntersection()
            {
                this.rowColSplitterIntersectionUIElement = new RowColSplitterIntersectionUIElement(_element);

                this.AddElement(this.rowColSplitterIntersectionUIElement, ZIndex_SplitterIntersection);
            }
            #endregion

            #region RemoveSplitterIntersection

            protected override void RemoveSplitterIntersection()
            {
                this.RemoveElement(this.rowColSplitterIntersectionUIElement);
                this.rowColSplitterIntersectionUIElement = null;
            }
            #endregion

            #region ArrangeSplitterIntersection

            protected override void ArrangeSplitterIntersection(Portable.Rect rect)
            {
                this.SetRelativeRect(this.rowColSplitterIntersectionUIElement, rect);
            }
            #endregion

            #region MeasureSplitterIntersection

            protected override void MeasureSplitterIntersection(Portable.Size size)
            {
            }
            #endregion

            #region CreateTabItemArea

            /// <summary>
            /// The tab area must exist before MeasureTabItemArea and the preferred size properties
            /// run, since they use the field without a null check.
            /// </summary>
            protected override void CreateTabItemArea()
            {
                this.tabAreaUIElement = new TabAreaUIElement(_element);

                this.AddElement(this.tabAreaUIElement, ZIndex_TabArea);
            }
            #endregion

            #region RemoveTabItemArea

            protected override void RemoveTabItemArea()
            {
                this.RemoveElement(this.tabAreaUIElement);
                this.tabAreaUIElement = null;
            }
            #endregion

            #region ArrangeTabItemArea

            protected override void ArrangeTabItemArea(Portable.Rect rect)
            {
                this.SetRelativeRect(this.tabAreaUIElement, rect);
            }
            #endregion

            #region MeasureTabItemArea

            /// <summary>
            /// Stores the preferred width inside the tab area element; PreferredTabItemAreaWidth
            /// returns that stored value, so it reflects the latest measure.
            /// </summary>
            protected override void MeasureTabItemArea(Portable.Size size)
            {
                this.tabAreaUIElement.CalculatePreferredWidth(size.Width);
            }
            #endregion

            #region PreferredTabItemAreaHeight
            protected override double PreferredTabItemAreaHeight
            {
                // Height comes from the tab item area, while the width comes from the value
                // computed in MeasureTabItemArea.
                get { return this.tabAreaUIElement.TabItemArea.GetPreferredHeight(); }
            }
            #endregion

            #region PreferredTabItemAreaWidth
            protected override double PreferredTabItemAreaWidth
            {
                get { return this.tabAreaUIElement.PreferredWidth; }
            }
            #endregion

            #region CreateTabItemAreaSplitter

            protected override void CreateTabItemAreaSplitter()
            {
                this.tabAreaSplitterUIElement = new TabAreaSplitterUIElement(_element);

                this.AddElement(this.tabAreaSplitterUIElement, ZIndex_TabAreaSplitter);
            }
            #endregion

            #region RemoveTabItemAreaSplitter

            protected override void RemoveTabItemAreaSplitter()
            {
                this.RemoveElement(this.tabAreaSplitterUIElement);
                this.tabAreaSplitterUIElement = null;
            }
            #endregion

            #region ArrangeTabItemAreaSplitter

            protected override void ArrangeTabItemAreaSplitter(Portable.Rect rect)
            {
                this.SetRelativeRect(this.tabAreaSplitterUIElement, rect);
            }
            #endregion

            #region MeasureTabItemAreaSplitter

            protected override void MeasureTabItemAreaSplitter(Portable.Size size)
            {
            }
            #endregion

            #region PreferredTabItemAreaSplitterHeight

            /// <summary>
            /// Height matches the cached name box splitter image, so the splitter is exactly as
            /// tall as the image it shows; the width is a fixed 28.
            /// </summary>
            protected override double PreferredTabItemAreaSplitterHeight
            {
                get
                {
                    Image image = SpreadsheetUtilities.GetCachedImage(CachedImages.NameBoxSplitterImage);
                    return image.Height;
                }
            }
            #endregion

            #region PreferredTabItemAreaSplitterWidth

            protected override double PreferredTabItemAreaSplitterWidth
            {
                get
                {
                    return 28;
                }
            }
            #endregion

            #region CreateTabAreaBackground

            protected override void CreateTabAreaBackground()
            {
                this.tabAreaBackgroundUIElement = new TabAreaBackgroundUIElement(_element);

                // Background and border use fixed z-indexes 225 and 250, so the border sorts after
                // the background and after the header layers at 200.
                this.AddElement(this.tabAreaBackgroundUIElement, 225);
            }
            #endregion

            #region RemoveTabAreaBackground

            protected override void RemoveTabAreaBackground()
            {
                this.RemoveElement(this.tabAreaBackgroundUIElement);
                this.tabAreaBackgroundUIElement = null;
            }
            #endregion

            #region ArrangeTabAreaBackground

            protected override void ArrangeTabAreaBackground(Portable.Rect rect)
            {
                this.SetRelativeRect(this.tabAreaBackgroundUIElement, rect);
            }
            #endregion

            #region MeasureTabAreaBackground

            protected override void MeasureTabAreaBackground(Portable.Size size)
            {
            }
            #endregion

            #region CreateTabAreaBorder

            protected override void CreateTabAreaBorder()
            {
                this.tabAreaBorderUIElement = new TabAreaBorderUIElement(_element);

                this.AddElement(this.tabAreaBorderUIElement, 250);
            }
            #endregion

            #region RemoveTabAreaBorder

            protected override void RemoveTabAreaBorder()
            {
                this.RemoveElement(this.tabAreaBorderUIElement);
                this.tabAreaBorderUIElement = null;
            }
            #endregion

            #region ArrangeTabAreaBorder

            protected override void ArrangeTabAreaBorder(Portable.Rect rect)
            {
                this.SetRelativeRect(this.tabAreaBorderUIElement, rect);
            }
            #endregion

            #region MeasureTabAreaBorder

            protected override void MeasureTabAreaBorder(Portable.Size size)
            {
            }
            #endregion

            #region PreferredTabAreaBorderHeight

            /// <summary>
            /// The tab area border is a fixed 1 pixel high.
            /// </summary>
            protected override double PreferredTabAreaBorderHeight
            {
                get
                {
                    return 1;
                }
            }
            #endregion

            #region OnTabManagerChanged

            /// <summary>
            /// Changes of the tab manager or sheet pane manager trigger no work here.
            /// </summary>
            protected override void OnTabManagerChanged(
                SpreadsheetTabManager oldValue, SpreadsheetTabManager newValue)
            {
            }
            #endregion

            #region OnSheetPaneManagerChanged

            protected override void OnSheetPaneManagerChanged(
                ExcelSheetPaneManager oldValue, ExcelSheetPaneManager newValue)
            {
            }
            #endregion

            #region InvalidateArrange

            /// <summary>
            /// Requests raised during Measure or Arrange are ignored, because PositionChildElements
            /// is already rebuilding the children. Otherwise the owner is marked dirty once,
            /// skipping the call when it already is, and the argument passed is the negation of
            /// IsDrawing.
            /// </summary>
            protected override void InvalidateArrange()
            {
                if (!_isInMeasureOrArrange)
                {
                    if ( !_element.ChildElementsDirty )
                        _element.DirtyChildElements( !_element.IsDrawing );
                }
            }
            #endregion

            #region InvalidateMeasure

            /// <summary>
            /// Same handling as InvalidateArrange: both kinds of request end in one child element
            /// rebuild, which runs Measure and Arrange together.
            /// </summary>
            protected override void InvalidateMeasure()
            {
                if (!_isInMeasureOrArrange)
                {
                    if (!_element.ChildElementsDirty)
                        _element.DirtyChildElements(!_element.IsDrawing);
                }
            }
            #endregion

            #region CancelElementDragOverride

            /// <summary>
            /// The drag flag is cleared before capture is released, so mouse events that arrive
            /// afterwards are no longer forwarded to the layout manager.
            /// </summary>
            protected override void CancelElementDragOverride()
            {
                ControlUIElementBase controlUIElement = _element.ControlElement;
                _element.IsDragInProgress = false;
                controlUIElement.TerminateCapture();
            }
            #endregion

            #region StartDragOverride

            /// <summary>
            /// A capture held by a row or column splitter element is ended first, so this element
            /// can take the capture for the drag. If capture does not end up on this element, it
            /// returns false and IsDragInProgress stays false; only a successful capture starts
            /// forwarding mouse moves and ups.
            /// </summary>
            protected override bool StartDragOverride(Infragistics.Controls.Grids.Core.SpreadsheetCursor cursor)
            {
                ControlUIElementBase controlUIElement = _element.ControlElement;

                if (controlUIElement.ElementWithMouseCapture is RowColSplitterUIElementBase)
                    controlUIElement.TerminateCapture();

                controlUIElement.CaptureMouseForElement(_element);

                if (_element.HasCapture == false)
                    return false;

                _element.IsDragInProgress = true;

                return true;
            }
            #endregion

            #region TransformPointFromPanel

            /// <summary>
            /// Subtracts the layer's offset inside this element from the point; for example, a
            /// layer at X=120 in an element at X=20 gives an offset of 100, so X=150 becomes 50.
            /// </summary>
            protected override PointF TransformPointFromPanel(SheetLayerInfo<Infragistics.Controls.Grids.Core.SpreadsheetPane> paneLayer, PointF panelPoint)
            {
                panelPoint.X = panelPoint.X - (paneLayer.LayerContainer.Rect.X - _element.Rect.X);
                panelPoint.Y = panelPoint.Y - (paneLayer.LayerContainer.Rect.Y - _element.Rect.Y);

                return panelPoint;
            }
            #endregion

            #region TransformPointFromControl

            /// <summary>
            /// Converts a control point to this element's coordinates by subtracting its origin,
            /// the same shift as GetRelativePoint.
            /// </summary>
            protected override PointF TransformPointFromControl(PointF controlPoint)
            {
                return new PointF(controlPoint.X - _element.Rect.X, controlPoint.Y - _element.Rect.Y);
            }
            #endregion

            #region TransformPointFromPanel

            /// <summary>
            /// Same offset handling as the pane overload, for header layers of scroll regions.
            /// </summary>
            protected override PointF TransformPointFromPanel(SheetLayerInfo<Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion> paneLayer, PointF panelPoint)
            {
                panelPoint.X = panelPoint.X - (paneLayer.LayerContainer.Rect.X - _element.Rect.X);
                panelPoint.Y = panelPoint.Y - (paneLayer.LayerContainer.Rect.Y - _element.Rect.Y);

                return panelPoint;
            }
            #endregion

            #region TransformBoundsToPanel

            /// <summary>
            /// Inverse of TransformPointFromPanel for bounds: the layer's offset inside this
            /// element is added to the position, and the size is left unchanged.
            /// </summary>
            protected override Portable.Rect TransformBoundsToPanel(SheetLayerInfo<Infragistics.Controls.Grids.Core.SpreadsheetPane> paneLayer, Portable.Rect panelBounds)
            {
                panelBounds.X += paneLayer.LayerContainer.Rect.X - _element.Rect.X;
                panelBounds.Y += paneLayer.LayerContainer.Rect.Y - _element.Rect.Y;

                return panelBounds;
            }
            #endregion

            #region TransformPointToPanel

            /// <summary>
            /// Adds the layer's offset, reversing the subtraction done in TransformPointFromPanel
            /// for the same layer.
            /// </summary>
            protected override PointF TransformPointToPanel(SheetLayerInfo<Infragistics.Controls.Grids.Core.SpreadsheetPane> paneLayer, PointF panelPoint)
            {
                panelPoint.X = panelPoint.X + (paneLayer.LayerContainer.Rect.X - _element.Rect.X);
                panelPoint.Y = panelPoint.Y + (paneLayer.LayerContainer.Rect.Y - _element.Rect.Y);

                return panelPoint;
            }
            #endregion

            #region Measure

            /// <summary>
            /// Sets the flag for the duration of the base measure. The earlier value is restored in
            /// the finally block rather than reset to false, so a nested call does not clear the
            /// flag early, and an exception still restores it.
            /// </summary>
            public override Portable.Size Measure(Portable.Size availableSize)
            {
                bool wasInMeasureOrArrange = _isInMeasureOrArrange;

                _isInMeasureOrArrange = true;

                try
                {
                    return base.Measure(availableSize);
                }
                finally
                {
                    _isInMeasureOrArrange = wasInMeasureOrArrange;
                }
            }
            #endregion

            #region Arrange

            /// <summary>
            /// Same flag handling as Measure, for the arrange pass.
            /// </summary>
            public override Portable.Size Arrange(Portable.Size finalSize)
            {
                bool wasInMeasureOrArrange = _isInMeasureOrArrange;

                _isInMeasureOrArrange = true;

                try
                {
                    return base.Arrange(finalSize);
                }
                finally
                {
                    _isInMeasureOrArrange = wasInMeasureOrArrange;
                }
            }
            #endregion
            #endregion Base Member Overrides

            #region Methods

            #region ChildElements

            /// <summary>
            /// Sorts the list lazily on the first read after an addition. List.Sort is not stable,
            /// so elements sharing a z-index have no guaranteed relative order. The projection is
            /// deferred and is evaluated when the caller enumerates it.
            /// </summary>
            internal IEnumerable<UIElement> ChildElements
            {
                get
                {
                    if (_isChildElementOrderDirty)
                    {
                        _isChildElementOrderDirty = false;
                        _childElements.Sort();
                    }

                    return _childElements.Select(o => o.Element);
                }
            }
            #endregion

            #region AddElement

            /// <summary>
            /// Marks the order dirty, because the new element is appended at the end whatever its
            /// z-index.
            /// </summary>
            private void AddElement(UIElement element, int zIndex)
            {
                _isChildElementOrderDirty = true;
                _childElements.Add(new OrderedElement(element, zIndex));
            }
            #endregion

            #region CancelElementDragInternal

            /// <summary>
            /// Bridges from the outer element to the base class's protected CancelElementDrag,
            /// which leads to CancelElementDragOverride.
            /// </summary>
            internal void CancelElementDragInternal()
            {
                this.CancelElementDrag();
            }

            #endregion

            #region GetCellEditorElement

            /// <summary>
            /// Returns null both when no editor container exists and when the container has no
            /// embeddable element.
            /// </summary>
            internal EmbeddableUIElementBase GetCellEditorElement()
            {
                if (this.inPlaceEditorContainerUIElement == null)
                    return null;

                return this.inPlaceEditorContainerUIElement.EmbeddableUIElement;
            }
            #endregion

            #region GetScrollBar

            /// <summary>
            /// Linear search over the registered bars, comparing each Tag set by
            /// InitializeScrollBar with the given info; returns the first match or null.
            /// </summary>
            internal ScrollBarUIElement GetScrollBar(ScrollInfo scrollRegionInfo)
            {
                foreach (var pair in _scrollBars)
                {
                    if (pair.Value.Info.Tag == scrollRegionInfo)
                    {
                        return pair.Value.Element;
                    }
                }
                
                return null;
            }
            #endregion

            #region OnElementDragMouseMoveInternal

            /// <summary>
            /// Expects a point already relative to the outer element, as produced by
            /// GetRelativePoint.
            /// </summary>
            internal void OnElementDragMouseMoveInternal(PointF relativePoint)
            {
                this.OnElementDragMouseMove(relativePoint);
            }
            #endregion

            #region OnElementDragMouseUpInternal

            internal void OnElementDragMouseUpInternal()
            {
                this.OnElementDragMouseUp();
            }
            #endregion

            #region RemoveElement

            /// <summary>
            /// The element must be in the list; otherwise FindIndex returns -1 and RemoveAt throws
            /// ArgumentOutOfRangeException. Every removed element is disposed here, so callers must
            /// not use it afterwards. Removal keeps the list sorted, so the dirty flag is not set.
            /// </summary>
            private void RemoveElement(UIElement element)
            {
                int index = _childElements.FindIndex(o => o.Element == element);
                _childElements.RemoveAt(index);

                element.Dispose();
            }
            #endregion

            #region SetRelativeRect

            /// <summary>
            /// Converts a rect relative to the outer element into the absolute rect that UI
            /// elements use.
            /// </summary>
            private void SetRelativeRect(UIElement element, Portable.Rect relativeRect)
            {
                element.Rect = SpreadsheetUtilities.GetAbsoluteRect(_element, relativeRect);
            }
            #endregion
            #endregion Methods
        }

        /// <summary>
        /// Groups one scroll bar's info, element and adapter so that the adapter, the only handle
        /// the base class sees, leads back to the other two.
        /// </summary>
        private class ScrollBarCache
        {
            #region Fields

            internal readonly IPlatformScrollBarAdapter Adapter;
            internal readonly ScrollBarInfo Info;
            internal readonly ScrollBarUIElement Element;

            #endregion

            #region Constructor

            internal ScrollBarCache(ScrollBarInfo info, ScrollBarUIElement element)
            {
                this.Info = info;
                this.Element = element;
                // The adapter is created from the same info instance, so the adapter and the
                // element both work with this one ScrollBarInfo.
                this.Adapter = WfScrollBarInfoAdapter.Create(info);
            }

            #endregion
        }

        /// <summary>
        /// Pairs a child element with its z-index so the child list can be sorted from back to
        /// front.
        /// </summary>
        private struct OrderedElement : IComparable<OrderedElement>
        {
            #region Immutable Members

            internal readonly UIElement Element;
            internal readonly int ZIndex;

            #endregion

            #region Constructor

            internal OrderedElement(UIElement element, int zindex)
            {
                this.Element = element;
                this.ZIndex = zindex;
            }

            #endregion

            #region IComparable<OrderedElement> Members

            /// <summary>
            /// Orders by z-index alone; the elements themselves play no part, so equal z-indexes
            /// compare as equal.
            /// </summary>
            public int CompareTo(OrderedElement other)
            {
                return this.ZIndex.CompareTo(other.ZIndex);
            }

            #endregion
        }
        #endregion Private Classes
    }
}
