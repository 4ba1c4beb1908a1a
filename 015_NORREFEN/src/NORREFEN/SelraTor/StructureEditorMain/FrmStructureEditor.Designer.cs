using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using NORREFEN.SelraTor.StructureEditorMain.Properties;

namespace NORREFEN.SelraTor.StructureEditorMain
{
    public partial class FrmStructureEditor
    {
        /// <summary>
        /// The ribbon (File, Diagram, Configuration, List, Notes and Tasks tabs with the tools that
        /// HandleToolClick dispatches and the constructor looks up), the document tabs with one
        /// ConfigEditor each, and the toolbar dock areas.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            toolbarsManager = new UltraToolbarsManager(components);
            contentPanel = new Panel();
            documentTabs = new UltraTabControl();
            sharedControlsPage = new UltraTabSharedControlsPage();
            topDockArea = new UltraToolbarsDockArea();
            leftDockArea = new UltraToolbarsDockArea();
            rightDockArea = new UltraToolbarsDockArea();
            bottomDockArea = new UltraToolbarsDockArea();

            SuspendLayout();
            contentPanel.SuspendLayout();

            toolbarsManager.DockWithinContainer = this;
            toolbarsManager.DockWithinContainerBaseType = typeof(Form);
            toolbarsManager.Ribbon.Visible = true;

            // Tab "Start": file commands, clipboard, undo and redo, zoom (always shown).
            var startTab = AddTab("Start", "Start");
            AddGroup(startTab, "File", null,
                new ButtonTool("com_ClearFilter"), new ButtonTool("com_Open"), new ButtonTool("com_Save"),
                new ButtonTool("com_SaveAs"), new ButtonTool("com_SaveAsCopy"), RecentFilesMenu(),
                new ButtonTool("mnu_Print"), new ButtonTool("mnu_ConfigurationPrintPreview"),
                new ButtonTool("mnu_ProjectInformation"), new ButtonTool("mnu_EditConfiguration"),
                new ButtonTool(Resources.SaveView), new ButtonTool(Resources.SaveViewAs),
                new ButtonTool(Resources.SaveViewDiagram), new ButtonTool(Resources.SaveViewDiagramAs));
            AddGroup(startTab, "Edit", GlobalMessages.DiagramTab,
                new ButtonTool("com_Undo"), new ButtonTool("com_Redo"), new ButtonTool(Resources.UndoMenuTag), new ButtonTool(Resources.RedoMenuTag),
                new ButtonTool(Module.r<string>(3437017922u)), new ButtonTool(Module.u<string>(2349297564u)), new ButtonTool(Module.r<string>(3659807237u)),
                new ButtonTool("com_Copy"), new ButtonTool("com_PasteDesignBlocks"), new ButtonTool("com_PasteReferences"), new ButtonTool("com_DeleteDesignBlocks"),
                new ButtonTool("mnu_DesignInvertSelection"), new ButtonTool("mnu_DesignClearSelection"), new ButtonTool("com_RenameDesignBlocks"),
                new PopupColorPickerTool(Module.v<string>(3807652888u)), new PopupColorPickerTool(Module.v<string>(2870257889u)));
            AddGroup(startTab, "View", GlobalMessages.DiagramTab,
                new ButtonTool("com_ZoomIn"), new ButtonTool("com_ZoomOut"), new ButtonTool("com_ZoomToFit"), new ButtonTool("com_Fit1_1"),
                new ComboBoxTool(Module.v<string>(935227523u)), new ButtonTool("UltraToolbarsManagerHelper_Tool_Constants.MasterRibbon_Tab_Main_Group_View_ZoomFit"),
                new ButtonTool("mnu_ConfigurationShowAttachedDesignBlocks"), new ButtonTool("mnu_ConfigurationShowSelectedDesignBlocks"),
                new ButtonTool("com_DesignStatistics"), new ButtonTool("com_ElementOverview"));
            AddGroup(startTab, "Find", GlobalMessages.DiagramTab,
                new ComboBoxTool(Module.q<string>(1460698267u)), new ButtonTool("com_Find"), new ButtonTool("com_FindNext"), new ButtonTool("com_FindPrevious"),
                new ButtonTool("com_ClearFindFilter"), new ComboBoxTool(Module.t<string>(3945883727u)), new ButtonTool("mnu_FindFunctionBlocks"),
                new ButtonTool("com_SaveFilterKeywords"));

