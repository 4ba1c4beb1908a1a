/*
 * Part of a user control that switches among four views (diagram, list, notes and tasks) and
 * reports view, zoom and grid state to callers. The current view is not stored anywhere; it is
 * read back from which panel is visible. Setting the view toggles the panels and the dock panes,
 * highlights the matching navigation-bar button, refreshes UI state and then refocuses the
 * diagram. The events keep their subscribers in private delegate fields through custom accessors.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.Misc.UltraWinNavigationBar;
using Infragistics.Win.UltraWinGrid;

namespace NORREFEN.SelraTor.StructureEditor
{
    public partial class ConfigEditor : UserControl
    {
        /// <summary>
        /// Custom accessors add and remove subscribers on a private delegate field. The other four
        /// events follow the same pattern, so raising any of them means invoking that field.
        /// </summary>
        public event EventHandler<bool> ShowContantLabelsChanged
        {
            add { showContantLabelsHandler += value; }
            remove { showContantLabelsHandler -= value; }
        }

        public event EventHandler<bool> ShowAutoAlignNodesChanged
        {
            add { showAutoAlignNodesHandler += value; }
            remove { showAutoAlignNodesHandler -= value; }
        }

        public event EventHandler<bool> ShowFlagColorsChanged
        {
            add { showFlagColorsHandler += value; }
            remove { showFlagColorsHandler -= value; }
        }

        public event EventHandler<bool> MagnifierVisibilityChanged
        {
            add { magnifierVisibilityHandler += value; }
            remove { magnifierVisibilityHandler -= value; }
        }

        public event EventHandler NotesToolBoxItemsChanged
        {
            add { notesToolBoxItemsHandler += value; }
            remove { notesToolBoxItemsHandler -= value; }
        }

        public NORREFEN.SelraTor.Design.RichtextBox Notes => NotesBox;

#pragma warning disable CS1591
        public float ZoomFactor => diagramView.ZoomFactor;
#pragma warning restore CS1591

        /// <summary>
        /// Derived from panel visibility, checked in the order diagram, notes, tasks. If none of
        /// those is visible the result is List, so a state with no visible panel also reads as
        /// List.
        /// </summary>
        private View ViewStyle
        {
            get
            {
                if (diagramPanel.Visible) return View.Diagram;
                if (notesPanel.Visible) return View.Notes;
                if (tasksPanel.Visible) return View.Tasks;

                return View.List;
            }
            set
            {
                try
                {
                    // Returning here still runs the finally block, so assigning Diagram while
                    // already in Diagram still refocuses the diagram.
                    if (ViewStyle == value) return;

                    switch (value)
                    {
                        case View.Diagram:                        
                            diagramPanel.Visible = true;
                            VisibleDockPane(true, false);
                            listPanel.Visible = false;
                            tasksPanel.Visible = false;
                            notesPanel.Visible = false;
                            break;
                        default:
                            {                            
                                diagramPanel.Visible = false; 
                                // Any view other than Diagram marks every dock pane as closed;
                                // only the Diagram branch calls VisibleDockPane.
                                foreach (var dockPane in DockManager.ControlPanes)
                                {
                                    dockPane.Closed = true;
                                }

                                switch (value)
                                {
                                    case View.List:
                                        listPanel.Visible = true;
                                        notesPanel.Visible = false;
                                        tasksPanel.Visible = false;
                                        break;
                                    case View.Notes:
                                        listPanel.Visible = false;
                                        notesPanel.Visible = true;
                                        tasksPanel.Visible = false;
                                        break;
                                    case View.Tasks:
                                        listPanel.Visible = false;
                                        notesPanel.Visible = false;
                                        tasksPanel.Visible = true;
                                        break;
                                }
                            }
                            break;
                    }

                    // Button keys are compared with the enum name ignoring case, so Notes
                    // highlights a button keyed "notes". All non-matching buttons get their back
                    // color reset.
                    foreach (UltraNavigationBarActionButton btn in navigationBar.ActionButtons)
                    {                                
                        if (string.Compare(btn.Key, value.ToString(), StringComparison.OrdinalIgnoreCase) != 0)                                    
                            btn.Settings.Appearance.ResetBackColor();
                        else
                            btn.Settings.Appearance.BackColor = Infragistics.Win.Office2013ColorTable.Colors.ButtonPressedGradientLight; 
                    }    

                    RefreshUIState();
                }
                finally
                {
                    // Placed in finally so focus is set even if switching panels throws. The
                    // null-conditional skips the call when diagramView is null.
                    if (value == View.Diagram) diagramView?.SetFocus();
                }
            }
        }

#pragma warning disable CS1591
        public bool IsDiagramView => ViewStyle == View.Diagram;
        public bool IsListView => ViewStyle == View.List;
        public bool IsNotesView => ViewStyle == View.Notes;
        public bool IsTasksView => ViewStyle == View.Tasks;
        /// <summary>
        /// True as soon as any column filter on grid2 has at least one condition. No filters, or
        /// only empty ones, gives false.
        /// </summary>
        public bool IsOverviewFilterActive
        {
            get
            {
                foreach (ColumnFilter filter in grid2.Rows.ColumnFilters)
                    if (filter.FilterConditions.Count > 0) return true;
                return false;
            }
        }

        public bool IsOverviewMergedCells
        {
            get
            {
                // Only the Always merge style counts as merged; every other style reports false.
                return grid2.DisplayLayout.Override.MergedCellStyle == MergedCellStyle.Always;
            }
        }
#pragma warning restore CS1591
    }
}
