/*
 * Switches the editor between its diagram, list, notes and tasks views, and turns a navigation-bar
 * location into the diagram's active container, redrawing it. Element changes mark the editor as
 * changed and refresh every view. Escape leaves the non-diagram views, while Shift+Back and
 * Shift+Escape move up to the parent of the pending selection. On disposal the editor saves its
 * dock layout, detaches its event handlers, disposes its toolbars, grids, tables and other
 * members, and empties its collections.
 */
using MindFusion.Common;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.XPath;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;

namespace NORREFEN.SelraTor.StructureEditor
{
  public partial class ConfigEditor
  {
    #region Event Handling

    /// <summary>
    /// Each button key is compared case-insensitively with a key from Module, and the first match
    /// sets ViewStyle and returns. The first key always shows the diagram. The other three toggle
    /// their view, so pressing the list key while the list is showing returns to the diagram. A key
    /// that matches none of them does nothing.
    /// </summary>
    private void HandleActionButtonClick(object sender, Infragistics.Win.Misc.UltraWinNavigationBar.ActionButtonEventArgs e)
    {
      if (String.Compare(e.Button.Key, global::Module.bs<string>(2543230824u), StringComparison.OrdinalIgnoreCase) == 0)
      { ViewStyle = View.Diagram; return; }
      if (String.Compare(e.Button.Key, global::Module.br<string>(669766337u), StringComparison.OrdinalIgnoreCase) == 0)
      { ViewStyle = IsListView ? View.Diagram : View.List; return; }
      if (String.Compare(e.Button.Key, global::Module.bt<string>(3840594858u), StringComparison.OrdinalIgnoreCase) == 0)
      { ViewStyle = IsNotesView ? View.Diagram : View.Notes; return; }
      if (String.Compare(e.Button.Key, global::Module.bs<string>(1877433798u), StringComparison.OrdinalIgnoreCase) == 0)
      { ViewStyle = IsTasksView ? View.Diagram : View.Tasks; return; }
    }

    private void HandleSelectedLocationChanged(object sender, Infragistics.Win.Misc.UltraWinNavigationBar.SelectedLocationChangedEventArgs e)
    {
      // Events without a location are ignored, and so are locations whose Tag is not a
      // SelraTorContainer.
      if ((e == null) || (e.SelectedLocation == null)) return;
      var container = e.SelectedLocation.Tag as SelraTorContainer;
      if (container == null) return;
      // UpdateNavigationLocation runs in the finally block, so the navigation bar is still updated
      // if the status text, drawing or link styling throws.
      try
      {
        ShowStatus(global::Module.bt<string>(305614459u) + ((DesignBlock)container).Name);
        var noContainer = diagramView.ActiveContainer == null;
        diagramView.ActiveContainer = container;
        // A full draw is used when no container was active before or ContainerDiagrams holds no
        // entry for this container. Otherwise the existing diagram is only shown.
        var diagramChange = noContainer || !ContainerDiagrams.ContainsKey(container);
        // The second argument is true when the container's stored ZoomFactor is negative.
        DrawElements(diagramChange ? DrawStyles.Draw : DrawStyles.Show, diagramView.ActiveContainer.Settings.ZoomFactor < 0);
        ApplyRectangularLinks(diagramView.ActiveContainer.Settings.RectangularLinks);
      }
      finally { UpdateNavigationLocation(e.SelectedLocation); }
    }
    private void HandleElementsChanged(object sender, EventArgs e)
    {
      // Marking the editor as changed comes before the refresh.
      IsChanged = true;
      RefreshViews();
    }
    private void HandleRefresh(object sender, EventArgs e) => RefreshViews();
    #endregion
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // Escape in the list, notes or tasks view is always consumed. If a list-grid cell is being
      // edited, Escape only ends the edit, and a second Escape returns to the diagram.
      if ((IsListView || IsNotesView || IsTasksView) && (keyData == Keys.Escape))
      {
        if (IsListView && (grid2.ActiveCell != null) && grid2.ActiveCell.IsInEditMode)
          grid2.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.ExitEditMode);
        else
          ViewStyle = View.Diagram;
        return true;
      }

      // Every key other than Shift+Back or Shift+Escape goes to the base handling.
      if (!((keyData == (Keys.Back | Keys.Shift)) || (keyData == (Keys.Escape | Keys.Shift))))
        return base.ProcessCmdKey(ref msg, keyData);

