// Stand-in for MindFusion diagramming (MindFusion.Drawing): the drawing surface (IGraphics over a
// GDI+ Graphics) and the pen and brushes that the Structure Editor (parts 013-015) uses.
// Written from those callers; not the vendor's code.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace MindFusion.Drawing
{
    /// <summary>The drawing surface the items paint on.</summary>
    public interface IGraphics
    {
        SmoothingMode SmoothingMode { get; set; }
        PixelOffsetMode PixelOffsetMode { get; set; }
        TextRenderingHint TextRenderingHint { get; set; }
        Matrix Transform { get; set; }
        Region Clip { get; set; }
        void FillRectangle(System.Drawing.Brush brush, RectangleF rect);
        void FillRectangle(System.Drawing.Brush brush, float x, float y, float width, float height);
        void DrawRectangle(System.Drawing.Pen pen, RectangleF rect);
        void DrawRectangle(System.Drawing.Pen pen, float x, float y, float width, float height);
        void FillPolygon(System.Drawing.Brush brush, PointF[] points);
        void DrawPolygon(System.Drawing.Pen pen, PointF[] points);
        void FillEllipse(System.Drawing.Brush brush, RectangleF rect);
        void FillEllipse(System.Drawing.Brush brush, float x, float y, float width, float height);
        void DrawEllipse(System.Drawing.Pen pen, RectangleF rect);
        void DrawLine(System.Drawing.Pen pen, PointF a, PointF b);
        void DrawLine(System.Drawing.Pen pen, float x1, float y1, float x2, float y2);
        void DrawLines(System.Drawing.Pen pen, PointF[] points);
        void DrawArc(System.Drawing.Pen pen, RectangleF rect, float startAngle, float sweepAngle);
        void DrawPath(System.Drawing.Pen pen, GraphicsPath path);
        void FillPath(System.Drawing.Brush brush, GraphicsPath path);
        void DrawString(string text, Font font, System.Drawing.Brush brush, RectangleF rect, StringFormat format);
        void DrawString(string text, Font font, System.Drawing.Brush brush, PointF point);
        void DrawImage(Image image, RectangleF rect);
        void DrawImage(Image image, float x, float y, float width, float height);
        SizeF MeasureString(string text, Font font, int width, StringFormat format);
        SizeF MeasureString(string text, Font font);
        void TranslateTransform(float dx, float dy);
        void RotateTransform(float angle);
        void ResetTransform();
        void SetClip(RectangleF rect);
        void ResetClip();
    }

    /// <summary>IGraphics over a GDI+ Graphics.</summary>
    public class GdiGraphics : IGraphics
    {
        private readonly System.Collections.Generic.Dictionary<Font, Font> _fonts = new System.Collections.Generic.Dictionary<Font, Font>();

        public GdiGraphics(Graphics graphics) : this(graphics, 0) { }

        /// <summary>A surface whose world unit is a document unit; unitsPerPoint sizes the fonts (0: fonts as they are).</summary>
        public GdiGraphics(Graphics graphics, float unitsPerPoint)
        {
            Graphics = graphics ?? throw new ArgumentNullException(nameof(graphics));
            UnitsPerPoint = unitsPerPoint;
        }

        public Graphics Graphics { get; }

        /// <summary>Document units per typographic point.</summary>
        public float UnitsPerPoint { get; }

        /// <summary>The font in world units, so that it keeps its point size under the document scaling.</summary>
        Font F(Font font)
        {
            if (font == null || UnitsPerPoint <= 0 || font.Unit == GraphicsUnit.World) return font;
            if (!_fonts.TryGetValue(font, out var f))
                _fonts[font] = f = new Font(font.FontFamily, Math.Max(0.01f, font.SizeInPoints * UnitsPerPoint), font.Style, GraphicsUnit.World);
            return f;
        }

        /// <summary>
        /// Invalid is dropped here instead of being passed on, because a GDI+ Graphics throws
        /// ArgumentException when SmoothingMode is set to SmoothingMode.Invalid.
        /// </summary>
        public SmoothingMode SmoothingMode { get => Graphics.SmoothingMode; set { if (value != SmoothingMode.Invalid) Graphics.SmoothingMode = value; } }
        public PixelOffsetMode PixelOffsetMode { get => Graphics.PixelOffsetMode; set { if (value != PixelOffsetMode.Invalid) Graphics.PixelOffsetMode = value; } }
        public TextRenderingHint TextRenderingHint { get => Graphics.TextRenderingHint; set => Graphics.TextRenderingHint = value; }
        public Matrix Transform { get => Graphics.Transform; set => Graphics.Transform = value; }
        public Region Clip { get => Graphics.Clip; set => Graphics.Clip = value; }

        public void FillRectangle(System.Drawing.Brush brush, RectangleF r) => Graphics.FillRectangle(brush, r.X, r.Y, r.Width, r.Height);
        public void FillRectangle(System.Drawing.Brush brush, float x, float y, float w, float h) => Graphics.FillRectangle(brush, x, y, w, h);
        public void DrawRectangle(System.Drawing.Pen pen, RectangleF r) => Graphics.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
        public void DrawRectangle(System.Drawing.Pen pen, float x, float y, float w, float h) => Graphics.DrawRectangle(pen, x, y, w, h);
        public void FillPolygon(System.Drawing.Brush brush, PointF[] points) => Graphics.FillPolygon(brush, points);
        public void DrawPolygon(System.Drawing.Pen pen, PointF[] points) => Graphics.DrawPolygon(pen, points);
        public void FillEllipse(System.Drawing.Brush brush, RectangleF r) => Graphics.FillEllipse(brush, r);
        public void FillEllipse(System.Drawing.Brush brush, float x, float y, float w, float h) => Graphics.FillEllipse(brush, x, y, w, h);
        public void DrawEllipse(System.Drawing.Pen pen, RectangleF r) => Graphics.DrawEllipse(pen, r);
        public void DrawLine(System.Drawing.Pen pen, PointF a, PointF b) => Graphics.DrawLine(pen, a, b);
        public void DrawLine(System.Drawing.Pen pen, float x1, float y1, float x2, float y2) => Graphics.DrawLine(pen, x1, y1, x2, y2);
        /// <summary>
        /// An array of fewer than two points draws nothing here, whereas GDI+ Graphics.DrawLines
        /// rejects such an array with an exception.
        /// </summary>
        public void DrawLines(System.Drawing.Pen pen, PointF[] points) { if (points.Length > 1) Graphics.DrawLines(pen, points); }
        public void DrawArc(System.Drawing.Pen pen, RectangleF r, float start, float sweep) => Graphics.DrawArc(pen, r, start, sweep);
        public void DrawPath(System.Drawing.Pen pen, GraphicsPath path) => Graphics.DrawPath(pen, path);
        public void FillPath(System.Drawing.Brush brush, GraphicsPath path) => Graphics.FillPath(brush, path);
        public void DrawString(string text, Font font, System.Drawing.Brush brush, RectangleF r, StringFormat format)
        {
            if (!string.IsNullOrEmpty(text)) Graphics.DrawString(text, F(font), brush, r, format);
        }
        public void DrawString(string text, Font font, System.Drawing.Brush brush, PointF p)
        {
            if (!string.IsNullOrEmpty(text)) Graphics.DrawString(text, F(font), brush, p);
        }
        public void DrawImage(Image image, RectangleF r) => Graphics.DrawImage(image, r);
        public void DrawImage(Image image, float x, float y, float w, float h) => Graphics.DrawImage(image, x, y, w, h);
        public SizeF MeasureString(string text, Font font, int width, StringFormat format) => Graphics.MeasureString(text ?? string.Empty, F(font), width, format);
        public SizeF MeasureString(string text, Font font) => Graphics.MeasureString(text ?? string.Empty, F(font));
        public void TranslateTransform(float dx, float dy) => Graphics.TranslateTransform(dx, dy);
        public void RotateTransform(float angle) => Graphics.RotateTransform(angle);
        public void ResetTransform() => Graphics.ResetTransform();
        public void SetClip(RectangleF r) => Graphics.SetClip(r);
        public void ResetClip() => Graphics.ResetClip();
    }

    /// <summary>A brush of the diagram model; made into a GDI+ brush when drawn.</summary>
    [Serializable]
    public abstract class Brush
    {
        public abstract System.Drawing.Brush CreateGdiBrush(RectangleF bounds);
        public System.Drawing.Brush CreateGdiBrush(RectangleF bounds, float angle) => CreateGdiBrush(bounds);
        /// <summary>The main colour of the brush (for SVG/PDF export and hit testing).</summary>
        public abstract Color MainColor { get; }
    }

    [Serializable]
    public class SolidBrush : Brush
    {
        public SolidBrush() : this(Color.Black) { }
        public SolidBrush(Color color) { Color = color; }
        public Color Color { get; set; }
        public override Color MainColor => Color;
        public override System.Drawing.Brush CreateGdiBrush(RectangleF bounds) => new System.Drawing.SolidBrush(Color);
    }

    [Serializable]
    public class HatchBrush : Brush
    {
        public HatchBrush(HatchStyle style, Color foreColor, Color backColor) { HatchStyle = style; ForegroundColor = foreColor; BackgroundColor = backColor; }
        public HatchStyle HatchStyle { get; set; }
        public Color ForegroundColor { get; set; }
        public Color BackgroundColor { get; set; }
        public override Color MainColor => ForegroundColor;
        public override System.Drawing.Brush CreateGdiBrush(RectangleF bounds) => new System.Drawing.Drawing2D.HatchBrush(HatchStyle, ForegroundColor, BackgroundColor);
    }

    [Serializable]
    public class LinearGradientBrush : Brush
    {
        public LinearGradientBrush(Color color1, Color color2, float angle) { Color1 = color1; Color2 = color2; Angle = angle; }
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
        public float Angle { get; set; }
        public override Color MainColor => Color1;
        public override System.Drawing.Brush CreateGdiBrush(RectangleF bounds)
        {
            // A rectangle with zero or negative width or height gives a solid brush of Color1,
            // because the GDI+ LinearGradientBrush constructor throws ArgumentException for a
            // rectangle of zero width or height.
            if (bounds.Width <= 0 || bounds.Height <= 0) return new System.Drawing.SolidBrush(Color1);
            return new System.Drawing.Drawing2D.LinearGradientBrush(bounds, Color1, Color2, Angle);
        }
    }

    /// <summary>A pen of the diagram model; made into a GDI+ pen when drawn.</summary>
    [Serializable]
    public class Pen
    {
        public Pen() : this(Color.Black, 0) { }
        public Pen(Color color) : this(color, 0) { }
        public Pen(Color color, float width) { Color = color; Width = width; }
        public Color Color { get; set; }
        public float Width { get; set; }
        public DashStyle DashStyle { get; set; } = DashStyle.Solid;
        public LineJoin LineJoin { get; set; } = LineJoin.Miter;
        public Brush Brush { get; set; }

        public System.Drawing.Pen CreateGdiPen()
        {
            var pen = new System.Drawing.Pen(Color, Width) { DashStyle = DashStyle == DashStyle.Custom ? DashStyle.Solid : DashStyle, LineJoin = LineJoin };
            return pen;
        }

        public Pen Clone() => (Pen)MemberwiseClone();
    }
}
