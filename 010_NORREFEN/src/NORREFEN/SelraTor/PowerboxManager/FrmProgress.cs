/*
 * Presents a borderless progress window with a marquee or absolute bar, a state label and a cancel
 * button. Its running-state override shows the bar that matches ProgressStyle and enables cancel
 * while started. AbsoluteProgress and State forward changes to the controls, marshalling onto the
 * UI thread through Invoke so background code can set them. OnLoad rearranges the layout once,
 * based on the cancel flag and ShowState, so both must be set before the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinProgressBar;

namespace NORREFEN.SelraTor.PowerboxManager;

internal class FrmProgress : FrmWorker
{
	public enum ProgressStyles
	{
		Continuous,
		Absolute
	}

	private ProgressStyles progressStyle;

	private int absoluteProgress;

	private bool showState = true;

	private string state;

	private System.ComponentModel.IContainer components;

	private UltraPanel ultraPanel1;

	private UltraButton cancelButton;

	private ProgressBar marqueeProgressBar;

	private UltraProgressBar absoluteProgressBar;

	private UltraLabel stateLabel;

	public ProgressStyles ProgressStyle
	{
		get
		{
			return this.progressStyle;
		}
		set
		{
            this.progressStyle = value;
		}
	}

	public int AbsoluteProgress
	{
		get
		{
			return this.absoluteProgress;
		}
		set
		{
			// Repeating the same value skips the update and its Invoke.
			if (this.absoluteProgress != value)
			{
				this.absoluteProgress = value;
				this.UpdateProgressValue(this.absoluteProgress);
			}
		}
	}

	public bool ShowState
	{
		get
		{
			return this.showState;
		}
		set
		{
			this.showState = value;
		}
	}

	public string State
	{
		get
		{
			return this.state;
		}
		set
		{
			// An ordinal compare treats two nulls as equal, so setting the same text again does
			// nothing.
			if (string.Compare(this.state, value, StringComparison.Ordinal) != 0)
			{
				this.state = value;
			    this.UpdateStateText(this.state);
            }
		}
	}

	public FrmProgress()
	{
        this.InitializeComponent();
	}

	protected override void OnLoad(EventArgs e)
	{
	    base.OnLoad(e);
	    if (!this.mCanCancel)
	    {
	        this.cancelButton.Visible = false;
	        // Both bars are stretched to where the hidden button ended. With the designer layout
	        // that is 330 + 75 - 95 = 310 wide; the absolute bar uses the marquee bar's Left
	        // because both start at 95.
	        this.marqueeProgressBar.Width = this.cancelButton.Right - this.marqueeProgressBar.Left;
	        this.absoluteProgressBar.Width = this.cancelButton.Right - this.marqueeProgressBar.Left;
	    }
	    if (!this.showState)
	    {
	        this.stateLabel.Visible = false;
	        // The bars extend left over the label while keeping their right edge: 229 + 95 - 11 =
	        // 313 wide from x 11. Each width is computed before any Left moves, so this order
	        // matters.
	        this.absoluteProgressBar.Width = this.marqueeProgressBar.Width + this.marqueeProgressBar.Left - this.stateLabel.Left;
	        this.absoluteProgressBar.Left = this.stateLabel.Left;
	        this.marqueeProgressBar.Width = this.marqueeProgressBar.Width + this.marqueeProgressBar.Left - this.stateLabel.Left;
	        this.marqueeProgressBar.Left = this.stateLabel.Left;
	    }
	}

	protected override void SetGuiElementsRunningState(bool started)
	{
	    // Background work calls this through SetActionStarted/SetActionFinished, so the call is marshalled onto
	    // the UI thread and waits there before any control is touched.
	    if (InvokeRequired)
	    {
	        Invoke((Action) delegate
	        {
	            this.SetGuiElementsRunningState(started);
	        });
	        return;
	    }
	    // Only the bar for the current style is toggled; the other keeps its designer state, which
	    // is hidden.
	    if (this.progressStyle == ProgressStyles.Continuous)
	    {
	        this.marqueeProgressBar.Visible = started;
	    }
	    if (this.progressStyle == ProgressStyles.Absolute)
	    {
	        this.absoluteProgressBar.Visible = started;
	    }
	    this.cancelButton.Enabled = started;
	}

	private void OnCancelButtonClick(object sender, EventArgs e)
	{
		// Closing routes through FrmWorker.OnFormClosing, which asks for confirmation and aborts
		// the worker.
		this.Close();
	}

	private void UpdateProgressValue(int value)
	{
	    if (InvokeRequired)
	    {
	        Invoke((Action) delegate
	        {
	            this.UpdateProgressValue(value);
	        });
	        return;
	    }
	    this.absoluteProgressBar.Value = value;
	}

	private void UpdateStateText(string text)
	{
	    if (InvokeRequired)
	    {
	        Invoke((Action) delegate
	        {
	            this.UpdateStateText(text);
	        });
	        return;
	    }
	    this.stateLabel.Text = text;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The designer places the label at x 11, both bars at x 95 with width 229 and the button at x
	/// 330 with width 75. OnLoad's resizing starts from these numbers.
	/// </summary>
	private void InitializeComponent()
	{
        var empty = new Infragistics.Win.Appearance();
        ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
        stateLabel = new Infragistics.Win.Misc.UltraLabel();
        absoluteProgressBar = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
        marqueeProgressBar = new System.Windows.Forms.ProgressBar();
        cancelButton = new Infragistics.Win.Misc.UltraButton();
        ultraPanel1.ClientArea.SuspendLayout();
        ultraPanel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // ultraPanel1
        // 
        ultraPanel1.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
        // 
        // ultraPanel1.ClientArea
        // 
        ultraPanel1.ClientArea.Controls.Add(stateLabel);
        ultraPanel1.ClientArea.Controls.Add(absoluteProgressBar);
        ultraPanel1.ClientArea.Controls.Add(marqueeProgressBar);
        ultraPanel1.ClientArea.Controls.Add(cancelButton);
        ultraPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        ultraPanel1.Location = new System.Drawing.Point(0, 0);
        ultraPanel1.Name = "ultraPanel1";
        ultraPanel1.Size = new System.Drawing.Size(424, 55);
        ultraPanel1.TabIndex = 6;
        // 
        // stateLabel
        // 
        stateLabel.Location = new System.Drawing.Point(11, 15);
        stateLabel.Name = "stateLabel";
        stateLabel.Size = new System.Drawing.Size(78, 23);
        stateLabel.TabIndex = 12;
        stateLabel.Text = "wait...";
        empty.TextVAlignAsString = "Middle";
        stateLabel.Appearance = empty;
        // 
        // absoluteProgressBar
        // 
        absoluteProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        absoluteProgressBar.Location = new System.Drawing.Point(95, 15);
        absoluteProgressBar.Name = "absoluteProgressBar";
        absoluteProgressBar.Size = new System.Drawing.Size(229, 23);
        absoluteProgressBar.TabIndex = 11;
        absoluteProgressBar.Visible = false;
        // 
        // marqueeProgressBar
        // 
        marqueeProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        marqueeProgressBar.Location = new System.Drawing.Point(95, 15);
        marqueeProgressBar.MarqueeAnimationSpeed = 10;
        marqueeProgressBar.Name = "marqueeProgressBar";
        marqueeProgressBar.Size = new System.Drawing.Size(229, 23);
        marqueeProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
        marqueeProgressBar.TabIndex = 7;
        marqueeProgressBar.Visible = false;
        // 
        // cancelButton
        // 
        cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        cancelButton.Enabled = false;
        cancelButton.Location = new System.Drawing.Point(330, 14);
        cancelButton.Name = "cancelButton";
        cancelButton.Size = new System.Drawing.Size(75, 25);
        cancelButton.TabIndex = 10;
        cancelButton.Text = "Cancel";
        cancelButton.Click += new System.EventHandler(OnCancelButtonClick);
        // 
        // FrmProgress
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(424, 55);
        this.Controls.Add(ultraPanel1);
        this.BackColor = System.Drawing.SystemColors.Window;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "Progress";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Loading...";
        cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        ultraPanel1.ClientArea.ResumeLayout(false);
        ultraPanel1.ResumeLayout(false);
        this.ResumeLayout(false);
	}
}
