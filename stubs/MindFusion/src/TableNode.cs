// Stand-in for MindFusion diagramming: TableNode (a node of rows and columns of cells, with a
// caption), which the Structure Editor's DesignBlockNode (part 014) subclasses.
// Written from those callers; not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MindFusion.Drawing;

namespace MindFusion.Diagramming
{
    /// <summary>A node made of a caption and a grid of cells; links attach to its rows.</summary>
    public class TableNode : DiagramNode
    {
        private readonly List<Column> _columns = new List<Column>();
        private readonly List<Row> _rows = new List<Row>();
        private readonly List<List<Cell>> _cells = new List<List<Cell>>();   // [row][column]

        public TableNode() : this(null) { }

        public TableNode(Diagram parent) : base(parent)
        {
            Columns = new ColumnCollection(_columns);
            Rows = new RowCollection(_rows);
            if (parent != null)
            {
                Caption = parent.TableCaption ?? string.Empty;
                CaptionHeight = parent.TableCaptionHeight;
                RowHeight = parent.TableRowHeight;
                CellFrameStyle = parent.CellFrameStyle;
                HandlesStyle = parent.TableHandlesStyle;
                ColumnWidth = parent.TableColumnWidth;
            }
            ColumnCount = 2;
            RowCount = 4;
        }

        #region nested types

        /// <summary>A column of the table.</summary>
        public class Column
        {
            internal Column(float width) { Width = width; }
            public float Width { get; set; }
            public object Tag { get; set; }
        }

        /// <summary>A row of the table.</summary>
        public class Row
        {
            internal Row(float height) { Height = height; }
            public float Height { get; set; }
            public object Tag { get; set; }
            public string Header { get; set; }
        }

        /// <summary>A cell of the table.</summary>
        public class Cell
        {
            internal Cell(TableNode table) { Table = table; }

            public TableNode Table { get; }
            public string Text { get; set; } = string.Empty;
            public string ToolTip { get; set; } = string.Empty;
            public object Tag { get; set; }
            public Font Font { get; set; }
            public MindFusion.Drawing.Brush Brush { get; set; }
            public MindFusion.Drawing.Brush TextBrush { get; set; } = new MindFusion.Drawing.SolidBrush(Color.Black);
            public StringFormat TextFormat { get; set; } = new StringFormat { LineAlignment = StringAlignment.Center };
            public int ColumnSpan { get; set; } = 1;
            public int RowSpan { get; set; } = 1;
            public Image Image { get; set; }
            public ImageAlign ImageAlign { get; set; } = ImageAlign.Fit;
            public bool EnableStyledText { get; set; }

            /// <summary>Row index of the cell in its table (-1 when detached).</summary>
            public int Row => Table.IndexOf(this).Item1;
            /// <summary>Column index of the cell in its table (-1 when detached).</summary>
            public int Column => Table.IndexOf(this).Item2;
        }

        public class ColumnCollection : IEnumerable<Column>
        {
            private readonly List<Column> _list;
            internal ColumnCollection(List<Column> list) { _list = list; }
            public int Count => _list.Count;
            public Column this[int index] => _list[index];
            public IEnumerator<Column> GetEnumerator() => _list.GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        public class RowCollection : IEnumerable<Row>
        {
            private readonly List<Row> _list;
            internal RowCollection(List<Row> list) { _list = list; }
            public int Count => _list.Count;
            public Row this[int index] => _list[index];
            public IEnumerator<Row> GetEnumerator() => _list.GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        #endregion

        public ColumnCollection Columns { get; }
        public RowCollection Rows { get; }

        public string Caption { get; set; } = string.Empty;
        public float CaptionHeight { get; set; } = 5;
        public Font CaptionFont { get; set; }
        public StringFormat CaptionFormat { get; set; } = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        public MindFusion.Drawing.Brush CaptionBrush { get; set; }
        public MindFusion.Drawing.Brush CaptionBackBrush { get; set; }
        public float RowHeight { get; set; } = 6;
        public float ColumnWidth { get; set; } = 18;
        public CellFrameStyle CellFrameStyle { get; set; } = CellFrameStyle.Simple;
        public CustomDraw CellCustomDraw { get; set; }
        public CustomDraw CustomDraw { get; set; }
        public Image Image { get; set; }
        public ImageAlign ImageAlign { get; set; } = ImageAlign.Fit;
        /// <summary>Anchor points repeated on every row (in percent of the row's rectangle).</summary>
        public AnchorPattern RowAnchorPattern { get; set; }
        public bool Scrollable { get; set; }

        public int ColumnCount
        {
            get => _columns.Count;
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException(nameof(value));
                while (_columns.Count < value) _columns.Add(new Column(ColumnWidth));
                while (_columns.Count > value) _columns.RemoveAt(_columns.Count - 1);
                foreach (var row in _cells)
                {
                    while (row.Count < value) row.Add(new Cell(this));
                    while (row.Count > value) row.RemoveAt(row.Count - 1);
                }
                Invalidate();
            }
        }

