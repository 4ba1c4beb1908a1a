// Stand-in for the Infragistics grid's print document (Infragistics.Win.UltraWinGrid): a framework
// PrintDocument that prints the grid's shown columns and rows (group-by rows included, hidden and filtered-out
// rows left out) page by page, the column headers repeated on each page.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridPrintDocument : PrintDocument
    {
        List<UltraGridRow> rows;
        List<UltraGridColumn> columns;
        int next, page;

        /// <summary>The grid to print.</summary>
        public UltraGridBase Grid { get; set; }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            if (Grid == null) throw new InvalidOperationException("No grid to print.");
            Grid.UpdateData();
            rows = Grid.OutputRows();
            columns = Grid.VisibleColumns();
            next = 0;
            page = 0;
        }

        /// <summary>
        /// Unlike Infragistics' print document, which renders the grid's print layout with its
        /// appearances, this stub ignores all appearances. It draws black text with grey lines and
        /// a grey header band, and stretches the column widths to fill the page's margin width.
        /// </summary>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            if (Grid == null || columns == null) return;
            page++;
            var g = e.Graphics;
            var area = e.MarginBounds;
            var font = Grid.Font;
            using (var bold = new Font(font, FontStyle.Bold))
            using (var line = new Pen(Color.Gray))
            using (var headerBack = new SolidBrush(Color.Gainsboro))
            {
                float lineHeight = font.GetHeight(g) + 4;
                float total = Math.Max(1, columns.Sum(c => (float)Math.Max(c.Width, 10)));
                float scale = area.Width / total;
                var widths = columns.Select(c => Math.Max(c.Width, 10) * scale).ToList();
                var format = new StringFormat { Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center };

                float y = area.Top;
                float x = area.Left;
                g.FillRectangle(headerBack, area.Left, y, area.Width, lineHeight);
                for (int i = 0; i < columns.Count; i++)
                {
                    g.DrawString(columns[i].Header.Caption, bold, Brushes.Black, new RectangleF(x + 2, y, widths[i] - 4, lineHeight), format);
                    x += widths[i];
                }
                y += lineHeight;
                g.DrawLine(line, area.Left, y, area.Right, y);

                float bottom = area.Bottom - lineHeight;
                while (next < rows.Count && y + lineHeight <= bottom)
                {
                    var row = rows[next++];
                    x = area.Left;
                    if (row is UltraGridGroupByRow group)
                    {
                        float indent = 12 * Grid.GroupDepth(group);
                        g.DrawString(group.Description, bold, Brushes.Black, new RectangleF(x + 2 + indent, y, area.Width - 4 - indent, lineHeight), format);
                    }
                    else
                    {
                        for (int i = 0; i < columns.Count; i++)
                        {
                            var cell = row.Cells[columns[i]];
                            var text = cell.Hidden ? "" : cell.PasswordChar != '\0' ? new string(cell.PasswordChar, cell.Text.Length) : cell.Text;
                            g.DrawString(text, font, Brushes.Black, new RectangleF(x + 2, y, widths[i] - 4, lineHeight), format);
                            x += widths[i];
                        }
                    }
                    y += lineHeight;
                    g.DrawLine(line, area.Left, y, area.Right, y);
                }

                var footer = new StringFormat { Alignment = StringAlignment.Far };
                g.DrawString(page.ToString(), font, Brushes.Black, new RectangleF(area.Left, area.Bottom - lineHeight + 4, area.Width, lineHeight), footer);
            }
            e.HasMorePages = next < rows.Count;
        }
    }
}
