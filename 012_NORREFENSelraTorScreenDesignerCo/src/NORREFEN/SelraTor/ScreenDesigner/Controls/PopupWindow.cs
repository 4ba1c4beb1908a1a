/*
 * Shows one PopupForm at a time as a modal dialog above a full-screen overlay form. The overlay
 * and the owner form are kept in static fields. Show first closes any current popup, stopping if
 * that popup refuses to close. It then sizes the overlay to the owner's screen, centres the popup
 * on it and blocks in ShowDialog. Close releases the popup and brings the process's main window
 * back to the front.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ResManager = NORREFEN.SelraTor.Controls.ResourceManager;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
	public static class PopupWindow
	{
		private static Form form;
		/// <summary>
		/// Reused across calls; a new overlay is created only when this one is null or disposed.
		/// </summary>
		private static Form transparentForm;
		private static PopupForm content;

		public static bool Visible
		{
			get
			{
				// True only when a popup exists and is neither closing nor closed.
				if (content != null && !content.FormIsClosing)
					return !content.FormIsClosed;

				return false;
			}
		}

		public static void Close()
		{
			if (content != null)
			{
				// A popup that refuses to close makes Close return early, leaving content and form
				// unchanged and the foreground call skipped.
				if (!content.CanClose)
					return;

				content.Close();
				content = null;
			}

			form = null;

			NativeMethods.SetForegroundWindow(Process.GetCurrentProcess().MainWindowHandle);
		}

		public static DialogResult Show(Control owner, PopupForm popupForm)
		{
			return Show(owner, popupForm, true);
		}

		public static DialogResult Show(Control owner, PopupForm popupForm, Boolean useOpacity)
		{
			DialogResult result;

			// Returns Abort before changing any state while the current popup refuses to close.
			if (content != null && !content.CanClose)
				return DialogResult.Abort;

			Close();

			// By this point any previous popup has already been closed.
			if (owner == null || popupForm == null)
				return DialogResult.Abort;

			form = owner.FindForm();

			if (form == null)
				return DialogResult.Abort;

			content = popupForm;

			result = DialogResult.Cancel;

			try
			{
				if (transparentForm == null || transparentForm.IsDisposed)
				{
					transparentForm = new Form();
					transparentForm.BackgroundImageLayout = ImageLayout.None;
					transparentForm.AutoScaleMode = AutoScaleMode.None;
					transparentForm.FormBorderStyle = FormBorderStyle.None;
					transparentForm.ShowInTaskbar = false;
				}

				transparentForm.Visible = false;
				transparentForm.BackColor = Color.FromArgb(255, ResManager.DrawingSettings.Popup.BackColorOverlay);
				// A form cannot use a transparent BackColor, so the colour is made opaque and its
				// alpha drives Opacity instead. An alpha of 128 gives about 0.5; when useOpacity
				// is false the overlay is fully opaque.
				transparentForm.Opacity = useOpacity ? 1.0F * ResManager.DrawingSettings.Popup.BackColorOverlay.A / 255D : 1.0D;

				content.Visible = false;
				content.Opacity = 0;
				content.FormBorderStyle = FormBorderStyle.None;
				content.ShowInTaskbar = false;
				content.TopMost = true;
				content.StartPosition = FormStartPosition.Manual;

				Rectangle screenBounds = Screen.FromControl(owner).Bounds;

				transparentForm.StartPosition = FormStartPosition.Manual;
				transparentForm.Location = screenBounds.Location;
				transparentForm.Size = screenBounds.Size;

				// Centres the popup on the screen and then adds its offset. For a screen 1920 wide
				// at x 0 and a popup 600 wide, X is 960 - 300 = 660.
				content.Location = new Point(transparentForm.Location.X + transparentForm.Size.Width / 2 - content.Size.Width / 2 + content.LocationOffset.X,
											 transparentForm.Location.Y + transparentForm.Size.Height / 2 - content.Size.Height / 2 + content.LocationOffset.Y);

				transparentForm.Show(form);

                result = content.ShowDialog(transparentForm);
            }
			finally
			{
                // Runs even if showing fails: the overlay is only hidden so it can be reused, and
                // Close releases the popup.
                if (transparentForm != null)
                    transparentForm.Hide();

                Close();
			}

			return result;
		}
	}
}
