namespace NORREFEN.SelraTor.StructureEditorMain
{
    using System;
    #region Using Directives

    using System.Windows.Forms;
    using Data;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinToolbars;
    using Properties;
    using StructureEditor;
    using StructureEditor.Data;

    #endregion

    /// <summary>
    /// Represents the main application window.
    /// </summary>
    public partial class FrmStructureEditor : Form
    {
        private void HandleSelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            #region Update Application

            // With no tabs or no active editor, the code falls through to the branch that disables
            // the tools.
            if (this.documentTabs.Tabs.Count > 0 && ActiveEditor != null)
            {
                #region Deactivate previous tab

                if (e != null)
                {
                    if (e.PreviousSelectedTab != null)
                    {
                        // Tabs whose Tag is not a ConfigEditor are skipped, and no pane is hidden
                        // for them.
                        var pEditor = e.PreviousSelectedTab.Tag as ConfigEditor;
                        if (pEditor != null)
                        {
                            // Deactivate previous explorerbar pane
                            pEditor.VisibleDockPane(false, false);
                        }
                    }
                }

                #endregion

                var activeEditor = ActiveEditor;
                activeEditor.VisibleDockPane(true, false);

                #region Check menu items

                // Because of bi-directional (inter-tool) communication we cannot simply reinitialize the tool
                // settings here because such a reinitialization might trigger a new event thus causing endless
                // recursion. There are however some tool settings (generally drop down tools) that need to be
                // refreshed when the active tab changes. Those tools we do reinitialize
                this.filterTool.Text = activeEditor.Filter;
                this.findKeywordsTool.Text = activeEditor.Search;
                // The zoom factor gets a percent sign, so a zoom factor of 150 shows as "150%".
                this.zoomComboTool.Text = string.Format($@"{activeEditor.ZoomFactor}%");
                SetLinkCrossings(activeEditor.LinkCrossing);

                // The flag stays true while the toggle states below are copied from the editor and
                // is cleared at the end, so anything that reads it during this block sees true.
                isClosing = true;
                this.simplifiedViewTool.Checked = activeEditor.SimplifiedView;
                this.gridToggleTool.Checked = activeEditor.ShowGrid;
                this.layoutToggleTool.Checked = activeEditor.ShowRuler;
                this.firstToggleTool.Checked = activeEditor.ShowTooltip;
                autoAlignNodesTool.Checked = activeEditor.ShowAutoAlignNodes;
                this.flagColorsTool.Checked = activeEditor.UseFlagColors;
                magnifierTool.Checked = activeEditor.Magnifier;
                catalogueToggleTool.Checked = activeEditor.ValidateLinkDefinitions;
                structureToggleTool.Checked = activeEditor.ValidateConnectorDropping;
                this.notesToggleTool.Checked = activeEditor.RectangularLinks;
                this.ctrlLToggleTool.Checked = activeEditor.LockTextLabels;
                overviewMergedCellsTool.Checked = activeEditor.IsOverviewMergedCells;
                deactivateUndoRedoTool.Checked = activeEditor.DeactivateUndoRedo;
                OnOverviewFilterChanged(activeEditor, EventArgs.Empty);
                // This line goes the other way: the form's constant-labels setting is pushed into
                // the editor instead of being read from it.
                activeEditor.ShowConstantLabels = this.constantLabelsTool.Checked;
                isClosing = false;

                #endregion

                // Whether the Explorerbar tool is enabled tells us if the no-editor branch below
                // disabled the tools earlier. That branch disables every tool except the status
                // bar, so one tool is enough to check.
                bool toolsDisabled = !this.toolbarsManager.Tools[GlobalMessages.Explorerbar].SharedProps.Enabled;

                if (toolsDisabled)
                {
                    #region Enable tools

                    foreach (ToolBase tp in this.toolbarsManager.Tools)
                    {
                        // Make sure all tools, except the status bar, are enabled
                        if (string.Compare((string) tp.Tag, GlobalMessages.StatusBar,
                                StringComparison.OrdinalIgnoreCase) == 0)
                            continue;

                        tp.SharedProps.Enabled = true;
                    }

                    #endregion
                }

                UpdateRibbonForEditor(activeEditor);

                // This must run after UpdateRibbonForEditor. That method enables Redo for any
                // diagram view, and this call then sets Redo to the editor's real CanRedo state.
                this.UpdateUndoRedoTools(this,
                    new UndoRedoEventArgs(activeEditor.CanUndo, activeEditor.CanRedo));
                return;
            }