        public int RowCount
        {
            get => _rows.Count;
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException(nameof(value));
                while (_rows.Count < value) AddRow();
                while (_rows.Count > value) DeleteRow(_rows.Count - 1);
            }
        }

        /// <summary>The cell in a column and row.</summary>
        public Cell this[int column, int row] => _cells[row][column];

        /// <summary>Adds a row at the end; returns its index.</summary>
        public int AddRow()
        {
            _rows.Add(new Row(RowHeight));
            var cells = new List<Cell>();
            for (int i = 0; i < _columns.Count; i++) cells.Add(new Cell(this));
            _cells.Add(cells);
            Invalidate();
            return _rows.Count - 1;
        }

        public void DeleteRow(int row)
        {
            // links attached to the row go with it
            foreach (var l in incoming.Where(l => l.DestinationIndex == row).Concat(outgoing.Where(l => l.OriginIndex == row)).ToList())
                Parent?.Links.Remove(l);
            _rows.RemoveAt(row);
            _cells.RemoveAt(row);
            foreach (var l in incoming.Where(l => l.DestinationIndex > row)) l.DestinationIndex--;
            foreach (var l in outgoing.Where(l => l.OriginIndex > row)) l.OriginIndex--;
            Invalidate();
        }

        internal Tuple<int, int> IndexOf(Cell cell)
        {
            for (int r = 0; r < _cells.Count; r++)
            {
                int c = _cells[r].IndexOf(cell);
                if (c >= 0) return Tuple.Create(r, c);
            }
            return Tuple.Create(-1, -1);
        }

        /// <summary>Left edge of a column in document units.</summary>
        float ColumnLeft(int column)
        {
            float x = Bounds.Left;
            for (int i = 0; i < column && i < _columns.Count; i++) x += _columns[i].Width;
            return x;
        }

        float RowTop(int row)
        {
            float y = Bounds.Top + CaptionHeight;
            for (int i = 0; i < row && i < _rows.Count; i++) y += _rows[i].Height;
            return y;
        }

        /// <summary>The rectangle of a row across the whole table.</summary>
        public RectangleF GetRowRect(int row)
        {
            if (row < 0 || row >= _rows.Count) return Bounds;
            return new RectangleF(Bounds.Left, RowTop(row), Bounds.Width, _rows[row].Height);
        }

        /// <summary>The rectangle of a cell, spans included.</summary>
        public RectangleF GetCellRect(int column, int row)
        {
            var cell = this[column, row];
            float w = 0, h = 0;
            for (int i = column; i < Math.Min(_columns.Count, column + Math.Max(1, cell.ColumnSpan)); i++) w += _columns[i].Width;
            for (int i = row; i < Math.Min(_rows.Count, row + Math.Max(1, cell.RowSpan)); i++) h += _rows[i].Height;
            return new RectangleF(ColumnLeft(column), RowTop(row), w, h);
        }

        /// <summary>Finds the cell under a point; false when the point is on no cell.</summary>
        public bool CellFromPoint(PointF point, ref int row, ref int column)
        {
            if (!Bounds.Contains(point)) return false;
            float y = Bounds.Top + CaptionHeight;
            if (point.Y < y) return false;
            int r = -1;
            for (int i = 0; i < _rows.Count; i++)
            {
                if (point.Y >= y && point.Y < y + _rows[i].Height) { r = i; break; }
                y += _rows[i].Height;
            }
            if (r < 0) return false;
            float x = Bounds.Left;
            int c = -1;
            for (int i = 0; i < _columns.Count; i++)
            {
                if (point.X >= x && point.X < x + _columns[i].Width) { c = i; break; }
                x += _columns[i].Width;
            }
            if (c < 0) return false;
            // a point inside a spanned cell belongs to the spanning cell
            var owner = SpanOwner(c, r);
            row = owner.Item1; column = owner.Item2;
            return true;
        }

        /// <summary>The (row, column) of the cell that covers a grid position.</summary>
        Tuple<int, int> SpanOwner(int column, int row)
        {
            for (int r = 0; r <= row; r++)
                for (int c = 0; c <= column && c < _columns.Count; c++)
                {
                    var cell = _cells[r][c];
                    if (r + Math.Max(1, cell.RowSpan) > row && c + Math.Max(1, cell.ColumnSpan) > column && (r != row || c != column) && !IsCovered(c, r))
                        return Tuple.Create(r, c);
                }
            return Tuple.Create(row, column);
        }

        bool IsCovered(int column, int row)
        {
            for (int r = 0; r <= row; r++)
                for (int c = 0; c <= column && c < _columns.Count; c++)
                {
                    if (r == row && c == column) continue;
                    var cell = _cells[r][c];
                    if (r + Math.Max(1, cell.RowSpan) > row && c + Math.Max(1, cell.ColumnSpan) > column) return true;
                }
            return false;
        }