      // Both shifted keys are consumed even when there is no pending selection to navigate up
      // from.
      if (PendingSelection?.Item1 != null)
      {
        NavigateTo(PendingSelection.Item1.Parent);
      }
      return true;
    }

    #region Cleanup

    protected override void Dispose(Boolean disposing)
    {
      if (disposing)
      {
        try
        {
          // The dock layout is saved to StatePath. Its directory is created if it is missing and
          // checked again before saving. Any exception is swallowed so that disposal carries on.
          var path = Path.GetDirectoryName(StatePath);
          if (!Globals.DirectoryExists(path, 500))
            Globals.CreateDirectory(path);
          if (Globals.DirectoryExists(path, 500))
            DockManager.SaveAsBinary(StatePath);
        }
        catch { }

        // The handlers are detached here, before the controls that raise them are disposed further
        // down.
        PropertiesGrid.Enter -= HandlePropertiesGridEnter;

        ItemGrid.SelectionDrag -= HandleItemGridSelectionDrag;
        ItemGrid.DoubleClickRow -= HandleItemGridDoubleClickRow;
        ItemGrid.MouseDown -= HandleItemGridMouseDown;
        ItemGrid.MouseUp -= HandleItemGridMouseUp;
        ItemGrid.InitializeLayout -= HandleItemGridInitializeLayout;
        ItemGrid.InitializeRow -= HandleItemGridInitializeRow;

        grid2.AfterExitEditMode -= HandleGridAfterExitEditMode;
        grid2.BeforeRowExpanded -= HandleGridBeforeRowExpanded;
        grid2.DoubleClickRow -= HandleGridDoubleClickRow;
        grid2.MouseDown -= HandleGridMouseDown;
        grid2.InitializeLayout -= HandleGridInitializeLayout;
        grid2.AfterCellUpdate -= HandleGridAfterCellUpdate;
        grid2.BeforeCellListDropDown -= HandleGridBeforeCellListDropDown;
        grid2.KeyDown -= HandleGridKeyDown;
        grid2.AfterRowFilterChanged -= HandleGridAfterRowFilterChanged;
        grid2.CellDataError -= HandleGridCellDataError;
        grid2.InitializeRow -= HandleGridInitializeRow;
        grid2.BeforeEnterEditMode -= HandleGridBeforeEnterEditMode;
        grid2.AfterRowActivate -= HandleGridAfterRowActivate;

        explorerBar.GroupClick -= HandleExplorerGroupClick;

        MainToolbars.ToolClick -= HandleExplorerToolClick;
        DiagramToolbars.ToolClick -= HandleGridToolClick;
        ContextToolbars.ToolClick -= HandleToolClick;
        ListToolbars.ToolClick -= HandleListToolClick;

        ((Infragistics.Win.UltraWinTree.UltraTree)NavigationTree).MouseEnterElement -= HandleTreeMouseEnterElement;
        ((Infragistics.Win.UltraWinTree.UltraTree)NavigationTree).KeyUp -= HandleTreeKeyDown;
        ((Infragistics.Win.UltraWinTree.UltraTree)NavigationTree).MouseDoubleClick -= HandleTreeMouseDoubleClick;
        NavigationTree.AfterExpand -= HandleTreeAfterExpand;
        NavigationTree.AfterSelect -= HandleTreeAfterSelect;

        LayoutGrid.InitializeLayout -= HandleLayoutGridInitializeLayout;

        TaskGrid.InitializeLayout -= HandleTaskGridInitializeLayout;

        PropertiesGrid.Leave -= HandlePropertiesGridLeave;

        // ReleaseResources runs after every handler has been removed and before any control is
        // disposed.
        ReleaseResources();

        MainToolbars?.Dispose();
        DiagramToolbars?.Dispose();
        ContextToolbars?.Dispose();
        ListToolbars?.Dispose();

        NotesBox?.Dispose();
        ItemGrid?.Dispose();
        grid2?.Dispose();
        LayoutGrid?.Dispose();
        NavigationTree?.Dispose();
        explorerBar?.Dispose();
        ConnectorTable?.Dispose();
        TaskGrid?.Dispose();
        MainTabs?.Dispose();

        ElementTable?.Dispose();
        LinkTable?.Dispose();
        ValueTable?.Dispose();
        if (Components != null)
        {
          Components.Dispose();
          // Components is set to null so it is not disposed a second time.
          Components = null;
        }
        var tn = RefreshTimer;
        if (tn != null) { tn.Dispose(); }
        PropertiesGrid?.Dispose();
        SelectedLink?.Dispose();
        RootNode?.Dispose();
        ValueOptions?.Dispose();

        // The collections are emptied and elements is dropped only after every member has been
        // disposed, just before the forced garbage collection.
        RecentNames?.Clear(); Wizards?.Clear(); UndoSnapshots.Clear(); RedoSnapshots.Clear();
        BlockNodes?.Clear(); LayerNodes?.Clear(); Blocks?.Clear(); ContainerDiagrams?.Clear();
        Variables?.Clear(); SelectedItems?.Clear(); SelectedVariables?.Clear(); FunctionBlocksByName?.Clear();
        elements = null;
        System.GC.Collect();
      }
      // base.Dispose runs whether or not disposing is true, and it comes after the managed cleanup
      // above.
      base.Dispose(disposing);
    }
    #endregion
  }
}
