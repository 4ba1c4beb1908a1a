// Stand-in for MindFusion diagramming: exporters that write a diagram to SVG (as text, through the
// items' own drawing code), to PDF (the diagram's image on a page) and to image files, for the
// Structure Editor's export commands (part 015). Written for those callers; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MindFusion.Drawing;

namespace MindFusion.Diagramming.Export
{
    /// <summary>Writes the diagram as an image file (PNG unless the format says otherwise).</summary>
    public class ImageExporter
    {
        public float Zoom { get; set; } = 100;
        public float Resolution { get; set; } = 96;

        public void Export(Diagram diagram, string fileName) => Export(diagram, fileName, ImageFormat.Png);

        public void Export(Diagram diagram, string fileName, ImageFormat format)
        {
            using (var bmp = diagram.CreateImage(diagram.GetImageArea(), Zoom, Resolution))
                bmp.Save(fileName, format);
        }
    }

    /// <summary>Writes the diagram as a PDF file with its image on one page.</summary>
    public class PdfExporter
    {
        /// <summary>Page size in points (default A4 landscape).</summary>
        public SizeF PageSize { get; set; } = new SizeF(842, 595);
        public float Margin { get; set; } = 36;
        public float Resolution { get; set; } = 150;

        public void Export(Diagram diagram, string fileName)
        {
            byte[] jpeg;
            int w, h;
            using (var bmp = diagram.CreateImage(diagram.GetImageArea(), 100, Resolution))
            using (var ms = new MemoryStream())
            {
                w = bmp.Width; h = bmp.Height;
                bmp.Save(ms, ImageFormat.Jpeg);
                jpeg = ms.ToArray();
            }
            float availW = PageSize.Width - 2 * Margin, availH = PageSize.Height - 2 * Margin;
            float natW = w * 72f / Resolution, natH = h * 72f / Resolution;
            float s = Math.Min(1f, Math.Min(availW / natW, availH / natH));
            float dw = natW * s, dh = natH * s;
            float x = Margin, y = PageSize.Height - Margin - dh;
            string content = string.Format(CultureInfo.InvariantCulture, "q {0:0.###} 0 0 {1:0.###} {2:0.###} {3:0.###} cm /Im0 Do Q", dw, dh, x, y);

            using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                var offsets = new List<long>();
                void Write(string text) { var b = Encoding.ASCII.GetBytes(text); fs.Write(b, 0, b.Length); }
                void Obj(Action body) { offsets.Add(fs.Position); Write(offsets.Count + " 0 obj\n"); body(); Write("\nendobj\n"); }

                Write("%PDF-1.4\n");
                Obj(() => Write("<< /Type /Catalog /Pages 2 0 R >>"));
                Obj(() => Write("<< /Type /Pages /Kids [3 0 R] /Count 1 >>"));
                Obj(() => Write(string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0:0.###} {1:0.###}] /Resources << /XObject << /Im0 4 0 R >> >> /Contents 5 0 R >>",
                    PageSize.Width, PageSize.Height)));
                Obj(() =>
                {
                    Write(string.Format(CultureInfo.InvariantCulture,
                        "<< /Type /XObject /Subtype /Image /Width {0} /Height {1} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length {2} >>\nstream\n", w, h, jpeg.Length));
                    fs.Write(jpeg, 0, jpeg.Length);
                    Write("\nendstream");
                });
                Obj(() => Write("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream"));
                long xref = fs.Position;
                Write("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
                foreach (var o in offsets) Write(o.ToString("0000000000", CultureInfo.InvariantCulture) + " 00000 n \n");
                Write("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            }
        }
    }

    /// <summary>Writes the diagram as an SVG file: every drawing call of the items becomes an SVG element.</summary>
    public class SvgExporter
    {
        public void Export(Diagram diagram, string fileName)
        {
            var area = diagram.GetImageArea();
            using (var svg = new SvgGraphics(diagram.UnitsPerPoint(96)))
            {
                diagram.Draw(svg, new RenderOptions { EnableInteractive = false }, area, false);
                File.WriteAllText(fileName, svg.ToSvg(area, diagram.MeasureUnit), new UTF8Encoding(false));
            }
        }
    }

    /// <summary>An IGraphics that records what is drawn as SVG elements (in document units).</summary>
    public class SvgGraphics : IGraphics, IDisposable
    {
        private readonly StringBuilder _body = new StringBuilder();
        private readonly Bitmap _measureBitmap = new Bitmap(1, 1);
        private readonly Graphics _measure;
        private readonly GdiGraphics _measureSurface;
        private Matrix _transform = new Matrix();

        public SvgGraphics(float unitsPerPoint)
        {
            UnitsPerPoint = unitsPerPoint;
            _measure = Graphics.FromImage(_measureBitmap);
            _measureSurface = new GdiGraphics(_measure, unitsPerPoint);
        }

        public float UnitsPerPoint { get; }
        public SmoothingMode SmoothingMode { get; set; }
        public PixelOffsetMode PixelOffsetMode { get; set; }
        public TextRenderingHint TextRenderingHint { get; set; }
        public Matrix Transform { get => _transform.Clone(); set => _transform = value?.Clone() ?? new Matrix(); }
        public Region Clip { get; set; }

