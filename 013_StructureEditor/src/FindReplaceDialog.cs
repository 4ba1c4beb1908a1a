/*
 * Renames the design blocks behind diagram nodes. On Go it takes the selected nodes, or every node
 * when none is selected, gathers their design blocks (and their child blocks if the scope box is
 * checked), and applies find/replace, prefix and suffix edits to each name. Text and case options
 * are read through the FindWhat, ReplaceWith and Comparison properties, and changed names are
 * written through the elements object. DataChanged reports whether any rename happened, since
 * DialogResult is set to OK after Go whether or not anything changed.
 */
using MindFusion.Diagramming;
using System;
using System.Linq;
using System.Windows.Forms;

internal class FindReplaceDialog : Form
{
	#region Fields

	/// <summary>
	/// Its current selection decides which nodes' blocks the Go handler renames.
	/// </summary>
	private readonly NORREFEN.SelraTor.StructureEditor.Diagramming.DiagramEx diagramEx;
	private readonly NORREFEN.SelraTor.Data.Elements.SelraTorElements selraTorElements;

	private System.ComponentModel.IContainer components = null;

	private System.Windows.Forms.Panel buttonPanel; private System.Windows.Forms.Panel separatorPanel;
	private Infragistics.Win.UltraWinEditors.UltraTextEditor replaceWithTextEditor; private System.Windows.Forms.Label replaceWithLabel;
	private Infragistics.Win.UltraWinEditors.UltraTextEditor findWhatTextEditor; private System.Windows.Forms.Label findWhatLabel;
	private NORREFEN.Helper.GUI.HeaderPanel headerPanel;

	private Infragistics.Win.UltraWinEditors.UltraCheckEditor matchOptionCheckEditor; private System.Windows.Forms.Label matchOptionsLabel;

	private Infragistics.Win.Misc.UltraButton goButton; private Infragistics.Win.Misc.UltraButton cancelButton; private Infragistics.Win.UltraWinForm.UltraFormManager formManager;

	private System.Windows.Forms.Panel contentPanel; private Infragistics.Win.UltraWinForm.UltraFormDockArea leftDockArea;
	private Infragistics.Win.UltraWinForm.UltraFormDockArea rightDockArea; private Infragistics.Win.UltraWinForm.UltraFormDockArea topDockArea; private Infragistics.Win.UltraWinForm.UltraFormDockArea bottomDockArea;

	private System.Windows.Forms.Label replaceScopeLabel; private Infragistics.Win.UltraWinEditors.UltraCheckEditor replaceScopeCheckEditor; private Infragistics.Win.UltraWinEditors.UltraTextEditor suffixTextEditor;

	private System.Windows.Forms.Label suffixLabel; private Infragistics.Win.UltraWinEditors.UltraTextEditor prefixTextEditor; private System.Windows.Forms.Label prefixLabel;

	#endregion Fields

	#region Constructors

	/// <summary>
	/// Null arguments raise ArgumentException, not ArgumentNullException.
	/// </summary>
	public FindReplaceDialog(NORREFEN.SelraTor.Data.Elements.SelraTorElements elements, NORREFEN.SelraTor.StructureEditor.Diagramming.DiagramEx diagram)
	{
		selraTorElements = elements ??
			throw new ArgumentException("Cannot initialize Replace dialog. SelraTorElements are null.", nameof(elements));
		diagramEx = diagram ??
			throw new ArgumentException("Cannot initialize Replace dialog. Diagram cannot be null.", nameof(diagram));

		InitializeComponent();

		// The caption is set once here, but GoButton_Click checks the selection again when it
		// runs.
		headerPanel.Caption = (from MindFusion.Diagramming.DiagramNode _ in diagram.Selection.Nodes
							   select _).Any() ?
			"Selected Node(s) Only" : "All Nodes";

		findWhatTextEditor.Select();
	}

	#endregion Constructors

	#region Properties

	/// <summary>
	/// True only after at least one RenameDesignBlock call in this dialog.
	/// </summary>
	public bool DataChanged { get; private set; }

	/// <summary>
	/// Trimmed, so leading or trailing spaces can never be searched for; the prefix and suffix
	/// editors are read untrimmed.
	/// </summary>
	public string FindWhat => findWhatTextEditor.Text.Trim();

	public string ReplaceWith => replaceWithTextEditor.Text.Trim();

