/*
 * Shows a borderless, centered progress dialog with a message label, a marquee bar for Continuous
 * style, a value bar for Absolute style and a Cancel button. Setting State or AbsoluteProgress
 * acts only on a changed value and pushes it to its control, going through Invoke when called off
 * the UI thread. SetStarted shows the bar picked by ProgressStyle and enables Cancel, so
 * ProgressStyle must be set before it runs. OnLoad stretches the bars over the space of hidden
 * controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinToolbars;
using ProgressBar=System.Windows.Forms.ProgressBar;

internal class ProgressForm : BaseForm
{
	public enum ProgressStyles
	{
		Continuous = 0,
		Absolute = 1
	}

	private ProgressStyles progressStyle;

	private int absoluteProgress;

	private bool showState = true;

	private string state;

	private IContainer components = null;

	private UltraPanel panel;

	private UltraButton cancelButton;

	private ProgressBar marqueeProgressBar;

	private UltraProgressBar progressBar;

	private UltraLabel messageLabel;

	public ProgressStyles ProgressStyle
	{
		get
		{
			return progressStyle;
		}
		set
		{
			progressStyle = value;
		}
	}

	public int AbsoluteProgress
	{
		get
		{
			return absoluteProgress;
		}
		set
		{
			// Skipping equal values avoids a cross-thread Invoke for every repeated report.
			if (absoluteProgress == value)
			{
				return;
			}
			absoluteProgress = value;
			SetProgress(absoluteProgress);
		}
	}

	public bool ShowState
	{
		get
		{
			return showState;
		}
		set
		{
			showState = value;
		}
	}

	public string State
	{
		get
		{
			return state;
		}
		set
		{
			// State starts null, so assigning null first is skipped, while any non-null string is
			// shown.
			if (string.Compare(state, value, StringComparison.Ordinal) == 0)
			{
				return;
			}
			state = value;
			SetMessage(state);
		}
	}

	public ProgressForm()
	{
		InitializeComponent();
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		if (!st)
		{
			cancelButton.Visible = false;
			// With the designer layout this is 330 + 75 - 95 = 310, so the bars cover the button's
			// space.
			progressBar.Width = marqueeProgressBar.Width = cancelButton.Right - marqueeProgressBar.Left;
		}
		if (!showState)
		{
			messageLabel.Visible = false;
			// For example 229 + 95 - 11 = 313, or 394 if Cancel was also hidden, before the bars
			// move left to x = 11.
			progressBar.Width = marqueeProgressBar.Width = marqueeProgressBar.Width + marqueeProgressBar.Left - messageLabel.Left;
			progressBar.Left = marqueeProgressBar.Left = messageLabel.Left;
		}
	}

	protected override void SetStarted(bool started)
	{
		// Invoke blocks the caller until the UI thread reruns this method.
		if (InvokeRequired)
		{
			Invoke((Action)delegate
			{
				SetStarted(started);
			});
			return;
		}
		if (progressStyle == ProgressStyles.Continuous)
		{
			marqueeProgressBar.Visible = started;
		}
		else if (progressStyle == ProgressStyles.Absolute)
		{
			progressBar.Visible = started;
		}
		cancelButton.Enabled = started;
	}

	private void CancelButton_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void SetProgress(int progress)
	{
		if (InvokeRequired)
		{
			Invoke((Action)delegate
			{
				SetProgress(progress);
			});
			return;
		}
		progressBar.Value = progress;
	}

	private void SetMessage(string message)
	{
		if (InvokeRequired)
		{
			Invoke((Action)delegate
			{
				SetMessage(message);
			});
			return;
		}
		messageLabel.Text = message;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			components?.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Both bars share one position and size, so only one should be visible at a time.
	/// </summary>
	private void InitializeComponent()
	{
		Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
		panel = new UltraPanel();
		messageLabel = new UltraLabel();
		progressBar = new UltraProgressBar();
		marqueeProgressBar = new ProgressBar();
		panel.SuspendLayout();
		panel.ClientArea.SuspendLayout();
		SuspendLayout();
		StartPosition = FormStartPosition.CenterScreen;
		Text = "ProgressDialog";
		FormBorderStyle = FormBorderStyle.None;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		BackColor = SystemColors.Window;
		ClientSize = new Size(424, 55);
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "UOBasicProgressForm";
		ShowIcon = false;
		ShowInTaskbar = false;
		cancelButton = new UltraButton();
		cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.Enabled = false;
		cancelButton.Location = new Point(330, 14);
		cancelButton.Name = "cancelButton";
		cancelButton.Size = new Size(75, 25);
		cancelButton.TabIndex = 10;
		cancelButton.Text = "Cancel";
		progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		progressBar.Location = new Point(95, 15);
		progressBar.Name = "pbLoadProgress";
		progressBar.Size = new Size(229, 23);
		progressBar.TabIndex = 11;
		progressBar.Text = "ultraProgressBar1";
		progressBar.Visible = false;
		cancelButton.Click += CancelButton_Click;
		panel.BorderStyle = UIElementBorderStyle.Solid;
		panel.ClientArea.Controls.Add(messageLabel);
		panel.ClientArea.Controls.Add(progressBar);
		panel.ClientArea.Controls.Add(marqueeProgressBar);
		panel.ClientArea.Controls.Add(cancelButton);
		panel.Dock = DockStyle.Fill;
		panel.Location = new Point(0, 0);
		panel.Name = "ultraPanel1";
		panel.Size = new Size(424, 55);
		panel.TabIndex = 6;
		Controls.Add(panel);
		appearance1.TextVAlignAsString = "Middle";
		messageLabel.Appearance = appearance1;
		messageLabel.Location = new Point(11, 15);
		messageLabel.Name = "lblLoadMessage";
		messageLabel.Size = new Size(78, 23);
		messageLabel.TabIndex = 12;
		messageLabel.Text = "Loading message 2 endloading message 2 end";
		marqueeProgressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		marqueeProgressBar.Location = new Point(95, 15);
		marqueeProgressBar.MarqueeAnimationSpeed = 10;
		marqueeProgressBar.Name = "pbLoadMarqueeProgress";
		marqueeProgressBar.Size = new Size(229, 23);
		marqueeProgressBar.Style = ProgressBarStyle.Marquee;
		marqueeProgressBar.TabIndex = 7;
		marqueeProgressBar.Visible = false;
		panel.ResumeLayout(false);
		panel.ClientArea.ResumeLayout(false);
		ResumeLayout(false);
	}
}
