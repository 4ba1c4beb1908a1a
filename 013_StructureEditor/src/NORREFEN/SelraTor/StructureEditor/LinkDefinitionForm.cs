/*
 * A modal dialog that collects a name and a description for a link definition and yields both the
 * definition object and the file path it would be saved under in a definitions folder. The caller
 * constructs it with a folder, then calls LoadLinkBlocks or LoadReplaceDefinition before showing
 * it, because those set the definition that the Definition property later returns. The OK handler
 * closes the dialog only when the trimmed name is non-blank and no file exists at the path derived
 * from that name. After OK, reading Definition copies the current editor text into the shared
 * definition object.
 */
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data.Definitions;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Properties;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DynamicLinkDefinition = NORREFEN.SelraTor.Data.Definitions.LinkDefinition;

namespace NORREFEN.SelraTor.StructureEditor
{
	/// <summary>
	/// Dialog for entering link definition properties, e.g. name and description.
	/// </summary>
	internal class LinkDefinitionForm : Form
	{
		#region Fields

		/// <summary>
		/// Set once in the constructor and never empty, since blank input is replaced; Filename
		/// combines it with the cleaned name.
		/// </summary>
		private readonly string definitionsFolderPath = null;
		/// <summary>
		/// Stays null until a Load method runs, so reading Definition before that fails.
		/// </summary>
		private NORREFEN.SelraTor.Data.Definitions.Definition currentDefinition = null;

		private Panel buttonPanel;
		private Panel separatorPanel;
		private HeaderPanel headerPanel;
		private UltraLabel descriptionLabel;
		private UltraLabel nameLabel;
		private UltraTextEditor nameTextEditor;
		private UltraTextEditor descriptionTextEditor;
		private UltraButton cancelButton;
		private UltraButton okButton;
		private IContainer components = null;
		private UltraFormManager formManager;
		private Panel contentPanel;
		private UltraFormDockArea leftDockArea;
		private UltraFormDockArea rightDockArea;
		private UltraFormDockArea topDockArea;
		private UltraFormDockArea bottomDockArea;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the definition name of the link entered by the user.
		/// </summary>
		/// <value>
		/// The definition name.
		/// </value>
		public string DefinitionName => nameTextEditor.Text.Trim();

		/// <summary>
		/// Gets the definition description of the link entered by the user.
		/// </summary>
		/// <value>
		/// The definition description.
		/// </value>
		public string DefinitionDescription => descriptionTextEditor.Text.Trim();

		/// <summary>
		/// Gets the definition instance, which depends on the specific type of creation. For example, <see cref="LoadLinkBlocks(SelraTorFunctionBlock, SelraTorFunctionBlock)"/>
		/// creates a <see cref="DynamicLinkDefinition"/>.
		/// </summary>
		/// <value>
		/// The definition instance.
		/// </value>
		public NORREFEN.SelraTor.Data.Definitions.Definition Definition
		{
			get
			{
				// Each read overwrites Name and Description with the current trimmed editor text,
				// so edits made after loading are applied here.
				currentDefinition.Name = DefinitionName;
				currentDefinition.Description = DefinitionDescription;
				return currentDefinition;
			}
		}

