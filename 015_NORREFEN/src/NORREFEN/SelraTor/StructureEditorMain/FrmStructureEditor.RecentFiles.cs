/*
 * Keeps the editor form's recent-files menu in step with the saved settings, and closes document
 * tabs after offering to save. Settings.Default.RecentFiles stores paths oldest first.
 * AddRecentFile moves or appends a path, trims the list to Limit and saves it.
 * RebuildRecentFilesMenu then clears every RecentFile slot and refills the slots newest first.
 * OnRecentFileClick opens the chosen path, or drops a vanished one from settings and rebuilds the
 * menu. HandleTabClosing asks whether to save, checks the form's Cancel flag after saving, and
 * then detaches, disposes and removes the closing tab's editor.
 */
using SelraTor.StructureEditorMain;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.StructureEditor;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditorMain.Properties;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MindFusion.Diagramming;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.StructureEditorMain
{
	public partial class FrmStructureEditor : Form
	{
		#region Methods
		#region Restricted

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void HandleTabClosing(object sender, TabClosingEventArgs e)
		{
			ConfigEditor configEditor;
			try
			{
				documentTabs.BeginUpdate();
				documentTabs.SuspendLayout();
				// The closing tab is selected before ActiveEditor is read, and a null editor ends
				// the method with the tab left in place.
				documentTabs.SelectedTab = e.Tab;
				configEditor = ActiveEditor;
				if (configEditor == null)
					return;
				// Cancel is reset here so a value left from an earlier close cannot stop this one;
				// it is read again after SaveEditorToFile.
				Cancel = false;
				bool isChanged = configEditor.IsChanged;
				if (isChanged)
				{
					DialogResult dialogResult;
					using (FrmMessageBox @new = new FrmMessageBox(WindowType.YesNoCancel, HeaderImage.Question, EditorResources.MessageSaveFile + Environment.NewLine + Environment.NewLine + configEditor.FileName, string.Empty, false, false))
					{
						@new.Text = Name + " - Save";
						dialogResult = @new.ShowDialog();
					}

					bool saveModel = dialogResult == DialogResult.Yes;
					bool cancelAction = dialogResult == DialogResult.Cancel;

					// Choosing Cancel keeps the tab open and also leaves the form-level Cancel set
					// for later checks.
					if (cancelAction)
					{
						Cancel = true;
						e.Cancel = true;
						return;
					}
					if (saveModel)
					{
						SaveEditorToFile(configEditor.FileName, false);
						// If the save left Cancel set, the tab is not removed and its editor stays
						// attached.
						if (Cancel)
						{
							e.Cancel = true;
							return;
						}
					}
				}
				// Every handler hooked onto the editor is removed before Dispose, so the disposed
				// editor holds no delegates into this form.
				configEditor.StatusTextChanged -= SetStatusText;
				configEditor.UndoRedoChanged -= UpdateUndoRedoTools;
				configEditor.FilterChanged -= SetInfoText;
				configEditor.TooltipVisibilityChanged -= OnShowTooltipChanged;
				configEditor.SearchChanged -= SetLabelText;
				configEditor.RulerVisibilityChanged -= OnShowRulerChanged;
				configEditor.SimplifiedViewChanged -= OnSimplifiedViewChanged;
				configEditor.ShowContantLabelsChanged -= OnShowConstantLabelsChanged;
				configEditor.ZoomFactorChanged -= OnZoomChanged;
				configEditor.LinkStyleChanged -= OnShowLinksChanged;
				configEditor.ViewStyleChanged -= OnEditorStateChanged;
				configEditor.LinkCrossingChanged -= OnLinkCrossingsChanged;
				configEditor.ShowFlagColorsChanged -= OnShowFlagColorsChanged;
				configEditor.OverviewFilterChanged -= OnOverviewFilterChanged;
				configEditor.ShowAutoAlignNodesChanged -= OnShowAutoAlignNodesChanged;
				configEditor.LockTextLabelsStateChanged -= OnLockTextLabelsChanged;
				configEditor.NotesToolBoxItemsChanged -= OnNotesToolBoxItemsChanged;
				configEditor.DefinitionChanged -= FillAllDefinitions;
				configEditor.GridVisibilityChanged -= OnShowGridChanged;
				configEditor.PropertyGridEnter -= OnPropertyGridEnter;
				configEditor.PropertyGridLeave -= OnPropertyGridLeave;
				configEditor.MagnifierVisibilityChanged -= OnMagnifierVisibilityChanged;
				configEditor.ProgressChanged -= SetProgressValue;
				configEditor.Dispose();
				documentTabs.Tabs.Remove(e.Tab);
				configEditor = null;
			}
			finally
			{
				// The finally block also runs on the early returns, so tab updates and layout are
				// resumed whether or not the tab closed.
				documentTabs.EndUpdate();
				documentTabs.ResumeLayout();
				GC.Collect();
			}
		}

		private void RebuildRecentFilesMenu()
		{
			StringCollection recentFiles;
			FileInfo fileInfo;
			SharedProps sharedProps;
			int slot;
			int fileIndex;
			int index;

			// All Limit slots are hidden, disabled and unhooked first, so slots past the current
			// list stay hidden and no slot ends up with OnRecentFileClick attached twice.
			slot = 1;
			while (slot <= Limit)
			{
				toolbarsManager.Tools["RecentFile" + slot.ToString()].ToolClick -= OnRecentFileClick;
				toolbarsManager.Tools["RecentFile" + slot.ToString()].SharedProps.Visible = false;
				toolbarsManager.Tools["RecentFile" + slot.ToString()].SharedProps.Enabled = false;
				slot++;
			}

			recentFiles = Settings.Default.RecentFiles;
			if (recentFiles != null && recentFiles.Count > 0)
			{
				index = 1;
				// The list is oldest first, so walking it backwards puts the newest file in slot
				// 1; for ["a","b","c"], slot 1 is c, slot 2 is b, slot 3 is a.
				fileIndex = recentFiles.Count - 1;
				while (fileIndex >= 0)
				{
					toolbarsManager.Tools["RecentFile" + index.ToString()].ToolClick += OnRecentFileClick;
					toolbarsManager.Tools["RecentFile" + index.ToString()].SharedProps.Visible = true;
					toolbarsManager.Tools["RecentFile" + index.ToString()].SharedProps.Tag = recentFiles[fileIndex];
					toolbarsManager.Tools["RecentFile" + index.ToString()].SharedProps.ToolTipText = recentFiles[fileIndex];
					// Files that cannot be found are still listed but stay disabled, and only
					// found files get their size in the tooltip.
					if (Globals.FileExists(recentFiles[fileIndex], 500))
					{
						fileInfo = new FileInfo(recentFiles[fileIndex]);
						sharedProps = toolbarsManager.Tools["RecentFile" + index.ToString()].SharedProps;
						sharedProps.ToolTipText = sharedProps.ToolTipText + " (" + Globals.SizeSuffix(fileInfo.Length) + ")";
						toolbarsManager.Tools["RecentFile" + index.ToString()].SharedProps.Enabled = true;
					}
					toolbarsManager.Tools["RecentFile" + index.ToString()].SharedProps.Caption = $"F{index}## {Path.GetFileName(recentFiles[fileIndex])}";
					index++;
					fileIndex--;
				}
			}

			toolbarsManager.Tools["RecentFiles"].SharedProps.Caption = "Recent Files";
			toolbarsManager.Tools["RecentFiles"].SharedProps.Visible = true;
			toolbarsManager.Tools["NoRecentFiles"].SharedProps.Enabled = false;
		}

		private void OnRecentFileClick(object sender, ToolClickEventArgs e)
		{
			StringCollection stringCollection;
			// Tag holds the full path stored when the menu was rebuilt.
			string filename = e.Tool.SharedProps.Tag.ToString();
			bool fileExists = Globals.FileExists(filename, 500);
			bool isStored;
			if (fileExists)
				OpenFile(filename);
			else
			{
				stringCollection = Settings.Default.RecentFiles;
				// The null-conditional check treats a missing settings collection as not stored,
				// so nothing is saved or rebuilt then.
				isStored = stringCollection?.Contains(filename) == true;
				if (isStored)
				{
					stringCollection.Remove(filename);
					Settings.Default.RecentFiles = stringCollection;
					Settings.Default.Save();
					CustomMessageBox.Show(WindowType.OkOnly, HeaderImage.Error, EditorResources.MessageFileNotFound + Environment.NewLine + Environment.NewLine + filename, string.Empty, false, false);
					RebuildRecentFilesMenu();
				}
			}
		}

		private void AddRecentFile(string filename)
		{
			StringCollection stringCollection;
			if (!string.IsNullOrWhiteSpace(filename))
			{
				try
				{
					stringCollection = Settings.Default.RecentFiles;
					if (stringCollection == null)
						stringCollection = new StringCollection();
					// A path already listed is moved to the end, so it becomes the newest entry
					// instead of a duplicate.
					if (stringCollection.Contains(filename))
						stringCollection.Remove(filename);
					stringCollection.Add(filename);
					// Index 0 is the oldest entry, so going one past Limit drops the least recent
					// file.
					if (stringCollection.Count > Limit)
						stringCollection.RemoveAt(0);
					Settings.Default.RecentFiles = stringCollection;
					Settings.Default.Save();
				}
				finally
				{
					// The menu is rebuilt in finally, so it is refreshed even if reading or saving
					// the settings throws.
					RebuildRecentFilesMenu();
				}
			}
		}
		#endregion
		#endregion
	}
}
