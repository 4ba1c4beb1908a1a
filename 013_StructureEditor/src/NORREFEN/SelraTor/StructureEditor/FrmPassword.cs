/*
 * Asks for a password and sets DialogResult from what is typed. When the constructor gets a null
 * or blank hash, the form also shows a confirm box, and OK needs the two entries to match.
 * Otherwise the typed text is hashed through Password and compared with the given hash, with a
 * limited number of attempts. Pressing Enter in either box runs the same check as the OK button.
 */
#region

using System;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using Convert = NORREFEN.SelraTor.Data.Convert;

#endregion

namespace NORREFEN.SelraTor.StructureEditor
{
	public partial class FrmPassword:Form
	{
		#region Properties

		/// <summary>
		/// Hashed on every read, so it is the value compared with expectedPassword below.
		/// </summary>
		public string Password
																	=> Convert.ToMD5Hash(this.textPassword.Text);

		#endregion

		#region  Fields

		private const Int32 max = 3;
		private readonly String expectedPassword;
		/// <summary>
		/// Counts wrong entries. It is only reset when a new form is created.
		/// </summary>
		private Int32 count = 0;
		private System.ComponentModel.IContainer components =
																	null;

		#endregion

		#region Constructs

		public FrmPassword(String passwordMD5Hash)
		{
			this.expectedPassword = passwordMD5Hash;

			this.InitializeComponent();
		}

		#endregion

		#region Events handling

		protected override void OnLoad(EventArgs e)
		{
			Boolean visible;

			base.OnLoad(e);

			if (!this.textConfirm.Visible)
				this.Height -= this.textConfirm.Height;

			this.textPassword.Select();

			// The confirm label and box show only when no hash was supplied, which means a new
			// password is being set.
			this.labelConfirm.Visible = this.textConfirm.Visible =
																	visible = String.IsNullOrWhiteSpace(this.expectedPassword);
		}

		private void OnButtonOkClick(Object sender, EventArgs e)
		{
			Boolean passwordemptycheck;
			Boolean passworddiferent;

			if (String.IsNullOrWhiteSpace(this.textPassword.Text))
			{
				CustomMessageBox.Show(
					WindowType.OkOnly,
					HeaderImage.Information,
					UiResources.MessagePasswordInsert);
				return;
			}

			passworddiferent =
																	(0 != String.Compare(this.textPassword.Text,
																						this.textConfirm.Text,
																						StringComparison.Ordinal));
			passwordemptycheck =
																	(String.IsNullOrEmpty(this.expectedPassword));

			// With no expected hash, both entries must be equal under an ordinal, case-sensitive
			// comparison.
			if ((passwordemptycheck) &&
				(passworddiferent))
			{
				CustomMessageBox.Show(
					WindowType.OkOnly,
					HeaderImage.Information,
					UiResources.MessagePasswordNoMatch);
				return;
			}

			if (passwordemptycheck)
			{
				this.DialogResult =
																	DialogResult.OK;
				return;
			}

			// The limit is checked before the hash is compared. After three wrong tries (count 0,
			// 1, 2, then 3), the fourth click cancels even if the password is now right.
			if (this.count == max)
			{
				CustomMessageBox.Show(
					WindowType.OkOnly,
					HeaderImage.Error,
					UiResources.MessagePasswordInvalidAttempts);
				this.DialogResult =
																	DialogResult.Cancel;
				return;
			}

			if (0 == String.Compare(this.Password,
									this.expectedPassword,
									StringComparison.Ordinal))
			{
				this.DialogResult =
																	DialogResult.OK;
				return;
			}

			// Selects the wrong text so the next attempt replaces it.
			this.textPassword.Select(0,
							this.textPassword.Text.Length);
			this.count++;
			CustomMessageBox.Show(
				WindowType.OkOnly,
				HeaderImage.Information,
				UiResources.MessagePasswordIncorrect);
		}

		private void OnPasswordKeyDown(Object sender, KeyEventArgs e)
		{
			// Only Enter submits. Other keys reach the editor as usual.
			if (e.KeyCode != Keys.Return)
				return;

			this.OnButtonOkClick(sender,
					new EventArgs());
		}

		#endregion

		protected override void Dispose(Boolean disposing)
		{
			if (disposing &&
				(this.components != null))
			{
				this.components.Dispose();
				this.components = null;
			}
			base.Dispose(disposing);
		}
	}
}
