/*
 * Builds the catalogue import dialog's layout: a header, a toolbar with five buttons, a search box
 * above a checkbox tree, and a bottom bar with a hidden progress bar and the OK and Cancel
 * buttons. It also wires the toolbar, search, tree-check and OK events to the handlers in the
 * other part of the form.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Appearance = Infragistics.Win.Appearance;

partial class CatalogueImportForm
{
  private UltraToolbarsManager _toolbarsManager;
  private Panel _toolbarPanel;
  private UltraToolbarsDockArea _toolbarsDockAreaLeft;
  private UltraToolbarsDockArea _toolbarsDockAreaRight;
  private UltraToolbarsDockArea _toolbarsDockAreaTop;
  private UltraToolbarsDockArea _toolbarsDockAreaBottom;
  private Panel _buttonPanel;
  private Panel _contentPanel;
  private NORREFEN.Helper.GUI.HeaderPanel _headerPanel;
  private UltraButton _cancelButton;
  private UltraButton _okButton;
  private Panel _treePanel;
  private UltraFormManager _formManager;
  private UltraFormDockArea _formDockAreaLeft;
  private UltraFormDockArea _formDockAreaRight;
  private UltraFormDockArea _formDockAreaTop;
  private UltraFormDockArea _formDockAreaBottom;
  private UltraTree _catalogueTree;
  private Panel _separator;
  private UltraProgressBar _progressBar;
  private UltraTextEditor _searchEditor;

  /// <summary>
  /// Holds int.MinValue until the search text first changes, so the search handler can tell the
  /// first change apart from later ones.
  /// </summary>
  private int _lastSearchLength = int.MinValue;

  private IContainer components = null;

  /// <summary>
  /// Each toolbar instance key ("tbOpen" and the others) must match a tool key added to the manager
  /// and a case in OnToolClick, or the click does nothing.
  /// </summary>
  private void InitializeComponent()
  {
    components = new Container();
    _toolbarsManager = new UltraToolbarsManager( components );
    _buttonPanel = new Panel();
    _formManager = new UltraFormManager( components );
    _contentPanel = new Panel();
    _toolbarPanel = new Panel();
    _headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
    _searchEditor = new UltraTextEditor();
    _toolbarsDockAreaLeft = new UltraToolbarsDockArea();
    _toolbarsDockAreaRight = new UltraToolbarsDockArea();
    _separator = new Panel();
    _cancelButton = new UltraButton();
    _treePanel = new Panel();
    _catalogueTree = new UltraTree();
    _toolbarsDockAreaBottom = new UltraToolbarsDockArea();
    _toolbarsDockAreaTop = new UltraToolbarsDockArea();
    _progressBar = new UltraProgressBar();
    _okButton = new UltraButton();
    _formDockAreaLeft = new UltraFormDockArea();
    _formDockAreaRight = new UltraFormDockArea();
    _formDockAreaTop = new UltraFormDockArea();
    _formDockAreaBottom = new UltraFormDockArea();
    ( (ISupportInitialize)_toolbarsManager ).BeginInit();
    _buttonPanel.SuspendLayout();
    ( (ISupportInitialize)_formManager ).BeginInit();
    _contentPanel.SuspendLayout();
    _toolbarPanel.SuspendLayout();
    ( (ISupportInitialize)_searchEditor ).BeginInit();
    _treePanel.SuspendLayout();
    ( (ISupportInitialize)_catalogueTree ).BeginInit();
    SuspendLayout();

    UltraToolbar toolbar = new UltraToolbar( "DockableWindow1" );

    ButtonTool openInstance = new ButtonTool( "tbOpen" ),
               collapseInstance = new ButtonTool( "tbCollapse" ),
               expandInstance = new ButtonTool( "tbExpand" ),
               selectAllInstance = new ButtonTool( "tbSelectAll" ),
               deselectAllInstance = new ButtonTool( "tbDeselectAll" );

    collapseInstance.InstanceProps.IsFirstInGroup = true;
    selectAllInstance.InstanceProps.IsFirstInGroup = true;

    toolbar.DockedColumn = 0;
    toolbar.DockedRow = 0;

    toolbar.NonInheritedTools.AddRange( new ToolBase[]
                                        {
                                          openInstance, collapseInstance, expandInstance, selectAllInstance, deselectAllInstance
                                        } );

    toolbar.Settings.AllowCustomize = DefaultableBoolean.False;
    toolbar.Settings.AllowDockBottom = DefaultableBoolean.False;
    toolbar.Settings.AllowDockLeft = DefaultableBoolean.False;
    toolbar.Settings.AllowDockRight = DefaultableBoolean.False;
    toolbar.Settings.AllowDockTop = DefaultableBoolean.False;
    toolbar.Settings.AllowFloating = DefaultableBoolean.False;
    toolbar.Settings.AllowHiding = DefaultableBoolean.False;
    toolbar.Settings.GrabHandleStyle = GrabHandleStyle.None;
    toolbar.Settings.UseLargeImages = DefaultableBoolean.False;
    toolbar.Text = "Toolbar";

    _toolbarsManager.DesignerFlags = 1;
    _toolbarsManager.DockWithinContainer = _toolbarPanel;
    _toolbarsManager.ShowFullMenusDelay = 500;

    _toolbarsManager.Toolbars.AddRange( new[]
                                        {
                                          toolbar
                                        } );

    ButtonTool openTool = new ButtonTool( "tbOpen" );
    Appearance openLargeAppearance = new Appearance();
    Appearance openSmallAppearance = new Appearance();
    openLargeAppearance.Image = UiResources.Open_32x32;
    openSmallAppearance.Image = UiResources.Open_16x16;
    openTool.SharedProps.AppearancesLarge.Appearance = openLargeAppearance;
    openTool.SharedProps.AppearancesSmall.Appearance = openSmallAppearance;
    openTool.SharedProps.Caption = UiResources.MenuFileOpen;

    ButtonTool collapseTool = new ButtonTool( "tbCollapse" );
    Appearance collapseAppearance = new Appearance();
    collapseAppearance.Image = UiResources.Collapse_16x16;
    collapseTool.SharedProps.AppearancesSmall.Appearance = collapseAppearance;
    collapseTool.SharedProps.Caption = UiResources.MenuTreeViewCollapseAll;

    ButtonTool expandTool = new ButtonTool( "tbExpand" );
    Appearance expandAppearance = new Appearance();
    expandAppearance.Image = UiResources.Expand_16x16;
    expandTool.SharedProps.AppearancesSmall.Appearance = expandAppearance;
    expandTool.SharedProps.Caption = UiResources.MenuTreeViewExpandAll;

    ButtonTool selectAllTool = new ButtonTool( "tbSelectAll" );
    Appearance selectAllAppearance = new Appearance();
    selectAllAppearance.Image = UiResources.Apply_16x16;
    selectAllTool.SharedProps.AppearancesSmall.Appearance = selectAllAppearance;
    selectAllTool.SharedProps.Caption = UiResources.MenuTreeViewSelectAll;

    ButtonTool deselectAllTool = new ButtonTool( "tbDeselectAll" );
    Appearance deselectAllAppearance = new Appearance();
    deselectAllAppearance.Image = UiResources.Delete_16x16;
    deselectAllTool.SharedProps.AppearancesSmall.Appearance = deselectAllAppearance;
    deselectAllTool.SharedProps.Caption = UiResources.MenuTreeViewDeselectAll;

    _toolbarsManager.Tools.AddRange( new ToolBase[]
                                     {
                                       openTool, collapseTool, expandTool, selectAllTool, deselectAllTool
                                     } );

    _toolbarsManager.ToolClick += OnToolClick;

    _toolbarsDockAreaLeft.AccessibleRole = AccessibleRole.Grouping;
    _toolbarsDockAreaLeft.BackColor = System.Drawing.SystemColors.Control;
    _toolbarsDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
    _toolbarsDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
    _toolbarsDockAreaLeft.Location = new System.Drawing.Point( 0, 27 );
    _toolbarsDockAreaLeft.Name = "toolbarsDockAreaLeft";
    _toolbarsDockAreaLeft.Size = new System.Drawing.Size( 0, 0 );
    _toolbarsDockAreaLeft.ToolbarsManager = _toolbarsManager;
    _toolbarsDockAreaRight.AccessibleRole = AccessibleRole.Grouping;
    _toolbarsDockAreaRight.BackColor = System.Drawing.SystemColors.Control;
    _toolbarsDockAreaRight.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
    _toolbarsDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
    _toolbarsDockAreaRight.Location = new System.Drawing.Point( 424, 27 );
    _toolbarsDockAreaRight.Name = "toolbarsDockAreaRight";
    _toolbarsDockAreaRight.Size = new System.Drawing.Size( 0, 0 );
    _toolbarsDockAreaRight.ToolbarsManager = _toolbarsManager;
    _toolbarsDockAreaBottom.AccessibleRole = AccessibleRole.Grouping;
    _toolbarsDockAreaBottom.BackColor = System.Drawing.SystemColors.Control;
    _toolbarsDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
    _toolbarsDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
    _toolbarsDockAreaBottom.Location = new System.Drawing.Point( 0, 26 );
    _toolbarsDockAreaBottom.Name = "toolbarsDockAreaBottom";
    _toolbarsDockAreaBottom.Size = new System.Drawing.Size( 424, 0 );
    _toolbarsDockAreaBottom.ToolbarsManager = _toolbarsManager;
    _toolbarsDockAreaTop.AccessibleRole = AccessibleRole.Grouping;
    _toolbarsDockAreaTop.BackColor = System.Drawing.SystemColors.Control;
    _toolbarsDockAreaTop.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
    _toolbarsDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
    _toolbarsDockAreaTop.Location = new System.Drawing.Point( 0, 0 );
    _toolbarsDockAreaTop.Name = "toolbarsDockAreaTop";
    _toolbarsDockAreaTop.Size = new System.Drawing.Size( 424, 27 );
    _toolbarsDockAreaTop.ToolbarsManager = _toolbarsManager;

    _toolbarPanel.Controls.Add( _toolbarsDockAreaLeft );
    _toolbarPanel.Controls.Add( _toolbarsDockAreaRight );
    _toolbarPanel.Controls.Add( _toolbarsDockAreaBottom );
    _toolbarPanel.Controls.Add( _toolbarsDockAreaTop );
    _toolbarPanel.Dock = DockStyle.Top;
    _toolbarPanel.Location = new System.Drawing.Point( 0, 70 );
    _toolbarPanel.Name = "toolbarPanel";
    _toolbarPanel.Size = new System.Drawing.Size( 424, 26 );
    _toolbarPanel.TabIndex = 10;

    _headerPanel.BackColor = System.Drawing.SystemColors.Control;
    _headerPanel.BackgroundImageLayout = ImageLayout.None;
    _headerPanel.Caption = "Catalogue import";
    _headerPanel.Dock = DockStyle.Top;
    _headerPanel.Font = new System.Drawing.Font( "Segoe UI", 20f );
    _headerPanel.Location = new System.Drawing.Point( 0, 0 );
    _headerPanel.Margin = new Padding( 6 );
    _headerPanel.Name = "headerPanel";
    _headerPanel.Size = new System.Drawing.Size( 424, 70 );
    _headerPanel.TabIndex = 35;

    _buttonPanel.Controls.Add( _progressBar );
    _buttonPanel.Controls.Add( _separator );
    _buttonPanel.Controls.Add( _cancelButton );
    _buttonPanel.Controls.Add( _okButton );
    _progressBar.Location = new System.Drawing.Point( 18, 15 );
    _progressBar.Name = "progressBar";
    _progressBar.Size = new System.Drawing.Size( 222, 23 );
    _progressBar.TabIndex = 78;
    _progressBar.Text = "";
    _progressBar.Visible = false;
    _separator.BackColor = System.Drawing.SystemColors.ControlDarkDark;
    _separator.Dock = DockStyle.Top;
    _separator.Location = new System.Drawing.Point( 0, 0 );
    _separator.Name = "separator";
    _separator.Size = new System.Drawing.Size( 424, 1 );
    _separator.TabIndex = 77;

    _cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    _cancelButton.DialogResult = DialogResult.Cancel;
    _cancelButton.Location = new System.Drawing.Point( 337, 14 );
    _cancelButton.Name = "cancelButton";
    _cancelButton.Size = new System.Drawing.Size( 75, 25 );
    _cancelButton.TabIndex = 76;
    _cancelButton.Text = @"Annuler";

    _okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    _okButton.Location = new System.Drawing.Point( 256, 14 );
    _okButton.Name = "okButton";
    _okButton.Size = new System.Drawing.Size( 75, 25 );
    _okButton.TabIndex = 75;
    _okButton.Text = @"Valider";
    _okButton.Click += OnOkClick;

    _buttonPanel.BackColor = System.Drawing.SystemColors.Control;
    _buttonPanel.Dock = DockStyle.Bottom;
    _buttonPanel.Location = new System.Drawing.Point( 0, 545 );
    _buttonPanel.Name = "buttonPanel";
    _buttonPanel.Size = new System.Drawing.Size( 424, 55 );
    _buttonPanel.TabIndex = 12;

    Appearance closeButtonAppearance = new Appearance();
    closeButtonAppearance.TextHAlignAsString = "Center";
    closeButtonAppearance.TextVAlignAsString = "Middle";

    EditorButton closeButton = new EditorButton();

    closeButton.Text = UiResources.ButtonClose;
    closeButton.Visible = false;
    closeButton.Appearance = closeButtonAppearance;

    _searchEditor.EditorButtonClick += OnSearchEditorButtonClick;
    _searchEditor.KeyDown += OnSearchKeyDown;
    _searchEditor.Location = new System.Drawing.Point( 0, 0 );
    _searchEditor.Name = "searchEditor";
    _searchEditor.NullText = UiResources.ClassificationSearchTip;
    _searchEditor.Size = new System.Drawing.Size( 424, 21 );
    _searchEditor.TabIndex = 12;
    _searchEditor.TextChanged += OnSearchTextChanged;
    _searchEditor.ButtonsRight.Add( closeButton );
    _searchEditor.Dock = DockStyle.Top;
    _treePanel.Controls.Add( _catalogueTree );
    _treePanel.Controls.Add( _searchEditor );
    _treePanel.Dock = DockStyle.Fill;
    _treePanel.Location = new System.Drawing.Point( 0, 96 );
    _treePanel.Name = "treePanel";
    _treePanel.Size = new System.Drawing.Size( 424, 449 );
    _treePanel.TabIndex = 36;
    _catalogueTree.Dock = DockStyle.Fill;
    _catalogueTree.Location = new System.Drawing.Point( 0, 21 );
    _catalogueTree.Name = "catalogueTree";
    _catalogueTree.Size = new System.Drawing.Size( 424, 428 );
    _catalogueTree.TabIndex = 11;
    _catalogueTree.AfterCheck += OnAfterCheck;

    _contentPanel.Controls.Add( _treePanel );
    _contentPanel.Controls.Add( _buttonPanel );
    _contentPanel.Controls.Add( _toolbarPanel );
    _contentPanel.Controls.Add( _headerPanel );
    _contentPanel.BackColor = System.Drawing.SystemColors.Control;
    _contentPanel.Cursor = Cursors.Default;
    _contentPanel.Dock = DockStyle.Fill;
    _contentPanel.Location = new System.Drawing.Point( 8, 32 );
    _contentPanel.Name = "contentPanel";
    _contentPanel.Size = new System.Drawing.Size( 424, 600 );
    _contentPanel.TabIndex = 0;

    _formManager.Form = this;

    _formDockAreaLeft.AccessibleRole = AccessibleRole.Grouping;
    _formDockAreaLeft.BackColor = System.Drawing.Color.FromArgb( 191 , 219 , 255 ) ;
    _formDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
    _formDockAreaLeft.FormManager = _formManager;
    _formDockAreaLeft.Location = new System.Drawing.Point( 0, 32 );
    _formDockAreaLeft.InitialResizeAreaExtent = 8;
    _formDockAreaLeft.Name = "Left";
    _formDockAreaLeft.Size = new System.Drawing.Size( 8, 600 );
    _formDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
    _formDockAreaRight.AccessibleRole = AccessibleRole.Grouping;
    _formDockAreaRight.BackColor = System.Drawing.Color.FromArgb( 191 , 219 , 255 ) ;
    _formDockAreaRight.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
    _formDockAreaRight.FormManager = _formManager;
    _formDockAreaRight.Location = new System.Drawing.Point( 432, 32 );
    _formDockAreaRight.InitialResizeAreaExtent = 8;
    _formDockAreaRight.Name = "Right";
    _formDockAreaRight.Size = new System.Drawing.Size( 8, 600 );
    _formDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
    _formDockAreaTop.AccessibleRole = AccessibleRole.Grouping;
    _formDockAreaTop.BackColor = System.Drawing.Color.FromArgb( 191 , 219 , 255 ) ;
    _formDockAreaTop.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
    _formDockAreaTop.FormManager = _formManager;
    _formDockAreaTop.Location = new System.Drawing.Point( 0, 0 );
    _formDockAreaTop.Name = "Top";
    _formDockAreaTop.Size = new System.Drawing.Size( 440, 32 );
    _formDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
    _formDockAreaBottom.AccessibleRole = AccessibleRole.Grouping;
    _formDockAreaBottom.BackColor = System.Drawing.Color.FromArgb( 191 , 219 , 255 ) ;
    _formDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
    _formDockAreaBottom.FormManager = _formManager;
    _formDockAreaBottom.InitialResizeAreaExtent = 8;
    _formDockAreaBottom.Location = new System.Drawing.Point( 0, 632 );
    _formDockAreaBottom.Name = "Bottom";
    _formDockAreaBottom.Size = new System.Drawing.Size( 440, 8 );
    _formDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
    ClientSize = new System.Drawing.Size( 440, 640 );
    CancelButton = _cancelButton;
    Controls.Add( _contentPanel );
    Controls.Add( _formDockAreaLeft );
    Controls.Add( _formDockAreaRight );
    Controls.Add( _formDockAreaTop );
    Controls.Add( _formDockAreaBottom );
    FormBorderStyle = FormBorderStyle.FixedDialog;
    Name = "CatalogueImportForm";
    StartPosition = FormStartPosition.CenterScreen;
    Text = UiResources.ClassificationImportWindowTitle;
    MaximizeBox = false;
    MinimizeBox = false;
    ShowIcon = false;
    ShowInTaskbar = false;
    ( (ISupportInitialize)_toolbarsManager ).EndInit();
    _buttonPanel.ResumeLayout( false );
    ( (ISupportInitialize)_formManager ).EndInit();
    _contentPanel.ResumeLayout( false );
    _toolbarPanel.ResumeLayout( false );
    ( (ISupportInitialize)_searchEditor ).EndInit();
    _treePanel.ResumeLayout( false );
    _treePanel.PerformLayout();
    ( (ISupportInitialize)_catalogueTree ).EndInit();
    ResumeLayout( false );
  }
}