		/// <summary>
		/// Gets the path to the definition file.
		/// </summary>
		/// <value>
		/// The path to the definition file.
		/// </value>
		public string Filename => System.IO.Path.Combine(definitionsFolderPath, System.IO.PathExtensions.CleanFileName(DefinitionName) + ConfigEditor.DefinitionFileExtension);

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="LinkDefinitionForm" /> class.
		/// </summary>
		/// <param name="definitionsFolder">The definitions folder.</param>
		public LinkDefinitionForm(string definitionsFolder)
		{
			// A null, empty or whitespace-only folder falls back to the configured default
			// definitions folder.
			if (string.IsNullOrWhiteSpace(definitionsFolder))
				definitionsFolder = ConfigEditor.DefinitionsFolder;
			definitionsFolderPath = definitionsFolder;
			InitializeComponent();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Creates an editable <see cref="DynamicLinkDefinition"/>, to store a table link such as <see cref="ReplaceDefinition"/> for example.
		/// </summary>
		/// <param name="functionBlock1">The first input function block.</param>
		/// <param name="functionBlock2">The second input function block.</param>
		public void LoadLinkBlocks(SelraTorFunctionBlock functionBlock1, SelraTorFunctionBlock functionBlock2)
		{
			// Orders the blocks so the first is the one with at least as many variable outputs
			// into the other. If A has 1 output to B and B has 3 to A, they are swapped and the
			// name becomes "B - A"; on a tie the order is kept.
			if (functionBlock1.GetVariableOutputs().Count(link => link.Destination.FunctionBlock == functionBlock2) < functionBlock2.GetVariableOutputs().Count(link => link.Destination.FunctionBlock == functionBlock1))
			{
				SelraTorFunctionBlock swap = functionBlock2;
				functionBlock2 = functionBlock1;
				functionBlock1 = swap;
			}
			SetDefinitionName(functionBlock1.Catalogue.Name + " - " + functionBlock2.Catalogue.Name);
			// Runs after SetDefinitionName so that DefinitionName already holds the proposed name.
			currentDefinition = DynamicLinkDefinition.Create(DefinitionName, DefinitionDescription, functionBlock1, functionBlock2);
		}

		/// <summary>
		/// Creates an dialog to edit a already created <see cref="DynamicLinkDefinition"/>, to store a table link
		/// such as <see cref="ReplaceDefinition"/> for example.
		/// </summary>
		/// <param name="definition">Gets the source definition used for initializing the dialog content.</param>
		public void LoadReplaceDefinition(ReplaceDefinition definition)
		{
			// A null definition throws ArgumentException before any editor is touched.
			currentDefinition = definition ?? throw new ArgumentException(nameof(definition));
			// The shown name comes from the two catalogue names, not from definition.Name.
			SetDefinitionName(definition.FunctionBlockCatalogue1.Name + " - " + definition.FunctionBlockCatalogue2.Name);
			descriptionTextEditor.Text = definition.Description ?? string.Empty;
		}

		private void SetDefinitionName(string textContent)
		{
			nameTextEditor.Text = textContent;
			// When a file for the proposed name already exists, all the text is selected so that
			// typing replaces it, because OK would reject that name.
			if (System.IO.File.Exists(Filename))
				nameTextEditor.SelectAll();
		}

		private void OkButton_Click(object sender, EventArgs e)
		{

			// Whitespace-only input trims to empty and is rejected; DialogResult stays unset, so
			// the dialog remains open.
			if (string.IsNullOrWhiteSpace(DefinitionName))
			{
				CustomMessageBox.Show(WindowType.a, HeaderImage.a, Resources.ANTRAG_FPA_HEADER, Resources.ANTRAG_NAME_MANDATORY, false, false);
			}
			else
			{
				// Checks the same cleaned, extension-appended path that Filename exposes to the
				// caller.
				if (System.IO.File.Exists(Filename))
				{
					CustomMessageBox.Show(WindowType.a, HeaderImage.a, Resources.ANTRAG_FPA_HEADER, Resources.DEFINITION_EXIST, false, false);
				}
				else
				{
					// Setting DialogResult closes the modal dialog with OK.
					DialogResult = DialogResult.OK;
				}
			}
		}
		protected override void Dispose(bool disposing)
		{
			// The components container owns formManager, so disposing the container disposes it
			// too.
			if (disposing && components != null)
			{
				components.Dispose();
				components = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			buttonPanel = new System.Windows.Forms.Panel();
			okButton = new Infragistics.Win.Misc.UltraButton();
			separatorPanel = new System.Windows.Forms.Panel();
			headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
			descriptionLabel = new Infragistics.Win.Misc.UltraLabel();
			nameLabel = new Infragistics.Win.Misc.UltraLabel();
			nameTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			descriptionTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			cancelButton = new Infragistics.Win.Misc.UltraButton();
			formManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
			contentPanel = new System.Windows.Forms.Panel();
			leftDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			rightDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			topDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			bottomDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			buttonPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(nameTextEditor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(descriptionTextEditor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(formManager)).BeginInit();
			contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			buttonPanel.Controls.Add(separatorPanel);
			buttonPanel.Controls.Add(okButton);
			buttonPanel.Controls.Add(cancelButton);
			buttonPanel.BackColor = System.Drawing.SystemColors.Control;
			buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			buttonPanel.Location = new System.Drawing.Point(0, 285);
			buttonPanel.Name = "panel1";
			buttonPanel.Size = new System.Drawing.Size(343, 55);
			buttonPanel.TabIndex = 6;
			// 
			// ultraButton2
			// 
			okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			okButton.Location = new System.Drawing.Point(175, 14);
			okButton.Name = "btnOK";
			okButton.Size = new System.Drawing.Size(75, 25);
			okButton.TabIndex = 0;
			okButton.Text = "OK";
			okButton.Click += new System.EventHandler(OkButton_Click);
			// 
			// panel2
			// 
			separatorPanel.Location = new System.Drawing.Point(0, 0);
			separatorPanel.Size = new System.Drawing.Size(343, 1);
			separatorPanel.TabIndex = 0;
			separatorPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			separatorPanel.Dock = System.Windows.Forms.DockStyle.Top;
			separatorPanel.Name = "panel2";
			// 
			// headerPanel1
			// 
			headerPanel.BackColor = System.Drawing.SystemColors.Control;
			headerPanel.Caption = "Link Settings";
			headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
			headerPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F);
			headerPanel.Margin = new System.Windows.Forms.Padding(6);
			headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			headerPanel.Size = new System.Drawing.Size(343, 70);
			headerPanel.TabIndex = 9;
			headerPanel.Location = new System.Drawing.Point(0, 0);
			headerPanel.TabStop = false;
			headerPanel.Name = "headerPanel1";
			// 
			// label1
			// 
			descriptionLabel.AutoSize = true;
			descriptionLabel.Location = new System.Drawing.Point(24, 123);
			descriptionLabel.Name = "lblDescription";
			descriptionLabel.Size = new System.Drawing.Size(64, 14);
			descriptionLabel.TabIndex = 17;
			descriptionLabel.Text = "Description:";
			// 
			// label2
			// 
			nameLabel.AutoSize = true;
			nameLabel.Location = new System.Drawing.Point(50, 97);
			nameLabel.Name = "lblName";
			nameLabel.Size = new System.Drawing.Size(38, 14);
			nameLabel.TabIndex = 16;
			nameLabel.Text = "Name:";
			// 
			// ultraTextEditor1
			// 
			nameTextEditor.NullText = "<Enter Name here>";
			nameTextEditor.Location = new System.Drawing.Point(94, 93);
			nameTextEditor.Name = "txtName";
			nameTextEditor.Size = new System.Drawing.Size(237, 21);
			nameTextEditor.TabIndex = 0;
			// 
			// ultraTextEditor2
			// 
			descriptionTextEditor.NullText = "<Enter Description here>";
			descriptionTextEditor.Multiline = true;
			descriptionTextEditor.Location = new System.Drawing.Point(94, 120);
			descriptionTextEditor.Name = "txtDescription";
			descriptionTextEditor.Size = new System.Drawing.Size(237, 147);
			descriptionTextEditor.TabIndex = 1;
			// 
			// ultraButton1
			// 
			cancelButton.Name = "btnCancel";
			cancelButton.Size = new System.Drawing.Size(75, 25);
			cancelButton.TabIndex = 1;
			((Infragistics.Win.Misc.UltraButtonBase)(cancelButton)).DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.Location = new System.Drawing.Point(256, 14);
			cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			cancelButton.Text = "Cancel";
			// 
			// ultraFormDockArea1
			// 
			leftDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			leftDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			leftDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
			leftDockArea.FormManager = formManager;
			leftDockArea.InitialResizeAreaExtent = 8;
			leftDockArea.Size = new System.Drawing.Size(8, 340);
			leftDockArea.Location = new System.Drawing.Point(0, 32);
			leftDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			leftDockArea.Name = "_frmLinkSettings_Toolbars_Dock_Area_Left";
			// 
			// ultraFormManager1
			// 
			formManager.Form = this;
			// 
			// panel3
			// 
			contentPanel.Controls.Add(nameLabel);
			contentPanel.Controls.Add(descriptionLabel);
			contentPanel.Controls.Add(nameTextEditor);
			contentPanel.Controls.Add(descriptionTextEditor);
			contentPanel.Controls.Add(headerPanel);
			contentPanel.Controls.Add(buttonPanel);
			contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
			contentPanel.Location = new System.Drawing.Point(8, 32);
			contentPanel.Name = "panel3";
			contentPanel.Size = new System.Drawing.Size(343, 340);
			contentPanel.TabIndex = 0;
			// 
			// ultraFormDockArea2
			// 
			rightDockArea.FormManager = formManager;
			rightDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			rightDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
			rightDockArea.InitialResizeAreaExtent = 8;
			rightDockArea.Size = new System.Drawing.Size(8, 340);
			rightDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			rightDockArea.Location = new System.Drawing.Point(351, 32);
			rightDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			rightDockArea.Name = "_frmLinkSettings_Toolbars_Dock_Area_Right";
			// 
			// ultraFormDockArea3
			// 
			topDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			topDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			topDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			topDockArea.FormManager = formManager;
			topDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
			topDockArea.Location = new System.Drawing.Point(0, 0);
			topDockArea.Size = new System.Drawing.Size(359, 32);
			topDockArea.Name = "_frmLinkSettings_Toolbars_Dock_Area_Top";
			// 
			// ultraFormDockArea4
			// 
			bottomDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			bottomDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			bottomDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			bottomDockArea.FormManager = formManager;
			bottomDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
			bottomDockArea.InitialResizeAreaExtent = 8;
			bottomDockArea.Size = new System.Drawing.Size(359, 8);
			bottomDockArea.Name = "_frmLinkSettings_Toolbars_Dock_Area_Bottom";
			bottomDockArea.Location = new System.Drawing.Point(0, 372);
			// 
			// FrmLinkSettings
			// 
			this.AcceptButton = okButton;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = cancelButton;
			this.ClientSize = new System.Drawing.Size(359, 380);
			this.Controls.Add(topDockArea);
			this.Controls.Add(leftDockArea);
			this.Controls.Add(bottomDockArea);
			this.Controls.Add(contentPanel);
			this.Controls.Add(rightDockArea);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmLinkSettings";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Link Settings";
			buttonPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(nameTextEditor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(descriptionTextEditor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(formManager)).EndInit();
			contentPanel.ResumeLayout(false);
			contentPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