            // Tab "Analysis": connected blocks, dependencies, paths, links, alignment, export.
            var analysisTab = AddTab("Analysis", "Analysis");
            AddGroup(analysisTab, "Blocks", GlobalMessages.DiagramTab,
                new ButtonTool("com_FindConnectedDesignBlocks"), new ButtonTool("com_PrevFindConnectedDesignBlocks"),
                new ButtonTool("com_NextFindConnectedDesignBlocks"), new ButtonTool("com_PrevNextFindConnectedDesignBlocks"),
                new ButtonTool("com_FindCircularDependencies"), new ButtonTool("com_FindPath"), new ButtonTool("com_FindPathBackward"),
                new ButtonTool("com_FindPaths"));
            AddGroup(analysisTab, "Links", GlobalMessages.DiagramTab,
                new ButtonTool("com_SelectAllLinks"), new ButtonTool("com_SelectAllLinksOnly"), new ButtonTool("com_SelectAllReceiveLinks"),
                new ButtonTool("com_SelectReceiveLinksOnly"), new ButtonTool("com_SelectSendLinksOnly"), new ButtonTool("com_SelectSendReceiveLinks"));
            AddGroup(analysisTab, "Align", GlobalMessages.DiagramTab,
                new ButtonTool("com_ShowAlignNotesLeft"), new ButtonTool("com_ShowAlignNotesRight"),
                new ButtonTool("com_ShowAlignNotesTop"), new ButtonTool("com_ShowAlignNotesBottom"));
            AddGroup(analysisTab, "Export", GlobalMessages.DiagramTab,
                new ButtonTool("com_ExportImage"), new ButtonTool("com_ExportPdf"), new ButtonTool("com_ExportSvg"));

            // Tab "Configuration" (Resources.ConfigTab): validation and display settings.
            var configTab = AddTab(Resources.ConfigTab, "Configuration");
            AddGroup(configTab, "Validation", GlobalMessages.DiagramTab,
                new ButtonTool("mnu_ConfigurationValidateByWizards"),
                new StateButtonTool("mnu_ConfigurationValidateByCatalogueFunctionBlocks"), new StateButtonTool("mnu_ConfigurationValidateByLinkDefinitions"),
                new StateButtonTool("mnu_ConfigurationValidateByConnectorDropping"),
                new StateButtonTool(Module.v<string>(674815284u)), new StateButtonTool(Module.t<string>(4245214348u)), new StateButtonTool(Module.u<string>(1470249626u)),
                new ButtonTool(Resources.DefineReplacements), new ButtonTool(Resources.DefineLayoutHelpers), new ButtonTool(Resources.ManageLayoutHelpers));
            AddGroup(configTab, "Display", GlobalMessages.DiagramTab,
                new StateButtonTool("mnu_ConfigurationShowGrid"), new StateButtonTool("mnu_ConfigurationRuler"), new StateButtonTool("mnu_ConfigurationShowTooltip"),
                new StateButtonTool("mnu_ConfigurationShowMagnifier"), new StateButtonTool("mnu_ConfigurationUseFlagColors"), new StateButtonTool("mnu_ConfigurationShowLinkLabels"),
                new StateButtonTool("mnu_ConfigurationAutoAlignNodes"), new StateButtonTool("mnu_ConfigurationRectangularLinks"), new StateButtonTool("mnu_ConfigurationSimplifiedView"),
                new StateButtonTool("mnu_ConfigurationLockTextLabelsInOverview"), new StateButtonTool("mnu_ConfigurationDrawingStyleOverview"),
                new StateButtonTool("mnu_ConfigurationDeactivateUndoRedo"),
                new StateButtonTool("mnu_ConfigurationCrossingArc_Config"), new StateButtonTool("mnu_ConfigurationCrossingJump_Config"), new StateButtonTool("mnu_ConfigurationCrossingLine_Config"),
                new StateButtonTool(Module.v<string>(1096943167u)), new StateButtonTool(Module.t<string>(1013747891u)), new StateButtonTool(Module.r<string>(2999634488u)),
                new StateButtonTool(Module.u<string>(2228903164u)), new StateButtonTool(Module.v<string>(450080591u)), new StateButtonTool(Module.r<string>(3370950013u)),
                new StateButtonTool(Module.r<string>(3296686908u)), new StateButtonTool(Module.t<string>(1199463301u)), new StateButtonTool(Module.t<string>(4038741432u)),
                new StateButtonTool(Module.v<string>(3388303686u)), new StateButtonTool(Module.t<string>(3202471015u)), new StateButtonTool(Module.q<string>(2593196000u)),
                new StateButtonTool(Module.v<string>(1773925927u)), new StateButtonTool(Module.q<string>(2999190366u)),
                new ButtonTool(Module.v<string>(1998660620u)), new ButtonTool(Module.t<string>(3388186425u)), new ButtonTool(Module.r<string>(41403082u)), new ButtonTool(Module.r<string>(2780942771u)));

