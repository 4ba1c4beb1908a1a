/*
 * Renders and measures text for the designer's controls with GDI+. DrawStringOutline turns a
 * string into a GraphicsPath whose em size is computed as DpiX * Size / 72. It fills that path
 * with either a solid brush or a top-to-bottom gradient, strokes an outline over it, and can first
 * shift the path with GetPointOfString so the visible glyphs meet the rectangle's edges.
 * GetAutoSize measures text on a throwaway 1x1 bitmap using the same DpiX * Size / 72 conversion,
 * and the two subscript helpers derive smaller regular-style fonts from a base font.
 */
#region Using

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#endregion

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    public static partial class Drawing
    {
        #region Public Methods

        public static SizeF DrawStringOutline(this Graphics graph, string value, Font font, Color foreColor,
                                              Color outlineColor, ContentAlignment textAlignment, RectangleF rect,
                                              bool showGlow, bool wrapText, bool fixAlignment = false,
                                              bool ignoreOutlineThicknessCalculation = false)
        {
            // Returns SizeF.Empty for a null Graphics, null or empty text, a null font, or a
            // rectangle without positive width and height, before any GDI object is created.
            if ((graph == null)
                || string.IsNullOrEmpty(value)
                || (font == null)
                || rect.IsEmpty
                || (rect.Width <= 0)
                || (rect.Height <= 0))
                return SizeF.Empty;

            // The StringFormat created here is disposed in the finally block, so every return path
            // releases it.
            var strFormat = ContentAlignmentToStringAlignment(textAlignment);

            try
            {
                // Assignment rather than OR replaces any flags the format already had; NoClip lets
                // glyphs extend past rect.
                strFormat.FormatFlags = StringFormatFlags.NoClip;
                if (wrapText == false)
                {
                    strFormat.FormatFlags |= StringFormatFlags.NoWrap;
                    strFormat.Trimming = StringTrimming.EllipsisCharacter;
                }

                using (var path = new GraphicsPath())
                {
                    // The em size is converted from the font size to pixels: at 96 DPI a 12-point
                    // font gives 96 * 12 / 72 = 16.
                    path.AddString(value, font.FontFamily, (int)font.Style, graph.DpiX * font.Size / 72, rect, strFormat);
                    var newPoint = PointF.Empty;
                    if (fixAlignment)
                    {
                        // Offsets the path so its measured glyph bounds, not the layout box, line
                        // up with near or far edges; the same offset is removed after drawing.
                        newPoint = GetPointOfString(rect, path.GetBounds(), strFormat.LineAlignment, strFormat.Alignment);
                        graph.TranslateTransform(newPoint.X, newPoint.Y);
                    }

                    var glowBounds = path.GetBounds();
                    // The gradient brush is built on the path bounds, so glow is used only when
                    // those bounds have positive width and height.
                    var useGlow = showGlow && (glowBounds.Width > 0) && (glowBounds.Height > 0);

                    #region Paint text

                    if (useGlow)
                    {
                        #region Create brush

                        // A 10% darker shade that keeps the original alpha, so translucent text
                        // stays translucent.
                        var darkColor = Color.FromArgb(foreColor.A, ControlPaint.Dark(foreColor, 0.1f));

                        using (var brush = new LinearGradientBrush(path.GetBounds(), foreColor, foreColor, 90f, false))
                        {
                            var colorBlend = new ColorBlend();
                            colorBlend.Colors = new[] { foreColor, foreColor, darkColor };
                            // The upper 45% of the text keeps the base color, then blends to the
                            // darker shade at the bottom; the 90 degree angle runs the gradient
                            // top to bottom.
                            colorBlend.Positions = new[] { 0f, 0.45f, 1f };
                            brush.InterpolationColors = colorBlend;
                            graph.FillPath(brush, path);
                        }

                        #endregion
                    }
                    else
                    {
                        using (var brush = new SolidBrush(foreColor))
                        {
                            graph.FillPath(brush, path);
                        }
                    }

                    #endregion

                    #region Draw Outline

                    using (var pen = new Pen(outlineColor, 1))
                    {
                        // Font size 52 pt can be OutiLineThickness
                        if ((font.SizeInPoints >= 52) && (!ignoreOutlineThicknessCalculation))
                            pen.Width = 3;
                        // The outline is stroked after the fill so it sits on top of the glyph
                        // edges.
                        graph.DrawPath(pen, path);
                    }

                    #endregion

                    if (fixAlignment)
                    {
                        // Restores the transform so later drawing on graph is not shifted by the
                        // alignment offset.
                        graph.TranslateTransform(-newPoint.X, -newPoint.Y);
                    }

                    // Returns the drawn glyph extent, which can differ from rect's size.
                    return path.GetBounds().Size;
                }
            }
            finally
            {
                strFormat?.Dispose();
            }
        }

        /// <summary>
        /// For Near, the offset moves result's near edge onto container's: container Left 10 and
        /// result Left 13 give X = -3. Center alignment yields 0 on that axis.
        /// </summary>
        private static PointF GetPointOfString(RectangleF container, RectangleF result, StringAlignment lineAlignment,
                                               StringAlignment alignment)
        {
            float X;
            float Y;

            switch (alignment)
            {
                case StringAlignment.Near:
                    X = container.Left - result.Left;
                    break;
                case StringAlignment.Far:
                    X = container.Right - result.Right;
                    break;
                default:
                    X = 0;
                    break;
            }

            switch (lineAlignment)
            {
                case StringAlignment.Near:
                    Y = container.Top - result.Top;
                    break;
                case StringAlignment.Far:
                    Y = container.Bottom - result.Bottom;
                    break;
                default:
                    Y = 0;
                    break;
            }
            return new PointF(X, Y);
        }

        public static SizeF GetAutoSize(this string value, Font font)
        {
            if (string.IsNullOrEmpty(value) || font == null)
                return SizeF.Empty;

            using (var img = new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
            {
                // The font is rebuilt in pixels with the same DpiX * Size / 72 formula, so the
                // measurement matches the size DrawStringOutline uses.
                using (var imgGraph = Graphics.FromImage(img))
                using (var textFont = new Font(font.FontFamily, imgGraph.DpiX * font.Size / 72, font.Style,
                                               GraphicsUnit.Pixel))
                {
                    var ret = imgGraph.MeasureString(value, textFont);
                    // Adds 3 pixels to each dimension as a margin around the measured text.
                    ret.Width += 3;
                    ret.Height += 3;
                    return ret;
                }
            }
        }

        public static Font GetSubscriptDecimalPlacesFont(Font font)
        {
            // Scales the size by 6/7, so 14 becomes 12. It keeps the unit and charset but forces
            // Regular style, and the caller must dispose the new Font.
            return font == null ? null : new Font(font.FontFamily, font.Size * 6 / 7, FontStyle.Regular, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        }

        public static Font GetSubscriptUnitFont(Font font)
        {
            // Scales the size by 5/8, so 16 becomes 10.
            return font == null ? null : new Font(font.FontFamily, font.Size * 5 / 8, FontStyle.Regular, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        }
        #endregion

        #region Nine-Slice Drawing

        public static Image DrawNineSliceImage(this Image sourceImage, Rectangle destinationRectangle)
        {
            // Padding.Empty means no insets are passed to the overload.
            return DrawNineSliceImage(sourceImage, destinationRectangle, Padding.Empty);
        }

        #endregion
    }
}
