using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.Misc.UltraWinNavigationBar;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Design;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;

namespace NORREFEN.SelraTor.StructureEditor
{
    /// <summary>
    /// The controls of one editor tab: the navigation bar that switches between the Diagram, List,
    /// Notes and Tasks views; the diagram view with the explorer bar (catalogues, elements, layers)
    /// and the property grid docked beside it; the overview grid of the List view; the notes box;
    /// the task grid.
    /// </summary>
    public partial class ConfigEditor
    {
        private IContainer Components;

        private UltraNavigationBar navigationBar;
        private Panel diagramPanel;
        private Panel listPanel;
        private Panel notesPanel;
        private Panel tasksPanel;
        private DiagramViewEx diagramView;
        private UltraExplorerBar explorerBar;
        private UltraTree NavigationTree;
        private UltraTree catalogueTree;
        private UltraTree elementTree;
        private UltraTextEditor ViewFilterEditor;
        private UltraTextEditor SearchFilterEditor;
        private UltraGrid grid2;
        private UltraGrid ItemGrid;
        private UltraGrid LayoutGrid;
        private UltraGrid TaskGrid;
        private UltraGrid grid;
        private PropertyGrid PropertiesGrid;
        private RichtextBox NotesBox;
        private UltraDockManager DockManager;
        private UltraTabControl MainTabs;
        private UltraToolbarsManager MainToolbars;
        private UltraToolbarsManager DiagramToolbars;
        private UltraToolbarsManager ContextToolbars;
        private UltraToolbarsManager ListToolbars;
        private ButtonTool deleteTool;
        private StateButtonTool hideUnassignedTool;
        private StateButtonTool showHiddenTool;
        private StateButtonTool colorNamespacesTool;
        private StateButtonTool DrawStyleButton;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem addLayerMenuItem;
        private ToolStripMenuItem middleMenuItem;
        private ToolStripMenuItem leafMenuItem;
        private ToolStripMenuItem elementsMenuItem;
        private ToolStripMenuItem clearLayersMenuItem;
        private Timer RefreshTimer;
        private DataTable ElementTable;
        private DataTable ConnectorTable;
        private DataTable LinkTable;
        private DataTable ValueTable;
        private DataTable ValueOptions;
        private UltraTreeNode RootNode;
        private Pen SelectedLink;

