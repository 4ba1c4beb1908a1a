using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
	public partial class TemperatureEx : BaseSkinControl, Interfaces.IControlInterface
	{
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			var clickLocation = PointToClient(new Point(MousePosition.X, MousePosition.Y));

			// The popup opens for any click on an image skin, but on the tiled layout only for
			// clicks inside the afk or afl tiles.
			var flag = mEnabledPopup
				&& (mImage != null || afk.Contains(clickLocation) || afl.Contains(clickLocation));

			if (flag)
				try
				{
					bool playAudioOnClick = base.PlayAudioOnClick;

					if (playAudioOnClick)
						Sound.PlaySound();

					PopupInstance.Owner = this;
					PopupInstance.Minimum = mMinimum;
					PopupInstance.Maximum = mMaximum;
					PopupInstance.CurrentValue = aex;
					PopupInstance.ActiveHeatingMode = afg;
					PopupInstance.IsCooling = IsCooling;
					PopupInstance.IsHeating = IsHeating;

					PopupInstance.Headline1 = mCaption;

					PopupInstance.HeaterModesTemperature = aem;


					// Changes are only applied after OK; a cancelled popup leaves mode and
					// setpoint as they were.
					var dialogResult = PopupWindow.Show(this, PopupInstance) == DialogResult.OK;

					if (dialogResult)
					{
						// The popup's mode is compared with afh, not with the afg value it was
						// given.
						if (PopupInstance.ActiveHeatingMode != afh)
							afx(PopupInstance.ActiveHeatingMode);

						// The setpoint strings are compared case-insensitively, so a change in
						// letter case alone does not count as a new value.
						if (string.Compare(aem, PopupInstance.HeaterModesTemperature, StringComparison.OrdinalIgnoreCase) != 0)
							afz(PopupInstance.HeaterModesTemperature);
					}
				}
				finally
				{
					// The press latch is released even if the popup throws, so later mouse-downs
					// are not ignored.
					afp = false;
				}

		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			var flag2 = e.Button == MouseButtons.Left;
			// afp latches one press until the matching left-button release, so repeated mouse-down
			// events are ignored in between.
			if (!flag2 || afp)
				return;

			afp = true;

			// With an image skin the arrows and clock are not hit-tested; only OnClick reacts.
			var flag = mImage != null;
			if (flag)
				return;

			if (!afm.IsEmpty)
			{
				var arrowUp = new Rectangle(
					afm.Left + WebArrowUpLocation.X,
					afm.Top + WebArrowUpLocation.Y,
					NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowUp.Width,
					NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowUp.Height);

				var hasUp = arrowUp.Contains(e.Location);
				if (hasUp)
				{
					// Any running hover thread is aborted before stepping the mode, so two threads
					// never run at once.
					var flag3 = afe != null;
					if (flag3)
					{
						afe.Abort();
						afe = null;
					}

					// The mode is stepped first and then passed through afv, which returns the
					// value actually stored.
					afg = WrapHeaterMode(++afg);
					aff = true;
					afa = true;
					afb = false;
					aeu = true;
					aev = true;
					aet = true;

					Invalidate();

					StartUpdateEngine();

					var playAudioOnClick2 = base.PlayAudioOnClick;
					if (playAudioOnClick2)
						Sound.PlaySound();

					return;
				}

				var arrowDown = new Rectangle(
					afm.Left + WebArrowDownLocation.X,
					afm.Top + WebArrowDownLocation.Y,
					NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowDown.Width,
					NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowDown.Height);

				var hasDown = arrowDown.Contains(e.Location);
				if (hasDown)
				{
					var flag3 = afe != null;
					if (flag3)
					{
						afe.Abort();
						afe = null;
					}

					afg = WrapHeaterMode(--afg);
					aff = true;
					afa = false;
					afb = true;
					aeu = true;
					aev = true;
					aet = true;

					Invalidate();

					StartUpdateEngine();

					var playAudioOnClick2 = base.PlayAudioOnClick;
					if (playAudioOnClick2)
						Sound.PlaySound();

					return;
				}
			}

			bool flag10 = mShowTimeSwitch && !afn.IsEmpty;

			if (flag10)
			{
				var clock = new Rectangle(
					afn.Left + ClockLocation.X,
					afn.Top + ClockLocation.Y,
					NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Clock_64x64.Width,
					NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Clock_64x64.Height);

				if (clock.Contains(e.Location))
				{
					// The clock toggles the current aez state.
					afy(!aez);

					var playAudioOnClick2 = base.PlayAudioOnClick;
					if (playAudioOnClick2)
						Sound.PlaySound();
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			var flag2 = e.Button == MouseButtons.Left;
			if (flag2 && afp)
			{
				afp = false;

				if (afe != null)
				{
					afe.Abort();
					afe = null;
				}

				// A new named thread starts on each left-button release that follows a latched
				// press; OnMouseDown aborts it on the next arrow press.
				afe = new Thread(ResetUpdateState)
				{
					Name = "Temperature_HoverTimer_" + Name
				};
				afe.Start();
			}
		}

		/// <summary>
		/// Event handler for the EnabledChanged event
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			// The redraw flags are only forced in the designer; at run time the base class handles
			// the change.
			var designMode = this.DesignMode;
			if (designMode)
			{
				aes = true;
				aew = true;
				aet = true;
				aeu = true;
				aev = true;

				Invalidate();
			}

			base.OnEnabledChanged(e);

		}

		/// <summary>
		/// Event handler for the Resize event
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// The old region is shaped for the old size or image, so it is disposed before it is
			// replaced or dropped.
			var flag = Region != null;
			if (flag)
			{
				Region.Dispose();
				Region = null;
			}

			var flag2 = mImage != null;
			if (flag2)
			{
				// An image skin takes its shape and size from the image, and the tile layout below
				// does not apply.
				Region = Drawing.GetRegion(mImage, mTransparencyKey);
				Size = mImage.Size;
			}
			else
			{
				if (Width < SegmentWidth)
					Width = SegmentWidth;

				// Whole tiles that fit the width; a width below one segment was raised to one
				// segment above, so this is at least 1. A width of five or more segments matches
				// no case and keeps the rectangles from the previous layout.
				int MediaMode = (int)(Width / SegmentWidth);
				int rows = 1;

				if (mShowTimeSwitch)
				{
					switch (MediaMode)
					{
						case 1:
							rows = 4;
							afk = new Rectangle(0, 0, SegmentWidth, BracketHeight);
							afl = new Rectangle(0, SegmentHeight, SegmentWidth, BracketHeight);
							afm = new Rectangle(0, 260, SegmentWidth, BracketHeight);
							afn = new Rectangle(0, 390, SegmentWidth, BracketHeight);
							break;
						case 2:
							rows = 2;
							afk = new Rectangle(0, 0, SegmentWidth, BracketHeight);
							afl = new Rectangle(SegmentWidth, 0, SegmentWidth, BracketHeight);
							afm = new Rectangle(0, SegmentHeight, SegmentWidth, BracketHeight);
							afn = new Rectangle(SegmentWidth, SegmentHeight, SegmentWidth, BracketHeight);
							break;
						case 3:
							rows = 2;
							afk = new Rectangle(0, 0, SegmentWidth, BracketHeight);
							afl = new Rectangle(SegmentWidth, 0, SegmentWidth, BracketHeight);
							afm = new Rectangle(360, 0, SegmentWidth, BracketHeight);
							afn = new Rectangle(0, SegmentHeight, SegmentWidth, BracketHeight);
							break;
						case 4:
							rows = 1;
							afk = new Rectangle(0, 0, SegmentWidth, BracketHeight);
							afl = new Rectangle(SegmentWidth, 0, SegmentWidth, BracketHeight);
							afm = new Rectangle(360, 0, SegmentWidth, BracketHeight);
							afn = new Rectangle(540, 0, SegmentWidth, BracketHeight);
							break;
					}
				}
				else
				{
					switch (MediaMode)
					{
						case 1:
							rows = 3;
							afk = new Rectangle(0, 0, SegmentWidth, BracketHeight);
							afl = new Rectangle(0, SegmentHeight, SegmentWidth, BracketHeight);
							afm = new Rectangle(0, 260, SegmentWidth, BracketHeight);
							afn = new Rectangle(0, 390, SegmentWidth, BracketHeight);
							break;
						case 2:
							rows = 2;
							afk = new Rectangle(0, 0, SegmentWidth, BracketHeight);
							afl = new Rectangle(SegmentWidth, 0, SegmentWidth, BracketHeight);
							afm = new Rectangle(0, SegmentHeight, SegmentWidth, BracketHeight);
							afn = new Rectangle(SegmentWidth, SegmentHeight, SegmentWidth, BracketHeight);
							break;
						case 3:
							rows = 1;
							afk = new Rectangle(0, 0, SegmentWidth, BracketHeight);
							afl = new Rectangle(SegmentWidth, 0, SegmentWidth, BracketHeight);
							afm = new Rectangle(360, 0, SegmentWidth, BracketHeight);
							afn = new Rectangle(3, SegmentHeight, SegmentWidth, BracketHeight);
							break;
					}
				}

				// A single-row layout snaps the width to a fixed value: 720 with the time switch,
				// 540 without.
				if (rows == 1)
					Width = mShowTimeSwitch ? 720 : 540;

				// Height always follows the row count, so a two-row layout is exactly two segments
				// tall whatever height was set.
				Height = rows * SegmentHeight;

				aet = true;
				aeu = true;
				aev = true;
				aew = true;
			}

			aes = true;
		}
	}
}
