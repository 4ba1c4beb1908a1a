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

		/// <summary>
		/// Two paint paths: with mImage set, one picture tinted by the temperature and overlaid
		/// with the value; otherwise the cached layers are drawn in order background, mode, time
		/// switch, segment, so later layers paint over earlier ones.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			#region Prerequisites

			// Nothing is drawn during a skin change or at zero size; the dirty flags are then
			// kept, so the layers rebuild on the next paint.
			if (SkinChanging || Width <= 0 || Height <= 0) { return; }

			#endregion

			var grfx = e.Graphics;

			grfx.SmoothingMode = DrawingMode;
			grfx.PixelOffsetMode = PixelOffsetMode.HighQuality;

			if (mImage != null)
			{
				// The picture is composed off-screen first, so the disabled state can grey the
				// whole result in one call.
				using (var bitmap = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb))
				{
					#region My Graphics

					using (var grfx1 = Graphics.FromImage(bitmap))
					{
						#region Draw Background

						// Draw Image
						grfx1.DrawImage(mImage, ClientRectangle);

						// Draw Color
						using (var brush = new SolidBrush(Color.FromArgb(byColorAlpha, GetColorForValue(hasValue ? currentTemperature : mMinimum))))
						{
							grfx1.FillRectangle(brush, ClientRectangle);
						}

						#endregion

						#region Draw Overlay

						grfx1.SmoothingMode = DrawingMode;
						grfx1.PixelOffsetMode = PixelOffsetMode.HighQuality;
						grfx1.TextRenderingHint = TextRenderingHint.AntiAlias;

						if (mShowValue)
						{
							// The value is shown with one decimal place and the web temperature
							// unit appended.
							var sValue = NORREFEN.SelraTor.Data.Convert.ToDecimal(currentTemperature, 1) + WebTemperatureUnit;

							// Draw outline text
							if (!mValueLocation.IsEmpty && !String.IsNullOrEmpty(sValue))
							{
								Drawing.DrawStringOutline(grfx1, sValue, Font, cForeColorValue, cForeColorOutlineValue, ContentAlignment.TopLeft, new Rectangle(mValueLocation.X, mValueLocation.Y, Width, Height), ShowGlow);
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

				// Cached layers are rebuilt only when missing or flagged dirty; otherwise the
				// stored bitmap is reused on each paint.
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

				// The time-switch bitmap is rebuilt only while it is shown, though it stays cached
				// when hidden.
				if ((timeSwitchImage == null || redrawTimeSwitch) && mShowTimeSwitch)
				{
					// Check Memory
					if (timeSwitchImage != null)
					{
						timeSwitchImage.Dispose();
					}

					timeSwitchImage = new Bitmap(SegmentWidth, SegmentHeight, PixelFormat.Format32bppPArgb);

					using (var grfx1 = Graphics.FromImage(timeSwitchImage))
					{
						DrawTimeSwitchIcon(grfx1, timeSwitchActive);
					}

					// Check Disable Mode
					if (!Enabled)
					{
						// The greyed copy replaces the cached bitmap, so it is built only once per
						// rebuild.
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
					grfx.DrawImage(segmentImage, 0, 0, segmentImage.Width, segmentImage.Height);
				}

				#endregion
			}

			// Flags are cleared after every completed paint on either path, so a change is taken
			// up by the next paint only.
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
				segmentImage.Dispose();
			}

			// Allocate Memory
			segmentImage = new Bitmap(currentTemperatureArea.Width + targetTemperatureArea.Left, targetTemperatureArea.Top + targetTemperatureArea.Height, PixelFormat.Format32bppPArgb);

			// My Graphics
			using (var grfx1 = Graphics.FromImage(segmentImage))
			{
				grfx1.SmoothingMode = DrawingMode;

				#region Draw Temperature Ambiente

				grfx1.TextRenderingHint = TextRenderingHint.AntiAlias;
				grfx1.PixelOffsetMode = PixelOffsetMode.HighQuality;

				var isActive = (IsHeating || IsCooling);
				var color1 = GetCurrentForeColor(this, isActive);
				var color2 = GetCurrentForeColorOutline(this, isActive);
				var color4 = GetCurrentBackColor(this);

				Drawing.DrawNumberWithSubscriptDecimalPlaces(grfx1, currentTemperature, 1, WebTemperatureUnit, WebFontTemperature, color1, color2, WebRectangleTemperatureCurrent, ShowGlow);

				Drawing.DrawThermometer(grfx1, currentTemperature, mMinimum, mMaximum, color4, DrawingSettings.TemperatureEx.Inactive, new Point(currentTemperatureArea.Left + WebTemperatureFrameLocation.X, WebTemperatureFrameLocation.Y));

				#endregion

				#region Draw Temperature Target

				var color5 = isSelectingMode ? WebColorActive : ForeColor;
				var color6 = GetCurrentForeColorOutline(this, isSelectingMode);
				var color7 = (inTestMode && IsCooling) ? WebColorCooling : WebColorActive;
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

				Drawing.DrawNumberWithSubscriptDecimalPlaces(grfx1, dTarget, 1, WebTemperatureUnit, WebFontTemperature, color5, color6, WebRectangleTemperatureTarget, ShowGlow);

				Drawing.DrawThermometer(grfx1, dTarget, mMinimum, mMaximum, color7, DrawingSettings.TemperatureEx.Inactive, new Point(targetTemperatureArea.Left + WebTemperatureFrameLocation.X, targetTemperatureArea.Top + WebTemperatureFrameLocation.Y));

				#endregion
			}

			// Check Disable Mode
			if (!Enabled)
			{
				segmentImage = Drawing.GetImageDisabled(segmentImage);
			}
		}

		#endregion
	}
}