        private void InitializeComponent()
        {
            Components = new Container();
            SuspendLayout();

            // Navigation bar: the path of containers, and one action button per view, created
            // under the keys that HandleActionButtonClick compares.
            navigationBar = new UltraNavigationBar { Dock = DockStyle.Top, Name = "navigationBar" };
            navigationBar.ActionButtons.Add(new UltraNavigationBarActionButton(global::Module.bs<string>(2543230824u)) { Text = View.Diagram.ToString() });
            navigationBar.ActionButtons.Add(new UltraNavigationBarActionButton(global::Module.br<string>(669766337u)) { Text = View.List.ToString() });
            navigationBar.ActionButtons.Add(new UltraNavigationBarActionButton(global::Module.bt<string>(3840594858u)) { Text = View.Notes.ToString() });
            navigationBar.ActionButtons.Add(new UltraNavigationBarActionButton(global::Module.bs<string>(1877433798u)) { Text = View.Tasks.ToString() });
            navigationBar.ActionButtonClicked += HandleActionButtonClick;
            navigationBar.SelectedLocationChanged += HandleSelectedLocationChanged;

            // Diagram view with the explorer bar and the property grid docked beside it.
            diagramPanel = new Panel { Dock = DockStyle.Fill, Name = "diagramPanel" };
            diagramView = new DiagramViewEx { Dock = DockStyle.Fill, Name = "diagramView", AllowDrop = true };
            diagramView.ZoomFactorChanged += (s, e) => OnZoomFactorChanged();
            diagramView.MouseDoubleClick += HandleDiagramDoubleClick;

            explorerBar = new UltraExplorerBar { Dock = DockStyle.Left, Width = 260, Name = "explorerBar" };
            catalogueTree = CreateTree("catalogueTree");
            catalogueTree.SelectionDragStart += HandleCatalogueTreeSelectionDragStart;
            elementTree = CreateTree("elementTree");
            NavigationTree = CreateTree("NavigationTree");
            NavigationTree.AfterExpand += HandleTreeAfterExpand;
            NavigationTree.AfterSelect += HandleTreeAfterSelect;
            NavigationTree.MouseEnterElement += HandleTreeMouseEnterElement;
            NavigationTree.MouseDoubleClick += HandleTreeMouseDoubleClick;
            NavigationTree.KeyDown += HandleTreeKeyDown;
            AddExplorerGroup(GroupCatalogues, catalogueTree);
            AddExplorerGroup(GroupElements, elementTree);
            AddExplorerGroup(GroupLayers, NavigationTree);
            explorerBar.GroupClick += HandleExplorerGroupClick;

            ViewFilterEditor = new UltraTextEditor { Dock = DockStyle.Top, Name = "ViewFilterEditor" };
            ViewFilterEditor.ButtonsRight.Add(new EditorButton { Key = "clear", Visible = false });
            ViewFilterEditor.TextChanged += HandleViewFilterTextChanged;
            SearchFilterEditor = new UltraTextEditor { Dock = DockStyle.Top, Name = "SearchFilterEditor" };
            SearchFilterEditor.TextChanged += HandleSearchFilterTextChanged;
            explorerBar.Controls.Add(SearchFilterEditor);

            PropertiesGrid = new PropertyGrid { Dock = DockStyle.Right, Width = 260, Name = "PropertiesGrid", ToolbarVisible = false };
            PropertiesGrid.Enter += HandlePropertiesGridEnter;
            PropertiesGrid.Leave += HandlePropertiesGridLeave;

            ItemGrid = new UltraGrid { Dock = DockStyle.Bottom, Height = 120, Name = "ItemGrid", Visible = false };
            ItemGrid.SelectionDrag += HandleItemGridSelectionDrag;
            ItemGrid.DoubleClickRow += HandleItemGridDoubleClickRow;
            ItemGrid.MouseDown += HandleItemGridMouseDown;
            ItemGrid.MouseUp += HandleItemGridMouseUp;
            ItemGrid.InitializeLayout += HandleItemGridInitializeLayout;
            ItemGrid.InitializeRow += HandleItemGridInitializeRow;

            diagramPanel.Controls.Add(diagramView);
            diagramPanel.Controls.Add(ItemGrid);
            diagramPanel.Controls.Add(PropertiesGrid);
            diagramPanel.Controls.Add(explorerBar);

            DockManager = new UltraDockManager(Components) { HostControl = diagramPanel };
            DockManager.ControlPanes.Add(new DockableControlPane("explorerBar", "Explorer", explorerBar));
            DockManager.ControlPanes.Add(new DockableControlPane("PropertiesGrid", "Properties", PropertiesGrid));

            // List view: the overview grid of the elements.
            listPanel = new Panel { Dock = DockStyle.Fill, Name = "listPanel", Visible = false };
            grid2 = new UltraGrid { Dock = DockStyle.Fill, Name = "grid2" };
            grid = grid2;
            // The user groups the overview by a column (collapse, expand) and filters it in its filter row.
            grid2.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            grid2.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            grid2.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
            grid2.AfterExitEditMode += HandleGridAfterExitEditMode;
            grid2.BeforeRowExpanded += HandleGridBeforeRowExpanded;
            grid2.DoubleClickRow += HandleGridDoubleClickRow;
            grid2.MouseDown += HandleGridMouseDown;
            grid2.InitializeLayout += HandleGridInitializeLayout;
            grid2.AfterCellUpdate += HandleGridAfterCellUpdate;
            grid2.BeforeCellListDropDown += HandleGridBeforeCellListDropDown;
            grid2.KeyDown += HandleGridKeyDown;
            grid2.AfterRowFilterChanged += HandleGridAfterRowFilterChanged;
            grid2.CellDataError += HandleGridCellDataError;
            grid2.InitializeRow += HandleGridInitializeRow;
            grid2.BeforeEnterEditMode += HandleGridBeforeEnterEditMode;
            grid2.AfterRowActivate += HandleGridAfterRowActivate;
            LayoutGrid = new UltraGrid { Dock = DockStyle.Bottom, Height = 100, Name = "LayoutGrid", Visible = false };
            LayoutGrid.InitializeLayout += HandleLayoutGridInitializeLayout;
            MainTabs = new UltraTabControl { Dock = DockStyle.Top, Height = 0, Name = "MainTabs", Visible = false };
            listPanel.Controls.Add(grid2);
            listPanel.Controls.Add(LayoutGrid);
            listPanel.Controls.Add(MainTabs);

            // Notes view: the project notes as rich text (WPF; where WPF is missing the panel
            // stays empty).
            notesPanel = new Panel { Dock = DockStyle.Fill, Name = "notesPanel", Visible = false };
            try
            {
                CreateNotesBox();
            }
            catch (Exception)
            {
                NotesBox = null;
            }

            // Tasks view: the project's task list.
            tasksPanel = new Panel { Dock = DockStyle.Fill, Name = "tasksPanel", Visible = false };
            TaskGrid = new UltraGrid { Dock = DockStyle.Fill, Name = "TaskGrid" };
            TaskGrid.InitializeLayout += HandleTaskGridInitializeLayout;
            tasksPanel.Controls.Add(TaskGrid);

            // Toolbars: explorer tools, grid tools, layer-tree tools, list tools.
            MainToolbars = new UltraToolbarsManager(Components);
            MainToolbars.Tools.AddRange(new ToolBase[]
            {
                new ButtonTool(ToolKeys.ToolButtonExpandAll), new ButtonTool(ToolKeys.ToolButtonCollapseAll),
                new ButtonTool(ToolKeys.ToolButtonImportCatalogues), new ButtonTool(ToolKeys.ToolButtonRefresh),
                new ButtonTool(ToolKeys.ToolButtonExpand), new ButtonTool(ToolKeys.ToolButtonCollapse),
                new ButtonTool(ToolKeys.ToolButtonFind), new ButtonTool(ToolKeys.ToolButtonEdit), new ButtonTool(ToolKeys.ToolButtonNew)
            });
            MainToolbars.ToolClick += HandleExplorerToolClick;

            DiagramToolbars = new UltraToolbarsManager(Components);
            DiagramToolbars.Tools.AddRange(new ToolBase[]
            {
                new ButtonTool(ToolKeys.ToolButtonNodeNew), new ButtonTool(ToolKeys.ToolButtonCallFlowNew),
                new ButtonTool(ToolKeys.ToolButtonClientNew), new ButtonTool("New User Definition"),
                new ButtonTool(ToolKeys.ToolButtonNodesRefresh), new ButtonTool(ToolKeys.ToolButtonDelete)
            });
            DiagramToolbars.ToolClick += HandleGridToolClick;

            deleteTool = new ButtonTool("tscLayersDelete");
            hideUnassignedTool = new StateButtonTool("tscLayersHideUnassigned");
            showHiddenTool = new StateButtonTool("tscLayersShowHidden");
            colorNamespacesTool = new StateButtonTool("tscLayersToggleShowNamespaceColors");
            DrawStyleButton = new StateButtonTool("tscLayersKeepExisting");
            ContextToolbars = new UltraToolbarsManager(Components);
            ContextToolbars.Tools.AddRange(new ToolBase[]
            {
                new ButtonTool("tscLayersRefresh"), new ButtonTool("tscLayersCollapseAll"), new ButtonTool("tscLayersExpandAll"),
                new ButtonTool("tscLayersAdd"), new ButtonTool("tscLayersEdit"),
                colorNamespacesTool, deleteTool, hideUnassignedTool, showHiddenTool, DrawStyleButton
            });
            ContextToolbars.ToolClick += HandleToolClick;

            ListToolbars = new UltraToolbarsManager(Components);
            ListToolbars.ToolClick += HandleListToolClick;

            // Context menu of the diagram: layers and their blocks.
            contextMenu = new ContextMenuStrip(Components);
            addLayerMenuItem = new ToolStripMenuItem { Name = "addLayerMenuItem", };
            middleMenuItem = new ToolStripMenuItem { Name = "middleMenuItem" };
            leafMenuItem = new ToolStripMenuItem { Name = "leafMenuItem" };
            elementsMenuItem = new ToolStripMenuItem { Name = "elementsMenuItem" };
            clearLayersMenuItem = new ToolStripMenuItem { Name = "clearLayersMenuItem" };
            contextMenu.Items.AddRange(new ToolStripItem[] { addLayerMenuItem, middleMenuItem, leafMenuItem, elementsMenuItem, clearLayersMenuItem });
            diagramView.ContextMenuStrip = contextMenu;
            InitializeStructureMenu();

            RefreshTimer = new Timer(Components) { Interval = 50 };
            RefreshTimer.Tick += HighlightLinks;

            // Tables behind the List view; the client table's columns carry the names that
            // ConfigEditor.RowsAndSelection fills.
            ElementTable = new DataTable("Elements");
            ElementTable.Columns.Add(global::Module.br<string>(666629815u), typeof(string));
            ElementTable.Columns.Add(global::Module.bt<string>(3742253244u), typeof(string));
            ElementTable.Columns.Add(global::Module.bs<string>(3033174143u), typeof(NORREFEN.SelraTor.Data.ClientTypes));
            ElementTable.Columns.Add(global::Module.br<string>(3394393785u), typeof(string));
            ElementTable.Columns.Add(global::Module.bt<string>(1957325364u), typeof(int));
            ElementTable.Columns.Add(global::Module.bs<string>(1516726341u), typeof(int));
            ElementTable.Columns.Add(global::Module.bq<string>(465778799u), typeof(bool));
            ElementTable.Columns.Add(global::Module.br<string>(1747068488u), typeof(bool));
            ElementTable.Columns.Add(global::Module.bq<string>(310133081u), typeof(object));
            ConnectorTable = new DataTable("Connectors");
            ConnectorTable.Columns.Add(RelationIdColumn, typeof(object));
            LinkTable = new DataTable("Links");
            ValueTable = new DataTable("Values");
            ValueOptions = new DataTable("ValueOptions");

            Controls.Add(diagramPanel);
            Controls.Add(listPanel);
            Controls.Add(notesPanel);
            Controls.Add(tasksPanel);
            Controls.Add(navigationBar);
            Name = "ConfigEditor";
            Size = new Size(900, 600);
            ResumeLayout(false);
        }

