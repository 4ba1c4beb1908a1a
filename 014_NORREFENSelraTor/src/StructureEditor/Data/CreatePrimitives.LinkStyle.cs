/*
 * Styles diagram links and writes diagram layout back into the data model. SetNodeLinkStyle
 * chooses each link's dash style and pen width from the variables it carries. StorageLocation and
 * StorageControlPoints copy node bounds and link control points into the objects held in each
 * item's Tag. CalculateBreakPoints adds a bend to straight links when the view uses rectangular
 * links. Every method that changes a link's points calls UpdateFromPoints afterwards.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.Extensions;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;

namespace NORREFEN.SelraTor.StructureEditor.Data
{
   public static partial class CreatePrimitives
   {
      /// <summary>
      /// Each non-null link is resolved to its variables through GetLinks. The style is chosen in
      /// this order: the variables reach two destination clients (DashDot), a client is missing
      /// (Dash), source and destination clients differ (Dot), otherwise Solid. In each case the
      /// disabled width is used when any variable has the matching connection type or value
      /// handling.
      /// </summary>
      public static void SetNodeLinkStyle(params DiagramLink[] diagramLinks)
      {
         if (!diagramLinks.Any()) return;

         IEnumerable<SelraTorVariable> links = null;

         for (var j = 0; j < diagramLinks.Length; j++)
         {
            var link = diagramLinks[j];
            if (link == null) continue;

            links = GetLinks(new[] { link });
            if (!links.Any()) continue;

            var isMulti = false;

            // Variables without a source or destination are skipped, and the loop stops at the
            // second distinct destination client. Example: destinations on clients A, A, B set
            // isMulti on the third variable.
            if (links.Count() > 1)
            {
               var nodes = new List<SelraTorClient>();

               foreach (var variable in links)
               {
                  if (variable.Source == null || variable.Destination == null) continue;
                  if (!nodes.Contains(variable.Destination.FunctionBlock.Client))
                     nodes.Add(variable.Destination.FunctionBlock.Client);
                  if (nodes.Count == 2)
                  {
                     isMulti = true;
                     break;
                  }
               }
            }

            // Apart from isMulti, the style is decided by the first variable alone.
            var element = links.First();
            if (element == null || element.Source == null || element.Destination == null) continue;

            if (isMulti)
            {
               link.Pen.DashStyle = DashStyle.DashDot;

               link.Pen.Width = links.Any(p => p.ConnectionTypeProperty.Value.CompareOrdinalIgnoreCase(SelraTorValueConnectionType.Value) == 0)
                  ? DrawingSettings.DefaultLinkWidthDisabled : DrawingSettings.LinkNodeWidthUnknown;
            }
            else if (element.Destination.FunctionBlock.Client == null || element.Source.FunctionBlock.Client == null)
            {
               link.Pen.DashStyle = DashStyle.Dash;

               link.Pen.Width = links.Any(p => p.ValueHandlingProperty.Value.CompareOrdinalIgnoreCase(SelraTorValueValueHandling.OkIfMissing) == 0)
                  ? DrawingSettings.DefaultLinkWidthDisabled : DrawingSettings.LinkNodeWidthUnknown;
            }
            else if (element.Destination.FunctionBlock.Client != element.Source.FunctionBlock.Client)
            {
               link.Pen.DashStyle = DashStyle.Dot;

               link.Pen.Width = links.Any(p => p.ValueHandlingProperty.Value.CompareOrdinalIgnoreCase(SelraTorValueValueHandling.OkIfEmpty) == 0)
                  ? DrawingSettings.DefaultLinkWidthDisabled : DrawingSettings.LinkNodeWidthDifferent;
            }
            else
            {
               link.Pen.DashStyle = DashStyle.Solid;

               link.Pen.Width = links.Any(p => p.ValueHandlingProperty.Value.CompareOrdinalIgnoreCase(SelraTorValueValueHandling.Continue) == 0)
                  ? DrawingSettings.DefaultLinkWidthDisabled : 0.0f;
            }

            // Applies the new pen to the link's drawing.
            link.UpdateFromPoints(false);
         }
      }

      public static void StorageLocation(DiagramNode node)
      {
         // FlagNodeBase nodes store their whole bounds and return here. Other nodes need a
         // DesignItem tag or nothing is stored.
         var structureContainer = node is FlagNodeBase;

         if (structureContainer)
         {
            SetBounds((FlagNodeBase)node, node.Bounds);
            return;
         }

         var designItem = node.Tag as DesignItem;
         if (designItem == null) return;

         // Text labels also keep their size, while every design item keeps its location.
         var textLabel = designItem as SelraTorTextLabel;
         if (textLabel != null)
         {
            textLabel.Bounds =
            node.Bounds;
         }

         designItem.Location = node.Bounds.Location;
      }

      public static void StorageControlPoints(params DiagramLink[] diagramLinks)
      {
         for (var j = 0; j < diagramLinks.Length; j++)
         {
            var diagramLink = diagramLinks[j];
            LinkSetControlPoints(diagramLink);
            // Points are normalized first. They are stored only when the link is connected and has
            // more than two points. Example: a straight two-point link stores null.
            NodeSetControlPoints(diagramLink, !(diagramLink.ControlPoints.Count > 2 && diagramLink.IsConnected) ? null : diagramLink.ControlPoints.GetArray());
         }
      }

      /// <summary>
      /// The tag is either a FlagNodeBase, whose settings hold the points, or a variable. Automatic
      /// routing is switched off for the link in both cases.
      /// </summary>
      private static void NodeSetControlPoints(DiagramLink link, PointF[] controlPoints)
      {
         var node = link.Tag as FlagNodeBase;
         if (node != null) node.Settings.ControlPoints = controlPoints;
         else
         {
            var variable = link.Tag as SelraTorVariable;
            if (variable != null) variable.ControlPoints = controlPoints;
         }

         link.AutoRoute = false;
      }

      /// <summary>
      /// Collects the links of every node and adds break points. Distinct removes a link that joins
      /// two of the given nodes and so is gathered twice. Nothing is done unless the first node's
      /// diagram uses rectangular links.
      /// </summary>
      public static IEnumerable<DiagramLink> CalculateBreakPoints(params DiagramNode[] diagramNodes)
      {
         if (diagramNodes.Length == 0) return Enumerable.Empty<DiagramLink>();

         var diagramEx = diagramNodes[0].Parent as DiagramEx;
         if (diagramEx != null && diagramEx.View.RectangularLinks)
         {
            var diagramLinks = new List<DiagramLink>();

            foreach (var diagramNode in diagramNodes)
               diagramLinks.AddRange(CalculateBreakPoints(diagramNode.GetAllLinks().ToArray()));

            return diagramLinks.Distinct();
         }

         return Enumerable.Empty<DiagramLink>();
      }

      public static IEnumerable<DiagramLink> CalculateBreakPoints(params DiagramLink[] diagramLinks)
      {
         if (diagramLinks.Length == 0) return Enumerable.Empty<DiagramLink>();

         // The first link's diagram decides for the whole batch.
         var diagramEx = diagramLinks.First().Parent as DiagramEx;
         if (diagramEx == null || !diagramEx.View.RectangularLinks) return Enumerable.Empty<DiagramLink>();

         var processedList = new List<DiagramLink>();
         foreach (var link in diagramLinks)
         {
            if (processedList.Contains(link)) continue;
            processedList.Add(link);

            // Unconnected links and links that already have a bend are left as they are. So are
            // links whose end belongs to a selected group.
            if (!link.IsConnected || link.ControlPoints.Count > 2) continue;

            var isSelected =
               (link.Origin.MasterGroup != null && link.Origin.MasterGroup.MainItem.Selected) ||
               (link.Destination.MasterGroup != null && link.Destination.MasterGroup.MainItem.Selected);
            if (isSelected) continue;

            //Add offset point
            var breakPoint = link.Parent.AlignPointToGrid(new PointF(link.EndPoint.X - ((link.EndPoint.X - link.StartPoint.X) / 2), link.EndPoint.Y));

            link.ControlPoints.Insert(1, breakPoint);
            link.ControlPoints.Insert(2, breakPoint);

            link.UpdateFromPoints(false);
         }

         // Returns every distinct input link, including the ones it skipped.
         return processedList;
      }

      private static void LinkSetControlPoints(DiagramLink link)
      {
         var diagram = link.Parent as DiagramEx;
         // Normalization only runs for cascading link shapes. The link's parent is used as a
         // DiagramEx without a null check.
         if (diagram.LinkShape != LinkShape.Cascading) return;

         var points = NormalizeControlPoints(diagram.View, link.ControlPoints.GetArray());
         
         link.ControlPoints.Clear();
         link.ControlPoints.AddRange(points.ToArray());
         link.UpdateFromPoints(false);
      }

      /// <summary>
      /// Applies the same normalization to the points stored on a variable and replaces them with
      /// the result.
      /// </summary>
      public static void NormalizeControlPoints(DiagramViewEx view, SelraTorVariable link)
      {
         link.ControlPoints = NormalizeControlPoints(view, link.ControlPoints).ToArray();
      }
   }
}
