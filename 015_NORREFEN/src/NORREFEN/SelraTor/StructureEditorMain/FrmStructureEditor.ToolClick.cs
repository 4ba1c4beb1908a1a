/*
 * Runs the command behind each toolbar or ribbon tool click in the structure editor, keyed by the
 * tool's string key. The handler first drops clicks that arrive while the form is closing or that
 * come from a hidden ribbon group. It then passes the key through two switch statements: the first
 * handles file-level commands that mostly need no open editor, and the second applies commands to
 * the active editor, its notes, or the persisted settings. The editor is read once, and the wait
 * cursor shown during the command is reset in a finally block.
 */
using SelraTor.StructureEditorMain;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.StructureEditor;
using MindFusion.Diagramming;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.StructureEditorMain
{
  /// <summary>
  /// The mainform of the structure editor.
  /// </summary>
  public partial class FrmStructureEditor : Form
  {

		/// <summary>
		/// Handles the ToolClick event of the toolbars manager and runs the command of the clicked tool.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Infragistics.Win.UltraWinToolbars.ToolClickEventArgs"/> instance containing the event data.</param>
		private void HandleToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// Clicks during closing are ignored before the cursor changes or the active editor is
			// read.
			if (this.isClosing)
				return;

			// Exists is checked first so that ToolInstances is only indexed by the key when such
			// an instance exists. The null check skips instances that have no ribbon group, so
			// only clicks from a hidden owning group are dropped.
			if (e.Tool.SharedProps.ToolInstances.Exists(e.Tool.Key) && e.Tool.SharedProps.ToolInstances[e.Tool.Key].OwningRibbonGroup != null && e.Tool.SharedProps.ToolInstances[e.Tool.Key].OwningRibbonGroup.Visible == false)
				return;

			// The wait cursor stays for the whole command. The finally block resets it on every
			// exit from the try block, including the return statements inside it.
			Cursor.Current = Cursors.WaitCursor;

			// Captured once so every case works on the same editor. It may be null, so most cases
			// use null-conditional calls or a null check, and then the click does nothing.
			var editor = this.ActiveEditor;

			try
			{
				// Find the clicked toolbar.
				string key = e.Tool.Key;

				// Handle the file level commands.
				switch (key)
				{
					// Open needs no editor and returns instead of breaking, so the second switch
					// never sees this key. The finally block still restores the cursor.
					case "com_Open":
					{
						using (var dialog = new OpenFileDialog())
						{
							// The filter accepts any file; what kind of file it is gets decided by
							// OpenFile.
							dialog.Filter = "All files (*.*)|*.*";
							dialog.AddExtension = true;

							// If the dialog is cancelled, nothing is opened.
							if (dialog.ShowDialog() == DialogResult.OK)
								this.OpenFile(dialog.FileName);
						}
						return;
					}

					// Save passes the editor's current file name. Save As below passes an empty
					// name, and Save As Copy also passes an empty name but with true as the second
					// argument.
					case "com_Save":
					{
						if (editor != null)
							this.SaveEditorToFile(editor.FileName, false);
						break;
					}

					case "com_SaveAs":
					{
						if (editor != null)
							this.SaveEditorToFile(string.Empty, false);
						break;
					}

					case "com_SaveAsCopy":
					{
						if (editor != null)
							this.SaveEditorToFile(string.Empty, true);
						break;
					}

					case "mnu_ConfigurationPrintPreview":
					{
						editor?.PrintPreview();
						break;
					}

					// The confirmation message appears only when ValidateByWizards returns true; a
					// false result shows nothing here.
					case "mnu_ConfigurationValidateByWizards":
					{
						if (editor != null && editor.ValidateByWizards())
							CustomMessageBox.Show(WindowType.Ok, HeaderImage.Info, EditorResources.MessageValidateConfigByWizard, string.Empty, false, false);
						break;
					}

					case "mnu_Print":
					{
						editor?.Print();
						break;
					}

					// These three commands run on the form itself and are executed even when no
					// editor is active.
					case "mnu_EditConfiguration":
					{
						this.EditConfiguration();
						break;
					}

					case "com_ClearFilter":
					{
						this.ClearFilter();
						break;
					}

					case "com_ClearFindFilter":
					{
						this.ClearFindFilter();
						break;
					}

					case "com_SaveFilterKeywords":
					{
						this.SaveFilterKeywords();
						break;
					}

					// Keys handled above then fall through into the second switch. There they
					// match no case and hit its default, which returns.
					default:
					{
						break;
					}
				}

				// Handle editor depending commands.
				switch (key)
				{
					#region Design
					case "mnu_DesignInvertSelection":
					{
						editor?.InvertSelection();
						break;
					}

					case "mnu_DesignClearSelection":
					{
						editor?.ClearSelection();
						break;
					}

					case "com_DesignStatistics":
					{
						editor?.ShowStatistic();
						break;
					}

					case "com_ElementOverview":
					{
						editor?.ShowElementOverview();
						break;
					}

					case "com_RenameDesignBlocks":
					{
						editor?.RenameDesignBlocks();
						break;
					}
					#endregion Design

					// After undoing, the undo and redo tools are refreshed from the editor's new
					// CanUndo and CanRedo values, with this form passed as the sender, so the
					// buttons match the history.
					case "com_Undo":
					{
						if (editor != null)
						{
							editor.DoUndo();
							this.UpdateUndoRedoTools(this, new UndoRedoEventArgs(editor.CanUndo, editor.CanRedo));
						}
						break;
					}

					case "com_Redo":
					{
						if (editor != null)
						{
							editor.DoRedo();
							this.UpdateUndoRedoTools(this, new UndoRedoEventArgs(editor.CanUndo, editor.CanRedo));
						}
						break;
					}

					case "com_ZoomToFit":
					{
						editor?.ZoomToFit(false);
						break;
					}

					case "com_Fit1_1":
					{
						// The 1:1 view zooms to the default zoom factor from DrawingSettings, cast
						// to float.
						editor?.ZoomToFactor((float)NORREFEN.SelraTor.StructureEditor.Data.DrawingSettings.DefaultZoomFactor);
						break;
					}

					case "com_ZoomIn":
					{
						editor?.ZoomIn();
						break;
					}

					case "com_ZoomOut":
					{
						editor?.ZoomOut();
						break;
					}

					case "mnu_OverviewCollapse":
					{
						editor?.OverviewCollapse();
						break;
					}

					case "mnu_OverviewExpand":
					{
						editor?.OverviewExpand();
						break;
					}

					case "mnu_OverviewMergeCells":
					{
						// The tool's Checked state is read after the click, so the toggled value
						// is the one passed on.
						editor?.OverviewMergedCells(this.overviewMergedCellsTool.Checked);
						break;
					}

					case "mnu_OverviewClearFilter":
					{
						editor?.OverviewClearFilter();
						break;
					}

					case "mnu_OverviewExport":
					{
						editor?.OverviewExcelExport();
						break;
					}

					case "mnu_OverviewPrint":
					{
						editor?.OverviewPrint();
						break;
					}

					case "mnu_OverviewFillFunctionBlocks":
					{
						editor?.FillFunctionBlocksOverview();
						break;
					}

					// The four connected-block searches differ only in the two flags: Find passes
					// (true, true), Prev (true, false), Next (false, false) and PrevNext (false,
					// true).
					case "com_FindConnectedDesignBlocks":
					{
						editor?.FindConnectedDesignBlocks(true, true);
						break;
					}

					case "com_PrevFindConnectedDesignBlocks":
					{
						editor?.FindConnectedDesignBlocks(true, false);
						break;
					}

					case "com_NextFindConnectedDesignBlocks":
					{
						editor?.FindConnectedDesignBlocks(false, false);
						break;
					}

					case "com_PrevNextFindConnectedDesignBlocks":
					{
						editor?.FindConnectedDesignBlocks(false, true);
						break;
					}

					case "com_FindCircularDependencies":
					{
						editor?.FindCircularDependencies();
						break;
					}

					case "com_FindPath":
					{
						editor?.FindPath(true);
						break;
					}

					case "com_FindPathBackward":
					{
						editor?.FindPath(false);
						break;
					}

					case "com_FindPaths":
					{
						editor?.FindPaths();
						break;
					}

					case "com_PasteDesignBlocks":
					{
						editor?.PasteDesignItems();
						break;
					}

					// The six link selection keys pass three flags to SelectConnectors: LinksOnly
					// (true, true, false), AllReceive (true, false, true), SendOnly (false, true,
					// false), ReceiveOnly (false, false, true), SendReceive (false, true, true),
					// All (true, true, true).
					case "com_SelectAllLinksOnly":
					{
						editor?.SelectConnectors(true, true, false);
						break;
					}

					case "com_SelectAllReceiveLinks":
					{
						editor?.SelectConnectors(true, false, true);
						break;
					}

					case "com_SelectSendLinksOnly":
					{
						editor?.SelectConnectors(false, true, false);
						break;
					}

					case "com_SelectReceiveLinksOnly":
					{
						editor?.SelectConnectors(false, false, true);
						break;
					}

					case "com_SelectSendReceiveLinks":
					{
						editor?.SelectConnectors(false, true, true);
						break;
					}

					case "com_SelectAllLinks":
					{
						editor?.SelectConnectors(true, true, true);
						break;
					}

					case "mnu_FindFunctionBlocks":
					{
						editor?.SelectCatalogueFunctionBlocks(null);
						break;
					}

					case "com_ShowAlignNotesLeft":
					{
						// The nodes currently selected in the active diagram are copied to an
						// array. With no active diagram, AlignNodes is still called, with null for
						// the nodes.
						editor?.AlignNodes(AnchorStyles.Left, editor.ActiveDiagram?.Selection.Nodes.ToArray());
						break;
					}

					case "com_ShowAlignNotesRight":
					{
						editor?.AlignNodes(AnchorStyles.Right, editor.ActiveDiagram?.Selection.Nodes.ToArray());
						break;
					}

					case "com_ShowAlignNotesTop":
					{
						editor?.AlignNodes(AnchorStyles.Top, editor.ActiveDiagram?.Selection.Nodes.ToArray());
						break;
					}

					case "com_ShowAlignNotesBottom":
					{
						editor?.AlignNodes(AnchorStyles.Bottom, editor.ActiveDiagram?.Selection.Nodes.ToArray());
						break;
					}

					case "mnu_ProjectInformation":
					{
						editor?.ShowProjectInformation();
						break;
					}
					#region Export
					case "com_ExportImage":
					{
						editor?.ExportPng();
						break;
					}
					case "com_ExportPdf":
					{
						editor?.ExportPdf();
						break;
					}
					case "com_ExportSvg":
					{
						editor?.ExportSvg();
						break;
					}
					#endregion Export
					#region Configuration
					// Like most configuration cases, this copies the tool's Checked state into an
					// editor property, and does nothing without an editor.
					case "mnu_ConfigurationShowMagnifier":
					{
						if (editor != null)
							editor.Magnifier = (this.magnifierTool.Checked);
						break;
					}

					case "mnu_BackColor":
					{
						editor?.SetBackColor(this.backColorPicker.SelectedColor);
						break;
					}

					// Needs no editor: ValidateUnusedCatalogues is set from passwordToggleTool and
					// the settings are saved at once.
					case "mnu_ConfigurationValidateByCatalogueFunctionBlocks":
					{
						Properties.Settings.Default.ValidateUnusedCatalogues = (this.passwordToggleTool.Checked);
						Properties.Settings.Default.Save();
						break;
					}

					case "mnu_ConfigurationDeactivateUndoRedo":
					{
						if (editor != null)
							editor.DeactivateUndoRedo = (this.deactivateUndoRedoTool.Checked);
						break;
					}

					// The editor property is set first and then read back into the settings, so
					// the stored value is what the editor holds after the assignment. Without an
					// editor, nothing is stored.
					case "mnu_ConfigurationValidateByLinkDefinitions":
					{
						if (editor != null)
						{
							editor.ValidateLinkDefinitions = (this.catalogueToggleTool.Checked);
							Properties.Settings.Default.ValidateLinkDefinitions = editor.ValidateLinkDefinitions;
							Properties.Settings.Default.Save();
						}
						break;
					}

					case "mnu_ConfigurationValidateByConnectorDropping":
					{
						if (editor != null)
						{
							editor.ValidateConnectorDropping = (this.structureToggleTool.Checked);
							Properties.Settings.Default.ValidateConnectorDropping = editor.ValidateConnectorDropping;
							Properties.Settings.Default.Save();
						}
						break;
					}

					case "mnu_ConfigurationRuler":
					{
						if (editor != null)
							editor.ShowRuler = (this.layoutToggleTool.Checked);
						break;
					}

					case "mnu_ConfigurationShowAttachedDesignBlocks":
					{
						editor?.ShowAttachedDesignBlocks();
						break;
					}

					case "mnu_ConfigurationDrawingStyleOverview":
					{
						editor?.DrawElements(DrawStyles.DrawingSettings,false);
						break;
					}

					case "mnu_ConfigurationUseFlagColors":
					{
						if (editor != null)
							editor.UseFlagColors = (this.flagColorsTool.Checked);
						break;
					}

					case "mnu_ConfigurationShowLinkLabels":
					{
						if (editor != null)
							editor.ShowConstantLabels = (this.constantLabelsTool.Checked);
						break;
					}

					case "mnu_ConfigurationShowTooltip":
					{
						if (editor != null)
							editor.ShowTooltip = (this.firstToggleTool.Checked);
						break;
					}

					case "mnu_ConfigurationAutoAlignNodes":
					{
						if (editor != null)
							editor.ShowAutoAlignNodes = (this.autoAlignNodesTool.Checked);
						break;
					}

					case "mnu_ConfigurationLockTextLabelsInOverview":
					{
						if (editor != null)
							editor.LockTextLabels = (this.ctrlLToggleTool.Checked);
						break;
					}

					case "mnu_ConfigurationShowGrid":
					{
						if (editor != null)
							editor.ShowGrid = (this.gridToggleTool.Checked);
						break;
					}

					case "mnu_ConfigurationRectangularLinks":
					{
						if (editor != null)
							editor.RectangularLinks = (this.notesToggleTool.Checked);
						break;
					}

					case "mnu_ConfigurationSimplifiedView":
					{
						if (editor != null)
							editor.SimplifiedView = (this.simplifiedViewTool.Checked);
						break;
					}

					case "mnu_ConfigurationShowSelectedDesignBlocks":
					{
						editor?.ShowSelectedDesignBlocks();
						break;
					}

					// Link crossing styles go through the form's SetLinkCrossings and not the
					// editor. The three keys map to Straight, Arcs and Cut.
					case "mnu_ConfigurationCrossingLine_Config":
					{
						this.SetLinkCrossings(LinkCrossings.Straight);
						break;
					}

					case "mnu_ConfigurationCrossingArc_Config":
					{
						this.SetLinkCrossings(LinkCrossings.Arcs);
						break;
					}

					case "mnu_ConfigurationCrossingJump_Config":
					{
						this.SetLinkCrossings(LinkCrossings.Cut);
						break;
					}
					#endregion Configuration

					#region EditBox
					// Find sets the editor's search text when an editor exists. The keyword
					// history below is updated and saved even without one.
					case "com_Find":
					{
						if (editor != null)
							editor.Search = ((Infragistics.Win.UltraWinToolbars.TextBoxTool)this.findKeywordsTool).Text;

						// A null setting is replaced by a new empty collection.
						var keywords = Properties.Settings.Default.FindKeywords ?? new StringCollection();
						var keyword = ((Infragistics.Win.UltraWinToolbars.TextBoxTool)this.findKeywordsTool).Text;

						// A blank or whitespace keyword is not added, but the list is still
						// trimmed, saved and refreshed.
						if (!string.IsNullOrWhiteSpace(keyword))
						{
							// The loop walks backwards so RemoveAt does not shift entries not yet
							// visited, and it drops every case-insensitive duplicate. For example,
							// with ["Pump", "valve"] and keyword "PUMP", "Pump" is removed and the
							// insert gives ["PUMP", "valve"].
							for (int i = keywords.Count - 1; i >= 0; i--)
							{
								if (string.Compare(keyword, keywords[i], true) == 0)
									keywords.RemoveAt(i);
							}

							keywords.Insert(0, keyword);
						}

						// The history is capped at 20 entries by dropping from the end. After an
						// insert into a full list of 20, the 21st entry is removed.
						while (keywords.Count > 20)
							keywords.RemoveAt(keywords.Count - 1);

						// Assigned back because the collection may be the newly created one, then
						// saved, and the keyword list is refreshed from the settings.
						Properties.Settings.Default.FindKeywords = keywords;
						Properties.Settings.Default.Save();
						this.RefreshFindKeywords();
						break;
					}

					#endregion

					case "com_FindNext":
					{
						editor?.SearchNext();
						break;
					}

					case "com_FindPrevious":
					{
						if (editor != null)
						{
							editor.SearchPrevious();
						}
						break;
					}

					#region Notes

					// The note commands forward to the editor's Notes object and are skipped when
					// there is no editor.
					case "com_CutNote":
					{
						editor?.Notes.DoCut();
						break;
					}
					case "com_CopyNote":
					{
						editor?.Notes.DoCopy();
						break;
					}

					case "mnu_PasteNote":
					{
						editor?.Notes.DoPaste();
						break;
					}

					// mnu_Redo and mnu_Undo act on the notes only. Unlike com_Undo and com_Redo,
					// they do not refresh the undo and redo tools.
					case "mnu_Redo":
					{
						editor?.Notes.DoRedo();
						break;
					}

					case "mnu_Undo":
					{
						editor?.Notes.DoUndo();
						break;
					}

					// The lambda is wrapped in an Action and invoked immediately, so this behaves
					// the same as a direct call.
					case "mnu_AlignLeft":
					{
						((System.Action)(() => editor?.Notes.SetTextAlignment(System.Windows.TextAlignment.Left)))();
						break;
					}

					case "mnu_AlignCenter":
					{
						((System.Action)(() => editor?.Notes.SetTextAlignment(System.Windows.TextAlignment.Center)))();
						break;
					}

					case "mnu_AlignRight":
					{
						((System.Action)(() => editor?.Notes.SetTextAlignment(System.Windows.TextAlignment.Right)))();
						break;
					}

					case "mnu_AlignJustify":
					{
						((System.Action)(() => editor?.Notes.SetTextAlignment(System.Windows.TextAlignment.Justify)))();
						break;
					}

					case "mnu_Bold":
					{
						editor?.Notes.SetFontStyleBold();
						break;
					}

					case "mnu_Italic":
					{
						editor?.Notes.SetFontStyleItalic();
						break;
					}

					case "mnu_Underline":
					{
						editor?.Notes.SetFontStyleUnderline();
						break;
					}

					case "mnu_Bullets":
					{
						editor?.Notes.DoBullets();
						break;
					}

					case "mnu_Numbering":
					{
						editor?.Notes.DoNumbering();
						break;
					}

					case "mnu_IndentIncrease":
					{
						editor?.Notes.DoIndentIncrease();
						break;
					}

					case "mnu_IndentDecrease":
					{
						editor?.Notes.DoIndentDecrease();
						break;
					}

					// Text colours come from the secondary colour pickers' selection at the moment
					// of the click.
					case "mnu_TextColor":
					{
						editor?.Notes.SetTextForeColor(this.secondaryForeColorPicker.SelectedColor);
						break;
					}

					case "mnu_TextBackColor":
					{
						editor?.Notes.SetTextBackColor(this.secondaryBackColorPicker.SelectedColor);
						break;
					}

					// Copy passes false and PasteReferences passes true to CopyDesignItems, while
					// DeleteDesignBlocks calls CutDesignItems.
					case "com_Copy":
					{
						editor?.CopyDesignItems(false);
						break;
					}

					case "com_PasteReferences":
					{
						editor?.CopyDesignItems(true);
						break;
					}

					case "com_DeleteDesignBlocks":
					{
						editor?.CutDesignItems();
						break;
					}

					case "mnu_ForeColor":
					{
						editor?.SetForeColor(this.foreColorPicker.SelectedColor);
						break;
					}

					#endregion Notes

					case "DefineReplacements":
					{
						editor?.ReplaceCatalogue();
						break;
					}

					// Any key not handled here, including keys already run by the first switch,
					// ends the method; the cursor is still reset by the finally block.
					default:
					{
						return;
					}
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
  }
}