        static string N(float v) => v.ToString("0.###", CultureInfo.InvariantCulture);
        static string Esc(string s) => System.Security.SecurityElement.Escape(s ?? string.Empty);
        static string Col(Color c) => c.A == 0 ? "none" : "#" + c.R.ToString("x2") + c.G.ToString("x2") + c.B.ToString("x2");
        static string Op(Color c) => c.A == 255 ? "" : " opacity=\"" + N(c.A / 255f) + "\"";

        static Color BrushColor(System.Drawing.Brush b)
        {
            switch (b)
            {
                case System.Drawing.SolidBrush s: return s.Color;
                case System.Drawing.Drawing2D.HatchBrush h: return Color.FromArgb(h.ForegroundColor.A / 2, h.ForegroundColor);
                case System.Drawing.Drawing2D.LinearGradientBrush l: return l.LinearColors[0];
                default: return Color.Black;
            }
        }

        string Fill(System.Drawing.Brush b) { var c = BrushColor(b); return "fill=\"" + Col(c) + "\" stroke=\"none\"" + Op(c); }

        string Stroke(System.Drawing.Pen p)
        {
            var c = p.Color;
            var sb = new StringBuilder("fill=\"none\" stroke=\"" + Col(c) + "\"" + Op(c));
            sb.Append(p.Width > 0 ? " stroke-width=\"" + N(p.Width) + "\"" : " stroke-width=\"1\" vector-effect=\"non-scaling-stroke\"");
            if (p.DashStyle == DashStyle.Dash) sb.Append(" stroke-dasharray=\"2,1\"");
            else if (p.DashStyle == DashStyle.Dot) sb.Append(" stroke-dasharray=\"0.5,0.5\"");
            return sb.ToString();
        }

        string Tr()
        {
            if (_transform.IsIdentity) return "";
            var e = _transform.Elements;
            return " transform=\"matrix(" + string.Join(" ", e.Select(N)) + ")\"";
        }

        static string Pts(IEnumerable<PointF> pts) => string.Join(" ", pts.Select(p => N(p.X) + "," + N(p.Y)));

        void Add(string element) => _body.Append(element.Replace("/>", Tr() + "/>")).Append('\n');

        public void FillRectangle(System.Drawing.Brush brush, RectangleF r) => Add($"<rect x=\"{N(r.X)}\" y=\"{N(r.Y)}\" width=\"{N(r.Width)}\" height=\"{N(r.Height)}\" {Fill(brush)}/>");
        public void FillRectangle(System.Drawing.Brush brush, float x, float y, float w, float h) => FillRectangle(brush, new RectangleF(x, y, w, h));
        public void DrawRectangle(System.Drawing.Pen pen, RectangleF r) => Add($"<rect x=\"{N(r.X)}\" y=\"{N(r.Y)}\" width=\"{N(r.Width)}\" height=\"{N(r.Height)}\" {Stroke(pen)}/>");
        public void DrawRectangle(System.Drawing.Pen pen, float x, float y, float w, float h) => DrawRectangle(pen, new RectangleF(x, y, w, h));
        public void FillPolygon(System.Drawing.Brush brush, PointF[] points) => Add($"<polygon points=\"{Pts(points)}\" {Fill(brush)}/>");
        public void DrawPolygon(System.Drawing.Pen pen, PointF[] points) => Add($"<polygon points=\"{Pts(points)}\" {Stroke(pen)}/>");
        public void FillEllipse(System.Drawing.Brush brush, RectangleF r) => Add($"<ellipse cx=\"{N(r.X + r.Width / 2)}\" cy=\"{N(r.Y + r.Height / 2)}\" rx=\"{N(r.Width / 2)}\" ry=\"{N(r.Height / 2)}\" {Fill(brush)}/>");
        public void FillEllipse(System.Drawing.Brush brush, float x, float y, float w, float h) => FillEllipse(brush, new RectangleF(x, y, w, h));
        public void DrawEllipse(System.Drawing.Pen pen, RectangleF r) => Add($"<ellipse cx=\"{N(r.X + r.Width / 2)}\" cy=\"{N(r.Y + r.Height / 2)}\" rx=\"{N(r.Width / 2)}\" ry=\"{N(r.Height / 2)}\" {Stroke(pen)}/>");
        public void DrawLine(System.Drawing.Pen pen, PointF a, PointF b) => Add($"<line x1=\"{N(a.X)}\" y1=\"{N(a.Y)}\" x2=\"{N(b.X)}\" y2=\"{N(b.Y)}\" {Stroke(pen)}/>");
        public void DrawLine(System.Drawing.Pen pen, float x1, float y1, float x2, float y2) => DrawLine(pen, new PointF(x1, y1), new PointF(x2, y2));
        public void DrawLines(System.Drawing.Pen pen, PointF[] points) { if (points.Length > 1) Add($"<polyline points=\"{Pts(points)}\" {Stroke(pen)}/>"); }

