/*
 * Connects the form to its open ConfigEditor instances. Each editor lives in its own document tab
 * and is stored in that tab's Tag, and GetConfigEditors reads the Tags back whenever a change must
 * reach every editor. The change handlers save the new setting where one exists and mirror it on a
 * toolbar toggle, with isClosing raised only for that update. ApplyOptions copies saved diagram
 * options from an XML setting onto an editor's RootDiagram by reflection, and the text handlers
 * route editor messages to toolbar and status-bar items.
 */
namespace NORREFEN.SelraTor.StructureEditorMain
{
    using NORREFEN.SelraTor.StructureEditor;
    using NORREFEN.SelraTor.StructureEditor.Data;
    using NORREFEN.SelraTor.StructureEditorMain.Properties;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinExplorerBar;
    using Infragistics.Win.UltraWinStatusBar;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinToolbars;
    using MindFusion.Diagramming;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    ///     Hosting all <see cref="T:NORREFEN.SelraTor.StructureEditor.ConfigEditor" />
    /// </summary>
    public partial class FrmStructureEditor : Form
    {
        #region Methods

        private void OnLockTextLabelsChanged(object sender, bool e)
        {
            // The setting is saved before the UI changes, and the new value is pushed to every
            // open editor so all tabs keep the same lock state.
            Settings.Default.LockTextLabels = e;
            Settings.Default.Save();
            isClosing = true;
            ctrlLToggleTool.Checked = e;
            foreach (var tab in GetConfigEditors())
            {
                tab.LockTextLabels = e;
            }
            isClosing = false;
        }

        private void OnShowLinksChanged(object sender, bool e)
        {
            // Only the toolbar toggle is synced here; nothing is written to Settings.
            isClosing = true;
            notesToggleTool.Checked = e;
            isClosing = false;
        }

        private void OnShowGridChanged(object sender, bool e)
        {
            Settings.Default.ShowGrid = e;
            Settings.Default.Save();
            isClosing = true;
            gridToggleTool.Checked = e;
            isClosing = false;
        }

        private void OnShowTooltipChanged(object sender, bool e)
        {
            Settings.Default.ShowTooltip = e;
            Settings.Default.Save();
            isClosing = true;
            firstToggleTool.Checked = e;
            isClosing = false;
        }

        private void OnShowRulerChanged(object sender, bool e)
        {
            Settings.Default.ShowRuler = e;
            Settings.Default.Save();
            isClosing = true;
            layoutToggleTool.Checked = e;
            isClosing = false;
        }

        private void OnLinkCrossingsChanged(object sender, LinkCrossings e)
        {
            SetLinkCrossings(e);
        }

        private void AddEditorTab(ConfigEditor editor)
        {
            // A null editor fails at once with ArgumentException, before any tab or page control
            // is built.
            if (editor == null) throw new ArgumentException(@"editor is null.", nameof(editor));

            try
            {
                // EndUpdate sits in the finally block, so tab painting resumes even if building
                // the tab throws.
                documentTabs.BeginUpdate();
                var ctrl = new UltraTabPageControl();
                ctrl.Controls.Add(editor);
                var tab = new UltraTab();
                if (string.IsNullOrWhiteSpace(editor.FileName))
                {
                    // tabCounter is post-incremented, so with a counter of 3 the tab reads
                    // "Structure-Editor-3" and the next unnamed tab gets 4.
                    tab.Text = string.Format(@"Structure-Editor-{0}", tabCounter++);
                }
                else
                {
                    // Only the file name is shown, so a path such as dir\model.xml displays as
                    // "model.xml", and the full path goes into the tooltip.
                    tab.Text = Path.GetFileName(editor.FileName);
                    tab.ToolTipText = editor.FileName;
                }

                // GetConfigEditors finds editors only through this Tag, so a tab without it is
                // skipped by every broadcast.
                tab.Tag = editor;
                documentTabs.Controls.Add(ctrl);
                tab.TabPage = ctrl;
                documentTabs.Tabs.Add(tab);
                documentTabs.SelectedTab = tab;
            }
            finally
            {
                documentTabs.EndUpdate();
            }
        }

        private void FillAllDefinitions(object sender, EventArgs e)
        {
            foreach (var cfg in GetConfigEditors())
            {
                // Matched by reference: the editor that raised the event refills its replace
                // definitions, and every other open editor refills its link definitions.
                if (cfg == sender)
                {
                    cfg.FillReplaceDefinitions();
                }
                else
                {
                    cfg.FillLinkDefinitions();
                }
            }
        }

