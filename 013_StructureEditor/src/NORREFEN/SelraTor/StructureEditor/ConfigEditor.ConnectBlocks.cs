using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using MBS.iSecure;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using MindFusion.Diagramming.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace NORREFEN.SelraTor.StructureEditor
{
  public partial class ConfigEditor : UserControl
  {
    /// <summary>
    ///   Gets the function blocks of the selected grid rows
    /// </summary>
    private IEnumerable<SelraTorFunctionBlock> GetSelectedFunctionBlocks()
    {
      List<SelraTorFunctionBlock> list = new List<SelraTorFunctionBlock>();
      foreach (UltraGridRow selectedRow in grid2.Selected.Rows)
      {
        // Rows without a "Changed" cell are skipped.
        if (selectedRow.Cells == null || !selectedRow.Cells.Exists("Changed")) continue;
        var fb = selectedRow.Cells["Object"].Value as SelraTorFunctionBlock;
        bool flag = fb is null ||
                 list.Contains(fb);  //add config only once
        if (!flag)
          list.Add(fb);
      }
      return list;  //the configs to be processed
    }

    /// <summary>
    ///   Moves the connectors of the function blocks inside the selected container up to that container
    /// </summary>
    private void ConnectSelectedBlocks(object sender, EventArgs e)
    {
      SelraTorContainer selraTorContainer = diagramView.SelectedDesignBlocks.FirstOrDefault() as SelraTorContainer;
      if (selraTorContainer == null)
        return;
      try
      {
        // Event handlers stay off while connectors are added, so each change does not fire grid or
        // diagram updates.
        ProcessEventHandlers(false);
        foreach (var fb in selraTorContainer.GetFunctionBlocks(false)) //iterate over the function blocks of the container
        {
          // Chain connectors are skipped and keep their place.
          foreach (SelraTorConnector selraTorConnector in fb.ConnectorInputs.Concat(fb.ConnectorOutputs).Where(c => !c.IsChainConnector))  //migrate all connectors
            PropagateConnector(selraTorConnector, selraTorConnector.FunctionBlock.Parent, selraTorContainer);
        }
        DrawElements(NORREFEN.SelraTor.Data.DrawStyles.NamingOnly, false);
      }
      finally
      {
        // Runs even if drawing fails, so the undo state and the event handlers are always
        // restored.
        RecordUndoState();
        ProcessEventHandlers(true);
      }
    }

    /// <summary>
    ///   Recursively adds the connector to the containers up to the target block
    /// </summary>
    private void PropagateConnector(
      SelraTorConnector connector,
      SelraTorContainer container,
      SelraTorContainer targetContainer)
    {
      IEnumerable<SelraTorFunctionBlock> structureItems = container.GetFunctionBlocks(false);
      // Only variables with FaultActionID 0 and SIL 4 are considered; the first one that crosses
      // the border ends the loop through the return or the recursive call.
      foreach (SelraTorVariable variable in connector.Variables.Where(vv => vv.FaultActionID == 0 && vv.SIL == 4))
      {
        SelraTorFunctionBlock selraTorFunctionBlock = connector.IsInput ? variable.Source.FunctionBlock : variable.Destination.FunctionBlock;
        // A variable linked to a block in this same container does not cross its border, so it
        // needs no connector here.
        if (structureItems.Contains(selraTorFunctionBlock))
          continue;

        // Add the connector to this level only once, so repeated variables or repeated calls do
        // not add it twice.
        if (!container.Contains(connector))
          container.AddConnector(connector, -1);

        // Stop once the connector has reached the selected container; the recursion climbs one
        // parent per call until container equals targetContainer.
        if (container == targetContainer)
          return;

        PropagateConnector(connector, container.Parent, targetContainer);
      }
    }
  }
}