        public void DrawArc(System.Drawing.Pen pen, RectangleF r, float start, float sweep)
        {
            using (var path = new GraphicsPath()) { path.AddArc(r, start, sweep); DrawPath(pen, path); }
        }

        public void DrawPath(System.Drawing.Pen pen, GraphicsPath path) => Add($"<path d=\"{PathData(path)}\" {Stroke(pen)}/>");
        public void FillPath(System.Drawing.Brush brush, GraphicsPath path) => Add($"<path d=\"{PathData(path)}\" {Fill(brush)}/>");

        static string PathData(GraphicsPath path)
        {
            using (var flat = (GraphicsPath)path.Clone())
            {
                flat.Flatten(null, 0.05f);
                var pts = flat.PathPoints; var types = flat.PathTypes;
                var sb = new StringBuilder();
                for (int i = 0; i < pts.Length; i++)
                {
                    int t = types[i] & 0x07;
                    sb.Append(t == 0 ? "M" : "L").Append(N(pts[i].X)).Append(',').Append(N(pts[i].Y)).Append(' ');
                    if ((types[i] & 0x80) != 0) sb.Append("Z ");
                }
                return sb.ToString().Trim();
            }
        }

        public void DrawString(string text, Font font, System.Drawing.Brush brush, RectangleF r, StringFormat format)
        {
            if (string.IsNullOrEmpty(text)) return;
            format = format ?? StringFormat.GenericDefault;
            float size = font.SizeInPoints * UnitsPerPoint;
            var lines = text.Replace("\r", "").Split('\n');
            float lineH = size * 1.2f;
            float total = lineH * lines.Length;
            float y = format.LineAlignment == StringAlignment.Center ? r.Top + (r.Height - total) / 2 :
                      format.LineAlignment == StringAlignment.Far ? r.Bottom - total : r.Top;
            string anchor = format.Alignment == StringAlignment.Center ? "middle" : format.Alignment == StringAlignment.Far ? "end" : "start";
            float x = format.Alignment == StringAlignment.Center ? r.Left + r.Width / 2 : format.Alignment == StringAlignment.Far ? r.Right : r.Left;
            foreach (var line in lines)
            {
                y += lineH;
                Text(line, font, brush, x, y - lineH * 0.25f, anchor);
            }
        }

        public void DrawString(string text, Font font, System.Drawing.Brush brush, PointF p)
        {
            if (string.IsNullOrEmpty(text)) return;
            float size = font.SizeInPoints * UnitsPerPoint;
            Text(text, font, brush, p.X, p.Y + size, "start");
        }

        void Text(string text, Font font, System.Drawing.Brush brush, float x, float y, string anchor)
        {
            float size = font.SizeInPoints * UnitsPerPoint;
            var c = BrushColor(brush);
            string style = (font.Bold ? " font-weight=\"bold\"" : "") + (font.Italic ? " font-style=\"italic\"" : "");
            _body.Append($"<text x=\"{N(x)}\" y=\"{N(y)}\" font-family=\"{Esc(font.FontFamily.Name)}\" font-size=\"{N(size)}\" text-anchor=\"{anchor}\" fill=\"{Col(c)}\"{style}{Tr()}>{Esc(text)}</text>\n");
        }

        public void DrawImage(Image image, RectangleF r)
        {
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                Add($"<image x=\"{N(r.X)}\" y=\"{N(r.Y)}\" width=\"{N(r.Width)}\" height=\"{N(r.Height)}\" preserveAspectRatio=\"none\" href=\"data:image/png;base64,{Convert.ToBase64String(ms.ToArray())}\"/>");
            }
        }

        public void DrawImage(Image image, float x, float y, float w, float h) => DrawImage(image, new RectangleF(x, y, w, h));
        public SizeF MeasureString(string text, Font font, int width, StringFormat format) => _measureSurface.MeasureString(text, font, width, format);
        public SizeF MeasureString(string text, Font font) => _measureSurface.MeasureString(text, font);
        public void TranslateTransform(float dx, float dy) => _transform.Translate(dx, dy);
        public void RotateTransform(float angle) => _transform.Rotate(angle);
        public void ResetTransform() => _transform.Reset();
        public void SetClip(RectangleF rect) { }
        public void ResetClip() { }

        /// <summary>The recorded drawing as an SVG document over an area.</summary>
        public string ToSvg(RectangleF area, MeasureUnit unit)
        {
            string u = unit == MeasureUnit.Millimeter ? "mm" : unit == MeasureUnit.Inch ? "in" : unit == MeasureUnit.Point ? "pt" : unit == MeasureUnit.Centimeter ? "cm" : "px";
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                   $"<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{N(area.Width)}{u}\" height=\"{N(area.Height)}{u}\" viewBox=\"{N(area.X)} {N(area.Y)} {N(area.Width)} {N(area.Height)}\">\n" +
                   _body + "</svg>\n";
        }

        public void Dispose()
        {
            _measure.Dispose();
            _measureBitmap.Dispose();
        }
    }
}
