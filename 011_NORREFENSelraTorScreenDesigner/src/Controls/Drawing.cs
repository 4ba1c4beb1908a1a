/*
 * Builds image effects and window captures for the designer's controls. Four shared, read-only
 * colour matrices (gray, dark gray, monochrome, invert) are exposed through properties. The scale,
 * opacity and capture methods each draw into a fresh 32bpp premultiplied bitmap and hand it to the
 * caller. GetTranslationColorMatrix builds a matrix that maps one colour to another. The contrast,
 * invert and outline-text methods pass their work to other helpers. The static matrices are the
 * only shared state, and none of the methods has to be called before another.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
   #region Class(es)

   public static partial class Drawing
   {
      #region Field(s)

      // StringOffsetLeft, StringOffset, NumberRectangle, ThermometerSize, ThermometerBar and
      // ThermometerBarFixed are set once, in Functions.cs (the values the controls draw with).
      public const Int32            StringOffsetTop    = 4;

      /// <summary>
      /// In a GDI+ ColorMatrix, row i holds the weights of input channel i and column j is output
      /// channel j. Each of the first three rows puts one weight in all three output columns, so R,
      /// G and B come out equal and the pixel turns gray. A white pixel gives 0.299 + 0.587 + 0.114
      /// = 1 in every channel, and alpha passes through unchanged.
      /// </summary>
      private static readonly System.Drawing.Imaging.ColorMatrix
                                    colorMatrixGray    = new System.Drawing.Imaging.ColorMatrix (new Single[][]
                                                                                                 {
                                                                                                    new Single[]{ 0.299f, 0.299f, 0.299f, 0, 0},
                                                                                                    new Single[]{ 0.587f, 0.587f, 0.587f, 0, 0},
                                                                                                    new Single[]{ 0.114f, 0.114f, 0.114f, 0, 0},
                                                                                                    new Single[]{      0,      0,      0, 1, 0},
                                                                                                    new Single[]{      0,      0,      0, 0, 1},
                                                                                                 });
      /// <summary>
      /// Like colorMatrixGray, each row writes the same weight to all three colour outputs, so the
      /// result is gray. These weights add up to 0.455 instead of 1, so a white pixel comes out at
      /// about 0.455 in each channel, which is a darker gray.
      /// </summary>
      private static readonly System.Drawing.Imaging.ColorMatrix
                                    colorMatrixGrayDark= new System.Drawing.Imaging.ColorMatrix (new System.Single[][]
                                                                                                 {
                                                                                                    new Single[]{ 0.149f, 0.149f, 0.149f, 0.0f, 0.5f },
                                                                                                    new Single[]{ 0.192f, 0.192f, 0.192f, 0.0f, 0.5f },
                                                                                                    new Single[]{ 0.114f, 0.114f, 0.114f, 0.0f, 0.5f },
                                                                                                    new Single[]{      0,      0,      0, 1.0f, 0.0f},
                                                                                                    new Single[]{      0,      0,      0, 0.0f, 1.0f},
                                                                                                 });
      /// <summary>
      /// Columns 0 to 2 hold the same value in every row, so the red, green and blue outputs always
      /// match and the image comes out gray.
      /// </summary>
      private static readonly System.Drawing.Imaging.ColorMatrix
                                    colorMatrixMonochrome
                                                       = new System.Drawing.Imaging.ColorMatrix (new Single[][]
                                                                                                 {
                                                                                                    new Single[]{ 0.299f, 0.299f, 0.299f, 0.0f, 0.0f},
                                                                                                    new Single[]{ 0.587f, 0.587f, 0.587f, 0.0f, 0.0f},
                                                                                                    new Single[]{ 0.114f, 0.114f, 0.114f, 0.0f, 0.0f},
                                                                                                    new Single[]{ 0.299f, 0.299f, 0.299f, 1.0f, 0.0f},
                                                                                                    new Single[]{ 0.587f, 0.587f, 0.587f, 0.0f, 1.0f},
                                                                                                 });
      /// <summary>
      /// Each colour channel is multiplied by -1, and the last (translation) row then adds 1, so
      /// each channel becomes 1 minus itself. For example, 0.2 becomes 0.8. Alpha is left as it is.
      /// </summary>
      private static readonly System.Drawing.Imaging.ColorMatrix
                                    colorMatrixInvert  = new System.Drawing.Imaging.ColorMatrix (new Single[][]
                                                                                                 {
                                                                                                    new Single[]{ -1.0f,  0.0f,  0.0f, 0.0f, 0.0f},
                                                                                                    new Single[]{  0.0f, -1.0f,  0.0f, 0.0f, 0.0f},
                                                                                                    new Single[]{  0.0f,  0.0f, -1.0f, 0.0f, 0.0f},
                                                                                                    new Single[]{  0.0f,  0.0f,  0.0f, 1.0f, 0.0f},
                                                                                                    new Single[]{  1.0f,  1.0f,  1.0f, 0.0f, 1.0f},
                                                                                                 });

      #endregion Field(s)


      #region Property(ies) / Indexer(s)

      /// <summary>
      /// This property and the three after it return the same static instance on every call.
      /// ColorMatrix has setters, so a caller that changes the returned matrix changes it for every
      /// other user. Copy it before making any change.
      /// </summary>
      public static System.Drawing.Imaging.ColorMatrix
                                    ColorMatrixGray
      {
         get
         {
            return Drawing.colorMatrixGray;
         }
      }
      public static System.Drawing.Imaging.ColorMatrix
                                    ColorMatrixGrayDark
      {
         get
         {
            return Drawing.colorMatrixGrayDark;
         }
      }
      public static System.Drawing.Imaging.ColorMatrix
                                    ColorMatrixMonochrome
      {
         get
         {
            return Drawing.colorMatrixMonochrome;
         }
      }
      public static System.Drawing.Imaging.ColorMatrix
                                    ColorMatrixInvert
      {
         get
         {
            return Drawing.colorMatrixInvert;
         }
      }

      #endregion Property(ies) / Indexer(s)


      #region Indication

            #region Method(s)

      /// <summary>
      /// Scales by a percentage, so 100 means full size. The result is a new bitmap, even at 100,
      /// and the original is never disposed here; the caller owns both. For example, a 200×100
      /// image at 50 gives a 100×50 bitmap.
      /// </summary>
      public static System.Drawing.Image
                                    SetImageScale            ( this System.Drawing.Image   original,
                                                               Single                      percent)
      {
         Int32                      newWidth, originalWidth;
         Int32                      newHeight, originalHeight;
         // A null image passes straight through as null.
         Boolean                    originalIsNull           = original == null;
         System.Drawing.Image       newImage                 = null;

         if (originalIsNull)
         {
            newImage                = null;
         }
         else
         {
            Boolean                 percentIsZeroOrLess      = percent <= 0f;

            // A percent of zero or less returns the very same instance, not a copy. Callers that
            // dispose the result must check whether they got the original back.
            if (percentIsZeroOrLess)
            {
               newImage             = original;
            }
            else
            {
               // Turns the percentage into a factor, so 50 becomes 0.5.
               percent /= 100f;
               originalWidth        = original.Width;
               originalHeight       = original.Height;
               // The cast truncates toward zero. For example, a width of 3 at 50 percent gives 1,
               // not 2.
               newWidth             = (Int32) (originalWidth    * percent);
               newHeight            = (Int32) (originalHeight   * percent);

               // The premultiplied-alpha format matches the bitmaps made by the opacity and
               // capture methods.
               System.Drawing.Image resized                  = new System.Drawing.Bitmap (newWidth, newHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

               using (System.Drawing.Graphics
                                    graphics                 = System.Drawing.Graphics.FromImage (resized))
               {
                  // Bilinear interpolation smooths the pixels as they are resampled. The source
                  // rectangle covers the whole original, so the entire image is stretched or
                  // shrunk into the new size.
                  graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                  graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                  graphics.DrawImage (original, new System.Drawing.Rectangle (0, 0, newWidth, newHeight), new System.Drawing.Rectangle (0, 0, originalWidth, originalHeight), GraphicsUnit.Pixel);
               }

               newImage             = resized;
            }
         }

         return newImage;
      }

            #endregion Method(s)

      #endregion Indication

      #region Effect

            #region Method(s)

      /// <summary>
      /// Returns a new bitmap the same size as the original, with every pixel's alpha multiplied by
      /// the opacity. Even an opacity of 1 makes a copy. A null image gives null.
      /// </summary>
      public static System.Drawing.Image
                                    SetImageOpacity      ( this System.Drawing.Image      original,
                                                           Single                         opacity)
      {
         Boolean                    originalIsNull       = original == null;
         System.Drawing.Image       opaque;

         if (originalIsNull)
         {
            opaque               = null;
         }
         else
         {
            // Clamps the opacity into the 0 to 1 range, so -0.3 acts as 0 (fully transparent) and
            // 1.5 acts as 1 (unchanged).
            if (opacity < 0f)
            {
               opacity           = 0f;
            }

            if (opacity > 1f)
            {
               opacity           = 1f;
            }

            opaque               = new System.Drawing.Bitmap (original.Width, original.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            using (System.Drawing.Graphics
                                 graphics             = System.Drawing.Graphics.FromImage (opaque))
            {
               System.Drawing.Imaging.ColorMatrix
                                 opacityMatrix        = new System.Drawing.Imaging.ColorMatrix ();

               // A new ColorMatrix starts as the identity, so only the alpha diagonal changes.
               // With 0.5, a pixel of alpha 255 is drawn at about 128.
               opacityMatrix.Matrix33 = opacity;

               using (System.Drawing.Imaging.ImageAttributes
                                 opacityAttributes    = new System.Drawing.Imaging.ImageAttributes ())
               {
                  // ColorAdjustType.Bitmap limits the matrix to bitmap drawing, and that is the
                  // only kind of drawing done with these attributes.
                  opacityAttributes.SetColorMatrix (opacityMatrix,
                                                    System.Drawing.Imaging.ColorMatrixFlag.Default,
                                                    System.Drawing.Imaging.ColorAdjustType.Bitmap);

                  graphics.DrawImage (original,
                                      new System.Drawing.Rectangle (0,
                                                                    0,
                                                                    opaque.Width,
                                                                    opaque.Height),
                                      0,
                                      0,
                                      original.Width,
                                      original.Height,
                                      System.Drawing.GraphicsUnit.Pixel,
                                      opacityAttributes);
               }
            }
         }

         return opaque;
      }

            #endregion Method(s)

      #endregion Effect


      #region Capturing

            #region Method(s)

      /// <summary>
      /// Returns a new bitmap of the control's pixels, or null if there is no control, no handle,
      /// an empty window rectangle, or any exception. When wholeArea is true, the control paints
      /// itself into a bitmap of its own Width and Height. Otherwise the window is printed into a
      /// bitmap the size of its screen rectangle. The caller owns the returned bitmap.
      /// </summary>
      public static System.Drawing.Image
                                 CaptureControl       ( System.Windows.Forms.Control   control ,
                                                        Boolean                        wholeArea)
      {
         // Reading Handle on a Windows Forms control whose handle has not been created yet makes
         // the control create it.
         Boolean                 controlIsMissing             = control == null || control.Handle == IntPtr.Zero;
         System.Drawing.Image    result                       = null;
         Boolean                 areaIsWhole;

         if (controlIsMissing)
         {
            return result;
         }

         areaIsWhole             = wholeArea;

         if (areaIsWhole)
         {
            IntPtr               hdcDest                      = IntPtr.Zero;
            System.Drawing.Graphics
                                 windowGraphics               = null;

            try
            {
               // The bitmap is sized from the control's Width and Height, so anything the control
               // paints beyond those bounds is cut off.
               System.Drawing.Bitmap
                                 windowBitmap                 = new System.Drawing.Bitmap (control.Width,
                                                                                           control.Height,
                                                                                           System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

               windowGraphics    = System.Drawing.Graphics.FromImage (windowBitmap);
               // GetHdc locks the Graphics object until the device context is released. The
               // finally block therefore releases it before Dispose, including when SendMessage
               // throws.
               hdcDest           = windowGraphics.GetHdc ();

               // WM_PRINT with PRF_NONCLIENT | PRF_CLIENT | PRF_ERASEBKGND | PRF_CHILDREN
               NativeMethods.SendMessage (new HandleRef (control, control.Handle),
                                          791u,
                                          hdcDest,
                                          30L);

               result            = windowBitmap;
            }
            catch
            {
               result            = null;
            }
            finally
            {
               Boolean           hdcDestNeedsRelease;
               Boolean           windowGraphicsIsNull = windowGraphics == null;
               Boolean           windowUsed           = windowGraphicsIsNull == false;

               // If Graphics.FromImage never succeeded, there is nothing to release or dispose.
               if (windowUsed)
               {
                  hdcDestNeedsRelease  = hdcDest != IntPtr.Zero;

                  if (hdcDestNeedsRelease)
                  {
                     windowGraphics.ReleaseHdcInternal (hdcDest);
                  }

                  windowGraphics.Dispose ();
               }
            }

            return result;
         }

         // Used as the buffer that GetWindowRect fills.
         System.Drawing.Rectangle
                              rectangle                     = new System.Drawing.Rectangle ();

         try
         {
            // GetWindowRect writes left, top, right, bottom in that order. In a Rectangle those
            // land in X, Y, Width and Height, so Width and Height hold the right and bottom edges
            // until the lines below subtract.
            NativeMethods.GetWindowRect (new HandleRef (control, control.Handle), ref rectangle);

            Boolean              heightIsZero;
            Boolean              widthIsZero;

            // Turns the edges into a size. For example, left 100 and right 400 give a width of
            // 300, and top 50 and bottom 250 give a height of 200.
            rectangle.Width      = rectangle.Width - rectangle.X;
            rectangle.Height     = rectangle.Height - rectangle.Y;
            widthIsZero          = rectangle.Width <= 0;
            // Despite its name, this flag is true when either the width or the height is zero or
            // negative, and then no bitmap is made.
            heightIsZero         = widthIsZero || rectangle.Height <= 0;

            if (heightIsZero)
            {
               result            = null;
               return result;
            }
         }
         catch
         {
            result               = null;
            return result;
         }

         try
         {
            // Sized to the window rectangle so that PrintWindow's output, which includes the
            // non-client area, fits exactly.
            System.Drawing.Bitmap
                                 finalBitmap                  = new System.Drawing.Bitmap (rectangle.Width,
                                                                                           rectangle.Height,
                                                                                           System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            using (System.Drawing.Graphics
                                 finalGraphics                = System.Drawing.Graphics.FromImage (finalBitmap))
            {
               finalGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

               // The device context is released inside the using block because the Graphics object
               // must not be disposed while its HDC is still held.
               IntPtr            hdc                          = finalGraphics.GetHdc ();

               // Whole window, non-client area included, to match the window rectangle
               NativeMethods.PrintWindow (new HandleRef (control, control.Handle), hdc, 0u);

               finalGraphics.ReleaseHdc (hdc);
            }

            result               = finalBitmap;
         }
         catch
         {
            result               = null;
         }

         return result;
      }

            #endregion Method(s)

      #endregion Capturing

      #region Color

            #region Method(s)

      /// <summary>
      /// Returns a matrix that recolours pixels: any pixel equal to originColor is mapped to
      /// newColor. For example, with origin (100, 50, 50) the channel sum is 200. A new colour of
      /// (200, 100, 0) gives factors 1, 0.5 and 0, so the origin pixel's red comes out as 200 × 1 =
      /// 200 and its green as 200 × 0.5 = 100. Colours are normalised to 0 to 1 on both sides, so
      /// the ratio is the same at either scale.
      /// </summary>
      public static System.Drawing.Imaging.ColorMatrix
                                    GetTranslationColorMatrix( System.Drawing.Color  originColor,
                                                               System.Drawing.Color  newColor)
      {
         var                   red      = 0f;
         var                   green    = 0f;
         var                   blue     = 0f;
         var                   result   = new System.Drawing.Imaging.ColorMatrix ();

         // For equal colours, the untouched new ColorMatrix, which is the identity, leaves every
         // pixel as it is.
         if (newColor.Equals (originColor))
         {
            return result;
         }

         // Each new channel is divided by the sum of the origin's channels. An origin of pure
         // black has a zero sum, so it shifts every pixel by the new colour instead. Example: origin
         // (100, 50, 50) and new red 200 give 200 / 200 = 1.
         if (originColor.R + originColor.G + originColor.B == 0)
         {
            // Row 4 is the translation row, so each channel gets the new colour's share added, as
            // a fraction of 255.
            result.Matrix40   = newColor.R / 255f;
            result.Matrix41   = newColor.G / 255f;
            result.Matrix42   = newColor.B / 255f;
            return result;
         }
         red                  = (float) newColor.R / (float) (originColor.R + originColor.G + originColor.B);
         green                = (float) newColor.G / (float) (originColor.R + originColor.G + originColor.B);
         blue                 = (float) newColor.B / (float) (originColor.R + originColor.G + originColor.B);
         // Each output column gets the same factor in all three input rows. So output red equals
         // the factor times the sum of the pixel's R, G and B, which is why an input equal to the
         // origin reproduces newColor.
         result.Matrix00      = red;
         result.Matrix10      = red;
         result.Matrix20      = red;
         result.Matrix01      = green;
         result.Matrix11      = green;
         result.Matrix21      = green;
         result.Matrix02      = blue;
         result.Matrix12      = blue;
         result.Matrix22      = blue;

         return result;
      }
      /// <summary>
      /// Returns whatever ColorHelper.GetContrastColor gives for the same colour. Unlike
      /// GetInvertColor, this one is not an extension method.
      /// </summary>
      public static System.Drawing.Color
                                    GetContrastColor ( System.Drawing.Color color)
      {
         return ColorHelper.GetContrastColor (color);
      }
      /// <summary>
      /// Extension form that forwards to ColorHelper.GetInvertColor and returns its result
      /// unchanged.
      /// </summary>
      public static System.Drawing.Color
                                    GetInvertColor (   this System.Drawing.Color   color )
      {
         return ColorHelper.GetInvertColor (color);
      }

            #endregion Method(s)

      #endregion Color

      #region Font

      /// <summary>
      /// Shorter form of DrawStringOutline that fixes the last three arguments of the full
      /// overload. It returns the size that the full overload reports.
      /// </summary>
      public static SizeF DrawStringOutline(this Graphics graph,
                         string value,
                         Font font,
                         Color foreColor,
                         Color outlineColor,
                         ContentAlignment textAlignment,
                         RectangleF rect,
                         bool showGlow = false)
      {
         // Passes true, false, false for the three trailing parameters. To change them, call the
         // full overload directly rather than editing this forwarder, which other callers share.
         return DrawStringOutline(graph, value, font, foreColor, outlineColor, textAlignment, rect, showGlow, true,
            false, false);
      }

      #endregion Font
   }

   #endregion Class(es)
}
