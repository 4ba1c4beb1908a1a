/*
 * Opens a saved structure file, or a new blank document when no file name is given, in its own
 * editor tab, and relays editor events to the form's toolbar and saved settings. OpenFile runs in
 * order: check for an open duplicate, close idle unnamed tabs, load and vet the file, ask for a
 * password, build the diagram from saved settings, wire the editor's events to this form, then add
 * and fill the tab. The remaining handlers write the editor's state back into toolbar tools and
 * into Settings.Default. The shared isClosing field is set true while they change tool check
 * states and set false afterwards.
 */
using SelraTor.StructureEditorMain;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Design;
using NORREFEN.SelraTor.StructureEditor;
using NORREFEN.SelraTor.StructureEditorMain.Properties;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MindFusion.Diagramming;
using System;
using System.IO;
using System.Windows.Forms;


namespace NORREFEN.SelraTor.StructureEditorMain
{
    public partial class FrmStructureEditor : Form
    {
        /// <summary>
        /// An empty or whitespace name takes the new-document path. Every early return still
        /// reaches the finally block, so tab layout resumes and the status text clears on each
        /// exit.
        /// </summary>
        internal void OpenFile(string fileName)
        {
            ConfigEditor editor = null;
            bool tabExists;
            // True only for a real file name, so the duplicate check and the closing of idle tabs
            // apply only when a file is being opened.
            bool editNew = !string.IsNullOrWhiteSpace(fileName);

            try
            {
                // Paired with ResumeLayout and EndUpdate in the finally block, so the tab strip
                // repaints once after all changes.
                documentTabs.BeginUpdate();

                documentTabs.SuspendLayout();

                if (editNew)
                {
                    // A true result stops the open before any editor is created.
                    tabExists = SelectTabByFile(fileName);

                    if (tabExists)
                    {
                        CustomMessageBox.Show(WindowType.Warning, HeaderImage.Warning, EditorResources.MessageAlreadyOpened + Environment.NewLine + Environment.NewLine + fileName, string.Empty, Name + Module.t<string>(796345150), false, false);

                        return;
                    }

                    // Walks backwards so closing a tab does not shift the indexes still to visit.
                    // Only a tab whose own editor is unchanged and without a file name closes.
                    for (var i = documentTabs.Tabs.Count - 1; i >= 0; i--)
                    {
                        // A tab whose Tag is not a ConfigEditor is skipped. For example, with an
                        // unchanged unnamed tab and a named tab open, only the first one is
                        // closed.
                        if (documentTabs.Tabs[i].Tag is ConfigEditor tabEditor && !tabEditor.IsChanged && string.IsNullOrWhiteSpace(tabEditor.FileName))
                            HandleTabClosing(this, new TabClosingEventArgs(documentTabs.Tabs[i], 0));
                    }
                }

                editor = new ConfigEditor();

                if (!string.IsNullOrWhiteSpace(fileName))
                {
                    // Shows the loading message for the file name only, without its folder; the
                    // finally block clears it.
                    SetStatusText(this, Module.q<string>(2527172464) + Path.GetFileName(fileName) + Module.t<string>(145790143));

                    // A failed load returns before any tab is added.
                    if (!editor.LoadFile(fileName))
                        return;

                    // A positive result means the file was written by a newer version than this
                    // application. For example, a file at 2.1 opened in 2.0 is refused with a
                    // warning.
                    if (editor.ElementFileVersion.CompareTo(AppVersion) > 0)
                    {
                        CustomMessageBox.Show(WindowType.Warning, HeaderImage.Warning, EditorResources.MessageEditorElementVersionNotCompatible, string.Empty, false, false);

                        return;
                    }
                }

                // A password is checked for new documents as well, whenever the freshly built
                // editor already carries one.
                if (!string.IsNullOrWhiteSpace(editor.Password))
                {
                    DialogResult result;

                    // The using block disposes the dialog, so its result is kept in a local before
                    // the check.
                    using (var fPassword = new FrmPassword(editor.Password) { })
                        result = fPassword.ShowDialog();

                    if (result != DialogResult.OK)
                        return;
                }

                // Simplified view, locked text labels and auto-align nodes come from settings only
                // while the form is not yet initialized; after that these three are passed as
                // false.
                editor.InitializeDiagram(!IsInitialized && Settings.Default.SimplifiedView,
                                         Settings.Default.ShowGrid,
                                         Settings.Default.ShowRuler,
                                         Settings.Default.ShowTooltip,
                                         Settings.Default.ShowConstantLabels,
                                         !IsInitialized && Settings.Default.LockTextLabels,
                                         Settings.Default.UseFlagColors,
                                         !IsInitialized && Settings.Default.ShowAutoAlignNodes,
                                         Settings.Default.ValidateConnectorDropping,
                                         Settings.Default.ValidateLinkDefinitions,
                                         (LinkCrossings)Settings.Default.LinkCrossing
                                        );

                // Event processing stays off during setup and is switched back on as the last
                // step, once the tab has been filled.
                editor.ProcessEventHandlers(false);

                // Short-circuit evaluation means the new-document hook runs only when no file name
                // was given. If it declines, the editor is disposed and nothing is added.
                if (string.IsNullOrWhiteSpace(fileName) && !editor.CallNewHook())
                {
                    editor.Dispose();
                    editor = null;

                    return;
                }

                // These handlers are attached before the tab is filled, so events raised while
                // filling reach the form.
                editor.FilterChanged += new EventHandler<string>(SetInfoText);
                editor.NotesToolBoxItemsChanged += new EventHandler(OnNotesToolBoxItemsChanged);
                editor.SearchChanged += new EventHandler<string>(SetLabelText);
                editor.ZoomFactorChanged += new EventHandler<float>(OnZoomChanged);
                editor.Dock = DockStyle.Fill;

                editor.StatusTextChanged += new EventHandler<string>(SetStatusText);
                editor.ProgressChanged += new EventHandler<int>(SetProgressValue);

                editor.MagnifierVisibilityChanged += new EventHandler<bool>(OnMagnifierVisibilityChanged);
                editor.GridVisibilityChanged += new EventHandler<bool>(OnShowGridChanged);
                editor.RulerVisibilityChanged += new EventHandler<bool>(OnShowRulerChanged);
                editor.TooltipVisibilityChanged += new EventHandler<bool>(OnShowTooltipChanged);
                editor.ShowFlagColorsChanged += new EventHandler<bool>(OnShowFlagColorsChanged);
                editor.UndoRedoChanged += new EventHandler<UndoRedoEventArgs>(UpdateUndoRedoTools);
                editor.PropertyGridEnter += new EventHandler(OnPropertyGridEnter);
                editor.PropertyGridLeave += new EventHandler(OnPropertyGridLeave);

                editor.ShowAutoAlignNodesChanged += new EventHandler<bool>(OnShowAutoAlignNodesChanged);
                editor.SimplifiedViewChanged += new EventHandler<bool>(OnSimplifiedViewChanged);
                editor.ShowContantLabelsChanged += new EventHandler<bool>(OnShowConstantLabelsChanged);
                editor.LockTextLabelsStateChanged += new EventHandler<bool>(OnLockTextLabelsChanged);
                editor.LinkStyleChanged += new EventHandler<bool>(OnShowLinksChanged);
                editor.ViewStyleChanged += new EventHandler(OnEditorStateChanged);
                editor.OverviewFilterChanged += new EventHandler(OnOverviewFilterChanged);
                editor.LinkCrossingChanged += new EventHandler<LinkCrossings>(OnLinkCrossingsChanged);
                editor.DefinitionChanged += new EventHandler(FillAllDefinitions);

                // Only new documents created after the form is initialized default to rectangular
                // links; the null-conditional skips editors that have no root settings.
                if (IsInitialized && string.IsNullOrWhiteSpace(fileName) && editor.RootContainer?.Settings != null)
                    editor.RootContainer.Settings.RectangularLinks = true;

                ApplyOptions(editor);

                // The tab is added before elements and catalogues are filled.
                AddEditorTab(editor);

                editor.FillElements(true, true, true);
                editor.FillCatalogues();

                editor.SetFocus();

                AddRecentFile(fileName);

                // The project information is shown only for new documents, and only under an
                // internal license.
                if (string.IsNullOrWhiteSpace(fileName) && ApplicationLicense.IsInternal)
                    editor.ShowProjectInformation();

                editor.ProcessEventHandlers(true);
            }
            finally
            {
                documentTabs.ResumeLayout();

                documentTabs.EndUpdate();

                SetStatusText(this, string.Empty);
            }
        }

