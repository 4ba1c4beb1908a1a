/*
 * Renders the temperature control's visuals: the heater-mode segment, a full-size background of
 * labelled brackets and the up/down arrow buttons into cached bitmaps, and a time-switch icon with
 * a label directly onto a given Graphics. Each caching method disposes the previous bitmap,
 * creates a new premultiplied-ARGB bitmap, draws through a Graphics released in a finally block,
 * and swaps in a disabled-looking image when the control is not Enabled. DrawAllSegments delegates
 * its drawing to DrawSegment. Static helpers choose colours from an owner's heating, cooling or
 * active state, or fall back to DrawingSettings defaults when no owner is given.
 */
using StandardResources = global::SelraTor.ScreenDesigner.ControlsStandard.Properties.Resources;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Controls.ResourceManager;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
	public partial class TemperatureEx
	{
		private void DrawAllSegments(HeaterTaskModes Mode)
		{
			// The old cached bitmap is disposed before the field is reassigned, so repeated
			// redraws release its GDI resources.
			if (heaterModeImage != null)
				heaterModeImage.Dispose();

			heaterModeImage = new Bitmap(SegmentWidth, SegmentHeight, PixelFormat.Format32bppPArgb);

			var gw = Graphics.FromImage(heaterModeImage);
			try
			{
				gw.SmoothingMode = DrawingMode;
				gw.PixelOffsetMode = PixelOffsetMode.HighQuality;

				// Offset 0 places the single segment at the left edge of the segment-sized bitmap.
				DrawSegment(gw, Mode, 0);
			}
			finally
			{
				if (gw != null)
					gw.Dispose();
			}

			if (!Enabled)
			{
				// The field is reassigned to the disabled variant, so whatever paints
				// heaterModeImage afterwards shows the disabled look.
				heaterModeImage = Drawing.GetImageDisabled(heaterModeImage);
			}
		}

		private void DrawTimeSwitchIcon(Graphics graphics, bool active)
		{
			if (graphics == null)
				return;

			graphics.SmoothingMode = DrawingMode;
			graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			#region Clock Image
			// The clock image has the DrawingSettings.General.Replace colour swapped for the
			// Active or Inactive colour, and the substituted copy is disposed once drawn.
			var clockImage = Drawing.GetColorSubstitution(DrawingSettings.GeneralImages.TimeSwitch_64x64, DrawingSettings.General.Replace,
				active ? DrawingSettings.TemperatureEx.Active : DrawingSettings.TemperatureEx.Inactive);
			try
			{
				graphics.DrawImage(clockImage, ClockLocation.X, ClockLocation.Y);
			}
			finally
			{
				if (clockImage != null)
					clockImage.Dispose();
			}
			#endregion

			#region Label
			if (active)
			{
				var text = StandardResources.TemperatureExTimeSwitchOn;
				var fSize = graphics.MeasureString(text, Font);

				// The box's top is 122 minus the text height, so the first text line ends at
				// y=122; for example, a height of 15 gives a top of 107 and a box height of 30.
				Drawing.DrawStringOutline(graphics, text, Font, ForeColor, ForeColorOutline, ContentAlignment.TopLeft,  new Rectangle(16, 122 - (int)fSize.Height, 164, (int)fSize.Height*2));
			}
			else
			{
				var text = StandardResources.TemperatureExTimeSwitchOff;
				var fSize = graphics.MeasureString(text, Font);

				Drawing.DrawStringOutline(graphics, text, Font, ForeColor, ForeColorOutline, ContentAlignment.TopLeft, new Rectangle(16, 122 - (int)fSize.Height, 164, (int)fSize.Height * 2));
			}
			#endregion
		}

		/// <summary>
		/// Draws one segment whose horizontal slot starts at XOffset. Only the smoothing mode is
		/// restored at the end; the text rendering hint set here stays on the Graphics.
		/// </summary>
		private void DrawSegment(Graphics graphics, HeaterTaskModes Mode, int XOffset)
		{
			if (graphics == null)
				return;

			//Saving CurrentState
			var drawingMode = graphics.SmoothingMode;

			var modeImage = DefaultResources.GetHeaterImage(Mode, false, DrawingSettings.TemperatureEx.Active);
			if (modeImage != null)
			{
				// The image is centred in an area narrower than the segment by the down arrow's
				// width plus 25 pixels, and BracketHeight tall.
				Drawing.DrawImage(graphics, modeImage, new Rectangle(XOffset, 0, SegmentWidth - WebArrowDown.Width - 25, BracketHeight), ContentAlignment.MiddleCenter);
			}

			var modeText = DefaultResources.GetHeaterText(Mode);
			// No text is drawn when GetHeaterText returns null or empty, so the smoothing mode is
			// left untouched in that case.
			if (string.IsNullOrEmpty(modeText) == false)
			{
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

				var fSize = graphics.MeasureString(modeText, Font);

				Drawing.DrawStringOutline(graphics, modeText, Font, ForeColor, ForeColorOutline, ContentAlignment.TopLeft, new Rectangle(XOffset + 16, 122 - (int)fSize.Height, 164, (int)fSize.Height * 2));
			}

			// Restores the smoothing mode saved before the text switched it to AntiAlias.
			graphics.SmoothingMode = drawingMode;
		}

		private void DrawHeaterMode()
		{
			if (backgroundImage != null)
				backgroundImage.Dispose();

			// Unlike the segment and arrow bitmaps, this one covers the whole control.
			backgroundImage = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);

			var g = Graphics.FromImage(backgroundImage);
			try
			{
				g.SmoothingMode = DrawingMode;
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;

				// A bracket is drawn only when its area is non-empty; the time-switch bracket
				// additionally needs mShowTimeSwitch to be set.
				if (!currentTemperatureArea.IsEmpty)
					Drawing.DrawBracket(g, StandardResources.TemperatureExCurrent, Font, ForeColor, ForeColorOutline, currentTemperatureArea, cLineColor, 81);

				if (!targetTemperatureArea.IsEmpty)
					Drawing.DrawBracket(g, StandardResources.TemperatureExTarget, Font, ForeColor, ForeColorOutline, targetTemperatureArea, cLineColor, 81);

				if (!modeArea.IsEmpty)
					Drawing.DrawBracket(g, StandardResources.TemperatureExMode, Font, ForeColor, ForeColorOutline, modeArea, cLineColor, 9);

				if (mShowTimeSwitch && !timeSwitchArea.IsEmpty)
					Drawing.DrawBracket(g, StandardResources.TemperatureExTimeSwitch, Font, ForeColor, ForeColorOutline, timeSwitchArea, cLineColor, 9);
			}
			finally
			{
				if (g != null)
					g.Dispose();
			}

			if (!Enabled)
			{
				backgroundImage = Drawing.GetImageDisabled(backgroundImage);
			}
		}

		private void DrawArrows()
		{
			if (arrowsImage != null)
				arrowsImage.Dispose();

			arrowsImage = new Bitmap(SegmentWidth, SegmentHeight, PixelFormat.Format32bppPArgb);

			var g = Graphics.FromImage(arrowsImage);
			try
			{
				g.SmoothingMode = DrawingMode;
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;

				// The pressed flag selects the active arrow image instead of the normal one, and
				// each image obtained is disposed after drawing.
				if (arrowUpPressed)
				{
					using (var arrowImage = WebArrowUpActive)
						g.DrawImage(arrowImage, WebArrowUpLocation);
				}
				else
				{
					using (var arrowImage = WebArrowUp)
						g.DrawImage(WebArrowUp, WebArrowUpLocation);
				}

				if (arrowDownPressed)
				{
					using (var arrowImage = WebArrowDownActive)
						g.DrawImage(WebArrowDownActive, WebArrowDownLocation);
				}
				else
				{
					var arrowImage = WebArrowDown;

					try
					{
						g.DrawImage(WebArrowDown, WebArrowDownLocation);
					}
					finally
					{
						if (arrowImage != null)
							arrowImage.Dispose();
					}
				}
			}
			finally
			{
				if (g != null)
					g.Dispose();
			}

			if (!Enabled)
			{
				arrowsImage = Drawing.GetImageDisabled(arrowsImage);
			}
		}

		#region ColorSchema Methods
		/// <summary>
		/// Heating takes priority over cooling when both are true; a null owner, or one doing
		/// neither, gets DrawingSettings.TemperatureEx.ForeColorActive.
		/// </summary>
		internal static Color GetCurrentBackColor(TemperatureEx owner)
		{
			Color current = DrawingSettings.TemperatureEx.ForeColorActive;

			if (owner != null && owner.IsHeating)
				current = owner.WebColorHeating;
			else if (owner != null && owner.IsCooling)
				current = owner.WebColorCooling;

			return current;
		}

		internal static Color GetCurrentForeColor(TemperatureEx owner, bool active)
		{
			// A null owner yields the settings ForeColor whatever active is; otherwise active
			// chooses WebColorActive over the owner's ForeColor.
			return (owner != null) ? ((active) ? owner.WebColorActive : owner.ForeColor) : DrawingSettings.TemperatureEx.ForeColor;
		}

		internal static Color GetCurrentForeColorOutline(TemperatureEx owner, bool active)
		{
			return (owner != null) ? ((active) ? owner.WebColorOutlineActive : owner.ForeColorOutline) : DrawingSettings.TemperatureEx.ForeColorOutline;
		}
		#endregion
	}
}
