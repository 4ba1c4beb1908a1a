/*
 * Renders a background image into a new premultiplied 32-bit bitmap the size of the given bounds,
 * following the WinForms ImageLayout modes, and makes recolored or rotated copies of an image.
 * GetBackgroundImage either fills the clip area with a tiled texture brush or asks
 * CalculateImageBounds where the image goes, paints the back color and draws the whole image or
 * just its visible part. The copy methods allocate a same-size bitmap and hand its Graphics to the
 * matching DrawImage helper of this class. Every returned bitmap is new, so disposing it falls to
 * the caller.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    public static partial class Drawing
    {
        #region Image Drawing

        /// <summary>
        /// Returns null when image is null or either bounds or clipRect has no area. Bounds only
        /// sets the output bitmap's size; all drawing is limited to clipRect, given in bitmap
        /// coordinates.
        /// </summary>
        public static Image GetBackgroundImage(Image image, Color backColor, ImageLayout backgroundImageLayout, Rectangle bounds, Rectangle clipRect, Point scrollOffset, RightToLeft rightToLeft)
        {
            Image img = null;
            if (image != null && bounds.Width > 0 && bounds.Height > 0 && (clipRect.Width > 0 && clipRect.Height > 0))
            {
                // Every branch below returns this bitmap, so it is never left undisposed inside
                // the method.
                var bmp = new Bitmap(bounds.Width, bounds.Height, PixelFormat.Format32bppPArgb);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    if (backgroundImageLayout == ImageLayout.Tile)
                    {
                        using (TextureBrush textureRight = new TextureBrush(image, WrapMode.Tile))
                        {
                            // TextureBrush.Transform hands back a copy, which is why the changed
                            // matrix is assigned back after translating.
                            Matrix matrix = textureRight.Transform;

                            // Shifting the texture by the scroll offset keeps the tile pattern
                            // attached to scrolled content instead of the visible area.
                            bool isScrolled = (scrollOffset != Point.Empty);
                            if (isScrolled)
                                matrix.Translate(scrollOffset.X, scrollOffset.Y);

                            textureRight.Transform = matrix;

                            // Tiling paints no back color, so transparent image pixels stay
                            // transparent in the result.
                            g.FillRectangle(textureRight, clipRect);
                            img = bmp;
                        }
                        return img;
                    }

                    // we dont need to handle tiling

                    // calculating image bounds
                    Rectangle imgRectangle = CalculateImageBounds(bounds, image, backgroundImageLayout);

                    // Right-to-left with no layout moves the image to the clip area's right edge;
                    // a 50-pixel-wide image at X 0 in a 200-pixel clip goes to X 150.
                    if (rightToLeft == RightToLeft.Yes && backgroundImageLayout == ImageLayout.None)
                    {
                        imgRectangle.X = imgRectangle.X + (clipRect.Width - imgRectangle.Width);
                    }

                    using (var solidBrush = new SolidBrush(backColor))
                    {
                        g.FillRectangle(solidBrush, clipRect);
                    }
                    // True when any part of the image rectangle lies outside the clip area, which
                    // decides whether only a visible part is drawn.
                    bool currentImageMoreThanRectangle = !clipRect.Contains(imgRectangle);

                    bool isStretchOrZoom = backgroundImageLayout == ImageLayout.Stretch || backgroundImageLayout == ImageLayout.Zoom;
                    if (currentImageMoreThanRectangle)
                    {
                        if (isStretchOrZoom)
                        {
                            // The whole source image is drawn scaled into the part of its
                            // rectangle that lies inside the clip area.
                            imgRectangle.Intersect(clipRect);
                            g.DrawImage(image, imgRectangle);
                            img = bmp;
                            return img;
                        }
                        if (backgroundImageLayout == ImageLayout.None)
                        {
                            // The image rectangle is made relative to the clip origin, and the
                            // source region starts at the image's top-left; a 300x300 image with
                            // clip (10,10,100,100) gives destination (10,10,100,100) and source
                            // (0,0,100,100), copied unscaled because the unit is pixels.
                            imgRectangle.Offset(clipRect.Location);
                            Rectangle visibleRectangle = imgRectangle;
                            visibleRectangle.Intersect(clipRect);
                            Rectangle sourceRectangle = new Rectangle(Point.Empty, visibleRectangle.Size);
                            g.DrawImage(image, visibleRectangle, sourceRectangle.X, sourceRectangle.Y, sourceRectangle.Width, sourceRectangle.Height, GraphicsUnit.Pixel);
                            img = bmp;
                            return img;
                        }
                        Rectangle visibleArea = imgRectangle;
                        visibleArea.Intersect(clipRect);
                        // The source offset is how far the visible area starts inside the image
                        // rectangle; image rect (20,30,300,200) with clip (50,50,100,100) gives
                        // source (30,20,100,100).
                        Rectangle sourceArea = new Rectangle(new Point(visibleArea.X - imgRectangle.X, visibleArea.Y - imgRectangle.Y), visibleArea.Size);
                        g.DrawImage(image, visibleArea, sourceArea.X, sourceArea.Y, sourceArea.Width, sourceArea.Height, GraphicsUnit.Pixel);
                        img = bmp;
                        return img;
                    }
                    using (ImageAttributes imageAttr = new ImageAttributes())
                    {
                        // Mirroring at the edges makes scaled drawing sample real image pixels at
                        // the border instead of blending with empty space.
                        imageAttr.SetWrapMode(WrapMode.TileFlipXY);
                        g.DrawImage(image, imgRectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttr);
                        img = bmp;
                    }
                }
            }
            return img;
        }

        /// <summary>
        /// Starts from bounds, so a null image returns bounds unchanged, and Tile and Stretch keep
        /// the bounds' size and location.
        /// </summary>
        public static Rectangle CalculateImageBounds(Rectangle bounds, Image image, ImageLayout imageLayout)
        {
            Rectangle res = bounds;
            if (image != null)
            {
                switch (imageLayout)
                {
                    case ImageLayout.None:
                        // The location stays at bounds and only the size becomes the image's own.
                        res.Size = image.Size;
                        break;
                    case ImageLayout.Center:
                        res.Size = image.Size;
                        Size size = bounds.Size;
                        // Centering is measured from 0, not bounds.X, and happens only along an
                        // axis where bounds are larger; bounds 200x100 with a 50x40 image gives X
                        // 75, Y 30, while a larger image keeps bounds' coordinate.
                        if (size.Width > res.Width)
                        {
                            res.X = (size.Width - res.Width) / 2;
                        }
                        if (size.Height > res.Height)
                        {
                            res.Y = (size.Height - res.Height) / 2;
                        }
                        break;
                    case ImageLayout.Tile:
                    case ImageLayout.Stretch:
                        res.Size = bounds.Size;
                        break;
                    case ImageLayout.Zoom:
                        float widthRatio = ((float)bounds.Width) / ((float)image.Size.Width);
                        float heightRatio = ((float)bounds.Height) / ((float)image.Size.Height);
                        // The smaller ratio wins so the whole image fits; bounds 200x100 and image
                        // 400x100 give ratios 0.5 and 1.0, so width 200 and height (int)(50 + 0.5)
                        // = 50.
                        if (widthRatio < heightRatio)
                        {
                            res.Width = bounds.Width;
                            res.Height = (int)((image.Size.Height * widthRatio) + 0.5);
                        }
                        else
                        {
                            res.Height = bounds.Height;
                            res.Width = (int)((image.Size.Width * heightRatio) + 0.5);
                        }
                        // Centering within bounds happens only for a non-negative origin; the
                        // example above then gets X 0 and Y 25.
                        if (bounds.X >= 0)
                        {
                            res.X = (bounds.Width - res.Width) / 2;
                        }
                        if (bounds.Y >= 0)
                        {
                            res.Y = (bounds.Height - res.Height) / 2;
                        }
                        break;
                }
            }
            return res;
        }

        #endregion

        #region Image Copy

        /// <summary>
        /// Each copy method returns null for null input, otherwise a same-size premultiplied bitmap
        /// drawn by its DrawImage helper; the Graphics is disposed before returning, so drawing is
        /// finished.
        /// </summary>
        public static Image GetImageInvert(this Image original)
        {
            if (original == null)
                return null;
            var copy = new Bitmap(original.Width, original.Height, PixelFormat.Format32bppPArgb);
            using (Graphics g = Graphics.FromImage(copy))
            {
                Drawing.DrawImageInvert(g, original);
            }
            return copy;
        }

        public static Image GetImageMonochrome(this Image original)
        {
            if (original == null)
                return null;
            var copy = new Bitmap(original.Width, original.Height, PixelFormat.Format32bppPArgb);
            using (Graphics g = Graphics.FromImage(copy))
            {
                Drawing.DrawImageMonochrome(g, original);
            }
            return copy;
        }

        public static Image GetImageDisabled(this Image original)
        {
            if (original == null)
                return null;
            var copy = new Bitmap(original.Width, original.Height, PixelFormat.Format32bppPArgb);
            using (Graphics g = Graphics.FromImage(copy))
            {
                Drawing.DrawImageDisabled(g, original);
            }
            return copy;
        }

        public static Image GetImageGray(this Image original)
        {
            if (original == null)
                return null;
            Image copy = new Bitmap(original.Width, original.Height, PixelFormat.Format32bppPArgb);
            using (Graphics g = Graphics.FromImage(copy))
            {
                Drawing.DrawImageGray(g, original);
            }
            return copy;
        }

        public static Image GetImageGrayDark(this Image original)
        {
            if (original == null)
                return null;
            Image copy = new Bitmap(original.Width, original.Height, PixelFormat.Format32bppPArgb);
            using (Graphics g = Graphics.FromImage(copy))
            {
                Drawing.DrawImageGrayDark(g, original);
            }
            return copy;
        }

        /// <summary>
        /// The canvas keeps the original width and height whatever the angle.
        /// </summary>
        public static Image GetImageRotated(this Image original, float angle)
        {
            if (original == null)
                return null;
            Image copy = new Bitmap(original.Width, original.Height, PixelFormat.Format32bppPArgb);
            using (Graphics g = Graphics.FromImage(copy))
            {
                Drawing.DrawImageRotated(g, original, angle);
            }
            return copy;
        }

        #endregion Image Copy
    }
}