            // Tab "List": the overview grid of the List view.
            var listTab = AddTab("List", "List");
            AddGroup(listTab, "Overview", "List_Sort_Filter",
                new ButtonTool("mnu_OverviewFillFunctionBlocks"), new ButtonTool("mnu_OverviewCollapse"), new ButtonTool("mnu_OverviewExpand"),
                new StateButtonTool("mnu_OverviewMergeCells"), new ButtonTool("mnu_OverviewClearFilter"), new ButtonTool("mnu_OverviewExport"),
                new ButtonTool("mnu_OverviewPrint"), new StateButtonTool(Module.q<string>(3793687899u)), new ButtonTool(Module.u<string>(3866604640u)));

            // Tab "Notes": the rich-text commands of the Notes view.
            var notesTab = AddTab("Notes", "Notes");
            AddGroup(notesTab, "Text", "Notes_Sort_Filter",
                new ButtonTool("com_CutNote"), new ButtonTool("com_CopyNote"), new ButtonTool("mnu_PasteNote"), new ButtonTool("mnu_Undo"), new ButtonTool("mnu_Redo"),
                new ButtonTool("mnu_Bold"), new ButtonTool("mnu_Italic"), new ButtonTool("mnu_Underline"),
                new ButtonTool("mnu_AlignLeft"), new ButtonTool("mnu_AlignCenter"), new ButtonTool("mnu_AlignRight"), new ButtonTool("mnu_AlignJustify"),
                new ButtonTool("mnu_Bullets"), new ButtonTool("mnu_Numbering"), new ButtonTool("mnu_IndentIncrease"), new ButtonTool("mnu_IndentDecrease"),
                new ButtonTool("mnu_TextColor"), new ButtonTool("mnu_TextBackColor"), new ButtonTool("mnu_ForeColor"), new ButtonTool("mnu_BackColor"),
                new StateButtonTool("cmdBold"), new StateButtonTool("cmdItalic"), new StateButtonTool("cmdUnderline"),
                new StateButtonTool("cmdAlignLeft"), new StateButtonTool("cmdAlignCenter"), new StateButtonTool("cmdAlignRight"), new StateButtonTool("cmdAlignJustify"),
                new StateButtonTool("cmdBullets"), new StateButtonTool("cmdNumbering"), new ButtonTool("cmdUndo"), new ButtonTool("cmdRedo"),
                new PopupColorPickerTool(Module.u<string>(2110487201u)), new PopupColorPickerTool(Module.t<string>(2242206634u)));

            // Tab "Tasks": its group only shows in the Tasks view.
            var tasksTab = AddTab("Tasks", "Tasks");
            AddGroup(tasksTab, "Tasks", "Tasks_Sort_Filter");

            // Tools outside the ribbon groups: the explorer bar switch and the status bar, which
            // stays enabled without an editor.
            toolbarsManager.Tools.Add(new StateButtonTool(GlobalMessages.Explorerbar));
            toolbarsManager.Tools.Add(new ButtonTool(GlobalMessages.StatusBar) { Tag = GlobalMessages.StatusBar });