        private void ApplyOptions(ConfigEditor editor)
        {
            if (Properties.Settings.Default == null) return;
            if (Properties.Settings.Default.Options == null) return;

            if (string.IsNullOrWhiteSpace(Properties.Settings.Default.Options)) return;
            if (editor?.RootDiagram == null) return;
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external entities and DTDs in the stored options string are not
            // fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(Properties.Settings.Default.Options);

            Type argType = editor.RootDiagram.GetType();
            
            // Each child of the first node names a property on the runtime type of RootDiagram,
            // with the value as inner text.
            foreach (XmlNode node in xmlDoc.ChildNodes[0].ChildNodes)
            {
                PropertyInfo prop = argType.GetProperty(node.Name);
                try
                {
                    // Because && binds before ||, a node passes if it names a writable property or
                    // if its name starts with "DefaultLink", even when no such property exists.
                    if (prop != null && prop.CanWrite || node.Name.StartsWith("DefaultLink", StringComparison.Ordinal))
                    {
                        switch (node.Name)
                        {
                            case "DefaultLinkColorHighlighted":
                                // The ARGB integer goes into the static DrawingSettings, so it
                                // affects all editors; text that isn't a number is skipped
                                // silently.
                                if (int.TryParse(node.InnerText, out int val))
                                {
                                    DrawingSettings.DefaultLinkColorHighlighted = Color.FromArgb(val);
                                }
                                break;
                            case "DefaultLinkWidthHighlighted":
                                // Invariant culture means "1.5" always parses to 1.5, whatever the
                                // user's locale.
                                DrawingSettings.DefaultLinkWidthHighlighted = float.Parse(node.InnerText,System.Globalization.CultureInfo.InvariantCulture);
                                break;

                            default:
                                if (prop.PropertyType.IsEnum)
                                {
                                    // The integer is converted with Enum.ToObject, so "2" becomes
                                    // the member with value 2, and undefined numbers are accepted
                                    // as they are.
                                    prop.SetValue(editor.RootDiagram, Enum.ToObject(prop.PropertyType, int.Parse(node.InnerText, System.Globalization.CultureInfo.CurrentCulture)), null);
                                }
                                else if (string.Compare(prop.PropertyType.ToString(), "System.Drawing.Color", StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    if (int.TryParse(node.InnerText, out int num))
                                    {
                                        // For example, -16777216 is 0xFF000000, which is opaque
                                        // black.
                                        prop.SetValue(editor.RootDiagram, Color.FromArgb(num), null);
                                    }
                                }
                                else if (string.Compare(prop.PropertyType.ToString(), "MindFusion.Drawing.SolidBrush", StringComparison.OrdinalIgnoreCase) == 0 || prop.PropertyType == typeof(MindFusion.Drawing.Brush))
                                {
                                    if (int.TryParse(node.InnerText, out int num))
                                    {
                                        if (string.Compare(node.Name, "RulerVisible", StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            // A brush-typed node named "RulerVisible" sets the
                                            // diagram back colour through the editor instead of
                                            // assigning a brush.
                                            editor.SetDiagramBackColor(Color.FromArgb(num));
                                        }
                                        else
                                        {
                                            prop.SetValue(editor.RootDiagram, new MindFusion.Drawing.SolidBrush(Color.FromArgb(num)), null);
                                        }
                                    }
                                }
                                else
                                {
                                    // Other types go through Convert.ChangeType, so "True" becomes
                                    // true for a bool property.
                                    prop.SetValue(editor.RootDiagram, Convert.ChangeType(node.InnerText, prop.PropertyType), null);
                                }
                                break;
                        }
                        
                    }
                }
                catch (Exception ex)
                {
                    // Each node is handled inside its own try, so one bad value shows a message
                    // box and the remaining nodes are still applied.
                    Helper.GUI.CustomMessageBox.Show(Helper.GUI.WindowType.Information, Helper.GUI.HeaderImage.Warning, ex.Message, ex.ToString(), false, true);
                }
            }

            // The grid offsets are reset after every stored option, so a saved offset never lasts.
            editor.RootDiagram.GridOffsetX = 0;
            editor.RootDiagram.GridOffsetY = 0;
        }

        private IEnumerable<ConfigEditor> GetConfigEditors()
        {
            // Returns a new list rather than a live view, so callers can loop over it even if tabs
            // change meanwhile.
            List<ConfigEditor> lst = new List<ConfigEditor>();
            foreach (var tab in documentTabs.Tabs)
            {
                if (tab.Tag is ConfigEditor cfg)
                {
                    lst.Add(cfg);
                }
            }

            return lst;
        }

        private void OnZoomChanged(object sender, float peZoom)
        {
            // isInitialized is raised only while the combo text is written and is cleared right
            // after.
            isInitialized = true;
            // Formatted with the current culture, so 12.5 becomes "12,5%" under a comma-decimal
            // locale.
            zoomComboTool.Text = peZoom.ToString(System.Globalization.CultureInfo.CurrentCulture) + @"%";
            isInitialized = false;
        }

        private void SetLabelText(object sender, string s)
        {
            findKeywordsTool.Text = s;
        }

        private void SetInfoText(object sender, string s)
        {
            filterTool.Text = s;
        }

        private void SetStatusText(object sender, string s)
        {
            // If the panel is gone, for example during shutdown, the text is dropped without
            // error.
            if (statusPanel == null || statusPanel.Disposed) return;
            statusPanel.Text = s;
            // Pumping messages lets the new status paint during long operations, but it also lets
            // queued UI events run before this call returns.
            Application.DoEvents();
        }

        #endregion
    }
}
