/*
 * Handles mouse input and layout for the temperature control, which is drawn either as a single
 * image skin or as tiles laid out by width. OnResize fills the currentTemperatureArea,
 * targetTemperatureArea, modeArea and timeSwitchArea rectangles, and the click and press handlers
 * hit-test against them. A click opens the popup editor and sends back any changed heater mode or
 * mode temperatures. On the tiled layout a left-button press steps the heater mode with the arrow
 * icons or toggles the time switch with the clock icon. The isMousePressed flag is shared by the
 * press, release and click handlers, and each release starts a fresh thread running
 * ResetUpdateState.
 */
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
		/// <summary>
		/// Opens the popup editor and, after an OK result, sends only the values that differ from
		/// the control's current ones.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			// EventArgs carries no position, so the cursor's current screen position is converted
			// to client coordinates for the hit test.
			var clickLocation = PointToClient(new Point(MousePosition.X, MousePosition.Y));

			// The popup opens for any click on an image skin, but on the tiled layout only for
			// clicks inside the currentTemperatureArea or targetTemperatureArea tiles.
			if (mEnabledPopup
				&& (mImage != null || currentTemperatureArea.Contains(clickLocation) || targetTemperatureArea.Contains(clickLocation)))
				try
				{
					if (base.PlayAudioOnClick)
						Sound.PlaySound();

					// The popup is loaded with the control's range, current value, selected mode,
					// heating and cooling state, caption and mode temperatures before it is shown.
					PopupInstance.Owner = this;
					PopupInstance.Minimum = mMinimum;
					PopupInstance.Maximum = mMaximum;
					PopupInstance.CurrentValue = currentTemperature;
					PopupInstance.ActiveHeatingMode = selectedHeaterMode;
					PopupInstance.IsCooling = IsCooling;
					PopupInstance.IsHeating = IsHeating;

					PopupInstance.Headline1 = mCaption;

					PopupInstance.HeaterModesTemperature = heaterModesTemperature;


					// Only an OK result applies the edits; any other result drops them.
					var dialogResult = PopupWindow.Show(this, PopupInstance) == DialogResult.OK;

					if (dialogResult)
					{
						// The popup's mode is compared with activeHeaterMode, not with the
						// selectedHeaterMode value it was given.
						if (PopupInstance.ActiveHeatingMode != activeHeaterMode)
							SendHeaterMode(PopupInstance.ActiveHeatingMode);

						// The mode temperature strings are compared ignoring case, so a change in
						// letter case alone sends nothing.
						if (string.Compare(heaterModesTemperature, PopupInstance.HeaterModesTemperature, StringComparison.OrdinalIgnoreCase) != 0)
							SendHeaterModesTemperature(PopupInstance.HeaterModesTemperature);
					}
				}
				finally
				{
					// Clears the press latch even if the popup or a send throws, so the next press
					// is not ignored.
					isMousePressed = false;
				}

		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			var isLeftButton = e.Button == MouseButtons.Left;
			// isMousePressed latches one press until the matching left-button release, so repeated
			// mouse-down events are ignored in between.
			if (!isLeftButton || isMousePressed)
				return;

			isMousePressed = true;

			// Image skins have no arrow or clock hit areas, so on those skins a press only sets
			// the latch.
			if (mImage != null)
				return;

			if (!modeArea.IsEmpty)
			{
				// The up-arrow hit box has the size of the icon resource and sits at
				// WebArrowUpLocation, offset from the top-left corner of modeArea.
				var arrowUp = new Rectangle(
					modeArea.Left + WebArrowUpLocation.X,
					modeArea.Top + WebArrowUpLocation.Y,
					NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowUp.Width,
					NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowUp.Height);

				var hasUp = arrowUp.Contains(e.Location);
				if (hasUp)
				{
					// A reset thread started by an earlier release is aborted and cleared before
					// the mode changes; the next release starts a new one.
					var isResetThreadRunning = resetStateThread != null;
					if (isResetThreadRunning)
					{
						resetStateThread.Abort();
						resetStateThread = null;
					}

					// The mode is stepped first and then passed through WrapHeaterMode, which
					// returns the value actually stored.
					selectedHeaterMode = WrapHeaterMode(++selectedHeaterMode);
					// The mode, arrow and segment parts are flagged so the repaint triggered by
					// Invalidate redraws them.
					isSelectingMode = true;
					arrowUpPressed = true;
					arrowDownPressed = false;
					redrawArrows = true;
					redrawSegment = true;
					redrawMode = true;

					Invalidate();

					StartUpdateEngine();

					if (base.PlayAudioOnClick)
						Sound.PlaySound();

					// Returning here means one press can hit only one target: up arrow first, then
					// down arrow, then the clock.
					return;
				}

				var arrowDown = new Rectangle(
					modeArea.Left + WebArrowDownLocation.X,
					modeArea.Top + WebArrowDownLocation.Y,
					NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowDown.Width,
					NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowDown.Height);

				var hasDown = arrowDown.Contains(e.Location);
				if (hasDown)
				{
					var isResetThreadRunning = resetStateThread != null;
					if (isResetThreadRunning)
					{
						resetStateThread.Abort();
						resetStateThread = null;
					}

					// Same as the up arrow, but the mode is stepped down and only the down arrow
					// is shown as pressed.
					selectedHeaterMode = WrapHeaterMode(--selectedHeaterMode);
					isSelectingMode = true;
					arrowUpPressed = false;
					arrowDownPressed = true;
					redrawArrows = true;
					redrawSegment = true;
					redrawMode = true;

					Invalidate();

					StartUpdateEngine();

					if (base.PlayAudioOnClick)
						Sound.PlaySound();

					return;
				}
			}

			// The clock is tested only when the time switch is shown and its area has been laid
			// out.
			bool hasTimeSwitch = mShowTimeSwitch && !timeSwitchArea.IsEmpty;

			if (hasTimeSwitch)
			{
				var clock = new Rectangle(
					timeSwitchArea.Left + ClockLocation.X,
					timeSwitchArea.Top + ClockLocation.Y,
					NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Clock_64x64.Width,
					NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Clock_64x64.Height);

				if (clock.Contains(e.Location))
				{
					// The clock toggles the current timeSwitchActive state.
					SendTimeSwitch(!timeSwitchActive);

					if (base.PlayAudioOnClick)
						Sound.PlaySound();
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			var isLeftButton = e.Button == MouseButtons.Left;
			if (isLeftButton && isMousePressed)
			{
				// On release the latch is cleared and any running reset thread is replaced by a
				// new one named after the control.
				isMousePressed = false;

				if (resetStateThread != null)
				{
					resetStateThread.Abort();
					resetStateThread = null;
				}

				resetStateThread = new Thread(ResetUpdateState)
				{
					Name = "Temperature_HoverTimer_" + Name
				};
				resetStateThread.Start();
			}
		}

		/// <summary>
		/// Event handler for the EnabledChanged event
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			// Outside design mode this override only passes the event on; in design mode every
			// part is flagged for redraw first.
			var designMode = this.DesignMode;
			if (designMode)
			{
				redrawBackground = true;
				redrawTimeSwitch = true;
				redrawMode = true;
				redrawArrows = true;
				redrawSegment = true;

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

			// The old region is disposed before it is replaced, so each resize does not leave a
			// region behind.
			if (Region != null)
			{
				Region.Dispose();
				Region = null;
			}

			var hasImage = mImage != null;
			if (hasImage)
			{
				// An image skin takes its clip region from the image and transparency key, and the
				// control is forced to the image's size.
				Region = Drawing.GetRegion(mImage, mTransparencyKey);
				Size = mImage.Size;
			}
			else
			{
				// The width is clamped to at least one segment so that MediaMode is never below 1.
				if (Width < SegmentWidth)
					Width = SegmentWidth;

				// Integer count of segments that fit across; for example, a width of 2.5 segments
				// gives 2.
				int MediaMode = (int)(Width / SegmentWidth);
				int rows = 1;

				// If MediaMode has no matching case (5 or more with the time switch, 4 or more
				// without), the areas keep their earlier values and rows stays 1.
				if (mShowTimeSwitch)
				{
					switch (MediaMode)
					{
						case 1:
							rows = 4;
							currentTemperatureArea = new Rectangle(0, 0, SegmentWidth, BracketHeight);
							targetTemperatureArea = new Rectangle(0, SegmentHeight, SegmentWidth, BracketHeight);
							modeArea = new Rectangle(0, 260, SegmentWidth, BracketHeight);
							timeSwitchArea = new Rectangle(0, 390, SegmentWidth, BracketHeight);
							break;
						case 2:
							rows = 2;
							currentTemperatureArea = new Rectangle(0, 0, SegmentWidth, BracketHeight);
							targetTemperatureArea = new Rectangle(SegmentWidth, 0, SegmentWidth, BracketHeight);
							modeArea = new Rectangle(0, SegmentHeight, SegmentWidth, BracketHeight);
							timeSwitchArea = new Rectangle(SegmentWidth, SegmentHeight, SegmentWidth, BracketHeight);
							break;
						case 3:
							rows = 2;
							currentTemperatureArea = new Rectangle(0, 0, SegmentWidth, BracketHeight);
							targetTemperatureArea = new Rectangle(SegmentWidth, 0, SegmentWidth, BracketHeight);
							modeArea = new Rectangle(360, 0, SegmentWidth, BracketHeight);
							timeSwitchArea = new Rectangle(0, SegmentHeight, SegmentWidth, BracketHeight);
							break;
						case 4:
							rows = 1;
							currentTemperatureArea = new Rectangle(0, 0, SegmentWidth, BracketHeight);
							targetTemperatureArea = new Rectangle(SegmentWidth, 0, SegmentWidth, BracketHeight);
							modeArea = new Rectangle(360, 0, SegmentWidth, BracketHeight);
							timeSwitchArea = new Rectangle(540, 0, SegmentWidth, BracketHeight);
							break;
					}
				}
				else
				{
					switch (MediaMode)
					{
						case 1:
							rows = 3;
							currentTemperatureArea = new Rectangle(0, 0, SegmentWidth, BracketHeight);
							targetTemperatureArea = new Rectangle(0, SegmentHeight, SegmentWidth, BracketHeight);
							modeArea = new Rectangle(0, 260, SegmentWidth, BracketHeight);
							timeSwitchArea = new Rectangle(0, 390, SegmentWidth, BracketHeight);
							break;
						case 2:
							rows = 2;
							currentTemperatureArea = new Rectangle(0, 0, SegmentWidth, BracketHeight);
							targetTemperatureArea = new Rectangle(SegmentWidth, 0, SegmentWidth, BracketHeight);
							modeArea = new Rectangle(0, SegmentHeight, SegmentWidth, BracketHeight);
							timeSwitchArea = new Rectangle(SegmentWidth, SegmentHeight, SegmentWidth, BracketHeight);
							break;
						case 3:
							rows = 1;
							currentTemperatureArea = new Rectangle(0, 0, SegmentWidth, BracketHeight);
							targetTemperatureArea = new Rectangle(SegmentWidth, 0, SegmentWidth, BracketHeight);
							modeArea = new Rectangle(360, 0, SegmentWidth, BracketHeight);
							timeSwitchArea = new Rectangle(3, SegmentHeight, SegmentWidth, BracketHeight);
							break;
					}
				}

				// A single-row layout snaps the width to a fixed value, which depends on whether
				// the time switch is shown.
				if (rows == 1)
					Width = mShowTimeSwitch ? 720 : 540;

				// For example, MediaMode 2 gives two rows, so the height becomes twice
				// SegmentHeight.
				Height = rows * SegmentHeight;

				redrawMode = true;
				redrawArrows = true;
				redrawSegment = true;
				redrawTimeSwitch = true;
			}

			// The background is flagged on every resize, for both image skins and tiled layouts.
			redrawBackground = true;
		}
	}
}
