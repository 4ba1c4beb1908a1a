using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using MindFusion.Diagramming;
using MindFusion.Drawing;
using Brush = MindFusion.Drawing.Brush;
using Control = System.Windows.Forms.Control;
using Object = System.Object;
using Pen = MindFusion.Drawing.Pen;

namespace NORREFEN.SelraTor.StructureEditor.Diagramming
{
    /// <summary>
    /// Diagram with the editor's default settings and custom handling
    /// of branch indicators, adjustment handles and link routing.
    /// </summary>
    public sealed class DiagramEx : Diagram
    {
        #region injected services

        public DiagramViewEx View { get; }

        #endregion

        static readonly SizeF _defaultBranchIndicatorSize = new SizeF(1.2f, 1.2f);
        static readonly SizeF _defaultMergeIndicatorSize = new SizeF(2.1f, 2.1f);

        private bool _isLoosended;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagramEx"/> class.
        /// </summary>
        /// <param name="view">Special 'DiagramView';
        /// only specific (in above diagrams used) properties of this object
        /// aren't available within the embedded standard-view-component 
        /// of Mindfusion; this is the reason that 'DiagramViewEx' was created.</param>
        /// <exception cref="ArgumentException">Diagramming-object is missing.;view</exception>
        public DiagramEx(DiagramViewEx view)
        {
            // A null view throws ArgumentException, not ArgumentNullException.
            this.View = view ?? throw new ArgumentException(
                "Diagramming-object is missing.", nameof(view));


            BackBrush = CreatePrimitives.GetMindfusionBrush(view.BackColor);
            AlignToGrid = true;
            AllowSelfLoops = false;
            AllowMultipleResize = true;
            AlignmentGuidePen = new Pen(DrawingSettings.DefaultRulerProjectionColor)
            {
                DashStyle = DashStyle.Solid
            };
            ValidityChecks = false;
            LinkBranchIndicator = BranchIndicator.Both;
            LinkMergeIndicator = BranchIndicator.Both;
            BranchIndicatorColor = DrawingSettings.DefaultBranchIndicatorColor;
            MergeIndicatorColor = DrawingSettings.DefaultMergeIndicatorColor;
            BranchIndicatorSize = DrawingSettings.DefaultBranchIndicatorSize;
            MergeIndicatorSize = DrawingSettings.DefaultMergeIndicatorSize;
            AdjustmentHandlesSize = DrawingSettings.DefaultAdjustmentHandlesSize;
            ActiveItemHandlesStyle.PatternBrush = CreatePrimitives.GetMindfusionBrush(
                DrawingSettings.DefaultActivePatternColor);
            SelectedItemHandlesStyle.PatternBrush = CreatePrimitives.GetMindfusionBrush(
                DrawingSettings.DefaultActivePatternColor);
            Selection.Pen.DashStyle = DrawingSettings.DefaultSelectionDashStyle;
            AutoResize = AutoResize.AllDirections;
            CellFrameStyle = CellFrameStyle.Simple;
            DefaultShape = Shapes.Rectangle;
            GridOffsetX = 0;
            GridOffsetY = 0;
            GridSizeX = DrawingSettings.DefaultGridSizeX;
            GridSizeY = DrawingSettings.DefaultGridSizeY;
            LinkCustomDraw = CustomDraw.Additional;
            LinkHeadShape = Shape.FromId("arrowClosed");
            LinkHeadShapeSize = DrawingSettings.DefaultArrowSize;
            LinkHitDistance = 4;
            LinksRetainForm = false;
            MergeThreshold = 0.2f;
            RestrictItemsToBounds = RestrictToBounds.Intersection;
            RoundRectFactor = 0.0f;
            ShadowsStyle = ShadowsStyle.None;
            ShowAnchors = ShowAnchors.NodesOnMouseOver;
            SnapToAnchor = SnapToAnchor.OnCreateOrModify;
            TableCaption = String.Empty;
            TableHandlesStyle = HandlesStyle.DragCaption | HandlesStyle.DragHFreeCells | HandlesStyle.DragVFreeCells;
            TableShape = SimpleShape.RoundedRectangle;
            MeasureUnit = MeasureUnit.Millimeter;
            RoutingOptions.Anchoring = Anchoring.Keep;
            RoutingOptions.DontOptimizeLongRoutes = false;
            RoutingOptions.StartOrientation = Orientation.Horizontal;
            RoutingOptions.EndOrientation = Orientation.Horizontal;
            // The routing costs scale with the grid size and are cast to byte, so a large grid
            // size wraps round; with GridSizeX 5, 20 * 5 = 100 still fits, but 20 * 13 = 260
            // becomes 4.
            RoutingOptions.NodeVicinityCost = (byte)(20 * GridSizeX);
            RoutingOptions.NodeVicinitySize = (byte)(14 * GridSizeX);
            RoutingOptions.LengthCost = (byte)(5 * GridSizeX);
            RoutingOptions.CrossingCost = (byte)(20 * GridSizeX);
            RoutingOptions.TurnCost = 10;
            RoutingOptions.TriggerRerouting =
                RerouteLinks.MovingNodes | RerouteLinks.DeletedNodes;
            // The crossing radius is half the routing grid size, and the rounded-link radius is
            // one full grid size.
            CrossingRadius = RoutingOptions.GridSize / 2;
            RoundedLinksRadius = RoutingOptions.GridSize;
            TableCustomDraw = CustomDraw.Additional;
            ShowDisabledHandles = false;

            #region bound events

            // The view is linked to this diagram before the event handlers are bound.
            view.Diagram = this;

            CellTextEditing += DiagramEx_CellTextEditing;
            Clicked += DiagramEx_Clicked;
            DrawBranchIndicator += DiagramEx_DrawBranchIndicator;
            DrawForeground += DiagramEx_OnDrawForeground;
            DrawAdjustmentHandles += DiagramEx_DrawAdjustmentHandles;
            HitTestAdjustmentHandles += DiagramEx_HitTestAdjustmentHandles;
            LinkStartModifying += DiagramEx_LinkStartModifying;
            LinkTextEditing += DiagramEx_LinkTextEditing;
            LinkRouted += DiagramEx_LinkRouted;
            NodeStartModifying += DiagramEx_NodeStartModifying;
            NodeTextEditing += DiagramEx_NodeTextEditing;
            SelectionModified += DiagramEx_SelectionModified;
            SelectionModifying += DiagramEx_SelectionModifying;

            #endregion

            // Must run after view.Diagram is set, because it reads RectangularLinks and writes
            // SmoothingMode on the view.
            InternalSetRectangularLinksProp();
        }

