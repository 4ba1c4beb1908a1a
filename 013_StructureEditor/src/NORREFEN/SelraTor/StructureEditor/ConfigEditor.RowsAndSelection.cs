/*
 * Keeps the editor's client table and diagram selection in step with the data, animates a fading
 * highlight along a list of diagram links, and clears the view filter box. AddClientRows updates
 * or adds one table row per client. SelectConnectorCells and DeselectConnectors change the view's
 * selected-connector map and then redraw the diagram. HighlightLinks runs once per tick, using the
 * shared links, highlightIndex and highlightSpan fields, and stops RefreshTimer when its sweep
 * ends.
 */
namespace NORREFEN.SelraTor.StructureEditor
{
    public partial class ConfigEditor: System.Windows.Forms.UserControl
    {
        void AddClientRows(params SelraTor.Data.Elements.SelraTorClient[] clients)
        {
            if (clients == null || clients.Length == 0)
            {
                return;
            }
            // Null entries are skipped, and each client can map to only one row, so calling this
            // again for the same client overwrites that row's values.
            foreach (SelraTor.Data.Elements.SelraTorClient client in clients)
            {
                if (client == null)
                {
                    continue;
                }
                System.Data.DataRow row = FindClientRow(client);
                // A null from FindClientRow means the client has no row yet; the new row is added to the
                // table before its columns are filled.
                if (row == null)
                {
                    row = ElementTable.NewRow();
                    ElementTable.Rows.Add(row);
                }
                // The id goes through ConvertClusterId before it is stored, so this column does
                // not hold the raw client id.
                row[global::Module.br<string>(666629815u)] = SelraTor.Data.Globals.ConvertClusterId(client.Id);
                row[global::Module.bt<string>(3742253244u)] = client.Name;
                row[global::Module.bs<string>(3033174143u)] = client.ClientType;
                row[global::Module.br<string>(3394393785u)] = client.Description;
                row[global::Module.bt<string>(1957325364u)] = client.CycleTimeMin;
                row[global::Module.bs<string>(1516726341u)] = client.CycleTimeMax;
                row[global::Module.bq<string>(465778799u)] = client.DataLogChangeEnabled;
                row[global::Module.br<string>(1747068488u)] = client.DataLogCycleEnabled;
                // The last column holds the client object itself, so code that has a row can get
                // back to its source client.
                row[global::Module.bq<string>(310133081u)] = client;
            }
        }
        void SelectConnectorCells(params SelraTor.Data.Elements.SelraTorConnector[] connectors)
        {
            if (connectors == null)
            {
                return;
            }
            foreach (SelraTor.Data.Elements.SelraTorConnector connector in connectors)
            {
                if (connector == null)
                {
                    continue;
                }
                // Only connectors whose Tag is a table cell can be selected, because the selection
                // map stores that cell as the value. Other connectors are skipped.
                MindFusion.Diagramming.TableNode.Cell cell = connector.Tag as MindFusion.Diagramming.TableNode.Cell;
                if (cell == null)
                {
                    continue;
                }
                diagramView.SelectedConnectors[connector] = cell;
            }
            diagramView.Diagram.Invalidate();
        }
        void DeselectAllConnectors()
        {
            // The keys are copied to an array first because DeselectConnectors removes entries
            // from this same map while it loops.
            DeselectConnectors(System.Linq.Enumerable.ToArray<SelraTor.Data.Elements.SelraTorConnector>(diagramView.SelectedConnectors
                .Keys));
        }
        void DeselectConnectors(params SelraTor.Data.Elements.SelraTorConnector[] connectors)
        {
            if (connectors == null || diagramView.SelectedConnectors.Count == 0)
            {
                return;
            }
            foreach (SelraTor.Data.Elements.SelraTorConnector connector in connectors)
            {
                if (connector == null)
                {
                    continue;
                }
                diagramView.SelectedConnectors.Remove(connector);
            }
            diagramView.Diagram.Invalidate();
        }
        void HighlightLinks(object sender, System.EventArgs e)
        {
            if (links == null || links.Count == 0)
            {
                return;
            }
            MindFusion.Diagramming.DiagramLink link;
            if (highlightIndex >= 0 && highlightIndex < links.Count)
            {
                link = links[highlightIndex];
                link.Pen.Color = System.Drawing.Color.FromArgb(255, 0, 0);
                link.Pen.Width = 0.1f * highlightSpan + 0.1f;
            }
            // Trail example with span 3 and index 5: link 5 is pure red at width 0.4. Links 4, 3
            // and 2 get red values of 191, 127 and 63, and each step back is 0.3 thinner, never
            // below zero.
            for (int index = highlightIndex - 1; index >= highlightIndex - highlightSpan; index--)
            {
                if (index >= 0 && index < links.Count)
                {
                    link = links[index];
                    link.Pen.Color = System.Drawing.Color.FromArgb(255 * (highlightSpan - (highlightIndex - index) + 1) / (highlightSpan + 1), 0, 0);
                    link.Pen.Width = System.Math.Max(0f, SelraTor.StructureEditor.Data.DrawingSettings.
                    DefaultLinkWidthHighlighted + 1f - 0.3f * (highlightIndex - index));
                }
            }
            // The link just behind the trail goes back to its default colour and style, so each
            // link is restored exactly one tick after it leaves the trail.
            int previous = highlightIndex - highlightSpan - 1;
            if (previous >= 0 && previous < links.Count)
            {
                link = links[previous];
                link.Pen.Color = SelraTor.StructureEditor.Data.DrawingSettings.DefaultLinkColor;
                SelraTor.StructureEditor.Data.CreatePrimitives.SetNodeLinkStyle(link);
            }
            diagramView.Diagram.Invalidate();
            // The sweep goes past the last link by highlightSpan steps. On the final tick,
            // previous is the last link, so every link has been restored when the timer stops.
            if (highlightIndex < links.Count + highlightSpan)
            {
                highlightIndex++;
            }
            else
            {
                RefreshTimer.Stop();
            }
        }
        void ClearTextEditor()
        {
            // The handler is detached while clearing so emptying the text does not trigger HandleViewFilterTextChanged.
            ViewFilterEditor.TextChanged -= HandleViewFilterTextChanged;
            ViewFilterEditor.Text = string.Empty;
            ViewFilterEditor.TextChanged += HandleViewFilterTextChanged;
            // The first right-hand button on the filter box is hidden after the text is cleared.
            ViewFilterEditor.ButtonsRight[0].Visible = false;
        }
    }
}
