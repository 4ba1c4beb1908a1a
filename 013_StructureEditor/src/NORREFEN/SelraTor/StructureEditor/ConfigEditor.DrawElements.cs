/*
 * Redraws the diagram of the view's active container, choosing which design items to draw by a
 * DrawStyles value. It first gathers items from any existing diagram for that container, plus a
 * pending block, and copies the current selection. Then it resets the diagram and keeps it hidden
 * while DrawItem creates nodes, with progress reported at intervals. Afterwards drawing is
 * finished, progress is cleared and the elements-drawn handler is raised. A full draw in which no
 * drawn item has a stored location is arranged with a layered layout, and the resulting node
 * positions are written back to the items before the view is shown and optionally zoomed to fit.
 */
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Layout;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace NORREFEN.SelraTor.StructureEditor
{
  public partial class ConfigEditor : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Without an active container there is nothing to draw, so the method returns before any view,
    /// status or diagram state is touched.
    /// </summary>
    public void DrawElements(DrawStyles drawStyle, bool zoomToFit)
    {
      if (this.diagramView.ActiveContainer == null)
        return;
      this.savedZoomFactor = -1f;
      this.savedScrollPosition = PointF.Empty;
      this.diagramView.Changing = true;
      this.SetStatus(string.Empty);
      DiagramNode node = null;
      DiagramEx diagram = null;
      DiagramEx existingDiagram;
      if (this.ContainerDiagrams.TryGetValue(this.diagramView.ActiveContainer, out existingDiagram))
        diagram = existingDiagram;
      List<DesignItem> list = new List<DesignItem>();
      if (diagram != null)
      {
        // Items already on the diagram are captured here because ResetDiagram discards it. All
        // items are taken for DrawCurrent, and for DrawLayers when keepExisting is set; the true
        // flag is passed for DrawSelected and DrawDependant. Since && binds tighter than ||,
        // keepExisting only qualifies DrawLayers.
        if (drawStyle == DrawStyles.DrawCurrent || drawStyle == DrawStyles.DrawLayers && this.keepExisting)
          list.AddRange(CreatePrimitives.GetDesignItems(diagram, false));
        else if (drawStyle == DrawStyles.DrawSelected || drawStyle == DrawStyles.DrawDependant)
          list.AddRange(CreatePrimitives.GetDesignItems(diagram, true));
      }
      // A pending block joins the list only if its parent is the active container and it is not
      // already present, which keeps the list free of duplicates.
      if (this.PendingSelection != null)
      {
        DesignBlock pendingBlock = this.PendingSelection.Item1;
        if (this.diagramView.ActiveContainer == pendingBlock.Parent && !list.Contains(pendingBlock))
          list.Add(pendingBlock);
      }
      // The selection is copied before the reset, so the dependant branch can mark the matching
      // new nodes as selected.
      List<DesignItem> selection = new List<DesignItem>();
      selection.AddRange(this.diagramView.SelectedDesignBlocks);
      selection.AddRange(this.diagramView.SelectedTextLabels);
      // The fresh diagram returned here is the one every branch fills, and it stays hidden until
      // the end of the method.
      diagram = this.ResetDiagram(this.diagramView.ActiveContainer);
      diagram.View.Visible = false;
      this.DiagramVisible = false;
      // DrawAll clears this flag as soon as any drawn node's item has a stored location. Only
      // DrawAll acts on the flag after the switch.
      bool autoLayout = true;
      int index = 0;
      int count = 0;
      int interval = 0;
      switch (drawStyle)
      {
        case DrawStyles.DrawAll:
        {
          // DrawAll ignores the collected list and draws every item of the container.
          list = this.diagramView.ActiveContainer.DesignItems.ToList<DesignItem>();
          if (list.Count == 0)
            break;
          index = 0;
          count = list.Count;
          interval = this.GetProgressInterval(count);
          foreach (DesignItem designItem in list)
          {
            try
            {
              node = this.DrawItem(designItem);
              if (node != null && autoLayout && !designItem.Location.IsEmpty)
                autoLayout = false;
            }
            finally
            {
              // Progress is reported in the finally block before index advances, so an item whose
              // DrawItem throws still counts. For example, with count 200 and interval 10, reports
              // go out at 0%, 5%, and so on up to 95%.
              if (index % interval == 0)
                this.ReportProgress(100f * index / count);
              ++index;
            }
          }
          break;
        }
        case DrawStyles.DrawDependant:
        {
          if (list.Count == 0)
            break;
          // The draw set is built from each collected item plus every container block directly
          // connected to a collected block, and the Contains checks prevent duplicates. Only the
          // collected items are expanded: if A is collected, A connects to B and B to C, then A
          // and B are drawn but C is not.
          List<DesignItem> dependantItems = new List<DesignItem>();
          foreach (DesignItem selectedItem in list)
          {
            if (!dependantItems.Contains(selectedItem))
              dependantItems.Add(selectedItem);
            foreach (DesignItem current in this.diagramView.ActiveContainer.DesignItems)
            {
              if (dependantItems.Contains(current))
                continue;
              DesignBlock block = current as DesignBlock;
              if (block != null && selectedItem is DesignBlock && block.IsConnectedTo(selectedItem as DesignBlock))
                dependantItems.Add(current);
            }
          }
          foreach (DesignItem designItem in dependantItems)
          {
            node = this.DrawItem(designItem);
            if (node == null)
              continue;
            if (designItem.Location.IsEmpty)
              autoLayout = true;
            if (selection.Contains(designItem))
              node.Selected = true;
          }
          break;
        }
        case DrawStyles.DrawFiltered:
        {
          list = this.diagramView.ActiveContainer.DesignItems.ToList<DesignItem>();
          if (list.Count == 0)
            break;
          index = 0;
          count = list.Count;
          interval = this.GetProgressInterval(count);
          // The filter is split on semicolons, trimmed and stripped of blanks, so " pump ; ;valve"
          // gives "pump" and "valve". With a blank Filter the list stays empty and this branch
          // draws nothing.
          List<string> filters = new List<string>();
          if (!string.IsNullOrWhiteSpace(this.Filter))
            filters = this.Filter.Split(new char[1]
            {
              ';'
            }, StringSplitOptions.RemoveEmptyEntries).Select<string, string>(_ => _.Trim()).Where<string>(_ => !string.IsNullOrEmpty(_)).ToList<string>();
          foreach (DesignItem designItem in list)
          {
            try
            {
              bool drawn = false;
              SelraTorConnector selraTorConnector = null;
              DesignBlock designBlock = designItem as DesignBlock;
              SelraTorFunctionBlock selraTorFunctionBlock = designItem as SelraTorFunctionBlock;
              if (selraTorFunctionBlock != null)
                selraTorConnector = selraTorFunctionBlock.GetConnectorInputByName("DEFAULTVALUE");
              // Blocks are matched by Name and other items by Description. If that text is blank,
              // all name-based checks are skipped, but categories are still tested.
              string xName = designBlock != null ? designBlock.Name : designItem.Description;
              if (!string.IsNullOrWhiteSpace(xName))
              {
                foreach (string filter in filters)
                {
                  // A filter matches if it occurs case-insensitively in the name, catalogue name,
                  // catalogue namespace, description or the DEFAULTVALUE input's default value.
                  // The first match draws the item and stops the loop.
                  bool match = xName.IndexOf(filter, StringComparison.OrdinalIgnoreCase) != -1
                    || selraTorFunctionBlock != null && !string.IsNullOrWhiteSpace(selraTorFunctionBlock.Catalogue.Name) && selraTorFunctionBlock.Catalogue.Name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) != -1
                    || selraTorFunctionBlock != null && !string.IsNullOrWhiteSpace(selraTorFunctionBlock.Catalogue.Namespace) && selraTorFunctionBlock.Catalogue.Namespace.IndexOf(filter, StringComparison.OrdinalIgnoreCase) != -1
                    || selraTorFunctionBlock != null && !string.IsNullOrWhiteSpace(selraTorFunctionBlock.Description) && selraTorFunctionBlock.Description.IndexOf(filter, StringComparison.OrdinalIgnoreCase) != -1
                    || selraTorConnector != null && !string.IsNullOrWhiteSpace(selraTorConnector.DefaultValue) && selraTorConnector.DefaultValue.IndexOf(filter, StringComparison.OrdinalIgnoreCase) != -1;
                  if (match)
                  {
                    node = this.DrawItem(designItem);
                    drawn = true;
                    break;
                  }
                }
              }
              if (drawn)
                continue;
              // Only function blocks with categories get a second test. Any category containing
              // any filter draws the item once, and the drawn flag breaks both loops.
              if (selraTorFunctionBlock == null || selraTorFunctionBlock.Categories == null)
                continue;
              foreach (string category in selraTorFunctionBlock.Categories)
              {
                foreach (string filter in filters)
                {
                  if (category.IndexOf(filter, StringComparison.OrdinalIgnoreCase) != -1)
                  {
                    node = this.DrawItem(designItem);
                    drawn = true;
                    break;
                  }
                }
                if (drawn)
                  break;
              }
            }
            finally
            {
              if (index % interval == 0)
                this.ReportProgress(100f * index / count);
              ++index;
            }
          }
          break;
        }
        case DrawStyles.DrawCurrent:
        case DrawStyles.DrawSelected:
        {
          // Both styles redraw the collected list, but only DrawSelected marks the new nodes as
          // selected.
          if (list.Count == 0)
            break;
          index = 0;
          count = list.Count;
          interval = this.GetProgressInterval(count);
          foreach (DesignItem designItem in list)
          {
            try
            {
              node = this.DrawItem(designItem);
              if (node != null && drawStyle == DrawStyles.DrawSelected)
                node.Selected = true;
            }
            finally
            {
              if (index % interval == 0)
                this.ReportProgress(100f * index / count);
              ++index;
            }
          }
          break;
        }
        case DrawStyles.DrawLayers:
        {
          // The progress count starts with the blocks of all layers. When kept items are added to
          // it, the interval is recomputed so the reports still spread over the full total.
          if (this.layers.Count == 0)
            break;
          index = 0;
          count = 0;
          foreach (SelraTorLayer selraTorLayer in this.layers)
            count += selraTorLayer.DesignBlocks.Count<DesignBlock>();
          interval = this.GetProgressInterval(count);
          if (this.keepExisting)
          {
            count += list.Count;
            interval = this.GetProgressInterval(count);
            foreach (DesignItem designItem in list)
            {
              try
              {
                this.DrawItem(designItem);
              }
              finally
              {
                if (index % interval == 0)
                  this.ReportProgress(100f * index / count);
                ++index;
              }
            }
          }
          foreach (SelraTorLayer selraTorLayer in this.layers)
          {
            // Layer blocks are walked from last to first. A block is drawn only if it belongs to
            // the active container and, when existing items are kept, was not already drawn from
            // the list, so no block is drawn twice.
            for (int i = selraTorLayer.DesignBlocks.Count<DesignBlock>() - 1; i >= 0; --i)
            {
              try
              {
                DesignBlock designBlock = selraTorLayer.DesignBlocks.ElementAt<DesignBlock>(i);
                if (designBlock != null && designBlock.Parent == this.diagramView.ActiveContainer && (!this.keepExisting || !list.Contains(designBlock)))
                  node = this.DrawItem(designBlock);
              }
              finally
              {
                if (index % interval == 0)
                  this.ReportProgress(100f * index / count);
                ++index;
              }
            }
          }
          break;
        }
      }
      this.FinishDrawing();
      this.ReportProgress(0f);
      this.SetStatus(string.Empty);
      this.OnElementsDrawn();
      // The non-short-circuit & still evaluates both sides. Layout runs only for DrawAll, when no
      // drawn item had a location and the diagram has nodes.
      if (drawStyle == DrawStyles.DrawAll & autoLayout && diagram.Nodes.Count > 0)
      {
        // Nodes are arranged in horizontal layers with node distance 140 and layer distance 25.
        // Links are cascading when RectangularLinks is set and straight otherwise.
        using (LayeredLayout layeredLayout = new LayeredLayout())
        {
          layeredLayout.Direction = Direction.Straight;
          layeredLayout.NodeDistance = 140f;
          layeredLayout.LinkType = !this.RectangularLinks ? LayeredLayoutLinkType.Straight : LayeredLayoutLinkType.Cascading;
          layeredLayout.LayerDistance = 25f;
          layeredLayout.EnforceLinkFlow = true;
          layeredLayout.Orientation = Orientation.Horizontal;
          layeredLayout.Anchoring = Anchoring.Keep;
          layeredLayout.Arrange(diagram);
          if (!this.RectangularLinks)
          {
            foreach (DiagramLink current in diagram.Links)
            {
              // For straight links, any bends left by the layout are removed by keeping only the
              // end points. For example, a link with four control points becomes a single
              // two-point segment.
              if (current.ControlPoints.Count > 2)
              {
                PointF startPoint = current.StartPoint;
                PointF endPoint = current.EndPoint;
                current.ControlPoints.Clear();
                current.ControlPoints.Add(startPoint);
                current.ControlPoints.Add(endPoint);
                current.UpdateFromPoints(false);
              }
            }
          }
          // AdjustLinks runs on every link after arranging, whichever link style is used.
          this.AdjustLinks(diagram.Links);
        }
        // Positions computed by the layout are written back into each tagged item's Location, and
        // flags are refreshed for each block whose position was set. Nodes without a DesignItem
        // tag are skipped.
        foreach (DiagramNode diagramNode in diagram.Nodes)
        {
          DesignItem designItem = diagramNode.Tag as DesignItem;
          if (designItem == null)
            continue;
          designItem.Location = diagramNode.Bounds.Location;
          DesignBlock designBlock = designItem as DesignBlock;
          if (designBlock != null)
            CreatePrimitives.RefreshFlags(this.diagramView, new DesignBlock[1]
            {
              designBlock
            });
        }
        // After a fresh layout the view is always zoomed to fit, regardless of the caller's
        // argument.
        zoomToFit = true;
      }
      // The diagram view is shown only once all nodes, links and positions are in place.
      this.ViewStyle = View.Diagram;
      this.DiagramVisible = true;
      if (zoomToFit)
        this.ZoomToFit(true);
    }
  }
}