        private void CreateNotesBox()
        {
            NotesBox = new RichtextBox { Dock = DockStyle.Fill, Name = "NotesBox" };
            NotesBox.SelectionChanged += (sender, e) => notesToolBoxItemsHandler?.Invoke(sender, e);
            notesPanel.Controls.Add(NotesBox);
        }

        private static UltraTree CreateTree(string name)
        {
            return new UltraTree { Dock = DockStyle.Fill, Name = name, HideSelection = false };
        }

        private void AddExplorerGroup(string key, Control content)
        {
            var group = new UltraExplorerBarGroup(key) { Text = key };
            explorerBar.Groups.Add(group);
            group.Container.Controls.Add(content);
        }

        private ToolStripMenuItem newLayerMenuItem;
        private ToolStripMenuItem createContainerMenuItem;
        private ToolStripMenuItem dissolveContainerMenuItem;
        private ToolStripMenuItem containerConnectorsMenuItem;
        private ToolStripMenuItem editContainerMenuItem;

        /// <summary>
        /// The layer and container commands of the diagram's context menu: the layer menus are
        /// rebuilt for the selection each time the menu opens.
        /// </summary>
        private void InitializeStructureMenu()
        {
            addLayerMenuItem.Text = UiResources.TextBlocksToLayer;
            middleMenuItem.Text = UiResources.TextBlocksFromLayer;
            clearLayersMenuItem.Text = UiResources.TextBlocksFromAllLayers;
            clearLayersMenuItem.Click += OnRebuildLayersClicked;
            newLayerMenuItem = new ToolStripMenuItem(UiResources.TextBlocksToNewLayer, null, (s, e) => AddLayerFromDialog(true)) { Name = "newLayerMenuItem" };
            createContainerMenuItem = new ToolStripMenuItem(null, UiResources.Container_New_16x16, (s, e) => CreateContainerFromSelection()) { Name = "createContainerMenuItem" };
            dissolveContainerMenuItem = new ToolStripMenuItem(null, UiResources.Container_Dissolve_16x16, (s, e) => DissolveSelectedContainer()) { Name = "dissolveContainerMenuItem" };
            containerConnectorsMenuItem = new ToolStripMenuItem(UiResources.TextAddConnectorsToContainer, UiResources.ConnectorAddToContainer_16x16, ConnectSelectedBlocks) { Name = "containerConnectorsMenuItem" };
            editContainerMenuItem = new ToolStripMenuItem(null, UiResources.Container_Edit_16x16, (s, e) => EditContainerFlags()) { Name = "editContainerMenuItem" };
            contextMenu.Items.AddRange(new ToolStripItem[] { newLayerMenuItem, new ToolStripSeparator(), createContainerMenuItem, dissolveContainerMenuItem, containerConnectorsMenuItem, editContainerMenuItem });
            contextMenu.Opening += (s, e) => { RebuildMenus(); RefreshLayerMenus(diagramView.SelectedDesignBlocks.ToArray()); };
        }
    }
}