	/// <summary>
	/// The box starts checked in InitializeComponent, so matching is case-sensitive by default.
	/// </summary>
	public StringComparison Comparison => matchOptionCheckEditor.Checked ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

	#endregion Properties

	#region Methods

	private void GoButton_Click(object sender, EventArgs e)
	{
		try
		{
			MindFusion.Diagramming.DiagramNodeCollection nodes =
				(from MindFusion.Diagramming.DiagramNode _ in ((MindFusion.Diagramming.Diagram)diagramEx).Selection.Nodes select _).Any()
				? ((MindFusion.Diagramming.Diagram)diagramEx).Selection.Nodes
				: ((MindFusion.Diagramming.Diagram)diagramEx).Nodes;

			// Returning here still runs the finally block, so the dialog closes with OK and
			// DataChanged stays false.
			if (nodes == null || !(from MindFusion.Diagramming.DiagramNode _ in nodes select _).Any())
			{
				return;
			}

			System.Collections.Generic.List<NORREFEN.SelraTor.Data.Elements.DesignBlock> designBlocks =
				new System.Collections.Generic.List<NORREFEN.SelraTor.Data.Elements.DesignBlock>(NORREFEN.SelraTor.StructureEditor.Data.CreatePrimitives.GetDesignBlocks(nodes));

			bool includeChildren = replaceScopeCheckEditor.Checked;
			if (includeChildren)
			{
				// A snapshot of the roots, so child blocks appended by AddRange are not themselves
				// expanded.
				NORREFEN.SelraTor.Data.Elements.DesignBlock[] rootBlocks = designBlocks.ToArray();
				for (int index = 0; index < rootBlocks.Length; index++)
				{
					NORREFEN.SelraTor.Data.Elements.DesignBlock rootBlock = rootBlocks[index];
					designBlocks.AddRange(NORREFEN.SelraTor.Data.Elements.SelraTorElements.GetDesignBlocks(rootBlock, false));
				}
			}

			// Distinct drops a block reached both as a selected root and as a child, so it is
			// edited only once.
			foreach (NORREFEN.SelraTor.Data.Elements.DesignBlock designBlock in designBlocks.Distinct())
			{
				string newName = designBlock.Name;

				bool containsFindWhat = false;
				bool hasFindWhat = !string.IsNullOrWhiteSpace(FindWhat);
				if (hasFindWhat)
				{
					containsFindWhat = newName.IndexOf(FindWhat, Comparison) > -1;
				}

				// With no prefix and no suffix, the replace step runs only if the name contains
				// FindWhat. For example, find "Old" on "PumpA" leaves the name untouched.
				bool nothingToChange = string.IsNullOrWhiteSpace(prefixTextEditor.Text)
					&& string.IsNullOrWhiteSpace(suffixTextEditor.Text)
					&& !containsFindWhat;
				if (!nothingToChange)
				{
					// The replace uses Comparison as well, so with case matching on only
					// occurrences in the exact case are replaced, even when another edit
					// (a prefix, say) lets this branch run.
					newName = Extensions.Replace(newName, FindWhat, ReplaceWith, Comparison);
				}

				bool hasPrefix = !string.IsNullOrWhiteSpace(prefixTextEditor.Text);
				// The prefix is added only if the name does not already start with it, compared
				// ordinally. For example, prefix "P_" leaves "P_Pump" as it is but turns "p_Pump"
				// into "P_p_Pump".
				if (hasPrefix && !newName.StartsWith(prefixTextEditor.Text, StringComparison.Ordinal))
				{
					newName = prefixTextEditor.Text + newName;
				}

				bool hasSuffix = !string.IsNullOrWhiteSpace(suffixTextEditor.Text);
				if (hasSuffix)
				{
					// Same rule as the prefix: "Pump_X" with suffix "_X" is kept, and "Pump"
					// becomes "Pump_X".
					bool missingSuffix = !newName.EndsWith(suffixTextEditor.Text, StringComparison.Ordinal);
					if (missingSuffix)
					{
						newName += suffixTextEditor.Text;
					}
				}

				// An ordinal compare, so a case-only edit is written too; Rename keeps such a name
				// as typed, since names are unique ignoring case.
				if (string.Compare(designBlock.Name, newName, StringComparison.Ordinal) != 0)
				{
					selraTorElements.RenameDesignBlock(designBlock, newName);
					DataChanged = true;
				}
			}
		}
		finally
		{
			// In finally, so the dialog closes with OK even when a rename throws.
			DialogResult = DialogResult.OK;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer layout. Go is wired to GoButton_Click and is the AcceptButton, while Cancel closes
	/// with DialogResult.Cancel.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();

		formManager = new Infragistics.Win.UltraWinForm.UltraFormManager(components);
		contentPanel = new System.Windows.Forms.Panel();
		suffixTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
		cancelButton = new Infragistics.Win.Misc.UltraButton();
		goButton = new Infragistics.Win.Misc.UltraButton();
		separatorPanel = new System.Windows.Forms.Panel();
		replaceWithTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
		replaceWithLabel = new System.Windows.Forms.Label();
		findWhatTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
		findWhatLabel = new System.Windows.Forms.Label();
		headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
		matchOptionCheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
		matchOptionsLabel = new System.Windows.Forms.Label();
		leftDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		rightDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		topDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		bottomDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		replaceScopeLabel = new System.Windows.Forms.Label();
		replaceScopeCheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
		suffixLabel = new System.Windows.Forms.Label();
		prefixTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
		prefixLabel = new System.Windows.Forms.Label();
		buttonPanel = new System.Windows.Forms.Panel();
		((System.ComponentModel.ISupportInitialize)(formManager)).BeginInit();
		contentPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(suffixTextEditor)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(replaceWithTextEditor)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(findWhatTextEditor)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(matchOptionCheckEditor)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(replaceScopeCheckEditor)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(prefixTextEditor)).BeginInit();
		buttonPanel.SuspendLayout();
		SuspendLayout();
		//
		// formManager
		//
		formManager.Form = this;
		//
		// contentPanel
		//
		contentPanel.Controls.Add(prefixTextEditor);
		contentPanel.Controls.Add(prefixLabel);
		contentPanel.Controls.Add(suffixLabel);
		contentPanel.Controls.Add(replaceScopeCheckEditor);
		contentPanel.Controls.Add(replaceScopeLabel);
		contentPanel.Controls.Add(suffixTextEditor);
		contentPanel.Controls.Add(matchOptionsLabel);
		contentPanel.Controls.Add(matchOptionCheckEditor);
		contentPanel.Controls.Add(headerPanel);
		contentPanel.Controls.Add(findWhatLabel);
		contentPanel.Controls.Add(findWhatTextEditor);
		contentPanel.Controls.Add(replaceWithTextEditor);
		contentPanel.Controls.Add(replaceWithLabel);
		contentPanel.Controls.Add(buttonPanel);
		contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
		contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		contentPanel.Location = new System.Drawing.Point(8, 32);
		contentPanel.Name = "bbu";
		contentPanel.Size = new System.Drawing.Size(422, 320);
		contentPanel.TabIndex = 0;
		//
		// suffixTextEditor
		//
		suffixTextEditor.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
											| System.Windows.Forms.AnchorStyles.Right));
		suffixTextEditor.Location = new System.Drawing.Point(109, 177);
		suffixTextEditor.Name = "_bcb";
		suffixTextEditor.NullText = "(Optional)";
		suffixTextEditor.Size = new System.Drawing.Size(301, 21);
		suffixTextEditor.TabIndex = 3;
		//
		// cancelButton
		//
		cancelButton.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
		cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cancelButton.Location = new System.Drawing.Point(335, 14);
		cancelButton.Name = "bbs";
		cancelButton.Size = new System.Drawing.Size(75, 25);
		cancelButton.TabIndex = 1;
		cancelButton.Text = "&Cancel";
		//
		// goButton
		//
		goButton.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
		goButton.Location = new System.Drawing.Point(254, 14);
		goButton.Name = "bbr";
		goButton.Size = new System.Drawing.Size(75, 25);
		goButton.TabIndex = 0;
		goButton.Text = "&Go";
		goButton.Click += new EventHandler(GoButton_Click);
		//
		// separatorPanel
		//
		separatorPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
		separatorPanel.Dock = System.Windows.Forms.DockStyle.Top;
		separatorPanel.Location = new System.Drawing.Point(0, 0);
		separatorPanel.Name = "bbj";
		separatorPanel.Size = new System.Drawing.Size(422, 1);
		separatorPanel.TabIndex = 12;
		//
		// replaceWithTextEditor
		//
		replaceWithTextEditor.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
											| System.Windows.Forms.AnchorStyles.Right));
		replaceWithTextEditor.Location = new System.Drawing.Point(109, 123);
		replaceWithTextEditor.Name = "_bbk";
		replaceWithTextEditor.NullText = "(Required)";
		replaceWithTextEditor.Size = new System.Drawing.Size(301, 21);
		replaceWithTextEditor.TabIndex = 1;
		//
		// replaceWithLabel
		//
		replaceWithLabel.AutoSize = true;
		replaceWithLabel.Location = new System.Drawing.Point(31, 127);
		replaceWithLabel.Name = "_bbl";
		replaceWithLabel.Size = new System.Drawing.Size(72, 13);
		replaceWithLabel.TabIndex = 25;
		replaceWithLabel.Text = "Replace with:";
		//
		// findWhatTextEditor
		//
		findWhatTextEditor.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
											| System.Windows.Forms.AnchorStyles.Right));
		findWhatTextEditor.Location = new System.Drawing.Point(109, 96);
		findWhatTextEditor.Name = "_bbm";
		findWhatTextEditor.NullText = "(Required)";
		findWhatTextEditor.Size = new System.Drawing.Size(301, 21);
		findWhatTextEditor.TabIndex = 0;
		//
		// findWhatLabel
		//
		findWhatLabel.AutoSize = true;
		findWhatLabel.Location = new System.Drawing.Point(47, 100);
		findWhatLabel.Name = "_bbn";
		findWhatLabel.Size = new System.Drawing.Size(56, 13);
		findWhatLabel.TabIndex = 23;
		findWhatLabel.Text = "Find what:";
		//
		// headerPanel
		//
		headerPanel.BackColor = System.Drawing.SystemColors.Control;
		headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		headerPanel.Caption = "";
		headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
		headerPanel.Font = new System.Drawing.Font("Arial", 20F);
		headerPanel.Location = new System.Drawing.Point(0, 0);
		headerPanel.Margin = new System.Windows.Forms.Padding(6);
		headerPanel.Name = "_bbo";
		headerPanel.Size = new System.Drawing.Size(422, 70);
		headerPanel.TabIndex = 28;
		//
		// matchOptionCheckEditor
		//
		matchOptionCheckEditor.Checked = true;
		matchOptionCheckEditor.CheckState = System.Windows.Forms.CheckState.Checked;
		matchOptionCheckEditor.Location = new System.Drawing.Point(109, 204);
		matchOptionCheckEditor.Name = "_bbp";
		matchOptionCheckEditor.Size = new System.Drawing.Size(120, 20);
		matchOptionCheckEditor.TabIndex = 4;
		//
		// matchOptionsLabel
		//
		matchOptionsLabel.AutoSize = true;
		matchOptionsLabel.Location = new System.Drawing.Point(25, 207);
		matchOptionsLabel.Name = "_bbq";
		matchOptionsLabel.Size = new System.Drawing.Size(78, 13);
		matchOptionsLabel.TabIndex = 30;
		matchOptionsLabel.Text = "Match Options:";
		//
		// leftDockArea
		//
		leftDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		leftDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(191)), ((int)(219)), ((int)(255)));
		leftDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
		leftDockArea.FormManager = formManager;
		leftDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		leftDockArea.InitialResizeAreaExtent = 8;
		leftDockArea.Location = new System.Drawing.Point(0, 32);
		leftDockArea.Name = "bbv";
		leftDockArea.Size = new System.Drawing.Size(8, 320);
		//
		// rightDockArea
		//
		rightDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		rightDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(191)), ((int)(219)), ((int)(255)));
		rightDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
		rightDockArea.FormManager = formManager;
		rightDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		rightDockArea.InitialResizeAreaExtent = 8;
		rightDockArea.Location = new System.Drawing.Point(430, 32);
		rightDockArea.Name = "bbw";
		rightDockArea.Size = new System.Drawing.Size(8, 320);
		//
		// topDockArea
		//
		topDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		topDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(191)), ((int)(219)), ((int)(255)));
		topDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
		topDockArea.FormManager = formManager;
		topDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		topDockArea.Location = new System.Drawing.Point(0, 0);
		topDockArea.Name = "bbx";
		topDockArea.Size = new System.Drawing.Size(438, 32);
		//
		// bottomDockArea
		//
		bottomDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		bottomDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(191)), ((int)(219)), ((int)(255)));
		bottomDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
		bottomDockArea.FormManager = formManager;
		bottomDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
		bottomDockArea.InitialResizeAreaExtent = 8;
		bottomDockArea.Location = new System.Drawing.Point(0, 352);
		bottomDockArea.Name = "bby";
		bottomDockArea.Size = new System.Drawing.Size(438, 8);
		//
		// replaceScopeLabel
		//
		replaceScopeLabel.AutoSize = true;
		replaceScopeLabel.Location = new System.Drawing.Point(29, 230);
		replaceScopeLabel.Name = "_bbz";
		replaceScopeLabel.Size = new System.Drawing.Size(74, 13);
		replaceScopeLabel.TabIndex = 32;
		replaceScopeLabel.Text = "Replace Scope:";
		//
		// replaceScopeCheckEditor
		//
		replaceScopeCheckEditor.Location = new System.Drawing.Point(109, 227);
		replaceScopeCheckEditor.Name = "_bca";
		replaceScopeCheckEditor.Size = new System.Drawing.Size(120, 20);
		replaceScopeCheckEditor.TabIndex = 5;
		//
		// suffixLabel
		//
		suffixLabel.AutoSize = true;
		suffixLabel.Location = new System.Drawing.Point(15, 181);
		suffixLabel.Name = "_bcc";
		suffixLabel.Size = new System.Drawing.Size(88, 13);
		suffixLabel.TabIndex = 36;
		suffixLabel.Text = "Ending with Suffix:";
		//
		// prefixTextEditor
		//
		prefixTextEditor.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
											| System.Windows.Forms.AnchorStyles.Right));
		prefixTextEditor.Location = new System.Drawing.Point(109, 150);
		prefixTextEditor.Name = "_bcd";
		prefixTextEditor.NullText = "(Optional)";
		prefixTextEditor.Size = new System.Drawing.Size(301, 21);
		prefixTextEditor.TabIndex = 2;
		//
		// prefixLabel
		//
		prefixLabel.AutoSize = true;
		prefixLabel.Location = new System.Drawing.Point(7, 154);
		prefixLabel.Name = "_bce";
		prefixLabel.Size = new System.Drawing.Size(96, 13);
		prefixLabel.TabIndex = 34;
		prefixLabel.Text = "Starting with Prefix:";
		//
		// buttonPanel
		//
		buttonPanel.BackColor = System.Drawing.SystemColors.Control;
		buttonPanel.Controls.Add(goButton);
		buttonPanel.Controls.Add(separatorPanel);
		buttonPanel.Controls.Add(cancelButton);
		buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
		buttonPanel.Location = new System.Drawing.Point(0, 265);
		buttonPanel.Name = "bbi";
		buttonPanel.Size = new System.Drawing.Size(422, 55);
		buttonPanel.TabIndex = 17;
		//
		// FindReplaceDialog
		//
		AcceptButton = goButton;
		CancelButton = cancelButton;
		ClientSize = new System.Drawing.Size(438, 360);
		Controls.Add(contentPanel);
		Controls.Add(leftDockArea);
		Controls.Add(rightDockArea);
		Controls.Add(topDockArea);
		Controls.Add(bottomDockArea);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "AuDesignBlocksReplace";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		Text = "Modify Design Blocks Names";
		((System.ComponentModel.ISupportInitialize)(formManager)).EndInit();
		contentPanel.ResumeLayout(false);
		contentPanel.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(suffixTextEditor)).EndInit();
		((System.ComponentModel.ISupportInitialize)(replaceWithTextEditor)).EndInit();
		((System.ComponentModel.ISupportInitialize)(findWhatTextEditor)).EndInit();
		((System.ComponentModel.ISupportInitialize)(matchOptionCheckEditor)).EndInit();
		((System.ComponentModel.ISupportInitialize)(replaceScopeCheckEditor)).EndInit();
		((System.ComponentModel.ISupportInitialize)(prefixTextEditor)).EndInit();
		buttonPanel.ResumeLayout(false);
		ResumeLayout(false);
	}

	#endregion Methods
}
