/*
 * Holds one link route: its start and end points, orientation and the diagram links it covers.
 * Setting StartPoint also sets IsStartPointSet, so a start still at its default (0,0) can be told
 * apart from one that was assigned.
 */
using System.Windows.Forms;
using MindFusion.Diagramming;
using System.Drawing;
using Orientation = MindFusion.Diagramming.Orientation;

internal sealed class LinkRoute
{
    private PointF startPoint;
    public bool IsStartPointSet
    {
        get;
        private set;
    }
    public PointF StartPoint
    {
        get
        {
            return this.startPoint;
        }
        set
        {
            this.startPoint = value;
            this.IsStartPointSet = true;
        }
    }
    public PointF EndPoint
    {
        get;
        set;
    }
    public Orientation Orientation
    {
        get;
        set;
    }
    public DiagramLinkCollection Links
    {
        get;
    } = new DiagramLinkCollection();
    public LinkRoute(DiagramLinkCollection links)
    {
        // A null argument throws, so after construction Links is never null.
        this.Links = (links ?? throw new System.ArgumentNullException(Module.br<string>(520146747u), Module.bq<string>(913122926u)));
    }
}
