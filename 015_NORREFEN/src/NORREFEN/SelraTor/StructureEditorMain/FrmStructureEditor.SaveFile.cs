/*
 * Handles toolbar zoom, the filter keyword history, tab lookup by file, ribbon refresh on editor
 * events and saving for the structure editor window. Most methods work on ActiveEditor and return
 * quietly when no editor is open. Saving runs a chain of checks on the editor, then picks a path
 * (asking with a dialog when none is given), optionally sets a password, writes the file and
 * updates the tab and the recent-file list. A failed check sets Cancel, while a No answer or a
 * read-only target returns without setting it.
 */
#region NameSpace

using SelraTor.StructureEditorMain;
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.StructureEditor;
using NORREFEN.SelraTor.StructureEditorMain.Properties;
using Infragistics.Win.UltraWinToolbars;

#endregion

namespace NORREFEN.SelraTor.StructureEditorMain
{
  public partial class FrmStructureEditor : Form
  {
    #region SearchToolsValueChanged

    private void OnZoomToolChanged(object sender, ToolEventArgs e)
    {
      // The zoom change is ignored while isInitialized is true.
      if (isInitialized)
        return;

      var item = ActiveEditor;

      if (item == null)
        return;

      if (zoomComboTool == null || zoomComboTool.Value == null)
        return;

      try
      {
        // The zoom title entry means fit to window. Any other value is applied as a factor only
        // when the tool text contains '%'.
        if (String.Compare(zoomComboTool.Value.ToString(), EditorResources.TitleZoom, StringComparison.OrdinalIgnoreCase) == 0)
        {
          item.ZoomToFit(false);
          return;
        }

        var isPercent = zoomComboTool.Text.Contains("%");

        // If Single.Parse fails, the empty catch swallows the error and the zoom stays unchanged.
        if (isPercent)
          item.ZoomToFactor(Single.Parse(zoomComboTool.Value.ToString()));
      }
      catch { }
    }

    #endregion


    #region ButtonBarSearch

    private void SaveFilterKeywords()
    {
      var item = ActiveEditor;
      var keywords = new StringCollection();

      if (Settings.Default.FilterKeywords != null)
        keywords = Settings.Default.FilterKeywords;

      var filter = filterTool.Text;

      if (!String.IsNullOrWhiteSpace(filter))
      {
        // Inserting at the front and then applying Distinct keeps the first occurrence, so a
        // reused keyword moves to the top. For example, ["b","a"] plus "a" becomes ["a","b","a"]
        // and then ["a","b"].
        keywords.Insert(0, filter);

        var matches = keywords.Cast<string>().Distinct().ToArray();

        keywords.Clear();
        keywords.AddRange(matches);
      }

      // The history is capped at 20 entries by dropping the oldest from the end. This also runs
      // when the filter is blank.
      while (keywords.Count > 20)
        keywords.RemoveAt(keywords.Count - 1);

      Settings.Default.FilterKeywords = keywords;
      Settings.Default.Save();

      RefreshFilterKeywords();

      if (item != null)
      {
        item.Filter = filterTool.Text;
        // The FilterActive style is used only when the filter text is not blank.
        item.DrawElements(String.IsNullOrWhiteSpace(filterTool.Text) ? DrawStyles.Default : DrawStyles.FilterActive, true);
      }
    }

    private void ClearFindFilter()
    {
      var item = ActiveEditor;

      if (item != null)
      {
        // One chained assignment clears both the editor filter and the toolbar text.
        item.Filter = filterTool.Text = String.Empty;
        item.DrawElements(DrawStyles.Default, false);
      }
    }

    #region FocusTab

    private bool SelectTabByFile(string filename)
    {
      foreach (var item in documentTabs.Tabs)
      {
        var editor = item.Tag as ConfigEditor;

        if (editor == null)
          continue;

        // The match is a case-insensitive comparison of the whole name, and only the first
        // matching tab is selected. Tabs whose Tag is not a ConfigEditor are skipped.
        if (String.Compare(editor.FileName, filename, StringComparison.OrdinalIgnoreCase) == 0)
        {
          item.Selected = true;
          return true;
        }
      }

      return false;
    }

    #endregion


    private void OnOverviewFilterChanged(object sender, EventArgs e)
    {
      var editor = sender as ConfigEditor;

      if (editor == null)
        return;

      var a = overviewFilterButton;

      // The button gets a half-transparent red background while the overview filter is active. The
      // small appearance copies the large one.
      a.SharedProps.AppearancesLarge.Appearance.BackColor = editor.IsOverviewFilterActive ? Color.FromArgb(100, Color.Red) : Color.Transparent;
      a.SharedProps.AppearancesSmall.Appearance.BackColor = a.SharedProps.AppearancesLarge.Appearance.BackColor;
    }

