/*
 * Builds the main window of a structure editor hosted by a module manager. With the plugin license
 * it registers a diagramming license, turns off key tips on the host window's toolbars, and joins
 * or adds a status panel and a progress panel in the host's status bar. It then caches toolbar
 * tools by key and fills the recent-files menu, keyword lists and zoom list. Color pickers apply
 * their color to the editor of the selected tab, and closing the form closes tabs one by one until
 * none remain or Cancel is set.
 */
using NORREFEN.Helper.GUI;
using NORREFEN.ModeOne.Data;
using NORREFEN.SelraTor.StructureEditor;
using NORREFEN.SelraTor.StructureEditorMain.Properties;
using Infragistics.Win;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinToolbars;
using MindFusion.Diagramming;
using MindFusion.Licensing;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.StructureEditorMain
{
    public partial class FrmStructureEditor : Form
    {
        #region Private Constants

        /// <summary>
        /// Static readonly, so one value serves every instance; when IsInitialized is true the
        /// constructor hides the simplified-view, constant-labels, Ctrl+L, password and undo/redo
        /// tools.
        /// </summary>
        private static readonly bool IsInitialized;
        /// <summary>
        /// Passed to the diagramming LicenseManager in the constructor before InitializeComponent
        /// builds the designer controls.
        /// </summary>
        private static readonly string ResourceText;
        private static readonly Version AppVersion;
        private static readonly int Limit;

        #endregion

        #region Private Static Variables

        /// <summary>
        /// Assigned from the toolbar manager in the constructor; the as cast leaves a field null if
        /// the tool under that key is of another type.
        /// </summary>
        private StateButtonTool catalogueToggleTool;
        private StateButtonTool structureToggleTool;
        private StateButtonTool passwordToggleTool;

        #endregion

        #region Public Properties

        /// <summary>
        /// Resolves the editor through the selected document tab's Tag, so every handler acts on
        /// the tab the user has chosen; yields null when there is no tab control, no selected tab,
        /// or the Tag is not a ConfigEditor.
        /// </summary>
        public ConfigEditor ActiveEditor
        {
            get
            {
                ConfigEditor ActiveEditor = null;

                if (documentTabs != null)
                    if (documentTabs.SelectedTab != null)
                        ActiveEditor = documentTabs.SelectedTab.Tag as ConfigEditor;

                return ActiveEditor;
            }
        }

        /// <summary>
        /// Checked by HandleFormClosing after each tab-close attempt; true there stops the form
        /// from closing.
        /// </summary>
        public bool Cancel { get; private set; } = false;

        #endregion

        #region Private Variables

        private bool isInitialized;
        private bool isClosing;

        /// <summary>
        /// Either a panel already in the host status bar under the same key or one this form adds
        /// there, so the panel can be shared with other users of that status bar.
        /// </summary>
        private readonly UltraStatusPanel progressPanel;
        private readonly UltraStatusPanel statusPanel;
        /// <summary>
        /// Readonly fields can only be set in the constructor; without the license, or after an
        /// exception in its try block, any still unassigned stay null.
        /// </summary>
        private readonly ComboBoxTool zoomComboTool;
        private readonly ComboBoxTool filterTool;
        private readonly ComboBoxTool findKeywordsTool;
        private readonly StateButtonTool gridToggleTool;
        private readonly StateButtonTool autoAlignNodesTool;
        private readonly StateButtonTool firstToggleTool;
        private readonly StateButtonTool simplifiedViewTool;
        private readonly StateButtonTool constantLabelsTool;
        private readonly StateButtonTool notesToggleTool;
        private readonly StateButtonTool ctrlLToggleTool;
        private readonly StateButtonTool diagramToggleTool;
        private readonly StateButtonTool arcJumpCrossingsTool;
        private readonly StateButtonTool exportToggleTool;
        private readonly StateButtonTool deactivateUndoRedoTool;
        private readonly StateButtonTool layoutToggleTool;
        private readonly StateButtonTool flagColorsTool;
        private readonly StateButtonTool magnifierTool;
        private readonly ButtonTool overviewFilterButton;
        private readonly StateButtonTool overviewMergedCellsTool;
        private readonly PopupColorPickerTool backColorPicker;
        private readonly PopupColorPickerTool foreColorPicker;
        private readonly PopupColorPickerTool secondaryBackColorPicker;
        private readonly PopupColorPickerTool secondaryForeColorPicker;
        private readonly ButtonTool copyButton;
        private readonly ButtonTool pasteButton;
        private readonly ButtonTool selectAllButton;

        private Panel contentPanel;
        private UltraToolbarsManager toolbarsManager;
        private UltraToolbarsDockArea topDockArea;
        private UltraToolbarsDockArea leftDockArea;
        private UltraToolbarsDockArea rightDockArea;
        private UltraToolbarsDockArea bottomDockArea;
        private UltraTabControl documentTabs;
        private UltraTabSharedControlsPage sharedControlsPage;

        private int tabCounter = 1;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Without the plugin license it only sets the title and shows a warning; otherwise it
        /// registers the license, builds the controls, then wires status panels, tools, shortcuts
        /// and lists in that order.
        /// </summary>
        public FrmStructureEditor(IModeOneMain moduleManager)
        {
            // In this branch InitializeComponent never runs, so the form has no designer controls
            // and OnLoad returns early for the same check.
            if (!ApplicationLicense.LicenseToUsePlugin)
            {
                Text = Module.t<string>(1953254766);
                CustomMessageBox.Show(WindowType.Windows, HeaderImage.Warning, Module.v<string>(3810431569), string.Empty, false, false);
            }
            else
            {
                LicenseManager.AddLicense(ResourceText);

                // Walks only the top-level controls of the host's form; each toolbar dock area
                // found there has its manager's automatic key tips switched off.
                foreach (Control ControlItem in moduleManager.ExplorerBar.FindForm().Controls)
                {
                    if (ControlItem is UltraToolbarsDockArea DockArea)
                        DockArea.ToolbarsManager.AutoGenerateKeyTips = false;
                }

                // Must come before the tool lookups below, since toolbarsManager and documentTabs
                // are created here.
                InitializeComponent();

                // Any exception shows its message and is swallowed, so the form still opens with
                // the fields from the failing step onward left null.
                try
                {
                    if (moduleManager != null)
                    {
                        if (moduleManager.StatusBar.Panels.Exists(Module.q<string>(2227357555)))
                            statusPanel = moduleManager.StatusBar.Panels[Module.t<string>(3729032058)];
                        else
                        {
                            // Created only when the host status bar has no panel under the checked
                            // key: a right-aligned text panel that sizes itself, added to the host
                            // so it shows there.
                            statusPanel = new UltraStatusPanel
                            {
                                Key = Module.v<string>(1582090099),
                                Style = PanelStyle.Text,
                                SizingMode = PanelSizingMode.Automatic
                            };

                            statusPanel.Appearance.TextHAlign = HAlign.Right;
                            moduleManager.StatusBar.Panels.Add(statusPanel);
                        }

                        if (moduleManager.StatusBar.Panels.Exists(Module.q<string>(2588022477)))
                            progressPanel = moduleManager.StatusBar.Panels[Module.t<string>(74241016)];
                        else
                        {
                            // A fixed width of 181 with a range of 0 to 100 lets callers report
                            // progress as a percentage.
                            progressPanel = new UltraStatusPanel
                            {
                                Key = Module.q<string>(2588022477),
                                Width = 181,
                                SizingMode = PanelSizingMode.Default,
                                Visible = true,
                            };

                            progressPanel.ProgressBarInfo.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Default;
                            progressPanel.ProgressBarInfo.Minimum = 0;
                            progressPanel.ProgressBarInfo.Maximum = 100;

                            moduleManager.StatusBar.Panels.Add(progressPanel);
                        }
                    }

                    // Each tool is found by its key in the manager's Tools collection and cast to
                    // the type the form uses.
                    copyButton = toolbarsManager.Tools[Module.r<string>(3437017922)] as ButtonTool;
                    pasteButton = toolbarsManager.Tools[Module.u<string>(2349297564)] as ButtonTool;

                    selectAllButton = toolbarsManager.Tools[Module.r<string>(3659807237)] as ButtonTool;
                    
                    zoomComboTool = toolbarsManager.Tools[Module.v<string>(935227523)] as ComboBoxTool;
                    filterTool = toolbarsManager.Tools[Module.t<string>(3945883727)] as ComboBoxTool;
                    findKeywordsTool = toolbarsManager.Tools[Module.q<string>(1460698267)] as ComboBoxTool;
                    
                    gridToggleTool = toolbarsManager.Tools[Module.v<string>(1096943167)] as StateButtonTool;
                    layoutToggleTool = toolbarsManager.Tools[Module.t<string>(1013747891)] as StateButtonTool;
                    
                    firstToggleTool = toolbarsManager.Tools[Module.r<string>(2999634488)] as StateButtonTool;

                    simplifiedViewTool = toolbarsManager.Tools[Module.u<string>(2228903164)] as StateButtonTool;
                    // Shown only while IsInitialized is false.
                    simplifiedViewTool.SharedProps.Visible = !IsInitialized;

                    constantLabelsTool = toolbarsManager.Tools[Module.v<string>(450080591)] as StateButtonTool;
                    constantLabelsTool.SharedProps.Visible = !IsInitialized;

                    ctrlLToggleTool = toolbarsManager.Tools[Module.r<string>(3370950013)] as StateButtonTool;
                    ctrlLToggleTool.SharedProps.Visible = !IsInitialized;
                    // The Ctrl+L shortcut is given only when the tool is visible, so a hidden tool
                    // does not claim the key.
                    if (ctrlLToggleTool.SharedProps.Visible)
                        ctrlLToggleTool.SharedProps.Shortcut = Shortcut.CtrlL;

                    autoAlignNodesTool = toolbarsManager.Tools[Module.r<string>(3296686908)] as StateButtonTool;
                    // Ctrl+Shift+L depends on the visibility set in the designer, not on
                    // IsInitialized.
                    if (autoAlignNodesTool.SharedProps.Visible)
                        autoAlignNodesTool.SharedProps.Shortcut = Shortcut.CtrlShiftL;

                    flagColorsTool = toolbarsManager.Tools[Module.t<string>(1199463301)] as StateButtonTool;
                    notesToggleTool = toolbarsManager.Tools[Module.t<string>(4038741432)] as StateButtonTool;

                    diagramToggleTool = toolbarsManager.Tools[Module.v<string>(3388303686)] as StateButtonTool;
                    arcJumpCrossingsTool = toolbarsManager.Tools[Module.t<string>(3202471015)] as StateButtonTool;
                    exportToggleTool = toolbarsManager.Tools[Module.q<string>(2593196000)] as StateButtonTool;
                    magnifierTool = toolbarsManager.Tools[Module.v<string>(1773925927)] as StateButtonTool;
                    overviewMergedCellsTool = toolbarsManager.Tools[Module.q<string>(3793687899)] as StateButtonTool;
                    catalogueToggleTool = toolbarsManager.Tools[Module.t<string>(4245214348)] as StateButtonTool;
                    structureToggleTool = toolbarsManager.Tools[Module.u<string>(1470249626)] as StateButtonTool;
                    
                    passwordToggleTool = toolbarsManager.Tools[Module.v<string>(674815284)] as StateButtonTool;
                    // The checked state comes from the saved ValidateUnusedCatalogues setting.
                    passwordToggleTool.Checked = Settings.Default.ValidateUnusedCatalogues;
                    passwordToggleTool.SharedProps.Visible = !IsInitialized;

                    deactivateUndoRedoTool = toolbarsManager.Tools[Module.q<string>(2999190366)] as StateButtonTool;
                    overviewFilterButton = toolbarsManager.Tools[Module.u<string>(3866604640)] as ButtonTool;

                    backColorPicker = toolbarsManager.Tools[Module.v<string>(3807652888)] as PopupColorPickerTool;
                    // Only the primary pickers restore the last saved colors; the secondary ones
                    // keep their designer colors.
                    backColorPicker.SelectedColor = Settings.Default.LastBackColor;
                    backColorPicker.ToolValueChanged += new ToolEventHandler(OnBackColorChanged);

                    foreColorPicker = toolbarsManager.Tools[Module.v<string>(2870257889)] as PopupColorPickerTool;
                    foreColorPicker.SelectedColor = Settings.Default.LastForeColor;
                    foreColorPicker.ToolValueChanged += new ToolEventHandler(OnForeColorChanged);

                    secondaryBackColorPicker = toolbarsManager.Tools[Module.u<string>(2110487201)] as PopupColorPickerTool;
                    // The secondary pickers share the primary handlers, which read the color from
                    // the sender, so either picker of a pair applies its own choice.
                    secondaryBackColorPicker.ToolValueChanged += new ToolEventHandler(OnBackColorChanged);

                    secondaryForeColorPicker = toolbarsManager.Tools[Module.t<string>(2242206634)] as PopupColorPickerTool;
                    secondaryForeColorPicker.ToolValueChanged += new ToolEventHandler(OnForeColorChanged);
                    
                    // Visible only in developer mode and while IsInitialized is false.
                    deactivateUndoRedoTool.SharedProps.Visible = ApplicationLicense.DeveloperMode && !IsInitialized;
                    
                    // Shortcut has no named Alt+letter members, so a Keys combination is cast; Alt
                    // | L is 0x40000 | 0x4C = 0x4004C.
                    toolbarsManager.Tools[Module.v<string>(1998660620)].SharedProps.Shortcut = (Shortcut)(Keys.Alt | Keys.L);
                    toolbarsManager.Tools[Module.t<string>(3388186425)].SharedProps.Shortcut = (Shortcut)(Keys.Alt | Keys.R);
                    toolbarsManager.Tools[Module.r<string>(41403082)].SharedProps.Shortcut = (Shortcut)(Keys.Alt | Keys.T);
                    toolbarsManager.Tools[Module.r<string>(2780942771)].SharedProps.Shortcut = (Shortcut)(Keys.Alt | Keys.B);
                    
                    // Runs after every tool lookup because these fill tools cached above;
                    // InitializeZoomList needs zoomComboTool.
                    RebuildRecentFilesMenu();
                    RefreshFindKeywords();
                    RefreshFilterKeywords();
                    InitializeZoomList();
                }
                catch (Exception ExceptionDetail)
                {
                    // Errors from setup use the Dos window type, while the license warning uses
                    // the Windows type.
                    CustomMessageBox.Show(WindowType.Dos, HeaderImage.Error, ExceptionDetail.Message, string.Empty, false, false);
                }
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// In diagram view the color goes to the editor's selection through SetBackColor and is not
        /// saved; in notes view it colors the text background and is stored as LastBackColor. With
        /// no active editor, or neither view active, nothing happens.
        /// </summary>
        private void OnBackColorChanged(object sender, ToolEventArgs e)
        {
            var ToolPopup = sender as PopupColorPickerTool;

            if (ToolPopup != null)
            {
                var EditorPopup = ActiveEditor;

                if (EditorPopup != null)
                {
                    var SelectedColor = ToolPopup.SelectedColor;

                    if (EditorPopup.IsDiagramView)
                        EditorPopup.SetBackColor(SelectedColor);

                    else if (EditorPopup.IsNotesView)
                    {
                        EditorPopup.Notes.SetTextBackColor(SelectedColor);
                        Settings.Default.LastBackColor = SelectedColor;
                        Settings.Default.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors OnBackColorChanged for text color: only the notes view saves the choice, here as
        /// LastForeColor, so the picker can restore it on the next start.
        /// </summary>
        private void OnForeColorChanged(object sender, ToolEventArgs e)
        {
            var ToolPopup = sender as PopupColorPickerTool;

            if (ToolPopup != null)
            {
                var EditorPopup = ActiveEditor;

                if (EditorPopup != null)
                {
                    var SelectedColor = ToolPopup.SelectedColor;

                    if (EditorPopup.IsDiagramView)
                        EditorPopup.SetForeColor(SelectedColor);

                    else if (EditorPopup.IsNotesView)
                    {
                        EditorPopup.Notes.SetTextForeColor(SelectedColor);
                        Settings.Default.LastForeColor = SelectedColor;
                        Settings.Default.Save();
                    }
                }
            }
        }
        
        /// <summary>
        /// Without the license it returns before base.OnLoad, so Load event subscribers never run
        /// for the unbuilt form.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            var LicenseRequired = !ApplicationLicense.LicenseToUsePlugin;

            if (LicenseRequired)
                return;

            base.OnLoad(e);

            // Runs the selected-tab handler once at load as if the tab had just changed; it is
            // called with null sender and args, so it must not depend on them.
            HandleSelectedTabChanged(null, null);
        }

        /// <summary>
        /// Each pass closes the first tab, so the loop ends only when HandleTabClosing removes that
        /// tab or sets Cancel. For example, with three tabs and a cancel on the second, the first
        /// closes, e.Cancel is set, and two tabs remain open.
        /// </summary>
        private void HandleFormClosing(object sender, FormClosingEventArgs e)
        {
            if (documentTabs != null)
            {
                while (documentTabs.Tabs.Count > 0)
                {
                    HandleTabClosing(this, new TabClosingEventArgs(documentTabs.Tabs[0], TabCloseReason.Other));

                    if (Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the zoom list from ConfigEditor.ZoomFactors plus one extra entry at the end, then
        /// selects index 3, the fourth item, which is a zoom factor when there are at least four.
        /// </summary>
        private void InitializeZoomList()
        {
            zoomComboTool.DropDownStyle = DropDownStyle.Default;

            var CboEndType = new ValueList();

            // Each key becomes the item's data value and each value its display text.
            foreach (var KeyValuePair in ConfigEditor.ZoomFactors)
                CboEndType.ValueListItems.Add(KeyValuePair.Key, KeyValuePair.Value);

            CboEndType.ValueListItems.Add(Module.r<string>(156642167), Module.t<string>(3997226420));

            zoomComboTool.ValueList = CboEndType;
            // The handler is attached before SelectedIndex is set, so if that selection raises
            // ToolValueChanged, OnZoomToolChanged receives the initial zoom too.
            zoomComboTool.ToolValueChanged += OnZoomToolChanged;
            zoomComboTool.SelectedIndex = 3;
        }

        #endregion
    }
}
