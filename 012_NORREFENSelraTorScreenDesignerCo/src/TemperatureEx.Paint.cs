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
						using (var brush = new SolidBrush(Color.FromArgb(byColorAlpha, GetColorForValue(afq ? aex : mMinimum))))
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
							var sValue = NORREFEN.SelraTor.Data.Convert.ToDecimal(aex, 1) + WebTemperatureUnit;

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
				if (aeo == null || aes)
				{
					DrawHeaterMode();
				}

				if (aeo != null)
				{
					grfx.DrawImage(aeo, 0, 0, aeo.Width, aeo.Height);
				}

				#endregion

				#region Draw Mode

				// With aff set the mode image follows afg, otherwise afh.
				if (aep == null || aet)
				{
					if (aff)
					{
						DrawAllSegments((HeaterTaskModes)afg);
					}
					else
					{
						DrawAllSegments((HeaterTaskModes)afh);
					}
				}

				if (aep != null)
				{
					grfx.DrawImage(aep, afm.Left, afm.Top, aep.Width, aep.Height);
				}

				if (aer == null || aeu)
				{
					DrawArrows();
				}

				if (aer != null)
				{
					grfx.DrawImage(aer, afm.Left, afm.Top, aer.Width, aer.Height);
				}

				#endregion

				#region Draw Time Switch

				// The time-switch bitmap is rebuilt only while it is shown, though it stays cached
				// when hidden.
				if ((aeq == null || aew) && mShowTimeSwitch)
				{
					// Check Memory
					if (aeq != null)
					{
						aeq.Dispose();
					}

					aeq = new Bitmap(SegmentWidth, SegmentHeight, PixelFormat.Format32bppPArgb);

					using (var grfx1 = Graphics.FromImage(aeq))
					{
						DrawTimeSwitchIcon(grfx1, aez);
					}

					// Check Disable Mode
					if (!Enabled)
					{
						// The greyed copy replaces the cached bitmap, so it is built only once per
						// rebuild.
						aeq = Drawing.GetImageDisabled(aeq);
					}
				}

				if (aeq != null && mShowTimeSwitch && !afn.IsEmpty)
				{
					grfx.DrawImage(aeq, afn.Left, afn.Top, aeq.Width, aeq.Height);
				}

				#endregion

				#region Draw Segment

				// A mode change (aet) also rebuilds the segment, because the target value and its
				// colours depend on aff.
				if (aen == null || aev || aet)
				{
					DrawTemperatureSegment();
				}

				if (aen != null)
				{
					grfx.DrawImage(aen, 0, 0, aen.Width, aen.Height);
				}

				#endregion
			}

			// Flags are cleared after every completed paint on either path, so a change is taken
			// up by the next paint only.
			aes = false;
			aeu = false;
			aew = false;
			aet = false;
			aev = false;
		}

		#endregion

		#endregion

		#region Private Methods

		/// <summary>
		/// Builds the cached segment bitmap holding the current value and thermometer on the left
		/// and the target on the right, placed by afk and afl.
		/// </summary>
		private void DrawTemperatureSegment()
		{
			// Check Size
			if (afk.IsEmpty || afl.IsEmpty)
			{
				// With either area empty the old aen stays as it is.
				return;
			}

			// Check Memory
			if (aen != null)
			{
				aen.Dispose();
			}

			// Allocate Memory
			aen = new Bitmap(afk.Width + afl.Left, afl.Top + afl.Height, PixelFormat.Format32bppPArgb);

			// My Graphics
			using (var grfx1 = Graphics.FromImage(aen))
			{
				grfx1.SmoothingMode = DrawingMode;

				#region Draw Temperature Ambiente

				grfx1.TextRenderingHint = TextRenderingHint.AntiAlias;
				grfx1.PixelOffsetMode = PixelOffsetMode.HighQuality;

				var isActive = (IsHeating || IsCooling);
				var color1 = GetCurrentForeColor(this, isActive);
				var color2 = GetCurrentForeColorOutline(this, isActive);
				var color4 = GetCurrentBackColor(this);

				Drawing.DrawNumberWithSubscriptDecimalPlaces(grfx1, aex, 1, WebTemperatureUnit, WebFontTemperature, color1, color2, WebRectangleTemperatureCurrent, ShowGlow);

				Drawing.DrawThermometer(grfx1, aex, mMinimum, mMaximum, color4, DrawingSettings.TemperatureEx.Inactive, new Point(afk.Left + WebTemperatureFrameLocation.X, WebTemperatureFrameLocation.Y));

				#endregion

				#region Draw Temperature Target

				var color5 = aff ? WebColorActive : ForeColor;
				var color6 = GetCurrentForeColorOutline(this, aff);
				var color7 = (afi && IsCooling) ? WebColorCooling : WebColorActive;
				var dTarget = aey;

				// With aff set, the target comes from aem via afg when age succeeds, passed
				// through afw with the minimum and maximum; otherwise aey is used.
				if (aff)
				{
					#region Mask

					Double d;

					if (TryGetTemperatureOfMode(aem, afg, out d))
					{
						dTarget = LimitToRange(mMinimum, mMaximum, d);
					}

					#endregion
				}

				Drawing.DrawNumberWithSubscriptDecimalPlaces(grfx1, dTarget, 1, WebTemperatureUnit, WebFontTemperature, color5, color6, WebRectangleTemperatureTarget, ShowGlow);

				Drawing.DrawThermometer(grfx1, dTarget, mMinimum, mMaximum, color7, DrawingSettings.TemperatureEx.Inactive, new Point(afl.Left + WebTemperatureFrameLocation.X, afl.Top + WebTemperatureFrameLocation.Y));

				#endregion
			}

			// Check Disable Mode
			if (!Enabled)
			{
				aen = Drawing.GetImageDisabled(aen);
			}
		}

		#endregion
	}
}