        /// <summary>
        /// While the property grid has focus the form's clipboard shortcuts are switched off;
        /// leaving the grid switches them back on.
        /// </summary>
        private void OnPropertyGridEnter(object sender, EventArgs e)
        {
            SetClipboardShortcuts(false);
        }

        private void OnPropertyGridLeave(object sender, EventArgs e)
        {
            SetClipboardShortcuts(true);
        }

        /// <summary>
        /// The as-cast gives null for any sender that is not a RichtextBox, and the update then
        /// does nothing.
        /// </summary>
        private void OnNotesToolBoxItemsChanged(object sender, EventArgs e)
        {
            UpdateRichTextToolbar(sender as RichtextBox);
        }

        private void UpdateRichTextToolbar(RichtextBox richtextBox)
        {
            if (richtextBox == null)
                return;

            try
            {
                // The finally block clears the flag even if a tool lookup or a StateButtonTool
                // cast throws partway through.
                isClosing = true;

                ((StateButtonTool)toolbarsManager.Tools["cmdBold"]).Checked = richtextBox.IsBold;
                ((StateButtonTool)toolbarsManager.Tools["cmdUnderline"]).Checked = richtextBox.IsUnderline;
                ((StateButtonTool)toolbarsManager.Tools["cmdItalic"]).Checked = richtextBox.IsItalic;

                ((StateButtonTool)toolbarsManager.Tools["cmdAlignLeft"]).Checked = richtextBox.IsAlignLeft;
                ((StateButtonTool)toolbarsManager.Tools["cmdAlignRight"]).Checked = richtextBox.IsAlignRight;
                ((StateButtonTool)toolbarsManager.Tools["cmdAlignCenter"]).Checked = richtextBox.IsAlignCenter;
                ((StateButtonTool)toolbarsManager.Tools["cmdAlignJustify"]).Checked = richtextBox.IsAlignJustify;

                ((StateButtonTool)toolbarsManager.Tools["cmdBullets"]).Checked = richtextBox.IsBullets;
                ((StateButtonTool)toolbarsManager.Tools["cmdNumbering"]).Checked = richtextBox.IsNumbering;

                // Undo and redo follow the rich text box's own history rather than the diagram's.
                toolbarsManager.Tools["cmdUndo"].SharedProps.Enabled = richtextBox.CanUndo;
                toolbarsManager.Tools["cmdRedo"].SharedProps.Enabled = richtextBox.CanRedo;
            }
            finally
            {
                isClosing = false;
            }
        }

