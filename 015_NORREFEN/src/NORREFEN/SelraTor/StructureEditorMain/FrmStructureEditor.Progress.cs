/*
 * Shows progress in a status bar panel and handles Enter key presses from toolbar tools for the
 * structure editor form. SetProgressValue clamps the value and pumps messages so the panel
 * repaints. HandleToolKeyPress checks the tool key and either triggers zoom-fit, saves filter
 * keywords, or zooms the active editor.
 */
using NORREFEN.SelraTor.StructureEditor;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.StructureEditorMain
{
  public partial class FrmStructureEditor : Form
  {
    private void SetProgressValue(object sender, int value)
    {
      bool isAvailable = progressPanel != null && !progressPanel.Disposed;
      if (!isAvailable)
        return;
      // The value is clamped to 0..100, so 130 becomes 100 and -5 becomes 0.
      bool aboveMaximum = value > 100;
      if (aboveMaximum)
        value = 100;
      if (value < 0)
        value = 0;
      bool hasChanged = value != progressPanel.ProgressBarInfo.Value;
      if (hasChanged)
        progressPanel.ProgressBarInfo.Value = value;
      // At zero the panel shows text instead of a progress bar.
      progressPanel.Style = value > 0 ? PanelStyle.Progress : PanelStyle.Text;
      // DoEvents lets the panel repaint during long work on the UI thread, but other queued input
      // also runs here.
      Application.DoEvents();
    }

    internal void SetEditorVisibility(bool visible, bool fromMain)
    {
      ActiveEditor?.VisibleDockPane(visible, fromMain);
    }

    private void HandleToolKeyPress(object sender, ToolKeyPressEventArgs e)
    {
      bool isComboEnter = e.Tool.Key == "ComboEditor" && e.KeyChar == Convert.ToChar(Keys.Return);
      if (isComboEnter)
      {
        // Enter in the combo editor acts as a click on the zoom-fit ribbon tool.
        this.HandleToolClick(this, new ToolClickEventArgs(this.toolbarsManager.Tools["UltraToolbarsManagerHelper_Tool_Constants.MasterRibbon_Tab_Main_Group_View_ZoomFit"], (ListToolItem) null));
        return;
      }
      bool isKeywordEnter = e.Tool.Key == Module.v<string>(1549191234U) && e.KeyChar == Convert.ToChar(Keys.Return);
      if (isKeywordEnter)
      {
        this.SaveFilterKeywords();
        return;
      }
      if (e.Tool.Key != "btnZoomLevel" || e.KeyChar != Convert.ToChar(Keys.Return))
        return;
      ConfigEditor activeEditor = this.ActiveEditor;
      if (activeEditor == null)
        return;
      try
      {
        ComboBoxTool comboBoxTool = e.Tool as ComboBoxTool;
        if (comboBoxTool == null)
          return;
        object obj = comboBoxTool.Value;
        if (obj == null)
          return;
        // A value equal to the Module.r string, ignoring case, zooms to fit.
        if (string.Compare(obj.ToString(), Module.r<string>(156642167U), StringComparison.OrdinalIgnoreCase) == 0)
        {
          activeEditor.ZoomToFit(false);
          return;
        }
        // The Module.t string is removed before parsing. If parsing fails, control goes to the
        // empty catch and the zoom is left unchanged.
        activeEditor.ZoomToFactor(float.Parse(((ComboBoxTool) e.Tool).Value.ToString().Replace(Module.t<string>(228820167U), string.Empty)));
      }
      catch
      {
      }
    }
  }
}
