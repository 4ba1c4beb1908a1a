// Stand-in for the Infragistics grid's Excel exporter (Infragistics.Win.UltraWinGrid.ExcelExport): writes the
// grid's shown columns and rows (group-by rows included, hidden and filtered-out rows left out) to an .xlsx
// workbook with the Open XML SDK (NuGet DocumentFormat.OpenXml), raising RowExporting for each row.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
    public delegate void RowExportingEventHandler(object sender, RowExportingEventArgs e);

    /// <summary>Raised before a grid row is written; Cancel leaves it out.</summary>
    public class RowExportingEventArgs : CancelEventArgs
    {
        public RowExportingEventArgs(UltraGridRow gridRow, int currentRowIndex)
        {
            GridRow = gridRow;
            CurrentRowIndex = currentRowIndex;
        }

        public UltraGridRow GridRow { get; }

        /// <summary>The worksheet row (0-based) the grid row goes to.</summary>
        public int CurrentRowIndex { get; }
    }

    public class UltraGridExcelExporter : Component
    {
        public UltraGridExcelExporter() { }

        public UltraGridExcelExporter(IContainer container) { container?.Add(this); }

        public event RowExportingEventHandler RowExporting;

        /// <summary>Writes the grid to a new .xlsx file (an existing file is replaced).</summary>
        public void Export(UltraGridBase grid, string fileName)
        {
            if (grid == null) throw new ArgumentNullException(nameof(grid));
            if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException(nameof(fileName));
            grid.UpdateData();
            var columns = grid.VisibleColumns();
            var rows = grid.OutputRows();

            // The workbook gets only cell values and shown texts, a bold header row and column
            // widths. The Infragistics exporter also carries the grid's appearances over (colours,
            // fonts) and nests group-by and child rows in Excel outline levels; this stub does
            // neither and writes group-by rows as indented text instead.
            using (var document = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new Workbook();
                var styles = workbookPart.AddNewPart<WorkbookStylesPart>();
                styles.Stylesheet = new Stylesheet(
                    new Fonts(new Font(), new Font(new Bold())),
                    new Fills(new Fill(new PatternFill { PatternType = PatternValues.None }), new Fill(new PatternFill { PatternType = PatternValues.Gray125 })),
                    new Borders(new Border()),
                    new CellFormats(new CellFormat(), new CellFormat { FontId = 1, ApplyFont = true }));

                var sheetPart = workbookPart.AddNewPart<WorksheetPart>();
                var sheetData = new SheetData();
                var widths = new Columns();
                for (int i = 0; i < columns.Count; i++)
                {
                    double width = Math.Max(4, Math.Min(100, columns[i].Width / 7.0));
                    widths.Append(new Column { Min = (uint)(i + 1), Max = (uint)(i + 1), Width = width, CustomWidth = true });
                }
                sheetPart.Worksheet = columns.Count > 0 ? new Worksheet(widths, sheetData) : new Worksheet(sheetData);

                uint rowIndex = 1;
                var header = new Row { RowIndex = rowIndex };
                for (int i = 0; i < columns.Count; i++)
                    header.Append(TextCell(i, rowIndex, columns[i].Header.Caption, true));
                sheetData.Append(header);

                foreach (var gridRow in rows)
                {
                    var args = new RowExportingEventArgs(gridRow, (int)rowIndex);
                    RowExporting?.Invoke(this, args);
                    if (args.Cancel) continue;
                    rowIndex++;
                    var row = new Row { RowIndex = rowIndex };
                    if (gridRow is UltraGridGroupByRow g)
                    {
                        if (columns.Count > 0)
                            row.Append(TextCell(0, rowIndex, new string(' ', 2 * grid.GroupDepth(g)) + g.Description, true));
                    }
                    else
                    {
                        for (int i = 0; i < columns.Count; i++)
                            row.Append(ValueCell(i, rowIndex, gridRow.Cells[columns[i]]));
                    }
                    sheetData.Append(row);
                }

                var sheets = workbookPart.Workbook.AppendChild(new Sheets());
                sheets.Append(new Sheet { Id = workbookPart.GetIdOfPart(sheetPart), SheetId = 1, Name = SheetName(grid.Band?.Key) });
                workbookPart.Workbook.Save();
            }
        }

        static string SheetName(string key)
        {
            var name = new string((key ?? "").Where(c => "[]:*?/\\".IndexOf(c) < 0).ToArray()).Trim();
            if (name.Length == 0) name = "Sheet1";
            return name.Length > 31 ? name.Substring(0, 31) : name;
        }

        static string Reference(int column, uint row)
        {
            var letters = new StringBuilder();
            for (int n = column + 1; n > 0; n = (n - 1) / 26)
                letters.Insert(0, (char)('A' + (n - 1) % 26));
            return letters.ToString() + row.ToString(CultureInfo.InvariantCulture);
        }

        static string Clean(string text)
        {
            if (string.IsNullOrEmpty(text)) return "";
            var sb = new StringBuilder(text.Length);
            foreach (char c in text)
                if (c >= 0x20 || c == '\t' || c == '\n' || c == '\r') sb.Append(c);
            return sb.ToString();
        }

        static Cell TextCell(int column, uint row, string text, bool bold)
        {
            var cell = new Cell
            {
                CellReference = Reference(column, row),
                DataType = CellValues.InlineString,
                InlineString = new InlineString(new Text(Clean(text)) { Space = SpaceProcessingModeValues.Preserve }),
            };
            if (bold) cell.StyleIndex = 1;
            return cell;
        }

        /// <summary>Numbers and booleans as values, everything else as the text the grid shows.</summary>
        static Cell ValueCell(int column, uint row, UltraGridCell gridCell)
        {
            if (gridCell.Hidden) return TextCell(column, row, "", false);
            var value = gridCell.Value;
            bool plain = gridCell.Column.ValueList == null && gridCell.PasswordChar == '\0';
            if (plain && value is bool b)
                return new Cell { CellReference = Reference(column, row), DataType = CellValues.Boolean, CellValue = new CellValue(b ? "1" : "0") };
            if (plain && string.IsNullOrEmpty(gridCell.Column.Format) && IsNumber(value))
                return new Cell
                {
                    CellReference = Reference(column, row),
                    DataType = CellValues.Number,
                    CellValue = new CellValue(Convert.ToString(value, CultureInfo.InvariantCulture)),
                };
            var text = gridCell.PasswordChar != '\0' ? new string(gridCell.PasswordChar, gridCell.Text.Length) : gridCell.Text;
            return TextCell(column, row, text, false);
        }

        static bool IsNumber(object o) =>
            (o is int || o is long || o is short || o is byte || o is uint || o is ulong || o is ushort || o is sbyte || o is decimal)
            || (o is double d && !double.IsNaN(d) && !double.IsInfinity(d))
            || (o is float f && !float.IsNaN(f) && !float.IsInfinity(f));
    }
}