            // No active editor: disable tools
            foreach (ToolBase tbt in this.toolbarsManager.Tools)
            {
                if (string.Compare((string) tbt.Tag, GlobalMessages.StatusBar,
                        StringComparison.OrdinalIgnoreCase) != 0)
                    tbt.SharedProps.Enabled = false;
            }

            // Reset toolbar combos
            this.filterTool.Text = string.Empty;
            // With no active editor, the search and filter texts are cleared and the zoom combo
            // shows the default zoom factor.
            this.findKeywordsTool.Text = string.Empty;
            this.zoomComboTool.Text =
                string.Format($@"{DrawingSettings.DefaultZoomFactor}%");

            #endregion
        }

        /// <summary>
        /// Shows the Structure Editor specific Ribbon Groups based on the view mode and enables the diagram tools
        /// </summary>
        /// <param name="activeEditor"></param>
        private void UpdateRibbonForEditor(ConfigEditor activeEditor)
        {
            if (activeEditor == null)
                return;

            //Loop the Ribbon Groups Collection to configure the GUI Controls
            foreach (RibbonTab rt in this.toolbarsManager.Ribbon.Tabs)
            {
                foreach (RibbonGroup rg in rt.Groups)
                {
                    // Groups without a tag are always shown
                    if (rg.Tag == null)
                    {
                        rg.Visible = true;
                        continue;
                    }

                    // && binds tighter than ||, so each view type shows only its own tagged group.
                    // Tagged groups that match no view type are hidden.
                    bool isNeededGroup = activeEditor.IsListView &&
                                         string.Compare((string) rg.Tag, "List_Sort_Filter",
                                             StringComparison.OrdinalIgnoreCase) == 0 ||
                                         activeEditor.IsDiagramView &&
                                         string.Compare((string) rg.Tag, GlobalMessages.DiagramTab,
                                             StringComparison.OrdinalIgnoreCase) == 0 ||
                                         activeEditor.IsNotesView &&
                                         string.Compare((string) rg.Tag, "Notes_Sort_Filter",
                                             StringComparison.OrdinalIgnoreCase) == 0 ||
                                         activeEditor.IsTasksView &&
                                         string.Compare((string) rg.Tag, "Tasks_Sort_Filter",
                                             StringComparison.OrdinalIgnoreCase) == 0;

                    rg.Visible = isNeededGroup;
                }
            }

            // refresh current merged ribbon
            this.toolbarsManager.RefreshMerge();

            // The ribbon merge is refreshed first, then this tab is looked up in the merged
            // ribbon.
            this.toolbarsManager.Ribbon.Tabs[Resources.ConfigTab].Visible = activeEditor.IsDiagramView;

            // Enable or disable some items in the GUI controls in the merged ribbon
            this.toolbarsManager.Tools[Resources.SaveViewDiagram].SharedProps.Enabled = activeEditor.IsDiagramView;
            this.toolbarsManager.Tools[Resources.SaveViewDiagramAs].SharedProps.Enabled = activeEditor.IsDiagramView;
            this.toolbarsManager.Tools[Resources.DefineReplacements].SharedProps.Enabled = activeEditor.IsDiagramView;
            this.toolbarsManager.Tools[Resources.DefineLayoutHelpers].SharedProps.Enabled = activeEditor.IsDiagramView;
            this.toolbarsManager.Tools[Resources.ManageLayoutHelpers].SharedProps.Enabled = activeEditor.IsDiagramView;
            // Redo ends up set by CanRedo in UpdateUndoRedoTools, which runs afterwards.
            this.toolbarsManager.Tools[Resources.RedoMenuTag].SharedProps.Enabled = activeEditor.IsDiagramView;
            this.toolbarsManager.Tools[Resources.SaveView].SharedProps.Visible = activeEditor.IsDiagramView;
            this.toolbarsManager.Tools[Resources.SaveViewAs].SharedProps.Visible = activeEditor.IsDiagramView;
            //Enable or disable the shortcuts of Copy, Paste and Select All
            SetClipboardShortcuts(activeEditor.IsDiagramView);
        }

