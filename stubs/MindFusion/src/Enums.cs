// Stand-in for MindFusion diagramming: the enumerations the Structure Editor (parts 013-015) uses.
// Written from those callers; not the vendor's code.
using System;

namespace MindFusion.Diagramming
{
    /// <summary>How a link's segments run.</summary>
    public enum LinkShape { Polyline, Cascading, Bezier }

    public enum Orientation { Auto, Horizontal, Vertical }

    /// <summary>How crossings of links are drawn.</summary>
    public enum LinkCrossings
    {
        /// <summary>Links are drawn straight across each other.</summary>
        Straight = 0,
        /// <summary>Same as Straight: the crossing gets no mark.</summary>
        Ignore = Straight,
        /// <summary>The upper link jumps over the lower one with an arc.</summary>
        Arcs = 1,
        /// <summary>The lower link is cut where the upper one crosses it.</summary>
        Cut = 2
    }

    /// <summary>Marks drawn where links branch out of / merge into one point.</summary>
    [Flags]
    public enum BranchIndicator { None = 0, Branch = 1, Merge = 2, Both = Branch | Merge }

    public enum RestrictToBounds { NoRestriction, InsideOnly, Intersection }

    public enum ShowAnchors { Never, Always, Auto, NodesOnMouseOver, SelectedOnly }

    public enum SnapToAnchor { Never, OnCreate, OnCreateOrModify }

    public enum MeasureUnit { Pixel, Point, Inch, Document, Millimeter, Centimeter, WpfPoint }

    public enum GridStyle { Points, Lines, Crosses }

    public enum ArrowHeads { None, Arrow, Triangle, Circle, Rhombus, Tetragon }

    /// <summary>Predefined node shapes.</summary>
    public enum Shapes { Rectangle, RoundRect, Ellipse, Rhombus }

    public enum SimpleShape { Rectangle, RoundedRectangle }

    /// <summary>What the left mouse button does in the view.</summary>
    public enum Behavior
    {
        DoNothing,
        Modify,
        LinkShapes,
        LinkTables,
        DrawShapes,
        DrawLinks,
        SelectOnly,
        Pan
    }

    /// <summary>What the Delete key does in the view.</summary>
    public enum DelKeyAction { None, DeleteSelectedItems, DeleteActiveItem }

    /// <summary>What the right or middle mouse button does in the view.</summary>
    public enum MouseButtonActions { None, Cancel, Pan, Select }

    [Flags]
    public enum HandlesStyle
    {
        Default = 0,
        SquareHandles = 1,
        DashFrame = 2,
        HatchFrame = 3,
        InvisibleMove = 4,
        MoveOnly = 5,
        HatchHandles = 6,
        HatchHandles2 = 7,
        HatchHandles3 = 8,
        EasyMove = 9,
        Decorated = 10,
        RotationHandleWithStem = 11,
        Custom = 12,
        // table handle options (combined with the above)
        DragCaption = 0x100,
        DragHFreeCells = 0x200,
        DragVFreeCells = 0x400,
        FreeCaption = 0x800
    }

    /// <summary>The handles of a node that the user may drag.</summary>
    [Flags]
    public enum AdjustmentHandles
    {
        None = 0,
        ResizeTopLeft = 1,
        ResizeTopRight = 2,
        ResizeBottomRight = 4,
        ResizeBottomLeft = 8,
        ResizeTopCenter = 16,
        ResizeMiddleRight = 32,
        ResizeBottomCenter = 64,
        ResizeMiddleLeft = 128,
        Move = 256,
        Rotate = 512,
        All = 1023
    }

    public enum NodeHandleType
    {
        None = -1,
        ResizeTopLeft = 0, ResizeTopRight = 1, ResizeBottomRight = 2, ResizeBottomLeft = 3,
        ResizeTopCenter = 4, ResizeMiddleRight = 5, ResizeBottomCenter = 6, ResizeMiddleLeft = 7,
        Move = 8, Rotate = 9
    }

    /// <summary>Whether an item's own Draw is called in addition to the standard drawing.</summary>
    public enum CustomDraw { None, Additional, Full, AdditionalFull, ShadowOnly }

    public enum CellFrameStyle { None, Simple, System3D }

    [Flags]
    public enum AutoResize { None = 0, RightAndDown = 1, AllDirections = 3 }

    public enum ShadowsStyle { None, OneLevel, ZOrder }

    /// <summary>When links are routed again by themselves.</summary>
    [Flags]
    public enum RerouteLinks
    {
        Never = 0,
        WhenModified = 1,
        WhenCreated = 2,
        MovingNodes = 4,
        DeletedNodes = 8,
        WhileCreating = 16,
        WhileModifying = 32,
        Always = 63
    }

    /// <summary>How link ends take their place on nodes.</summary>
    public enum Anchoring { Ignore, Keep, Reassign }

    public enum MarkStyle { None, Cross, X, Circle, Rectangle, Custom }

}

namespace MindFusion.Drawing
{
    /// <summary>How an image is placed in a rectangle.</summary>
    public enum ImageAlign
    {
        Center, Fit, Stretch, Tile,
        TopLeft, BottomLeft, TopRight, BottomRight,
        TopCenter, BottomCenter, MiddleLeft, MiddleRight
    }
}