    private void OnEditorStateChanged(object sender, EventArgs e)
    {
      var editor = sender as ConfigEditor;

      if (editor == null)
        return;

      UpdateRibbonForEditor(editor);

      // Undo and redo tools are refreshed only for the diagram view.
      if (!editor.IsDiagramView)
        return;

      UpdateUndoRedoTools(this, new UndoRedoEventArgs(editor.CanUndo, editor.CanRedo));
    }

    #endregion


    #region Methods

    private void SaveEditorToFile(string filename, bool askPassword)
    {
      ConfigEditor item = ActiveEditor;

      if (item == null)
        return;

      try
      {
        // The given name is checked for read-only here. The check is repeated below because the
        // final path may come from the dialog.
        if (File.Exists(filename) && new FileInfo(filename).IsReadOnly)
        {
          CustomMessageBox.Show(WindowType.Information, HeaderImage.Warning, EditorResources.MessageFileIsReadOnly + Environment.NewLine + Environment.NewLine + filename, String.Empty, false, false);
          return;
        }

        SetStatusText(this, "Checking file...");

        // The unused-catalogue check runs only when the password toggle is checked.
        if (passwordToggleTool.Checked && !item.ValidateForUnusedCatalogues())
        {
          Cancel = true;
          return;
        }

        SetStatusText(this, "Checking catalogues...");

        if (!item.ValidateByWizards())
        {
          Cancel = true;
          return;
        }

        SetStatusText(this, "Checking communication groups...");

        if (!item.ValidCommunicationGroup)
        {
          CustomMessageBox.Show(WindowType.Information, HeaderImage.Warning, EditorResources.MessageInsertCommunicationGroup, String.Empty, false, false);
          item.SelectTabNodes(true);
          Cancel = true;
          return;
        }

        SetStatusText(this, "Checking node assignment...");

        // Yes continues the save. No returns without setting Cancel, and Cancel sets it.
        if (!item.ValidNodeAssignment)
        {
          var x = CustomMessageBox.Show(WindowType.YesNo, HeaderImage.Warning, EditorResources.MessageRelationFunctionBlocksNode, String.Empty, false, false);

          if (x == DialogResult.No)
            return;

          if (x == DialogResult.Cancel)
          {
            Cancel = true;
            return;
          }
        }

        var path = filename;

        // A blank filename makes this a Save As that asks the user for a path.
        if (String.IsNullOrWhiteSpace(path))
        {
          SetStatusText(this, "Selecting file...");

          using (SaveFileDialog sfd = new SaveFileDialog())
          {
            sfd.AddExtension = true;
            sfd.Filter = EditorResources.FilterConfigStructure;

            if (!String.IsNullOrWhiteSpace(item.FileName))
              sfd.FileName = Path.GetFileName(item.FileName);

            SetStatusText(this, String.Empty);

            var result = sfd.ShowDialog();

            if (result != DialogResult.OK)
            {
              // Only a Cancel result sets Cancel to true. Any other result that is not OK sets it
              // to false.
              Cancel = (result == DialogResult.Cancel);
              return;
            }

            path = sfd.FileName;
          }
        }

        if (File.Exists(path) && new FileInfo(path).IsReadOnly)
        {
          CustomMessageBox.Show(WindowType.Information, HeaderImage.Warning, EditorResources.MessageFileIsReadOnly + Environment.NewLine + Environment.NewLine + path, String.Empty, false, false);
          return;
        }

        if (askPassword)
        {
          using (FrmPassword pw = new FrmPassword(String.Empty))
          {
            if (pw.ShowDialog() != DialogResult.OK)
              return;

            item.Password = pw.Password;
          }
        }
        else if (String.IsNullOrWhiteSpace(filename))
        {
          item.Password = String.Empty;
        }

        // The tab title, tooltip, recent files and saved hook are updated only after SaveFile
        // returns without throwing.
        item.SaveFile(path);
        documentTabs.SelectedTab.Text = Path.GetFileName(path);
        documentTabs.SelectedTab.ToolTipText = path;

        AddRecentFile(path);

        item.CallSavedHook();
      }
      catch (Exception EX)
      {
        // Any exception is shown as a save error. The finally block clears the status text on
        // every exit, including the early returns.
        CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, EditorResources.MessageErrorFileSave, EX.Message, false, true);
      }
      finally
      {
        SetStatusText(this, String.Empty);
      }
    }

    #endregion
  }
}