        /// <summary>
        /// Toggle Availability of the clipboard Tool Shortcuts
        /// </summary>
        /// <param name="enabled"></param>
        private void SetClipboardShortcuts(bool enabled)
        {
            // Shortcut.None releases Ctrl+C, Ctrl+V and Ctrl+A outside diagram views, so these
            // keys are not taken by the ribbon buttons there.
            this.copyButton.SharedPropsInternal.Shortcut = enabled ? Shortcut.CtrlC : Shortcut.None;
            this.pasteButton.SharedPropsInternal.Shortcut = enabled ? Shortcut.CtrlV : Shortcut.None;
            this.selectAllButton.SharedPropsInternal.Shortcut = enabled ? Shortcut.CtrlA : Shortcut.None;
        }

        /// <summary>
        ///     Handles the following shortcut keys:
        ///     * Ctrl + PageUp: Select the next view
        ///     * Ctrl + PageDown: Select the previous view
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Keys key = keyData;
            bool res;

            switch (key)
            {
                // The key values combine to Ctrl+PageUp (LButton | Space) and Ctrl+PageDown
                // (RButton | Space); Ctrl+PageUp moves to the next tab here.
                case Keys.LButton | Keys.Space | Keys.Control:
                    SelectAdjacentTab(true);
                    res = true;
                    break;
                // Ctrl+PageDown moves to the previous tab.
                case Keys.RButton | Keys.Space | Keys.Control:
                    SelectAdjacentTab(false);
                    res = true;
                    break;
                default:
                    res = base.ProcessCmdKey(ref msg, keyData);
                    break;
            }

            return res;
        }

        /// <summary>
        ///     Changes the active tab (View) based on the next or previous view
        /// </summary>
        /// <param name="next"></param>
        private void SelectAdjacentTab(bool next)
        {
            // Movement stops at either end and never wraps: Previous on the first tab and Next on
            // the last tab do nothing.
            if (this.documentTabs == null ||
                this.documentTabs.ActiveTab == null ||
                this.documentTabs.ActiveTab.Index == 0 && !next ||
                this.documentTabs.ActiveTab.Index >= this.documentTabs.Tabs.Count - 1 && next)
                return;
            this.documentTabs.SelectedTab = this.documentTabs.Tabs[this.documentTabs.ActiveTab.Index + (next ? 1 : -1)];
        }

        /// <summary>
        ///     Enables the undo and redo tools according to the state of the active editor.
        /// </summary>
        private void UpdateUndoRedoTools(object sender, UndoRedoEventArgs e)
        {
            // The tool is looked up only if it exists, because the indexer is not used for tools
            // that are absent from the collection.
            if (this.toolbarsManager.Tools.Exists(Resources.UndoMenuTag))
            {
                this.toolbarsManager.Tools[Resources.UndoMenuTag].SharedProps.Enabled = e.CanUndo;
            }

            if (this.toolbarsManager.Tools.Exists(Resources.RedoMenuTag))
            {
                this.toolbarsManager.Tools[Resources.RedoMenuTag].SharedProps.Enabled = e.CanRedo;
            }
        }
    }
}