        /// <summary>
        /// Draws the diagram with high-quality pixel offset and
        /// the system's default text rendering.
        /// </summary>
        /// <param name="graphics">An object that supports different 2D rendering actions,
        /// including lines, ellipses, polygons, text and images.</param>
        /// <param name="options">Meta options to control different aspects
        /// related to drawing (like the diagram's background, running in a
        /// DesignMode, custom colors, mouse positions).</param>
        /// <param name="clipRect">Specific rectangle within the chart's whole rectangle
        /// to be drawn.</param>
        /// <param name="noModifiedItems">Passed on to the base implementation.</param>
        public override void Draw(IGraphics graphics, RenderOptions options, RectangleF clipRect, bool noModifiedItems)
        {
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            graphics.TextRenderingHint = TextRenderingHint.SystemDefault;
            // The quality settings are set on the graphics before the base draws anything.
            base.Draw(graphics, options, clipRect, noModifiedItems);
        }


        /// <summary>
        /// Changes the 'RectangularLinks' property propagated from it's dependant Mindfusion-element.
        /// </summary>
        internal void InternalSetRectangularLinksProp()
        {
            // All link-shape properties depend on this one flag: cascading with three segments and
            // no anti-aliasing, or a single-segment polyline with anti-aliasing.
            bool rectangularLinks = this.View.RectangularLinks;

            this.RouteLinks = rectangularLinks;
            this.LinkShape = rectangularLinks ? LinkShape.Cascading : LinkShape.Polyline;
            this.AllowSplitLinks = rectangularLinks;
            this.LinkSegments = rectangularLinks ? 3 : 1;
            this.View.SmoothingMode = rectangularLinks ? SmoothingMode.None : SmoothingMode.AntiAlias;
            this.LinkCascadeOrientation = rectangularLinks ? Orientation.Horizontal : Orientation.Auto;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the object and,
        /// optionally, releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged
        /// resources; false to release only unmanaged resources</param>
        protected override void Dispose(bool disposing)
        {
            // The base is disposed before the handlers are removed; the handlers are only removed
            // when disposing is true.
            base.Dispose(disposing);
            if (disposing)
            {
                CellTextEditing -= DiagramEx_CellTextEditing;
                Clicked -= DiagramEx_Clicked;
                DrawBranchIndicator -= DiagramEx_DrawBranchIndicator;
                DrawForeground -= DiagramEx_OnDrawForeground;
                DrawAdjustmentHandles -= DiagramEx_DrawAdjustmentHandles;
                HitTestAdjustmentHandles -= DiagramEx_HitTestAdjustmentHandles;
                LinkStartModifying -= DiagramEx_LinkStartModifying;
                LinkTextEditing -= DiagramEx_LinkTextEditing;
                LinkRouted -= DiagramEx_LinkRouted;
                NodeStartModifying -= DiagramEx_NodeStartModifying;
                NodeTextEditing -= DiagramEx_NodeTextEditing;
                SelectionModified -= DiagramEx_SelectionModified;
                SelectionModifying -= DiagramEx_SelectionModifying;
            }
        }

        #region event-Implementations

        private void DiagramEx_Clicked(Object senderObj, DiagramEventArgs diagramEventArgs)
        {
            // On every click all text labels are locked again while LockTextLabels is set, which
            // also undoes any unlocking done since the last click.
            if (View.LockTextLabels)
            {
                foreach (TextLabelNode node in this.Nodes.OfType<TextLabelNode>())
                    node.Locked = true;
            }
        }

        private void DiagramEx_DrawBranchIndicator(Object senderObj, DrawBranchIndicatorEventArgs e)
        {
            MindFusion.Drawing.IGraphics graphics = e.Graphics;

            // SmoothingMode is saved and restored in finally, so the marker drawing cannot change
            // how later items are drawn.
            SmoothingMode _smoothingMode = graphics.SmoothingMode;

            bool drawBranch, drawMerge;
            // A merge marker and a branch marker never apply to the same point; each one can be
            // turned off separately on the view.
            drawMerge = e.Merge && this.View.DrawMerge;
            drawBranch = !e.Merge && this.View.DrawBranch;

            try
            {
                if (drawMerge)
                {
                    // A diamond centred on the position, 2.1 units from the centre to each tip, so
                    // it is 4.2 units wide and 4.2 units high.
                    PointF[] arrow = new[]
                    {
                        new PointF(e.Position.X, e.Position.Y - _defaultMergeIndicatorSize.Height),
                        new PointF(e.Position.X + _defaultMergeIndicatorSize.Width, e.Position.Y),
                        new PointF(e.Position.X, e.Position.Y + _defaultMergeIndicatorSize.Height),
                        new PointF(e.Position.X - _defaultMergeIndicatorSize.Width, e.Position.Y)
                    };

                    // Both markers are always filled black; the indicator colours set in the
                    // constructor are not used here.
                    e.Graphics.FillPolygon(Brushes.Black, arrow);
                }
                else if (drawBranch)
                {
                    // A circle of radius 1.2 centred on the position, so it is 2.4 units across.
                    e.Graphics.FillEllipse(Brushes.Black, e.Position.X - _defaultBranchIndicatorSize.Width,
                        e.Position.Y - _defaultBranchIndicatorSize.Height, _defaultBranchIndicatorSize.Width * 2,
                        _defaultBranchIndicatorSize.Height * 2);
                }
            }
            finally
            {
                graphics.SmoothingMode = _smoothingMode;
            }
        }

        private void DiagramEx_CellTextEditing(Object senderObj, CellValidationEventArgs cellValidationEventArgs)
        {
            // Cell texts are never edited directly; every cell edit is cancelled.
            cellValidationEventArgs.Cancel = true; // no focus-event is raised...
        }

        private void DiagramEx_LinkTextEditing(Object senderObj, LinkValidationEventArgs linkValidationEventArgs)
        {
            // don't allow direct editing of link-texts.
            linkValidationEventArgs.Cancel = true;
        }

        private void DiagramEx_NodeTextEditing(Object senderObj, NodeValidationEventArgs nodeValidationEventArgs)
        {
            DiagramNode node = nodeValidationEventArgs.Node;

            // only text labels may be edited directly
            if (!(node.Tag is SelraTorTextLabel))
                nodeValidationEventArgs.Cancel = true;
        }

        private void DiagramEx_OnDrawForeground(Object senderObj, DiagramEventArgs diagramEventArgs)
        {
            // draw node alignment guides only if any nodes are selected
            if (Selection.Nodes.Count != 0)
            {
                if (AutoAlignNodes)
                    DrawAlignmentGuides(diagramEventArgs.Graphics);
            }
        }


        private void DiagramEx_DrawAdjustmentHandles(Object senderObj, DrawItemEventArgs drawItemEventArgs)
        {
            // monthJump-Node has locked those Mindfusion-adjustment handles specified
            // per designer (with default values); so this object has to draw these missing 
            // adjustments manually (by calling base-functionalities)
            FlagNodeJumpLabel monthJump = drawItemEventArgs.Item as FlagNodeJumpLabel;

            // Only FlagNodeJumpLabel items get handles drawn here; for every other item nothing is
            // drawn in this handler.
            if (monthJump == null)
                return;

            InternalUtils.DrawSelHandles(drawItemEventArgs.Graphics,
                (monthJump == ActiveItem) ? ActiveItemHandlesStyle : SelectedItemHandlesStyle,
                DisabledHandlesStyle,
                monthJump.Bounds,
                monthJump.RotationAngle,
                monthJump.EnabledHandles, false,
                HandlesStyle.FreeCaption,    // item don't have variable captions...
                AdjustmentHandlesSize,
                new RenderOptions());
        }

        private void DiagramEx_HitTestAdjustmentHandles(Object senderObj, HitTestEventArgs hitTestEventArgs)
        {
            FlagNodeJumpLabel monthJump = hitTestEventArgs.Item as FlagNodeJumpLabel;

            // if there are no targetAdjustments 
            // (further checks, esp. within the MF-Hittest-algo,
            // aren't necessary)
            if (monthJump == null)
                return;

            // EnabledHandles is set again on every hit test, so it always follows the connector's
            // current direction: only input connectors get the left resize handle.
            monthJump.EnabledHandles = (monthJump.Connector.IsInput)
                ? AdjustmentHandles.ResizeMiddleLeft | AdjustmentHandles.Move
                : AdjustmentHandles.Move;

            monthJump.HandlesStyle = HandlesStyle.Decorated;     // procedure modified...
            // Hit-test with Decorated handles so that the enabled handles (resize-left for input
            // connectors, move otherwise) are found; the style goes back to Default straight
            // after, so the node is drawn with Default handles.
            AdjustmentHandle handle = monthJump.HitTestHandle(hitTestEventArgs.MousePosition);
            // No handle was hit but the point lies inside the node, so the whole node body acts as
            // a move handle; a hit handle is passed on unchanged.
            bool handleHit = handle == null && monthJump.ContainsPoint(hitTestEventArgs.MousePosition);

            // restore the handles style after the hit test
            monthJump.HandlesStyle = HandlesStyle.Default;

            if (handleHit)
                handle = new NodeAdjustmentHandle(NodeHandleType.Move);

            hitTestEventArgs.HitResult = handle;
        }

        private void DiagramEx_LinkStartModifying(
            Object senderObj, LinkValidationEventArgs linkValidationEventArgs)
        {
            // the standard-'RectangularLinks'-implementation does not restore 
            // already saved values (this is done in this function); so always
            // restore values if a link is modified.
            if (View.RectangularLinks)
                CreatePrimitives.CalculateBreakPoints(Selection.Links.ToArray());
        }

        private void DiagramEx_NodeStartModifying(Object senderObj, NodeValidationEventArgs nodeValidationEventArgs)
        {
            if (!View.RectangularLinks)
                return;

            // The node is detached from its master group before its break points are calculated,
            // so that it is moved on its own and not together with the group.
            if (nodeValidationEventArgs.Node.MasterGroup != null)
                nodeValidationEventArgs.Node.MasterGroup.Detach(nodeValidationEventArgs.Node);

            // Break points are only calculated in rectangular-link mode; in polyline mode the
            // links keep their plain points.
            CreatePrimitives.CalculateBreakPoints(new[] { nodeValidationEventArgs.Node });
        }

        private void DiagramEx_SelectionModified(Object senderObj, SelectionEventArgs selectionEventArgs)
        {
            this._isLoosended = false;
        }

        /// <summary>
        /// Recalculates the break points of the selected nodes once per
        /// modification of the selection, if rectangular links are used
        /// and a move handle is dragged.
        /// </summary>
        private void DiagramEx_SelectionModifying(Object senderObj, SelectionValidationEventArgs selectionValidationEventArgs)
        {
            bool multiplePointMode = !View.RectangularLinks;

            if (multiplePointMode)
                return;

            // Only moving the selection reroutes the links; resize and other handles leave the
            // break points as they are.
            bool mouseIsHittingHandle = selectionValidationEventArgs.AdjustmentHandle.IsMoveHandle();

            if (!mouseIsHittingHandle)
                return;

            bool selectionIsEmpty = (Selection.Nodes.Count == 0);

            if (selectionIsEmpty)
                return;

            // The flag makes break points be calculated once per drag rather than on every
            // modifying event; SelectionModified clears it when the drag ends.
            if (this._isLoosended)
                return;

            // Set before the calculation, so later modifying events of the same drag return early.
            this._isLoosended = true;

            CreatePrimitives.CalculateBreakPoints(Selection.Nodes.ToArray());
        }

        private void DiagramEx_LinkRouted(Object senderObj, LinkEventArgs linkEventArgs)
        {
            // A routed link without control points is not stored, so stored points are never
            // overwritten with an empty set.
            bool hasNoControlPoints =
                linkEventArgs.Link.ControlPoints == null ||
                linkEventArgs.Link.ControlPoints.Count == 0;

            if (!hasNoControlPoints)
            {
                CreatePrimitives.StorageControlPoints(new[] { linkEventArgs.Link });
            }
        }
        #endregion event-Implementations
    }
}
