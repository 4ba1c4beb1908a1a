/*
 * Paints the temperature control in one of two ways. When mImage is set, it composes one
 * off-screen bitmap from the image, a tint coloured for the current temperature, and optional
 * outlined value text, then draws that bitmap either plain or disabled. Otherwise it draws cached
 * bitmaps in a fixed order: background, heater mode, arrows, time switch, then the temperature
 * segment. Each cached bitmap is rebuilt only when it is null or its redraw flag is set. Every
 * paint that gets past the early return clears all five flags at the end, so a set flag causes at
 * most one rebuild of its layer.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
	public partial class TemperatureEx : BaseSkinControl
	{
		#region Event Procedures

		#region Protected Method OnPaint

		protected override void OnPaint(PaintEventArgs e)
		{
			#region Prerequisites

			// Returning here avoids creating a Bitmap with zero width or height, which throws, and
			// leaves the redraw flags set for a later paint.
			if (SkinChanging || Width <= 0 || Height <= 0) { return; }

			#endregion

			var grfx = e.Graphics;

			grfx.SmoothingMode = DrawingMode;
			grfx.PixelOffsetMode = PixelOffsetMode.HighQuality;

			if (mImage != null)
			{
				// Composing into one premultiplied bitmap lets the finished result go to
				// DrawImageDisabled as a single image when the control is disabled.
				using (var bitmap = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb))
				{
					#region My Graphics

					using (var bitmapGraphics = Graphics.FromImage(bitmap))
					{
						#region Draw Background

						// Draw Image
						bitmapGraphics.DrawImage(mImage, ClientRectangle);

						// Draw Color
						using (var brush = new SolidBrush(Color.FromArgb(byColorAlpha, GetColorForValue(hasValue ? currentTemperature : mMinimum))))
						{
							// The tint is drawn with byColorAlpha over the image. When hasValue is
							// false, the colour for mMinimum is used instead of the one for
							// currentTemperature.
							bitmapGraphics.FillRectangle(brush, ClientRectangle);
						}

						#endregion

						#region Draw Overlay

						bitmapGraphics.SmoothingMode = DrawingMode;
						bitmapGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
						bitmapGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;

						if (mShowValue)
						{
							var sValue = NORREFEN.SelraTor.Data.Convert.ToDecimal(currentTemperature, 1) + WebTemperatureUnit;

							// Draw outline text
							if (!mValueLocation.IsEmpty && !String.IsNullOrEmpty(sValue))
							{
								// Point.IsEmpty is true for (0,0), so a value location at the
								// exact top-left corner suppresses the text entirely.
								Drawing.DrawStringOutline(bitmapGraphics, sValue, Font, cForeColorValue, cForeColorOutlineValue, ContentAlignment.TopLeft, new Rectangle(mValueLocation.X, mValueLocation.Y, Width, Height), ShowGlow);
							}
						}

						#endregion
					}

					#endregion

					#region Output Image

					// Check Disable Mode
					if (Enabled)
					{
						grfx.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
					}
					else
					{
						Drawing.DrawImageDisabled(grfx, bitmap);
					}

					#endregion
				}
			}
			else
			{
				#region Draw Background

				// DrawHeaterMode is expected to build backgroundImage. The separate null check
				// below still skips drawing if the image stays null.
				if (backgroundImage == null || redrawBackground)
				{
					DrawHeaterMode();
				}

				if (backgroundImage != null)
				{
					grfx.DrawImage(backgroundImage, 0, 0, backgroundImage.Width, backgroundImage.Height);
				}

				#endregion

				#region Draw Mode

				// With isSelectingMode set the mode image follows selectedHeaterMode, otherwise
				// activeHeaterMode.
				if (heaterModeImage == null || redrawMode)
				{
					if (isSelectingMode)
					{
						DrawAllSegments((HeaterTaskModes)selectedHeaterMode);
					}
					else
					{
						DrawAllSegments((HeaterTaskModes)activeHeaterMode);
					}
				}

				if (heaterModeImage != null)
				{
					// The mode and arrow images share modeArea's top-left corner, so the arrows
					// are painted over the mode image.
					grfx.DrawImage(heaterModeImage, modeArea.Left, modeArea.Top, heaterModeImage.Width, heaterModeImage.Height);
				}

				if (arrowsImage == null || redrawArrows)
				{
					DrawArrows();
				}

				if (arrowsImage != null)
				{
					grfx.DrawImage(arrowsImage, modeArea.Left, modeArea.Top, arrowsImage.Width, arrowsImage.Height);
				}

				#endregion

				#region Draw Time Switch

				// Unlike the other layers, the time switch icon is built inline here. It is
				// rebuilt only while mShowTimeSwitch is set, yet redrawTimeSwitch is still cleared
				// at the end even when nothing was rebuilt.
				if ((timeSwitchImage == null || redrawTimeSwitch) && mShowTimeSwitch)
				{
					// Check Memory
					if (timeSwitchImage != null)
					{
						// Disposing the previous bitmap before replacing it releases its GDI
						// resources.
						timeSwitchImage.Dispose();
					}

					timeSwitchImage = new Bitmap(SegmentWidth, SegmentHeight, PixelFormat.Format32bppPArgb);

					using (var timeSwitchGraphics = Graphics.FromImage(timeSwitchImage))
					{
						DrawTimeSwitchIcon(timeSwitchGraphics, timeSwitchActive);
					}

					// Check Disable Mode
					if (!Enabled)
					{
						// The disabled look is baked into the cached icon, so a change of Enabled
						// only shows once redrawTimeSwitch forces a rebuild.
						timeSwitchImage = Drawing.GetImageDisabled(timeSwitchImage);
					}
				}

				if (timeSwitchImage != null && mShowTimeSwitch && !timeSwitchArea.IsEmpty)
				{
					grfx.DrawImage(timeSwitchImage, timeSwitchArea.Left, timeSwitchArea.Top, timeSwitchImage.Width, timeSwitchImage.Height);
				}

				#endregion

				#region Draw Segment

				// A mode change (redrawMode) also rebuilds the segment, because the target value
				// and its colours depend on isSelectingMode.
				if (segmentImage == null || redrawSegment || redrawMode)
				{
					DrawTemperatureSegment();
				}

				if (segmentImage != null)
				{
					// The segment is drawn at 0,0 because its bitmap already contains the offsets
					// of both areas.
					grfx.DrawImage(segmentImage, 0, 0, segmentImage.Width, segmentImage.Height);
				}

				#endregion
			}

			// The flags are reset even on the mImage path, where none of the cached layers are
			// touched.
			redrawBackground = false;
			redrawArrows = false;
			redrawTimeSwitch = false;
			redrawMode = false;
			redrawSegment = false;
		}

		#endregion

		#endregion

		#region Private Methods

		/// <summary>
		/// Builds the cached segment bitmap holding the current value and thermometer on the left
		/// and the target on the right, placed by currentTemperatureArea and targetTemperatureArea.
		/// </summary>
		private void DrawTemperatureSegment()
		{
			// Check Size
			if (currentTemperatureArea.IsEmpty || targetTemperatureArea.IsEmpty)
			{
				// With either area empty the old segmentImage stays as it is.
				return;
			}

			// Check Memory
			if (segmentImage != null)
			{
				// The old segment bitmap is released before a new one of possibly different size
				// is allocated.
				segmentImage.Dispose();
			}

			// Allocate Memory
			segmentImage = new Bitmap(currentTemperatureArea.Width + targetTemperatureArea.Left, targetTemperatureArea.Top + targetTemperatureArea.Height, PixelFormat.Format32bppPArgb);

			// My Graphics
			using (var segmentGraphics = Graphics.FromImage(segmentImage))
			{
				// The bitmap size comes from the two areas. For example, a current width of 60
				// with a target Left 70, Top 0 and Height 120 gives a bitmap 130 wide and 120
				// high.
				segmentGraphics.SmoothingMode = DrawingMode;

				#region Draw Temperature Ambiente

				segmentGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;
				segmentGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

				// While the control is heating or cooling, the current value uses the active fore
				// and outline colours.
				var isActive = (IsHeating || IsCooling);
				var currentForeColor = GetCurrentForeColor(this, isActive);
				var currentOutlineColor = GetCurrentForeColorOutline(this, isActive);
				var currentThermometerColor = GetCurrentBackColor(this);

				Drawing.DrawNumberWithSubscriptDecimalPlaces(segmentGraphics, currentTemperature, 1, WebTemperatureUnit, WebFontTemperature, currentForeColor, currentOutlineColor, WebRectangleTemperatureCurrent, ShowGlow);

				// The current thermometer sits at WebTemperatureFrameLocation, shifted right by
				// currentTemperatureArea.Left only.
				Drawing.DrawThermometer(segmentGraphics, currentTemperature, mMinimum, mMaximum, currentThermometerColor, DrawingSettings.TemperatureEx.Inactive, new Point(currentTemperatureArea.Left + WebTemperatureFrameLocation.X, WebTemperatureFrameLocation.Y));

				#endregion

				#region Draw Temperature Target

				var targetForeColor = isSelectingMode ? WebColorActive : ForeColor;
				var targetOutlineColor = GetCurrentForeColorOutline(this, isSelectingMode);
				// The cooling colour applies only in test mode while cooling; in every other case
				// the target thermometer uses WebColorActive.
				var targetThermometerColor = (inTestMode && IsCooling) ? WebColorCooling : WebColorActive;
				var dTarget = targetTemperature;

				// With isSelectingMode set, the target comes from heaterModesTemperature via
				// selectedHeaterMode when TryGetTemperatureOfMode succeeds, passed through
				// LimitToRange with the minimum and maximum; otherwise targetTemperature is used.
				if (isSelectingMode)
				{
					#region Mask

					Double d;

					if (TryGetTemperatureOfMode(heaterModesTemperature, selectedHeaterMode, out d))
					{
						dTarget = LimitToRange(mMinimum, mMaximum, d);
					}

					#endregion
				}

				Drawing.DrawNumberWithSubscriptDecimalPlaces(segmentGraphics, dTarget, 1, WebTemperatureUnit, WebFontTemperature, targetForeColor, targetOutlineColor, WebRectangleTemperatureTarget, ShowGlow);

				// Unlike the current thermometer, the target thermometer is shifted by both Left
				// and Top of targetTemperatureArea.
				Drawing.DrawThermometer(segmentGraphics, dTarget, mMinimum, mMaximum, targetThermometerColor, DrawingSettings.TemperatureEx.Inactive, new Point(targetTemperatureArea.Left + WebTemperatureFrameLocation.X, targetTemperatureArea.Top + WebTemperatureFrameLocation.Y));

				#endregion
			}

			// Check Disable Mode
			if (!Enabled)
			{
				// As with the time switch icon, the disabled look stays in the cached segment
				// until it is rebuilt.
				segmentImage = Drawing.GetImageDisabled(segmentImage);
			}
		}

		#endregion
	}
}