        public override string GetToolTip(PointF point)
        {
            int r = -1, c = -1;
            if (CellFromPoint(point, ref r, ref c) && !string.IsNullOrEmpty(this[c, r].ToolTip)) return this[c, r].ToolTip;
            return base.GetToolTip(point);
        }

        internal override PointF GetLinkPoint(DiagramLink link, bool incoming, PointF towards, int index)
        {
            if (index >= 0 && index < _rows.Count)
            {
                var rr = GetRowRect(index);
                if (RowAnchorPattern != null && RowAnchorPattern.Points.Count > 0)
                {
                    int i = RowAnchorPattern.Nearest(rr, towards, incoming);
                    if (i >= 0) return RowAnchorPattern.Points[i].GetPos(rr);
                }
                float cy = rr.Top + rr.Height / 2;
                return towards.X < rr.Left + rr.Width / 2 ? new PointF(rr.Left, cy) : new PointF(rr.Right, cy);
            }
            return base.GetLinkPoint(link, incoming, towards, index);
        }

        public override void Draw(IGraphics graphics, RenderOptions options)
        {
            var b = Bounds;
            if (Brush != null)
                using (var br = Brush.CreateGdiBrush(b)) graphics.FillRectangle(br, b);
            if (Image != null) DrawImage(graphics, Image, b, ImageAlign);

            var pen = Pen.CreateGdiPen();
            try
            {
                // caption
                if (CaptionHeight > 0)
                {
                    var cr = new RectangleF(b.Left, b.Top, b.Width, CaptionHeight);
                    if (CaptionBackBrush != null)
                        using (var br = CaptionBackBrush.CreateGdiBrush(cr)) graphics.FillRectangle(br, cr);
                    if (!string.IsNullOrEmpty(Caption))
                        using (var br = (CaptionBrush ?? TextBrush).CreateGdiBrush(cr))
                            graphics.DrawString(StyledText.Plain(Caption), CaptionFont ?? Font, br, cr, CaptionFormat);
                }

                // cells
                for (int r = 0; r < _rows.Count; r++)
                    for (int c = 0; c < _columns.Count; c++)
                    {
                        if (IsCovered(c, r)) continue;
                        var cell = _cells[r][c];
                        var rect = GetCellRect(c, r);
                        if (rect.Bottom > b.Bottom + 0.01f) rect.Height = Math.Max(0, b.Bottom - rect.Top);
                        if (rect.Right > b.Right + 0.01f) rect.Width = Math.Max(0, b.Right - rect.Left);
                        if (rect.Height <= 0 || rect.Width <= 0) continue;
                        if (cell.Brush != null)
                            using (var br = cell.Brush.CreateGdiBrush(rect)) graphics.FillRectangle(br, rect);
                        if (cell.Image != null) DrawImage(graphics, cell.Image, rect, cell.ImageAlign);
                        if (!string.IsNullOrEmpty(cell.Text))
                            using (var br = (cell.TextBrush ?? TextBrush).CreateGdiBrush(rect))
                                graphics.DrawString(cell.EnableStyledText ? StyledText.Plain(cell.Text) : cell.Text, cell.Font ?? Font, br, rect, cell.TextFormat);
                        if (CellFrameStyle != CellFrameStyle.None)
                            graphics.DrawRectangle(pen, rect);
                    }

                graphics.DrawRectangle(pen, b);
            }
            finally { pen.Dispose(); }
        }

        /// <summary>Draws an image in a rectangle as the alignment says.</summary>
        internal static void DrawImage(IGraphics g, Image image, RectangleF r, ImageAlign align)
        {
            if (image == null || r.Width <= 0 || r.Height <= 0) return;
            // image size in document units is taken as its aspect ratio fitted to the rectangle
            float iw = image.Width, ih = image.Height;
            if (iw <= 0 || ih <= 0) return;
            switch (align)
            {
                case ImageAlign.Stretch:
                // Tile is handled here like Stretch, so the image is drawn once into the whole
                // rectangle, while MindFusion's ImageAlign.Tile repeats the image over the area.
                case ImageAlign.Tile:
                    g.DrawImage(image, r); break;
                default:
                    float s = Math.Min(r.Width / iw, r.Height / ih);
                    float w = iw * s, h = ih * s;
                    float x = r.Left + (r.Width - w) / 2, y = r.Top + (r.Height - h) / 2;
                    switch (align)
                    {
                        case ImageAlign.TopLeft: x = r.Left; y = r.Top; break;
                        case ImageAlign.TopRight: x = r.Right - w; y = r.Top; break;
                        case ImageAlign.BottomLeft: x = r.Left; y = r.Bottom - h; break;
                        case ImageAlign.BottomRight: x = r.Right - w; y = r.Bottom - h; break;
                        case ImageAlign.TopCenter: y = r.Top; break;
                        case ImageAlign.BottomCenter: y = r.Bottom - h; break;
                        case ImageAlign.MiddleLeft: x = r.Left; break;
                        case ImageAlign.MiddleRight: x = r.Right - w; break;
                    }
                    g.DrawImage(image, x, y, w, h);
                    break;
            }
        }
    }
}
