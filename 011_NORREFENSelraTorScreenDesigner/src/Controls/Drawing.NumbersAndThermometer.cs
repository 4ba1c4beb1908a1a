/*
 * Static extension helpers for WinForms drawing: nine-slice scaling of a skin image into a new
 * bitmap, drawing a rounded number with a smaller unit beside it, drawing a number whose decimals
 * and unit use smaller type, and drawing a thermometer. The number helpers measure text with
 * GetAutoSize and render through DrawStringOutline. Each piece is placed in its own rectangle,
 * worked out from the measured sizes of the other pieces. The thermometer draws in a fixed order
 * (bulb, then bar, then frame), so the frame image ends up on top of the fill. Fonts, brushes and
 * images created for drawing are disposed within each call, while the nine-slice bitmap is
 * returned to the caller.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    public static partial class Drawing
    {
        #region DrawNineSliceImage
        /// <summary>
        /// Expands the image using a concept called NineSlice scaling. This method allows reproducing 
        /// standard looking windows skins no matter their target size. This requires a source image that will 
        /// be cut into nine pieces. The corners will be drawn without stretcing, the borders will be streched
        /// in one direction and the middle will be streched in both directions. 
        /// </summary>
        public static Image DrawNineSliceImage(this Image sourceImage, Rectangle destinationRectangle, Padding sizingMargins)
        {
            // Invalid input yields null instead of an image, so callers must check the result
            // before drawing it.
            if (sourceImage == null) return null;
            if (destinationRectangle.Width <= 0) return null;
            if (destinationRectangle.Height <= 0) return null;
            if (destinationRectangle.IsEmpty) return null;
            // With no margins given, each margin defaults to a third of the source size; for
            // example, a 30x30 source gets 10 pixels on every side, leaving a 10x10 centre.
            if (sizingMargins == Padding.Empty)
                sizingMargins = new Padding(sourceImage.Width / 3, sourceImage.Height / 3, sourceImage.Width / 3, sourceImage.Height / 3);

            // The bitmap is sized to the destination rectangle and returned without being
            // disposed, so disposing it is the caller's job.
            Bitmap result = new Bitmap(destinationRectangle.Width, destinationRectangle.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                float left;
                float centerX;
                float right;
                float top;
                float middleY;
                float bottom;
                float leftWidth = sizingMargins.Left;
                float rightWidth = sizingMargins.Right;
                float topHeight = sizingMargins.Top;
                float bottomHeight = sizingMargins.Bottom;
                float innerWidth;
                float innerHeight;

                // source slices
                left = 0;
                top = 0;
                centerX = sizingMargins.Left;
                right = sourceImage.Width - sizingMargins.Right;
                middleY = sizingMargins.Top;
                bottom = sourceImage.Height - sizingMargins.Bottom;
                innerWidth = sourceImage.Width - sizingMargins.Horizontal;
                innerHeight = sourceImage.Height - sizingMargins.Vertical;
                // Slices come in a fixed order: top row, bottom row, then middle row, each as
                // left, centre, right. The destination array must use the same order because slice
                // i is drawn into destination slice i. Corner sizes are the margins themselves in
                // both arrays, so only the centre column and middle row change size.
                RectangleF[] sourceSlices = new RectangleF[]
                {
                    new RectangleF(left, top, leftWidth, topHeight),
                    new RectangleF(centerX, top, innerWidth, topHeight),
                    new RectangleF(right, top, rightWidth, topHeight),
                    new RectangleF(left, bottom, leftWidth, bottomHeight),
                    new RectangleF(centerX, bottom, innerWidth, bottomHeight),
                    new RectangleF(right, bottom, rightWidth, bottomHeight),
                    new RectangleF(left, middleY, leftWidth, innerHeight),
                    new RectangleF(centerX, middleY, innerWidth, innerHeight),
                    new RectangleF(right, middleY, rightWidth, innerHeight)
                };

                // destination slices
                left = destinationRectangle.Left;
                top = destinationRectangle.Top;
                centerX = destinationRectangle.Left + sizingMargins.Left;
                right = destinationRectangle.Right - sizingMargins.Right;
                middleY = destinationRectangle.Top + sizingMargins.Top;
                bottom = destinationRectangle.Bottom - sizingMargins.Bottom;
                // With 10-pixel margins and a 100x50 destination, the inner area is 80x30. The
                // 10x10 top-centre source slice is stretched to 80x10 and the centre slice to
                // 80x30. Destination positions include the rectangle's Left and Top.
                innerWidth = destinationRectangle.Width - sizingMargins.Horizontal;
                innerHeight = destinationRectangle.Height - sizingMargins.Vertical;
                RectangleF[] destinationSlices = new RectangleF[]
                {
                    new RectangleF(left, top, leftWidth, topHeight),
                    new RectangleF(centerX, top, innerWidth, topHeight),
                    new RectangleF(right, top, rightWidth, topHeight),
                    new RectangleF(left, bottom, leftWidth, bottomHeight),
                    new RectangleF(centerX, bottom, innerWidth, bottomHeight),
                    new RectangleF(right, bottom, rightWidth, bottomHeight),
                    new RectangleF(left, middleY, leftWidth, innerHeight),
                    new RectangleF(centerX, middleY, innerWidth, innerHeight),
                    new RectangleF(right, middleY, rightWidth, innerHeight)
                };

                // GraphicsUnit.Pixel makes the source rectangles address raw image pixels.
                for (int i = 0; i < sourceSlices.Length; i++)
                    g.DrawImage(sourceImage, destinationSlices[i], sourceSlices[i], GraphicsUnit.Pixel);
            }
            return result;
        }
        #endregion

        #region DrawNumberWithSubscriptUnit
        public static void DrawNumberWithSubscriptUnit(this Graphics graph, double value, uint decimalPlaces, string unit, Font font, Color foreColor, Color foreColorOutline, RectangleF rect, bool showGlow = false)
        {
            // Nothing is drawn for a null Graphics or font, or for a rect without a positive size.
            if (graph == null) return;
            if (font == null) return;
            if (rect.Width <= 0) return;
            if (rect.Height <= 0) return;
            if (rect.IsEmpty) return;

            using (Font subscriptFont = GetSubscriptUnitFont(font))
            {
                // unit
                SizeF unitSize = GetAutoSize(unit + " ", subscriptFont);
                // Stays empty when the value is NaN, so the unit is then placed relative to the
                // centre of rect alone.
                SizeF valueSize = SizeF.Empty;
                // NaN means no value, and only the unit is drawn.
                bool hasValue = !double.IsNaN(value);
                if (hasValue)
                {
                    // Math.Round defaults to round-half-to-even, so 2.25 at one decimal gives 2.2.
                    // A double keeps no trailing zeros, so 2.50 is drawn as 2.5 whatever
                    // decimalPlaces is.
                    double roundedValue = Math.Round(value, (int)decimalPlaces);
                    string stringValue = roundedValue.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    valueSize = GetAutoSize(stringValue, font);
                    // The value box is exactly as wide as the measured text and is centred on
                    // rect; for example, a rect from 0 to 200 with a 40-pixel value gives a box
                    // from 80 to 120.
                    DrawStringOutline(graph, stringValue, font, foreColor, foreColorOutline, System.Drawing.ContentAlignment.BottomCenter, new RectangleF(rect.Left + rect.Width / 2 - valueSize.Width / 2, rect.Top, valueSize.Width, rect.Height), showGlow, true, true, false);
                }
                // The unit box starts 6 pixels left of the value's right edge (114 in the example
                // above), so the unit overlaps the number slightly. Its width is measured with a
                // trailing space added.
                DrawStringOutline(graph, unit, subscriptFont, foreColor, foreColorOutline, System.Drawing.ContentAlignment.BottomLeft, new RectangleF(rect.Left + rect.Width / 2 + valueSize.Width / 2 - 6, rect.Top, unitSize.Width, rect.Height), showGlow, true, true, false);
            }
        }
        #endregion

        #region DrawNumberWithSubscriptSmallNumber

        public static void DrawNumberWithSubscriptDecimalPlaces(this Graphics graph, double value, uint decimalPlaces, string unit, Font font, Color foreColor, Color foreColorOutline, RectangleF rect, bool showGlow = false)
        {
            if (graph == null) return;
            if (font == null) return;
            if (rect.Width <= 0) return;
            if (rect.Height <= 0) return;
            if (rect.IsEmpty) return;

            using (Font subscriptFont = GetSubscriptDecimalPlacesFont(font))
            {
                // NaN skips all number drawing, but the unit at the end is still drawn.
                bool hasValue = !double.IsNaN(value);
                if (hasValue)
                {
                    double roundedValue = Math.Round(value, (int)decimalPlaces);
                    // The cast truncates toward zero after rounding, so -2.7 at one decimal gives
                    // an integer part of -2 and 0.9 gives 0. The decimals are drawn separately.
                    int integerPart = (int)roundedValue;
                    string text = integerPart.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // Truncation loses the sign for values between -1 and 0; for example, -0.4
                    // gives "0", so a minus sign is added back to show "-0".
                    bool isNegative = text == "0" && roundedValue < 0;
                    if (isNegative)
                        text = "-" + text;
                    // Decimals are drawn in a font two thirds the size of the main font.
                    using (Font intAndFloatFont = new Font(font.FontFamily, font.Size * 2 / 3f, font.Style))
                    {
                        // With no decimal places, the width of a single "0" in the smaller font is
                        // still reserved to the right of the integer part.
                        SizeF smallValueSizeInIntAndFloatUnits = GetAutoSize("0", intAndFloatFont);
                        SizeF unitSize = GetAutoSize(unit, subscriptFont);
                        float descent;
                        if (decimalPlaces > 0)
                        {
                            // The converted text is split on the current culture's decimal
                            // separator. When no separator is present, the decimals fall back to
                            // the separator followed by "0".
                            string[] parts = NORREFEN.SelraTor.Data.Convert.ToDecimal(roundedValue, (int)decimalPlaces).Split(new string[] { System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator }, StringSplitOptions.None);
                            string decimalsText = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0";
                            bool hasMoreNumbers = parts.Length == 2;
                            if (hasMoreNumbers)
                                decimalsText = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + parts[1];
                            smallValueSizeInIntAndFloatUnits = GetAutoSize(decimalsText, intAndFloatFont);

                            descent = intAndFloatFont.FontFamily.GetCellDescent(intAndFloatFont.Style);
                            // Descent × size ÷ em height converts the cell descent from design
                            // units into the font's size units. The decimals box is moved down by
                            // that amount minus one.
                            float otherNumberTopOffset = descent * intAndFloatFont.Size / intAndFloatFont.FontFamily.GetEmHeight(intAndFloatFont.Style) - 1;
                            // Decimals are right-aligned in a box that ends half the unit's width
                            // before rect's right edge.
                            DrawStringOutline(graph, decimalsText, intAndFloatFont, foreColor, foreColorOutline, System.Drawing.ContentAlignment.BottomRight, new RectangleF(rect.Left, rect.Top + otherNumberTopOffset, rect.Width - unitSize.Width / 2, rect.Height), showGlow);
                        }

                        descent = font.FontFamily.GetCellDescent(font.Style);
                        float smallNumberTopOffset = descent * font.Size / font.FontFamily.GetEmHeight(font.Style) + 2;
                        // The integer box's right edge is moved left by the decimals' width, right
                        // by half the font size, and left by half the unit's width, so the integer
                        // ends next to the decimals. Its top offset is the full font's descent
                        // plus two.
                        DrawStringOutline(graph, text, font, foreColor, foreColorOutline, System.Drawing.ContentAlignment.BottomRight, new RectangleF(rect.Left, rect.Top + smallNumberTopOffset, rect.Width - smallValueSizeInIntAndFloatUnits.Width + font.Size / 2 - unitSize.Width / 2, rect.Height), showGlow);
                    }
                }
                // The unit is drawn at the top right of the whole rect without glow, whether or
                // not there is a value.
                DrawStringOutline(graph, unit, subscriptFont, foreColor, foreColorOutline, System.Drawing.ContentAlignment.TopRight, rect, false);
            }
        }
        #endregion

        #region DrawThermometer
        /// <summary>
        /// Draws two complete thermometers with the same scale and offset. The second call paints
        /// its bulb, bar and frame over the first, so the second bar covers the first where they
        /// overlap.
        /// </summary>
        public static void DrawThermometer(this Graphics graph, double valueFirstBar, double valueSecondBar, float minimum, float maximum, Color fillColorFirstBar, Color fillColorSecondBar, Color inactive, Point offset)
        {
            DrawThermometer(graph, valueFirstBar, minimum, maximum, fillColorFirstBar, inactive, offset);
            DrawThermometer(graph, valueSecondBar, minimum, maximum, fillColorSecondBar, inactive, offset);
        }
        public static void DrawThermometer(this Graphics graph, double value, float minimum, float maximum, Color fillColor, Color inactive, Point offset)
        {
            if (graph == null) return;
            using (SolidBrush brush = new SolidBrush(fillColor))
            {
                // The bulb is filled regardless of the value.
                graph.FillEllipse(brush, new Rectangle(ThermometerBarFixed.Left + offset.X, ThermometerBarFixed.Top + offset.Y, ThermometerBarFixed.Width, ThermometerBarFixed.Height));
                // When minimum is not below maximum, no bar is drawn, which also avoids dividing
                // by zero below.
                if (minimum < maximum)
                {
                    // NaN is drawn as an empty bar, and clamping keeps the bar inside
                    // ThermometerBar.
                    if (double.IsNaN(value))
                        value = minimum;
                    if (value > maximum)
                        value = maximum;
                    if (value < minimum)
                        value = minimum;
                    // With a bar height of 100, a range of 0 to 50 and a value of 20, the height
                    // is 100 × 20 / 50 = 40 pixels; fractions are truncated by the int cast.
                    var destinationHeight = (int)(ThermometerBar.Height * (value - minimum) / (maximum - minimum));
                    // The bar grows upward from ThermometerBar's bottom edge.
                    graph.FillRectangle(brush, new Rectangle(ThermometerBar.Left + offset.X, ThermometerBar.Bottom + offset.Y - destinationHeight, ThermometerBar.Width, destinationHeight));
                }
                // The frame image is disposed at the end of this block, and a null image skips the
                // frame.
                using (var image = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.GeneralImages.ThermometerFrame)
                {
                    if (image != null)
                    {
                        // A recoloured copy is built from the Replace setting and the inactive
                        // colour, then drawn at its own size at offset and disposed straight
                        // after.
                        using (var coloredImage = GetColorSubstitution(image, NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.Replace, inactive, true))
                        {
                            graph.DrawImage(coloredImage, offset.X, offset.Y);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
