/*
 * Handles structure editor toolbar actions: choosing how diagram link crossings are drawn, filling
 * the find and filter keyword dropdowns from saved settings, and editing diagram options. Each
 * action reads or writes the application's saved settings, and crossing and option changes are
 * pushed to the active editor or to every config editor.
 */
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.StructureEditorMain.Properties;
using Infragistics.Win;
using MindFusion.Diagramming;

namespace NORREFEN.SelraTor.StructureEditorMain
{
  public partial class FrmStructureEditor : Form
  {
    /// <summary>
    /// Checks only the toggle tool matching state, so the three stay mutually exclusive; isClosing
    /// is held true while they change, and the finally block saves the setting and resets the flag
    /// even if applying it throws.
    /// </summary>
    private void SetLinkCrossings(LinkCrossings state) {
      var editor = ActiveEditor;
      if (editor == null) return;
      try {
        isClosing = true;
        exportToggleTool.Checked = (state == LinkCrossings.Ignore);
        diagramToggleTool.Checked = (state == LinkCrossings.Cut);
        arcJumpCrossingsTool.Checked = (state == LinkCrossings.Arcs);
        // Assigns only when the value differs, skipping a redundant update.
        if (editor.LinkCrossing != state) editor.LinkCrossing = state;
      }
      finally {
        Settings.Default.LinkCrossing = (int) state;
        Settings.Default.Save();
        isClosing = false;
      }
    }

    /// <summary>
    /// Builds a new list on each call, using each keyword as both value and display text; if no
    /// keywords are saved, it returns and the old list stays.
    /// </summary>
    private void RefreshFindKeywords() {
      ValueList valueList;
      if (Settings.Default == null || Settings.Default.FindKeywords == null)
        return;
      valueList = new ValueList();
      foreach (var text in Settings.Default.FindKeywords) {
        valueList.ValueListItems.Add(text, text);
      }
      findKeywordsTool.ValueList = valueList;
    }

    private void RefreshFilterKeywords() {
      ValueList valueList;
      if (Settings.Default == null || Settings.Default.FilterKeywords == null)
        return;
      valueList = new ValueList();
      foreach (var text in Settings.Default.FilterKeywords) {
        valueList.ValueListItems.Add(text, text);
      }

      filterTool.ValueList = valueList;
    }

    private void EditConfiguration() {
      var editor = ActiveEditor;
      if (editor == null) return;
      using (var dialog = new DiagramSettingsDialog(editor))
      {
        if (dialog.ShowDialog() != DialogResult.OK)
          return;
        // Options are saved first; then every config editor reapplies them and redraws all
        // elements.
        Settings.Default.Options = dialog.Properties;
        Settings.Default.Save();
        foreach (var item in GetConfigEditors())
        {
          ApplyOptions(item);
          item.DrawElements(DrawStyles.All, false);
        }
        // Passing nulls reruns the tab-change handling for the current tab.
        HandleSelectedTabChanged(null, null);
      }
    }

    private void ClearFilter() {
      OpenFile(string.Empty);
    }
  }
}
