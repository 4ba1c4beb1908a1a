/*
 * Provides the commands of the editor's overview grid, grid2: merged-cell display, print preview,
 * Excel export, clearing filters, and expanding or collapsing rows. It also provides a command
 * that draws the design blocks selected in diagramView. Each method acts right away on the shared
 * controls and needs no particular call order.
 */
using System;

namespace NORREFEN.SelraTor.StructureEditor
{
	public partial class ConfigEditor : System.Windows.Forms.UserControl
	{
		public void ShowSelectedDesignBlocks()
		{
			// With nothing selected, the user gets an information box asking for at least one
			// block, and nothing is drawn.
			if (diagramView.SelectedDesignBlocks.Count == 0)
			{
				NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.Information, NORREFEN.Helper.GUI.HeaderImage.Information, string.Format(UiResources.MessageSelectCountOfBlocks, (object)1), string.Empty, false, false);
			}
			else
			{
				DrawElements(NORREFEN.SelraTor.Data.DrawStyles.SelectedBlocks, false);
			}
		}

		public void OverviewMergedCells(bool merged)
		{
			// Passing false restores Default rather than turning merging off outright.
			grid2.DisplayLayout.Override.MergedCellStyle = (merged ? Infragistics.Win.UltraWinGrid.MergedCellStyle.Always : Infragistics.Win.UltraWinGrid.MergedCellStyle.Default);
		}

		public void OverviewPrint()
		{
			// Both the print document and the preview dialog are disposed when the method exits,
			// even after an error.
			using (Infragistics.Win.UltraWinGrid.UltraGridPrintDocument ultraGridPrintDocument = new Infragistics.Win.UltraWinGrid.UltraGridPrintDocument())
			{
				using (Infragistics.Win.Printing.UltraPrintPreviewDialog ultraPrintPreviewDialog = new Infragistics.Win.Printing.UltraPrintPreviewDialog())
				{
					try
					{
						ultraGridPrintDocument.DocumentName = "\u0011L\u0006BW\u001dFA\u0005NWK\u001f\u001c^\u001d";
						ultraGridPrintDocument.Grid = grid2;
						ultraGridPrintDocument.DefaultPageSettings.Landscape = true;
						ultraPrintPreviewDialog.Document = ultraGridPrintDocument;
						ultraPrintPreviewDialog.AutoSize = true;
						ultraPrintPreviewDialog.DisplayPrintStatus = true;
						ultraPrintPreviewDialog.DisplayPreviewStatus = true;
						// The preview is modal and owned by this control. Any failure while
						// setting up or showing it is reported in an error box with the message
						// and full details, and is not rethrown.
						ultraPrintPreviewDialog.ShowDialog(this);
					}
					catch (Exception ex)
					{
						NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.Error, NORREFEN.Helper.GUI.HeaderImage.Error, ex.Message, ex.ToString(), false, true);
					}
				}
			}
		}

		public void OverviewExcelExport()
		{
			using (System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog())
			{
				saveFileDialog.Filter = "\u000f_wF@_\u0005D<F\u0011\u001cZ?Y^\u0001Tq\u0014VWNBMCS8YrpMIRQT7Z\u0003o\u0005P]^y\u0005~\u007f\\M\u0005\u0010";
				saveFileDialog.AddExtension = true;
				// If the user cancels the dialog, nothing is exported.
				if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				{
					return;
				}
				using (Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter ultraGridExcelExporter = new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter())
				{
					try
					{
						// If the export throws, an error box shows a resource message with the
						// exception text, and the method then returns.
						ultraGridExcelExporter.Export(grid2, saveFileDialog.FileName);
					}
					catch (Exception ex)
					{
						NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.Error, NORREFEN.Helper.GUI.HeaderImage.Error, UiResources.MessageErrorExelExport, ex.ToString(), string.Empty, false, true);
					}
				}
			}
		}

		public void OverviewClearFilter()
		{
			grid2.Rows.ColumnFilters.ClearAllFilters();
			// Filters are cleared first, so OnOverviewFilterChanged() runs on the unfiltered rows.
			OnOverviewFilterChanged();
		}

		public void OverviewExpand()
		{
			// Passing true applies the expansion to nested child rows as well, and CollapseAll
			// below does the same.
			grid2.Rows.ExpandAll(true);
		}

		public void OverviewCollapse()
		{
			grid2.Rows.CollapseAll(true);
		}
	}
}
