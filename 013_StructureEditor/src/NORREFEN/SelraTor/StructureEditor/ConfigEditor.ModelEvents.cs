/*
 * Keeps the editor's views in step with the element model and wires the diagram view's mouse,
 * keyboard and drag-drop input to the editor. ProcessEventHandlers(true) subscribes the handlers
 * and ProcessEventHandlers(false) removes the same set, so calls should be paired. The handlers
 * shown rebuild the catalogue list, remove diagram nodes for deleted design items, add or remove
 * connector nodes and grid relation rows for published connectors, and draw new text labels.
 * Connector removal runs inside an ItemGrid update block, so the grid resumes even if a step
 * throws.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using NORREFEN.SelraTor.StructureEditor.Properties;
using Infragistics.Win.UltraWinGrid;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using CreatePrimitives = NORREFEN.SelraTor.StructureEditor.Data.CreatePrimitives;


// ReSharper disable LocalizableElement
namespace NORREFEN.SelraTor.StructureEditor
{
    public partial class ConfigEditor
    {
        #region Methods

        #region Methods

        /// <summary>
        /// Each += in the attach branch has a matching -= with the same handler in the detach
        /// branch. Attaching twice subscribes the handler twice, because C# events keep every added
        /// delegate. A subscription added to only one branch either stays active after detaching or
        /// is never attached.
        /// </summary>
        public void ProcessEventHandlers(bool attachEvents)
        {
            if (attachEvents)
            {
                // Both catalogue events share one handler, because it rebuilds the whole catalogue
                // list rather than updating one entry.
                elements.CatalogueAdded += OnCatalogueChanged;
                elements.CatalogueDeleted += OnCatalogueChanged;
                elements.ClientAdded += ClientAdded;
                elements.ClientDeleted += ClientDeleted;
                elements.ClientChanged += ClientChanged;
                elements.FunctionBlockChanged += FunctionBlockChanged;
                elements.DesignBlockChanged += DesignBlockChanged;
                elements.DesignItemsDeleted += OnDesignItemsDeleted;
                elements.PublishedConnectorsAdded += OnPublishedConnectorsAdded;
                elements.PublishedConnectorsRemoved += OnPublishedConnectorsRemoved;
                elements.ConnectorChanged += ConnectorChanged;
                elements.LayerAdded += LayerAdded;
                elements.LayerDeleted += LayerDeleted;
                elements.LayerDesignBlocksAdded += LayerDesignBlocksAdded;
                elements.LayerDesignBlocksRemoved += LayerDesignBlocksRemoved;
                elements.TextLabelAdded += OnTextLabelAdded;
                elements.TextLabelChanged += TextLabelChanged;
                elements.DesignBlocksDeleted += DesignBlocksDeleted;
                elements.DesignBlockAdded += DesignBlockAdded;
                elements.VariablesDeleted += VariablesDeleted;
                elements.VariableChanged += VariableChanged;
                elements.ContainerAdded += ContainerAdded;
                elements.ContainerConnectorsAdded += ContainerConnectorsAdded;
                elements.VariablesAdded += VariablesAdded;
                elements.PasteFinished += PasteFinished;
                elements.CommunicationGroupChanged += CommunicationGroupChanged;

                diagramView.DragDrop += DiagramDragDrop;
                diagramView.DragEnter += DiagramViewDragEnter;
                diagramView.DragLeave += DiagramViewDragLeave;
                diagramView.DiagramChanged += DiagramViewDiagramChanged;
                diagramView.MouseMove += DiagramViewMouseMove;
                diagramView.MouseUp += DiagramViewMouseUp;
                diagramView.KeyDown += HandleShortcutKeys;
                diagramView.MouseDown += DiagramViewMouseDown;
            }
            else
            {
                elements.CatalogueAdded -= OnCatalogueChanged;
                elements.CatalogueDeleted -= OnCatalogueChanged;
                elements.ClientAdded -= ClientAdded;
                elements.ClientDeleted -= ClientDeleted;
                elements.ClientChanged -= ClientChanged;
                elements.FunctionBlockChanged -= FunctionBlockChanged;
                elements.DesignBlockChanged -= DesignBlockChanged;
                elements.DesignItemsDeleted -= OnDesignItemsDeleted;
                elements.PublishedConnectorsAdded -= OnPublishedConnectorsAdded;
                elements.PublishedConnectorsRemoved -= OnPublishedConnectorsRemoved;
                elements.ConnectorChanged -= ConnectorChanged;
                elements.LayerAdded -= LayerAdded;
                elements.LayerDeleted -= LayerDeleted;
                elements.LayerDesignBlocksAdded -= LayerDesignBlocksAdded;
                elements.LayerDesignBlocksRemoved -= LayerDesignBlocksRemoved;
                elements.TextLabelAdded -= OnTextLabelAdded;
                elements.TextLabelChanged -= TextLabelChanged;
                elements.DesignBlocksDeleted -= DesignBlocksDeleted;
                elements.DesignBlockAdded -= DesignBlockAdded;
                elements.VariablesDeleted -= VariablesDeleted;
                elements.VariableChanged -= VariableChanged;
                elements.ContainerAdded -= ContainerAdded;
                elements.ContainerConnectorsAdded -= ContainerConnectorsAdded;
                elements.VariablesAdded -= VariablesAdded;
                elements.PasteFinished -= PasteFinished;
                elements.CommunicationGroupChanged -= CommunicationGroupChanged;
                diagramView.DragDrop -= DiagramDragDrop;
                diagramView.DragEnter -= DiagramViewDragEnter;
                diagramView.DragLeave -= DiagramViewDragLeave;
                diagramView.DiagramChanged -= DiagramViewDiagramChanged;
                diagramView.MouseMove -= DiagramViewMouseMove;
                diagramView.MouseUp -= DiagramViewMouseUp;
                diagramView.KeyDown -= HandleShortcutKeys;
                diagramView.MouseDown -= DiagramViewMouseDown;
            }
        }

        #endregion

        #region Eventhandlers

        private void OnCatalogueChanged(object sender, SelraTorFunctionBlockCatalogue catalogue)
        {
            FillCatalogues();
        }

        private void OnDesignItemsDeleted(object sender, DesignItem[] designItems)
        {
            // A null or empty array returns before Invalidate, so nothing is repainted.
            if (designItems == null || designItems.Length == 0)
                return;

            foreach (var designItem in designItems)
            {
                // A deleted item that belongs to a pending cut discards the whole CopyPaste state.
                // While CopyPaste.Processing is true, the CopyPaste object is kept even if the
                // item is in the cut set.
                bool cutOut = diagramView.CopyPaste != null && !diagramView.CopyPaste.Processing &&
                              diagramView.CopyPaste.CutOutDesignItems.Contains(designItem);

                if (cutOut)
                    diagramView.CopyPaste = null;

                // The model item's Tag holds its diagram node. An item with no node, or whose node
                // has no Parent, is skipped without error.
                var node = designItem.Tag as DiagramNode;

                if (node != null && node.Parent != null)
                    CreatePrimitives.RemoveNode(node);
            }

            // The view is repainted once after all items are handled, not once per item.
            diagramView.Invalidate();
        }

        private void OnPublishedConnectorsAdded(object sender, System.Collections.Generic.IEnumerable<SelraTorConnector> connectors)
        {
            if (connectors == null || !connectors.Any())
                return;

            // Any() and each ToArray() enumerate connectors again, so a lazy sequence is evaluated
            // three times here. Nodes are created before ConnectorsChanged runs.
            CreateConnectorNodes(connectors.ToArray());

            ConnectorsChanged(connectors.ToArray());
        }

        private void OnPublishedConnectorsRemoved(object sender, System.Collections.Generic.IEnumerable<SelraTorConnector> connectors)
        {
            if (connectors == null || !connectors.Any())
                return;

            // On removal, ConnectorsChanged runs before the flag nodes and grid rows are removed,
            // which is the reverse of the add order.
            ConnectorsChanged(connectors.ToArray());

            try
            {
                ItemGrid.BeginUpdate();

                // The diagram is hidden only for large batches. For example, 21 connectors hide it
                // and 20 do not. The finally block sets DiagramVisible back to true in every case.
                if (connectors.Count() > 20)
                    DiagramVisible = false;

                // The matching flag nodes are copied into a list first, so removing nodes in the
                // loop does not change the sequence being enumerated.
                var flagNodes =
                    diagramView.Diagram.Nodes.OfType<FlagNodeJumpLabel>().Where(f => connectors.Contains(f.Connector)).ToList();

                foreach (var flagNode in flagNodes)
                {
                    var connector = flagNode.Connector;

                    // A flag node whose connector still has hidden variables
                    // (NumberOfHiddenVariables greater than 0) stays in the diagram. So does a
                    // node with no connector.
                    if (connector == null || connector.NumberOfHiddenVariables > 0)
                        continue;

                    CreatePrimitives.RemoveNode(flagNode);
                }

                foreach (var connector in connectors)
                {
                    // Each removed connector's relation row is looked up in the grid data.
                    // DataRow.Delete marks the row as deleted, or drops it at once if it was newly
                    // added and not yet accepted.
                    DataRow relation = FindRelationById(connector);

                    if (relation != null)
                        relation.Delete();
                }
            }
            finally
            {
                DiagramVisible = true;

                // EndUpdate is in finally so it pairs with BeginUpdate even when removal throws.
                ItemGrid.EndUpdate();
            }
        }


        private void OnTextLabelAdded(object sender, SelraTorTextLabel textLabel)
        {
            // A node is created only for a label in the container currently shown. A label added
            // to any other container gets no node here.
            if (textLabel.Parent == diagramView.ActiveContainer)
            {
                var node = CreatePrimitives.CreateTextLabel(diagramView, textLabel, true);

                // CreateTextLabel can return null, in which case nothing is changed. A created
                // node is unlocked so the user can interact with it in the diagram.
                if (node != null)
                    node.Locked = false;
            }
        }

        #endregion Eventhandlers

        #endregion



    }
}
