/*
 * Helpers that build bitmaps and outline paths for drawing controls. GetMergedImage stacks two
 * images, centred, on a canvas as large as the larger of them, optionally overlaying a recoloured
 * copy of each. GetColorSubstitution makes that recoloured copy through a color matrix.
 * GetRoundedRect and GetCapsule build closed GraphicsPath outlines, with rounded rectangles
 * falling back to capsules when the radius is too large. The alignment methods convert between
 * StringAlignment, ContentAlignment and StringFormat.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    public static partial class Drawing
    {
        public static Image GetMergedImage(Image first, Image second, bool skipGray = false)
        {
            // Point.Empty means the second image gets no extra shift from the centred position.
            return GetMergedImage(first, second, Point.Empty, skipGray);
        }

        public static Image GetMergedImage(Image first, Image second, Point offset, bool skipGray = false)
        {
            // Passing Color.Empty for both colours makes the IsEmpty checks in the full overload
            // fail, so no substitution layer is drawn.
            return GetMergedImage(first, second, Color.Empty, Color.Empty, offset, skipGray);
        }

        public static Image GetMergedImage(Image first, Image second, Color replaceColor, Color fillColor, Point offset, bool skipGray = false)
        {
            // The same fill colour is used for the substitution layer of both images.
            return GetMergedImage(first, second, replaceColor, fillColor, fillColor, offset, skipGray);
        }

        /// <summary>
        /// Width and height of the canvas are maximised separately: a 16x32 first image and a 24x20
        /// second give a 24x32 canvas. Either image may be null, but if both are, null is returned.
        /// The first image is painted before the second, so the second covers it where they
        /// overlap. A recolouring layer is drawn only when both replaceColor and that image's fill
        /// colour are non-empty, and it is painted over the unchanged image rather than replacing
        /// it.
        /// </summary>
        public static Image GetMergedImage(Image first, Image second, Color replaceColor, Color fillColor1, Color fillColor2, Point offset, bool skipGray = false)
        {
            int maxWidth = 0, maxHeight = 0;
            Image returnImage = null;

            if (first == null && second == null)
            {
                return returnImage;
            }

            if (first != null)
            {
                maxWidth = first.Size.Width;
                maxHeight = first.Size.Height;
            }

            if (second != null)
            {
                if (maxWidth < second.Width)
                {
                    maxWidth = second.Width;
                }

                if (maxHeight < second.Height)
                {
                    maxHeight = second.Height;
                }
            }

            // Premultiplied 32-bit ARGB keeps transparency; the caller owns and must dispose the
            // returned bitmap.
            returnImage = new System.Drawing.Bitmap(maxWidth, maxHeight, PixelFormat.Format32bppPArgb);
            using (var gfx = Graphics.FromImage(returnImage))
            {
                if (first != null)
                {
                    // Both images are drawn into the full canvas rectangle centred, so a smaller
                    // image is padded equally on each side.
                    DrawImage(gfx, first, new Rectangle(0, 0, maxWidth, maxHeight), ContentAlignment.MiddleCenter, Point.Empty);
                    if (!replaceColor.IsEmpty && !fillColor1.IsEmpty)
                    {
                        DrawImage(gfx, first.GetColorSubstitution(replaceColor, fillColor1, skipGray), new Rectangle(0, 0, maxWidth, maxHeight), ContentAlignment.MiddleCenter, Point.Empty);
                    }
                }
                if (second != null)
                {
                    // The offset applies only to the second image, shifting it from its centred
                    // position.
                    DrawImage(gfx, second, new Rectangle(0, 0, maxWidth, maxHeight), ContentAlignment.MiddleCenter, offset);
                    if (!replaceColor.IsEmpty && !fillColor2.IsEmpty)
                    {
                        DrawImage(gfx, second.GetColorSubstitution(replaceColor, fillColor2, skipGray), new Rectangle(0, 0, maxWidth, maxHeight), ContentAlignment.MiddleCenter, offset);
                    }
                }
            }
            return returnImage;
        }

        /// <summary>
        /// Returns null for a null image. The original is drawn once through a color matrix built
        /// from the two colours into a same-sized bitmap. When the destination colour is not fully
        /// opaque, its alpha becomes an opacity factor: A = 128 gives 128 / 255, about 0.5.
        /// </summary>
        public static Image GetColorSubstitution(this Image original, Color sourceColor, Color destinationColor, bool skipGray = false)
        {
            Image returnImage = null;
            if (original == null)
            {
                return returnImage;
            }

            using (Image bmp = new System.Drawing.Bitmap(original.Width, original.Height, PixelFormat.Format32bppPArgb))
            {
                using (Graphics g = System.Drawing.Graphics.FromImage(bmp))
                {
                    using (System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes())
                    {
                        // With skipGray set, ColorMatrixFlag.SkipGrays leaves gray pixels
                        // unaltered by the matrix.
                        attributes.SetColorMatrix(GetTranslationColorMatrix(sourceColor, destinationColor), skipGray ? ColorMatrixFlag.SkipGrays : ColorMatrixFlag.Default);
                        g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);
                        if (destinationColor.A < 255)
                        {
                            returnImage = SetImageOpacity(bmp, (float)destinationColor.A / 255);
                        }
                        else
                        {
                            // The working bitmap is disposed when the using block ends, so a clone
                            // is what gets returned.
                            returnImage = bmp.Clone() as Image;
                        }
                    }
                }
            }
            return returnImage;
        }

        /// <summary>
        /// A radius of zero or less gives a plain rectangle. A radius of at least half the shorter
        /// side would make the corner arcs overlap, so a capsule is returned instead: a 40x20
        /// rectangle with radius 10 becomes a capsule, while radius 6 gives arcs 12 units across.
        /// </summary>
        public static GraphicsPath GetRoundedRect(RectangleF baseRect, float radius)
        {
            if (radius <= 0.0F)
            {
                var mPath = new GraphicsPath();
                mPath.AddRectangle(baseRect);
                mPath.CloseFigure();
                return mPath;
            }
            else if (radius >= (Math.Min(baseRect.Width, baseRect.Height)) / 2.0)
            {
                return GetCapsule(baseRect);
            }
            else
            {
                // Each corner arc lies in a square of side 2r placed in that corner; the arcs are
                // added clockwise and GDI+ joins consecutive arcs with straight lines.
                float diameter = radius * 2.0F;
                SizeF sizeF = new SizeF(diameter, diameter);
                RectangleF arc = new RectangleF(baseRect.Location, sizeF);
                GraphicsPath path = new GraphicsPath();

                // top left arc  
                path.AddArc(arc, 180, 90);

                // top right arc  
                arc.X = baseRect.Right - diameter;
                path.AddArc(arc, 270, 90);

                // bottom right arc  
                arc.Y = baseRect.Bottom - diameter;
                path.AddArc(arc, 0, 90);

                // bottom left arc 
                arc.X = baseRect.Left;
                path.AddArc(arc, 90, 90);

                // Closing the figure adds the left edge from the bottom-left arc back to the
                // top-left arc.
                path.CloseFigure();
                return path;
            }
        }

        /// <summary>
        /// The shorter side sets the diameter of two half-circle end caps. A wide rectangle gets
        /// caps on the left (90 to 270 degrees) and right (270 to 90), a tall one on the top (180
        /// to 360) and bottom (0 to 180). A square gives an ellipse, which is a circle.
        /// </summary>
        public static GraphicsPath GetCapsule(RectangleF baseRect)
        {
            float diameter;
            RectangleF arc;
            GraphicsPath path = new GraphicsPath();
            try
            {
                if (baseRect.Width > baseRect.Height)
                {
                    // return horizontal capsule 
                    diameter = baseRect.Height;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    path.AddArc(arc, 90, 180);
                    arc.X = baseRect.Right - diameter;
                    path.AddArc(arc, 270, 180);
                }
                else if (baseRect.Width < baseRect.Height)
                {
                    // return vertical capsule 
                    diameter = baseRect.Width;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    path.AddArc(arc, 180, 180);
                    arc.Y = baseRect.Bottom - diameter;
                    path.AddArc(arc, 0, 180);
                }
                else
                {
                    // return circle 
                    path.AddEllipse(baseRect);
                }
            }
            catch
            {
                // Any exception from building the arcs falls back to an ellipse filling the
                // rectangle.
                path.AddEllipse(baseRect);
            }
            finally
            {
                // In finally, so the figure is closed on every path, including the fallback.
                path.CloseFigure();
            }
            return path;
        }

        /// <summary>
        /// Only the horizontal position is carried over; the result is always in the middle row. A
        /// value outside the three enum members keeps the MiddleLeft default.
        /// </summary>
        public static ContentAlignment ContentAlignmentFromStringAlignment(this StringAlignment alignment)
        {
            StringAlignment lineAlignment = StringAlignment.Near;
            ContentAlignment returnAlignment = ContentAlignment.MiddleLeft;

            lineAlignment = alignment;

            switch (lineAlignment)
            {
                case StringAlignment.Near:
                    {
                        returnAlignment = ContentAlignment.MiddleLeft;
                        break;
                    }
                case StringAlignment.Center:
                    {
                        returnAlignment = ContentAlignment.MiddleCenter;
                        break;
                    }
                case StringAlignment.Far:
                    {
                        returnAlignment = ContentAlignment.MiddleRight;
                        break;
                    }
            }

            return returnAlignment;
        }

        /// <summary>
        /// Each of the nine ContentAlignment values matches exactly one row test, setting
        /// LineAlignment, and one column test, setting Alignment, e.g. BottomRight gives Far and
        /// Far. Values outside the nine keep the StringFormat defaults. The returned StringFormat
        /// is disposable and belongs to the caller.
        /// </summary>
        public static StringFormat ContentAlignmentToStringAlignment(this ContentAlignment contentAlignment)
        {
            StringFormat retValue = new StringFormat();
            if (contentAlignment == ContentAlignment.BottomCenter || contentAlignment == ContentAlignment.BottomLeft || contentAlignment == ContentAlignment.BottomRight)
            {
                retValue.LineAlignment = StringAlignment.Far;
            }

            if (contentAlignment == ContentAlignment.MiddleCenter || contentAlignment == ContentAlignment.MiddleLeft || contentAlignment == ContentAlignment.MiddleRight)
            {
                retValue.LineAlignment = StringAlignment.Center;
            }

            if (contentAlignment == ContentAlignment.TopLeft || contentAlignment == ContentAlignment.TopCenter || contentAlignment == ContentAlignment.TopRight)
            {
                retValue.LineAlignment = StringAlignment.Near;
            }

            if (contentAlignment == ContentAlignment.BottomCenter || contentAlignment == ContentAlignment.MiddleCenter || contentAlignment == ContentAlignment.TopCenter)
            {
                retValue.Alignment = StringAlignment.Center;
            }

            if (contentAlignment == ContentAlignment.BottomLeft || contentAlignment == ContentAlignment.MiddleLeft || contentAlignment == ContentAlignment.TopLeft)
            {
                retValue.Alignment = StringAlignment.Near;
            }

            if (contentAlignment == ContentAlignment.BottomRight || contentAlignment == ContentAlignment.MiddleRight || contentAlignment == ContentAlignment.TopRight)
            {
                retValue.Alignment = StringAlignment.Far;
            }

            return retValue;
        }
    }
}
