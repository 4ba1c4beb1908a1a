/*
 * Extension helpers that draw onto a GDI+ Graphics: bracket outlines with captions, state text and
 * evenly spaced ticks; menu tiles with a recolored or grayed image above a bold caption; and gray,
 * dark gray, inverted and disabled images drawn through color matrices. Short overloads fill in
 * defaults such as the origin, the image's own size or zero ticks, then forward to a fuller
 * overload that checks for null and empty sizes. Temporary pens, fonts, ImageAttributes and
 * derived images are created and disposed within each call, and the smoothing mode changed for the
 * bracket lines is put back before the caption is drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    public static partial class Drawing
    {
        /// <summary>
        /// Draws the bracket with no intermediate ticks by passing zero elements to the full
        /// overload.
        /// </summary>
        public static void DrawBracket(this Graphics graph, string caption, Font font, Color captionColor, Color captionColorOutline, Rectangle rect, Color bracketColor, int bracketBottomLength, bool showGlow = false)
        {
            graph.DrawBracket(caption, font, captionColor, captionColorOutline, rect, bracketColor, bracketBottomLength, 0, showGlow);
        }

        /// <summary>
        /// The bracket is drawn along the left edge of rect: a 9 px top arm, a bottom arm of
        /// bracketBottomLength, and, when bracketsElements is positive, a vertical line with that
        /// many ticks spaced evenly between the arms.
        /// </summary>
        public static void DrawBracket(this Graphics graph, string caption, Font font, Color captionColor, Color captionColorOutline, Rectangle rect, Color bracketColor, int bracketBottomLength, int bracketsElements, bool showGlow = false)
        {
            if (graph == null || font == null || rect.IsEmpty || rect.Height <= 0 || rect.Width <= 0)
                return;

            var pen = new Pen(bracketColor);
            try
            {
                // A placeholder caption keeps the measured height, and with it the arm positions,
                // the same whether or not a caption is given; the placeholder itself is never
                // drawn.
                var captionText = caption;
                if (string.IsNullOrEmpty(captionText))
                    captionText = "Xy";
                var captionSize = GetAutoSize(captionText, font).ToSize();

                // The caller's smoothing mode is saved so the lines can be drawn with Default
                // smoothing and the mode restored before the text is drawn.
                var tmpSmoothingMode = graph.SmoothingMode;

                graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;

                // The top arm sits half a caption height plus 2 px below rect.Top, so it lines up
                // with the middle of the caption line.
                graph.DrawLine(pen, rect.Left, rect.Top + captionSize.Height / 2 + 2, rect.Left + 9, rect.Top + captionSize.Height / 2 + 2);

                // The bottom arm starts 1 px in, where the vertical line runs, and sits half a
                // caption height plus 1 px above the bottom of rect.
                graph.DrawLine(pen, rect.Left + 1, rect.Top + rect.Height - captionSize.Height / 2 - 1, rect.Left + bracketBottomLength, rect.Top + rect.Height - captionSize.Height / 2 - 1);

                var brackets = bracketsElements > 0;
                // Spacing divides the height between the arms by elements + 1, so ticks never land
                // on the arms. Example: height 100 and caption height 20 give 100 − 10 − 2 − 10 −
                // 3 = 75; with 2 elements the spacing is 25 and the ticks fall at Top + 39 and Top
                // + 64.
                var bracketSpace = (float)(rect.Height - captionSize.Height / 2f - 2f - captionSize.Height / 2f - 3f) / (bracketsElements + 1);

                // With zero elements neither the vertical line nor any tick is drawn, so only the
                // two arms appear.
                if (brackets)
                {
                    graph.DrawLine(pen, rect.Left + 1, rect.Top + captionSize.Height / 2 + 2, rect.Left + 1, rect.Top + rect.Height - captionSize.Height / 2 - 1);
                    var bracketCount = 1;
                    while (bracketCount <= bracketsElements)
                    {
                        graph.DrawLine(pen, rect.Left, rect.Top + captionSize.Height / 2f + 4f + bracketCount * bracketSpace, rect.Left + 9, rect.Top + captionSize.Height / 2f + 4f + bracketCount * bracketSpace);
                        bracketCount++;
                    }
                }

                graph.SmoothingMode = tmpSmoothingMode;

                // Only a real caption is drawn; its box starts 4 px below rect.Top and is two
                // caption heights tall.
                if (!string.IsNullOrEmpty(caption))
                    DrawStringOutline(graph, caption, font, captionColor, captionColorOutline, ContentAlignment.TopLeft, new Rectangle(rect.Left + StringOffsetLeft, rect.Top + 4, rect.Width - StringOffsetLeft, captionSize.Height * 2), showGlow);
            }
            finally
            {
                pen?.Dispose();
            }
        }

        /// <summary>
        /// Draws a tickless bracket without glow, then places the state text to the right of the
        /// bottom arm.
        /// </summary>
        public static void DrawBracket(this Graphics graph, string caption, Font font, Color captionColor, Color captionColorOutline, string state, Color stateColor, Color stateColorOutline, Rectangle rect, Color bracketColor, int bracketBottomLength, bool drawFillEffect = false)
        {
            if (graph == null || font == null || rect.IsEmpty || rect.Height <= 0 || rect.Width <= 0)
                return;

            DrawBracket(graph, caption, font, captionColor, captionColorOutline, rect, bracketColor, bracketBottomLength);

            // A null, empty or whitespace state leaves just the bracket and caption.
            if (string.IsNullOrWhiteSpace(state)) return;

            var stateSize = GetAutoSize(state, font);
            // The state text sits right after the bottom arm. Its Y is measured from the bottom
            // of rect, so it follows the bottom arm wherever rect starts.
            DrawStringOutline(graph, state, font, stateColor, stateColorOutline, ContentAlignment.TopLeft, new Rectangle(rect.Left + bracketBottomLength + StringOffsetLeft - 7, rect.Top + rect.Height - 3 - (int)stateSize.Height, rect.Width - bracketBottomLength - 9, (int)stateSize.Height * 2), drawFillEffect);
        }

        /// <summary>
        /// Draws a tile image scaled into the tile, with a bold caption along its bottom edge when
        /// a caption is given.
        /// </summary>
        public static void DrawMenuTileElement(this Graphics graph, Image original, string caption, Font font, Color foreColor, Color outline, Color activeColor, Color inactiveColor, float inactiveOpacity, int x, int y, bool activeState, SizeF size, bool showGlow, bool useActiveColor = true)
        {
            if (graph == null || font == null)
                return;

            if (original != null)
            {
                // When the tile is active but useActiveColor is false, neither branch below runs
                // and the image is drawn unchanged.
                var drawActive = useActiveColor && activeState;
                var drawInactive = !activeState;
                var source = original;

                // Pixels of the configured replace color are swapped for the active or inactive
                // color; without useActiveColor an inactive tile is grayed instead and given the
                // inactive opacity.
                if (drawActive)
                    original = original.GetColorSubstitution(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.Replace, activeColor, true);
                else if (drawInactive)
                {
                    if (useActiveColor)
                        original = original.GetColorSubstitution(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.Replace, inactiveColor, true);
                    else
                        using (var gray = original.GetImageGray())
                            original = gray.SetImageOpacity(inactiveOpacity);
                }

                // 22 px at the bottom of the tile are kept free for the caption; with no caption
                // the image fills the whole tile.
                var drawingRectangle = new RectangleF(x, y, size.Width, size.Height - 22f);
                if (string.IsNullOrEmpty(caption))
                    drawingRectangle = new RectangleF(x, y, size.Width, size.Height);

                try
                {
                    graph.DrawImage(original, drawingRectangle, ContentAlignment.MiddleCenter);
                }
                finally
                {
                    // Only images derived above are disposed; the caller's image, kept in source,
                    // is left alone.
                    if (!ReferenceEquals(original, source))
                        original?.Dispose();
                }
            }

            var drawCaption = !string.IsNullOrEmpty(caption);
            if (!drawCaption)
                return;

            // The caption's top sits 14 px plus the font size in points above the tile bottom,
            // e.g. 9 pt in an 80 px tile puts it at y + 57. If that offset exceeds the tile height
            // it is clamped, so the caption starts at y.
            var captionOffset = 14 + (int)font.SizeInPoints;
            if (size.Height - captionOffset < 0)
                captionOffset = (int)size.Height;

            // A bold copy of the font is made for the caption and disposed once the text is drawn.
            var captionFont = new Font(font.FontFamily, font.SizeInPoints, FontStyle.Bold);
            try
            {
                DrawStringOutline(graph, caption, captionFont, foreColor, outline, ContentAlignment.MiddleCenter, new Rectangle(x, y + (int)size.Height - captionOffset, (int)size.Width, captionFont.Height), showGlow, false, false, false);
            }
            finally
            {
                captionFont.Dispose();
            }
        }

        #region Draw Disabled Image

        /// <summary>
        /// Draws the disabled image at the origin (0, 0) at its own size.
        /// </summary>
        public static void DrawImageDisabled(this Graphics graph, Image original)
        {
            graph.DrawImageDisabled(original, Point.Empty);
        }

        public static void DrawImageDisabled(this Graphics graph, Image original, Rectangle rect)
        {
            graph.DrawImageDisabled(original, rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// The image's own size is used, so a null image must be rejected before Size is read.
        /// </summary>
        public static void DrawImageDisabled(this Graphics graph, Image original, Point location)
        {
            if (original != null)
                graph.DrawImageDisabled(original, location, original.Size);
        }

        /// <summary>
        /// A zero or negative width or height draws nothing; the Rectangle overload also goes
        /// through this check.
        /// </summary>
        public static void DrawImageDisabled(this Graphics graph, Image original, int x, int y, int width, int height)
        {
            if (width > 0 && height > 0)
                graph.DrawImageDisabled(original, new Point(x, y), new Size(width, height));
        }

        public static void DrawImageDisabled(this Graphics graph, Image original, Point location, Size size)
        {
            if (original == null || graph == null || size.IsEmpty)
                return;

            // The configured disabled opacity is applied to a copy first, and that copy is then
            // drawn through the gray matrix and disposed.
            var imageDisabled = original.SetImageOpacity(NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.Miscellaneous.DisabledOpacity);
            try
            {
                graph.DrawImageGray(imageDisabled, location, size);
            }
            finally
            {
                imageDisabled?.Dispose();
            }
        }

        #endregion

        #region Draw Gray Image

        public static void DrawImageGray(this Graphics graph, Image original)
        {
            graph.DrawImageGray(original, Point.Empty);
        }

        public static void DrawImageGray(this Graphics graph, Image original, Point location)
        {
            if (original != null)
                graph.DrawImageGray(original, location, original.Size);
        }

        public static void DrawImageGray(this Graphics graph, Image original, int x, int y, int width, int height)
        {
            if (width > 0 && height > 0)
                graph.DrawImageGray(original, new Point(x, y), new Size(width, height));
        }

        /// <summary>
        /// The whole source image is scaled into the destination rectangle, with the gray color
        /// matrix applied to bitmap colors only.
        /// </summary>
        public static void DrawImageGray(this Graphics graph, Image original, Point location, Size size)
        {
            if (original == null || graph == null || size.IsEmpty)
                return;

            var grayAttibutes = new ImageAttributes();
            try
            {
                grayAttibutes.SetColorMatrix(ColorMatrixGray, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                graph.DrawImage(original, new Rectangle(location.X, location.Y, size.Width, size.Height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, grayAttibutes);
            }
            finally
            {
                grayAttibutes?.Dispose();
            }
        }

        public static void DrawImageGrayDark(this Graphics graph, Image original)
        {
            graph.DrawImageGrayDark(original, Point.Empty);
        }

        /// <summary>
        /// Unlike the gray overloads, the dark gray image is always drawn at its own size, with no
        /// scaling.
        /// </summary>
        public static void DrawImageGrayDark(this Graphics graph, Image original, Point location)
        {
            if (graph == null || original == null)
                return;

            var imageAttributes = new ImageAttributes();
            try
            {
                imageAttributes.SetColorMatrix(ColorMatrixGrayDark, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                graph.DrawImage(original, new Rectangle(location.X, location.Y, original.Width, original.Height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, imageAttributes);
            }
            finally
            {
                imageAttributes?.Dispose();
            }
        }

        #endregion

        #region Draw Invert Image

        public static void DrawImageInvert(this Graphics graph, Image original)
        {
            graph.DrawImageInvert(original, Point.Empty);
        }

        public static void DrawImageInvert(this Graphics graph, Image original, Point location)
        {
            if (graph == null || original == null)
                return;

            var invertAttributes = new ImageAttributes();
            try
            {
                // This overload of SetColorMatrix uses the default flag and adjust type, unlike
                // the gray filters, which name the Bitmap adjust type explicitly.
                invertAttributes.SetColorMatrix(ColorMatrixInvert);
                // The inverted image is drawn at its own size at location.
                graph.DrawImage(original, new Rectangle(location.X, location.Y, original.Width, original.Height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, invertAttributes);
            }
            finally
            {
                invertAttributes?.Dispose();
            }
        }

        #endregion

        #region Draw Monochrome Image

        /// <summary>
        /// Forwards with the origin (0, 0) as the location.
        /// </summary>
        public static void DrawImageMonochrome(this Graphics graph, Image original)
        {
            graph.DrawImageMonochrome(original, Point.Empty);
        }

        #endregion
    }
}