            toolbarsManager.ToolClick += HandleToolClick;
            toolbarsManager.ToolKeyPress += HandleToolKeyPress;

            // Dock areas of the toolbars manager.
            topDockArea.DockedPosition = DockedPosition.Top;
            topDockArea.ToolbarsManager = toolbarsManager;
            topDockArea.Name = "topDockArea";
            leftDockArea.DockedPosition = DockedPosition.Left;
            leftDockArea.ToolbarsManager = toolbarsManager;
            leftDockArea.Name = "leftDockArea";
            rightDockArea.DockedPosition = DockedPosition.Right;
            rightDockArea.ToolbarsManager = toolbarsManager;
            rightDockArea.Name = "rightDockArea";
            bottomDockArea.DockedPosition = DockedPosition.Bottom;
            bottomDockArea.ToolbarsManager = toolbarsManager;
            bottomDockArea.Name = "bottomDockArea";

            // Document tabs, one per ConfigEditor.
            documentTabs.Controls.Add(sharedControlsPage);
            documentTabs.Dock = DockStyle.Fill;
            documentTabs.Name = "documentTabs";
            documentTabs.SelectedTabChanged += HandleSelectedTabChanged;
            documentTabs.TabClosing += HandleTabClosing;

            contentPanel.Controls.Add(documentTabs);
            contentPanel.Dock = DockStyle.Fill;
            contentPanel.Name = "contentPanel";

            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1200, 800);
            Controls.Add(contentPanel);
            Controls.Add(leftDockArea);
            Controls.Add(rightDockArea);
            Controls.Add(bottomDockArea);
            Controls.Add(topDockArea);
            Name = "FrmStructureEditor";
            Text = "Structure Editor";
            FormClosing += HandleFormClosing;

            contentPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        private RibbonTab AddTab(string key, string caption)
        {
            var tab = new RibbonTab(key) { Caption = caption, Visible = true };
            toolbarsManager.Ribbon.NonInheritedRibbonTabs.AddRange(new[] { tab });
            return tab;
        }

        /// <summary>
        /// Adds a ribbon group; each tool becomes a root tool of the manager (where its key is new)
        /// and an instance in the group. The tag tells the view the group belongs to.
        /// </summary>
        private void AddGroup(RibbonTab tab, string key, string tag, params ToolBase[] tools)
        {
            var group = new RibbonGroup(tab.Key + "_" + key) { Caption = key, Tag = tag };
            tab.Groups.AddRange(new[] { group });
            foreach (var tool in tools)
            {
                if (!toolbarsManager.Tools.Exists(tool.Key))
                {
                    tool.SharedProps.Caption = tool.Key;
                    toolbarsManager.Tools.Add(tool);
                }
                group.Tools.Add(CreateInstance(tool));
            }
        }

        private static ToolBase CreateInstance(ToolBase tool)
        {
            if (tool is PopupMenuTool) return new PopupMenuTool(tool.Key);
            if (tool is StateButtonTool) return new StateButtonTool(tool.Key);
            if (tool is ComboBoxTool) return new ComboBoxTool(tool.Key);
            if (tool is PopupColorPickerTool) return new PopupColorPickerTool(tool.Key);
            return new ButtonTool(tool.Key);
        }

        /// <summary>The recent-files menu with its ten slots (RecentFile1..RecentFile10) and the empty entry.</summary>
        private PopupMenuTool RecentFilesMenu()
        {
            var menu = new PopupMenuTool("RecentFiles");
            var empty = new ButtonTool("NoRecentFiles");
            toolbarsManager.Tools.Add(empty);
            menu.Tools.Add(new ButtonTool("NoRecentFiles"));
            for (var i = 1; i <= Limit; i++)
            {
                var slot = new ButtonTool("RecentFile" + i);
                toolbarsManager.Tools.Add(slot);
                menu.Tools.Add(new ButtonTool(slot.Key));
            }
            return menu;
        }
    }
}