        /// <summary>
        /// The new value is stored before the tool is checked, and it is saved while the flag is
        /// still raised.
        /// </summary>
        private void OnShowFlagColorsChanged(object sender, bool e)
        {
            Settings.Default.UseFlagColors = e;

            isClosing = true;

            flagColorsTool.Checked = e;

            Settings.Default.Save();

            isClosing = false;
        }

        /// <summary>
        /// Only the tool's check mark changes here; no setting is stored.
        /// </summary>
        private void OnMagnifierVisibilityChanged(object sender, bool e)
        {
            isClosing = true;

            magnifierTool.Checked = e;

            isClosing = false;
        }

        /// <summary>
        /// Follows the same order as the flag-colour handler: store, check the tool, save, then
        /// lower the flag.
        /// </summary>
        private void OnShowAutoAlignNodesChanged(object sender, bool e)
        {
            Settings.Default.ShowAutoAlignNodes = e;

            isClosing = true;

            autoAlignNodesTool.Checked = e;

            Settings.Default.Save();

            isClosing = false;
        }

        private void OnSimplifiedViewChanged(object sender, bool e)
        {
            // Store Settings for later Editors
            Settings.Default.SimplifiedView = e;

            isClosing = true;

            simplifiedViewTool.Checked = e;

            Settings.Default.Save();

            // Update Already Opened Editors
            foreach (var e2 in GetConfigEditors())
                e2.SimplifiedView = e;

            isClosing = false;
        }

        /// <summary>
        /// Unlike the handlers above, this one saves the setting before raising the flag, so only
        /// the tool change falls inside it.
        /// </summary>
        private void OnShowConstantLabelsChanged(object sender, bool e)
        {
            Settings.Default.ShowConstantLabels = e;
            Settings.Default.Save();

            isClosing = true;

            constantLabelsTool.Checked = e;
            isClosing = false;
        }
    }
}
