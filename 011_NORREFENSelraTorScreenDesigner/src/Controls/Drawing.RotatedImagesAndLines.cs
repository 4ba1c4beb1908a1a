/*
 * Extension methods on Graphics that draw images and lines: an image drawn through the shared
 * ColorMatrixMonochrome with a threshold, an image rotated about its centre through an offscreen
 * bitmap, an unscaled image aligned inside a rectangle with an optional offset, and lines in solid
 * or hard-edged gradient styles. Each method returns without drawing when the destination graphics
 * is null, and disposes the GDI+ objects it creates.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
	public static partial class Drawing
	{
		// ColorMatrixMonochrome is the one in Drawing.cs (one set of members for the partial class).

		public static void DrawImageMonochrome(this Graphics graph, Image original, Point location)
		{
			if (graph == null ||
				original == null)
				return;
			using (var attributes = new ImageAttributes())
			{
				attributes.SetColorMatrix(ColorMatrixMonochrome);
				attributes.SetThreshold(1.0f);
				// The whole source image is drawn at its natural size with its top-left corner at
				// location.
				graph.DrawImage(original, new Rectangle(location.X, location.Y, original.Width, original.Height), 0,
					0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);
			}
		}

		/// <summary>
		/// Draws an image rotated around its central point.
		/// </summary>
		/// <param name="graph">Destination graphics.</param>
		/// <param name="original">Image to draw.</param>
		/// <param name="rotation">Angle of rotation around the central point.</param>
		public static void DrawImageRotated(this Graphics graph, Image original, float rotation)
		{
			DrawImageRotated(graph, original, rotation, Point.Empty);
		}

		/// <summary>
		/// Draws an image rotated around its central point.
		/// </summary>
		/// <param name="graph">Destination graphics.</param>
		/// <param name="original">Image to draw.</param>
		/// <param name="rotation">Angle of rotation around the central point.</param>
		public static void DrawImageRotated(this Graphics graph, Image original, float rotation, Point location)
		{
			if (graph == null ||
				original == null)
				return;
			// The offscreen bitmap has the same size as the source, so rotated corners that fall
			// outside it are clipped; its pixels start transparent.
			using (var image = new Bitmap(original.Width, original.Height, PixelFormat.Format32bppPArgb))
			{
				using (var graphics = Graphics.FromImage(image))
				{
					// Copying the destination's smoothing mode makes the rotated drawing antialias
					// the same way.
					graphics.SmoothingMode = graph.SmoothingMode;
					// These transforms are prepended, so each pixel is moved to put the centre at
					// the origin, rotated, then moved back; for a 100x50 image the pivot is
					// (50,25).
					graphics.TranslateTransform((float)original.Width / 2, (float)original.Height / 2);
					graphics.RotateTransform(rotation);
					graphics.TranslateTransform(-(float)original.Width / 2, -(float)original.Height / 2);

					graphics.DrawImage(original, 0, 0, original.Width, original.Height);
				}
				// The 3-argument overload passes Point.Empty, so the result lands at the
				// destination origin.
				graph.DrawImage(image, location.X, location.Y, image.Width, image.Height);
			}
		}

		public static void DrawImage(this Graphics graph, Image original, RectangleF rect,
			ContentAlignment alignment)
		{
			DrawImage(graph, original, rect, alignment, Point.Empty);
		}

		public static void DrawImage(this Graphics graph, Image original, RectangleF rect,
			ContentAlignment alignment, Point offset)
		{
			if (graph == null)
				return;
			if (rect.IsEmpty ||
				original == null ||
				rect.Height <= 0 ||
				rect.Width <= 0)
				return;
			// The image keeps its own size and is never scaled, so it can extend past rect; enum
			// values not matched below leave it top-left.
			var bounds = new RectangleF(rect.Location, new Size(original.Width, original.Height));
			switch (alignment)
			{
				case ContentAlignment.TopLeft:
					break;
				case ContentAlignment.TopCenter:
					// Centring example: rect X=10, Width=100 and image width 40 give X = 10 + 50 -
					// 20 = 40; TopRight would give 110 - 40 = 70.
					bounds.X += (rect.Width / 2) - (original.Width / 2f);
					break;
				case ContentAlignment.TopRight:
					bounds.X = rect.Right - original.Width;
					break;
				case ContentAlignment.MiddleLeft:
					bounds.Y += (rect.Height / 2) - (original.Height / 2f);
					break;
				case ContentAlignment.MiddleCenter:
					bounds.X += (rect.Width / 2) - (original.Width / 2f);
					bounds.Y += (rect.Height / 2) - (original.Height / 2f);
					break;
				case ContentAlignment.MiddleRight:
					bounds.X = rect.Right - original.Width;
					bounds.Y += (rect.Height / 2) - (original.Height / 2f);
					break;
				case ContentAlignment.BottomLeft:
					bounds.Y = rect.Bottom - original.Height;
					break;
				case ContentAlignment.BottomCenter:
					bounds.X += (rect.Width / 2) - (original.Width / 2f);
					bounds.Y = rect.Bottom - original.Height;
					break;
				case ContentAlignment.BottomRight:
					bounds.X = rect.Right - original.Width;
					bounds.Y = rect.Bottom - original.Height;
					break;
			}
			if (!offset.IsEmpty)
			{
				bounds.X += offset.X;
				bounds.Y += offset.Y;
			}
			// Fractional positions from centring are rounded to whole pixels before drawing.
			graph.DrawImage(original, Rectangle.Round(bounds));
		}

		public static void DrawLine(this Graphics graph, Color color, LineStyle lineStyle, PointF startPoint, PointF endPoint)
		{
			// Only a line whose two ends are both (0,0) is skipped; a line that merely starts at
			// the origin is still drawn.
			if (graph == null ||
				(startPoint.IsEmpty &&
				endPoint.IsEmpty))
				return;
			// LineStyle values not listed here draw nothing.
			switch (lineStyle)
			{
				case LineStyle.GradientLeft:
					{
						Color start = Color.Transparent;
						Color end = color;
						using (var pen = new LinearGradientBrush(startPoint, endPoint, start, end))
						{
							// Pairing the same position with two colours makes a hard step: the
							// first 61.67% of the line is transparent and the rest is solid, so on
							// a 120-pixel line the colour starts at about 74 pixels.
							var colorBlend = new ColorBlend
							{
								Colors = new[] { start, start, end, end },
								Positions = new[] { 0f, 0.6167f, 0.6167f, 1f }
							};
							pen.InterpolationColors = colorBlend;
							// The pen takes its colour from the gradient brush and keeps the
							// default width.
							using (var gradientPen = new Pen(pen))
							{
								graph.DrawLine(gradientPen, startPoint, endPoint);
							}
						}
					}
					break;
				case LineStyle.GradientRight:
					{
						Color start = color;
						Color end = Color.Transparent;
						using (var pen = new LinearGradientBrush(startPoint, endPoint, start, end))
						{
							// The colour is solid for the first 18.33% of the line, then switches
							// abruptly to transparent.
							var colorBlend = new ColorBlend
							{
								Colors = new[] { start, start, end, end },
								Positions = new[] { 0f, 0.1833f, 0.1833f, 1f }
							};
							pen.InterpolationColors = colorBlend;
							using (var gradientPen = new Pen(pen))
							{
								graph.DrawLine(gradientPen, startPoint, endPoint);
							}
						}
					}
					break;
				case LineStyle.GradientMiddle:
					{
						Color c = color;
						Color end = Color.Transparent;
						using (var pen = new LinearGradientBrush(startPoint, endPoint, c, end))
						{
							// The line fades in over its first 11.67%, stays solid up to 81.67%,
							// then fades out to transparent at the end.
							var colorBlend = new ColorBlend
							{
								Colors = new[] { end, c, c, end },
								Positions = new[] { 0f, 0.1167f, 0.8167f, 1f }
							};
							pen.InterpolationColors = colorBlend;
							using (var gradientPen = new Pen(pen))
							{
								graph.DrawLine(gradientPen, startPoint, endPoint);
							}
						}
					}
					break;
				case LineStyle.Solid:
					using (var pen = new Pen(color))
					{
						graph.DrawLine(pen, startPoint, endPoint);
					}
					break;
			}
		}
	}
}
