using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Design;
using Infragistics.Win.UltraWinForm;

internal class FunctionBlockDetailsForm : Form
{
	private readonly SelraTorFunctionBlockCatalogue catalogue;
	private HeaderPanel headerPanel;
	private FlowDocumentReaderEx descriptionReader;
	private Infragistics.Win.Misc.UltraButton closeButton;

	private UltraFormManager formManager;

	private UltraFormDockArea leftDockArea;

	private UltraFormDockArea rightDockArea;

	private UltraFormDockArea topDockArea;

	private UltraFormDockArea bottomDockArea;

	private Panel buttonPanel;

	private Panel separatorPanel;

	private IContainer components = null;

	public FunctionBlockDetailsForm(SelraTorFunctionBlockCatalogue catalogue)
	{
		this.catalogue = catalogue ?? throw new ArgumentException(Module.bp<string>(2674872571u), Module.bp<string>(2274626410u));
		InitializeComponent();
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		Text = Text + Module.bt<string>(3957789879u) + catalogue.ToStringWithNamespace();
		descriptionReader.Text = SelraTorFunctionBlockCatalogue.GetDescription(catalogue);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
			components = null;
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		components = new Container();
		headerPanel = new HeaderPanel();
		formManager = new UltraFormManager(components);
		leftDockArea = new UltraFormDockArea();
		rightDockArea = new UltraFormDockArea();
		topDockArea = new UltraFormDockArea();
		buttonPanel = new Panel();
		closeButton = new Infragistics.Win.Misc.UltraButton();
		separatorPanel = new Panel();
		bottomDockArea = new UltraFormDockArea();
		descriptionReader = new FlowDocumentReaderEx();
		buttonPanel.SuspendLayout();
		((ISupportInitialize)formManager).BeginInit();
		SuspendLayout();
		headerPanel.BackColor = SystemColors.Control;
		headerPanel.BackgroundImageLayout = ImageLayout.None;
		headerPanel.Dock = DockStyle.Top;
		headerPanel.Font = new Font(Module.bp<string>(125181949u), 20f);
		headerPanel.Location = new Point(8, 32);
		headerPanel.Margin = new Padding(6);
		headerPanel.Name = Module.bp<string>(118844274u);
		headerPanel.Size = new Size(884, 70);
		headerPanel.TabIndex = 0;
		headerPanel.TabStop = false;
		headerPanel.Caption = Module.bq<string>(2931023912u);
		leftDockArea.AccessibleRole = AccessibleRole.Grouping;
		leftDockArea.BackColor = Color.FromArgb(191, 219, 255);
		leftDockArea.DockedPosition = DockedPosition.Left;
		leftDockArea.ForeColor = SystemColors.ControlText;
		leftDockArea.FormManager = formManager;
		leftDockArea.InitialResizeAreaExtent = 8;
		leftDockArea.Location = new Point(0, 32);
		leftDockArea.Name = Module.bp<string>(1099238627u);
		leftDockArea.Size = new Size(8, 540);
		rightDockArea.AccessibleRole = AccessibleRole.Grouping;
		rightDockArea.BackColor = Color.FromArgb(191, 219, 255);
		rightDockArea.ForeColor = SystemColors.ControlText;
		rightDockArea.DockedPosition = DockedPosition.Right;
		rightDockArea.FormManager = formManager;
		rightDockArea.InitialResizeAreaExtent = 8;
		rightDockArea.Location = new Point(892, 32);
		rightDockArea.Name = Module.bp<string>(882785041u);
		rightDockArea.Size = new Size(8, 540);
		topDockArea.AccessibleRole = AccessibleRole.Grouping;
		topDockArea.BackColor = Color.FromArgb(191, 219, 255);
		topDockArea.DockedPosition = DockedPosition.Top;
		topDockArea.ForeColor = SystemColors.ControlText;
		topDockArea.FormManager = formManager;
		topDockArea.Location = new Point(0, 0);
		topDockArea.Name = Module.bp<string>(3614793743u);
		topDockArea.Size = new Size(900, 32);
		buttonPanel.Controls.Add(closeButton);
		buttonPanel.Controls.Add(separatorPanel);
		buttonPanel.Dock = DockStyle.Bottom;
		buttonPanel.BackColor = SystemColors.Control;
		buttonPanel.Location = new Point(8, 517);
		buttonPanel.Name = Module.bp<string>(3181384712u);
		buttonPanel.Size = new Size(884, 55);
		buttonPanel.TabIndex = 1;
		closeButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
		closeButton.DialogResult = DialogResult.Cancel;
		closeButton.Location = new Point(797, 14);
		closeButton.Name = Module.bp<string>(3907299429u);
		closeButton.Size = new Size(75, 25);
		closeButton.TabIndex = 77;
		closeButton.Text = Module.bt<string>(252378979u);
		bottomDockArea.AccessibleRole = AccessibleRole.Grouping;
		bottomDockArea.BackColor = Color.FromArgb(191, 219, 255);
		bottomDockArea.ForeColor = SystemColors.ControlText;
		bottomDockArea.DockedPosition = DockedPosition.Bottom;
		bottomDockArea.FormManager = formManager;
		bottomDockArea.InitialResizeAreaExtent = 8;
		bottomDockArea.Location = new Point(0, 572);
		bottomDockArea.Name = Module.bs<string>(574509044u);
		bottomDockArea.Size = new Size(900, 8);
		descriptionReader.AccessibleRole = AccessibleRole.None;
		descriptionReader.Dock = DockStyle.Fill;
		descriptionReader.Location = new Point(8, 102);
		descriptionReader.Name = Module.bp<string>(3239898282u);
		descriptionReader.Size = new Size(884, 415);
		descriptionReader.TabIndex = 2;
		separatorPanel.BackColor = SystemColors.ControlDarkDark;
		separatorPanel.Dock = DockStyle.Top;
		separatorPanel.Location = new Point(0, 0);
		separatorPanel.Name = Module.bt<string>(1600807421u);
		separatorPanel.Size = new Size(884, 1);
		separatorPanel.TabIndex = 0;
		formManager.Form = this;
		ClientSize = new Size(900, 580);
		Controls.Add(descriptionReader);
		Controls.Add(headerPanel);
		Controls.Add(buttonPanel);
		Controls.Add(leftDockArea);
		Controls.Add(rightDockArea);
		Controls.Add(bottomDockArea);
		Controls.Add(topDockArea);
		BackColor = SystemColors.Control;
		CancelButton = closeButton;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		Name = Module.br<string>(3592529909u);
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = Module.bp<string>(2845989796u);
		buttonPanel.ResumeLayout(false);
		((ISupportInitialize)formManager).EndInit();
		ResumeLayout(false);
	}
}
