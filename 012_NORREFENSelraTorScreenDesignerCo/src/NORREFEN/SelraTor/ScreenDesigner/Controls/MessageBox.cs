/*
 * Builds a popup message dialog on top of PopupForm and shows it through PopupWindow. The Show
 * overloads fill in defaults and pass down to the two overloads that create an instance: one takes
 * an optional header image, the other takes header colors and text alignment. The constructor
 * stores the message text. OnLoad measures the text, grows the form by that height and moves it up
 * to stay centred. OnPaint then draws the text between the header panel and the bottom panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.SelraTor.Controls;
using ResManager = NORREFEN.SelraTor.Controls.ResourceManager;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
	public class MessageBox : PopupForm
	{
		/// <summary>
		/// Message text set once by the constructor and read by OnLoad and OnPaint; when it is null
		/// or whitespace, nothing is measured or drawn and the form keeps its base height.
		/// </summary>
		private String tunneledInfo;
		/// <summary>
		/// Stays MiddleCenter unless the colour constructor sets another alignment.
		/// </summary>
		private ContentAlignment messageAlignment = ContentAlignment.MiddleCenter;

		#region Constructors

		/// <summary>
		/// When headerImage is null the background image is switched off, and the image panel is
		/// neither moved nor given an image.
		/// </summary>
		private MessageBox(String headline1, String headline2, String text, MessageBoxButtons buttons, Image headerImage)
		{
			InitializeComponent();

			tunneledInfo = text;

			Headline1 = headline1;
			Headline2 = headline2;
			MessageBoxButtons = buttons;

			if (headerImage != null)
			{
				// Shifts the image panel 10 pixels up before the image is assigned.
				PanelHeaderImage.Location = new Point(PanelHeaderImage.Location.X, PanelHeaderImage.Location.Y - 10);
				HeaderImage = headerImage;
			}
			else
			{
				ShowBackgroundImage = false;
			}

			// Pins both headline labels to fixed left positions of 20 and 24 pixels and keeps
			// their vertical positions.
			LabelHeadline1.Location = new Point(20, LabelHeadline1.Location.Y);
			LabelHeadline2.Location = new Point(24, LabelHeadline2.Location.Y);
		}

		/// <summary>
		/// Chains to the other constructor with a null image, so the no-image layout applies, and
		/// then applies the alignment and colours. Passing Color.Empty for any colour leaves that
		/// default untouched.
		/// </summary>
		private MessageBox(String headline1, String headline2, String text, Color headlineBackColor, Color headline1Color, Color headline2Color, MessageBoxButtons buttons, ContentAlignment alignment)
			: this(headline1, headline2, text, buttons, null)
		{
			messageAlignment = alignment;

			if (!headlineBackColor.IsEmpty)
				PanelHeader.BackColor = headlineBackColor;

			if (!headline1Color.IsEmpty)
			{
				// A custom headline colour also sets the outline colour to transparent, so only
				// the new fill colour shows.
				LabelHeadline1.ForeColor = headline1Color;
				LabelHeadline1.ForeColorOutline = Color.Transparent;
			}

			if (!headline2Color.IsEmpty)
			{
				LabelHeadline2.ForeColor = headline2Color;
				LabelHeadline2.ForeColorOutline = Color.Transparent;
			}
		}

		#endregion Constructors

		#region Designer

		/// <summary>
		/// Base client size is 600 by 200; OnLoad adds the message height to this.
		/// </summary>
		private void InitializeComponent()
		{
			this.ClientSize = new Size(600, 200);
			this.Name = "FormName";
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#endregion Designer

		#region Overrides

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (!String.IsNullOrWhiteSpace(tunneledInfo))
			{
				// Measures with the same font that OnPaint uses and with word breaking, using the
				// current form size as the proposed size, so the text wraps within the form's
				// width.
				Size messageSize = TextRenderer.MeasureText(tunneledInfo, ResManager.DrawingSettings.Popup.FontHeadline2, Size, TextFormatFlags.WordBreak);

				// PopupWindow centres the form before ShowDialog raises Load, so the form has to
				// be re-centred here. For example, text 40 pixels tall adds 40 to Height and moves
				// Top up by 20, which keeps the vertical centre.
				this.Height += messageSize.Height;
				this.Top -= messageSize.Height / 2;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (!String.IsNullOrWhiteSpace(tunneledInfo))
			{
				e.Graphics.SmoothingMode = ResManager.DrawingSettings.General.DrawingMode;

				// The text area runs from the bottom of the header down to 16 pixels above the
				// bottom panel. For example, Height 240, a header of 60 and a bottom panel of 50
				// give 240-60-50-16 = 114 pixels.
				Drawing.DrawStringOutline(e.Graphics,
										  tunneledInfo,
										  ResManager.DrawingSettings.Popup.FontHeadline2,
										  ResManager.DrawingSettings.Popup.ForeColor,
										  ResManager.DrawingSettings.Popup.ForeColorOutline,
										  messageAlignment,
										  new RectangleF(this.DisplayRectangle.Left,
														 PanelHeader.Height,
														 this.DisplayRectangle.Width,
														 this.Height - PanelHeader.Height - PanelBottom.Height - 16),
										  false);
			}
		}

		#endregion Overrides

		#region Static methods

		/// <summary>
		/// Each shorter overload supplies one default (empty headline, OK button, empty second
		/// headline, null image) and forwards to a longer overload.
		/// </summary>
		public static DialogResult Show(Control owner, String text)
		{
			return Show(owner, text, String.Empty);
		}

		public static DialogResult Show(Control owner, String text, String headline)
		{
			return Show(owner, text, headline, MessageBoxButtons.OK);
		}

		public static DialogResult Show(Control owner, String text, String headline, MessageBoxButtons buttons)
		{
			return Show(owner, text, headline, String.Empty, buttons);
		}

		public static DialogResult Show(Control owner, String text, String headline1, String headline2, MessageBoxButtons buttons)
		{
			return Show(owner, text, headline1, headline2, buttons, (Image)null);
		}

		public static DialogResult Show(Control owner, String text, String headline, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return Show(owner, text, headline, String.Empty, buttons, icon);
		}

		public static DialogResult Show(Control owner, String text, String headline, MessageBoxButtons buttons, ContentAlignment alignment)
		{
			return Show(owner, text, headline, String.Empty, Color.Empty, Color.Empty, Color.Empty, buttons, alignment);
		}

		public static DialogResult Show(Control owner, String text, String headline1, String headline2, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			Image headerImage;

			// MessageBoxIcon.Information, Hand, Stop and Warning have the same values as Asterisk,
			// Error and Exclamation, so they also reach these cases. None, and any other value,
			// gives no image.
			switch (icon)
			{
				case MessageBoxIcon.Asterisk:
					headerImage = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(Properties.Resources.Icon_Information_64x64, ResManager.DrawingSettings.General.Replace, ResManager.DrawingSettings.Popup.InformationIconColor, true);
					break;
				case MessageBoxIcon.Error:
					headerImage = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(Properties.Resources.Icon_Error_64x64, ResManager.DrawingSettings.General.Replace, ResManager.DrawingSettings.Popup.ErrorIconColor, true);
					break;
				case MessageBoxIcon.Exclamation:
					headerImage = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(Properties.Resources.Icon_Warning_64x64, ResManager.DrawingSettings.General.Replace, ResManager.DrawingSettings.Popup.WarningIconColor, true);
					break;
				case MessageBoxIcon.Question:
					headerImage = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(Properties.Resources.Icon_Question_64x64, ResManager.DrawingSettings.General.Replace, ResManager.DrawingSettings.Popup.QuestionIconColor, true);
					break;
				default:
					headerImage = null;
					break;
			}

			return Show(owner, text, headline1, headline2, buttons, headerImage);
		}

		public static DialogResult Show(Control owner, String text, String headline, MessageBoxButtons buttons, Image icon)
		{
			return Show(owner, text, headline, String.Empty, buttons, icon);
		}

		public static DialogResult Show(Control owner, String text, String headline1, String headline2, MessageBoxButtons buttons, Image icon)
		{
			// This overload and the one at the end of the class are the only places that create a
			// MessageBox.
			return PopupWindow.Show(owner, new MessageBox(headline1, headline2, text, buttons, icon));
		}

		public static DialogResult Show(Control owner, String text, String headline1, Color headlineBackColor, Color headlineForeColor, MessageBoxButtons buttons)
		{
			// The single headline gets the given colours; the second headline stays empty and
			// keeps its default colour.
			return Show(owner, text, headline1, String.Empty, headlineBackColor, headlineForeColor, Color.Empty, buttons, ContentAlignment.MiddleCenter);
		}

		public static DialogResult Show(Control owner, String text, String headline1, String headline2, Color headlineBackColor, Color headline1ForeColor, Color headline2ForeColor, MessageBoxButtons buttons, ContentAlignment alignment)
		{
			return PopupWindow.Show(owner, new MessageBox(headline1, headline2, text, headlineBackColor, headline1ForeColor, headline2ForeColor, buttons, alignment));
		}

		#endregion Static methods
	}
}
