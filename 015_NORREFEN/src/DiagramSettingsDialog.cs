/*
 * Lets the user edit the root diagram's grid style, grid color and background color, plus the
 * highlighted-link color and width. OnLoad fills the editors from the editor's RootDiagram and
 * from DrawingSettings. The Ok click turns the chosen values into an XML fragment, keeps it in
 * xmlSettings and closes the dialog with OK. Properties wraps that fragment in a settings element
 * and returns the text. The shown code does not apply the values itself, so the caller reads
 * Properties after OK.
 */
using System;
using System.Windows.Forms;
using System.Text;
using NORREFEN.SelraTor.StructureEditor;
using NORREFEN.SelraTor.StructureEditor.Data;
using Infragistics.Win.UltraWinEditors;

using System.Xml;
using MindFusion.Diagramming;

/// <summary>
/// Form using userInterface
/// </summary>
internal class DiagramSettingsDialog : Form
{
  /// <summary>
  /// Set only by ButtonClick, so it stays null until Ok is clicked.
  /// </summary>
  private String xmlSettings;

  /// <summary>
  /// Root.
  /// </summary>
  readonly ConfigEditor editor;

  /// <summary>
  /// Gets  the xml for settings.
  /// </summary>
  public string Properties
  {
    get
    {
      XmlDocument doc = new XmlDocument();
      XmlNode parent = doc.CreateNode(XmlNodeType.Element, ConfigSettings.SettingsNodeName, string.Empty);

      doc.CreateXmlDeclaration("1.0", "utf-8", null);

      // The fragment holds several sibling elements, so it is parsed as the children of this
      // wrapper to give the document a single root.
      parent.InnerXml = xmlSettings;

      doc.AppendChild(parent);

      return doc.OuterXml;
    }
  }

  #region constructor/destructor
  ///<summary>
  /// Constructor
  ///</summary>
  public DiagramSettingsDialog(ConfigEditor editor)
  {
    // A null editor is rejected here with ArgumentException, so OnLoad can read RootDiagram
    // without a check.
    this.editor = editor ?? throw new ArgumentException("error : Root cannot be null!!!", nameof(editor));

    InitializeComponent();
  }

  /// <summary>
  /// On Load.
  /// </summary>
  /// <param name="e"> Events args</param>
  protected override void OnLoad(EventArgs e)
  {
    base.OnLoad(e);

    this.c_GridColor.Value = editor.RootDiagram.GridColor;
    // The cast assumes the diagram's BackBrush is a MindFusion SolidBrush; any other brush type
    // throws InvalidCastException.
    this.c_SolidBrush.Value = ((MindFusion.Drawing.SolidBrush)editor.RootDiagram.BackBrush).Color;

    this.c_DefaultLinkHighlighted.Value = DrawingSettings.DefaultLinkColorHighlighted;
    this.n_DefaultLinkWidthHighlighted.Value = (decimal)DrawingSettings.DefaultLinkWidthHighlighted;

    // The list is bound in Enum.GetValues order, which is why ButtonClick can store SelectedIndex
    // as the style.
    this.c_Grid.DataSource = Enum.GetValues(typeof(GridStyle));
    this.c_Grid.Text = editor.RootDiagram.GridStyle.ToString();
  }

  private void ButtonClick(object sender, EventArgs e)
  {
    StringBuilder buffer = new StringBuilder();

    // ToArgb yields a signed 32-bit value, so opaque white is written as -1.
    buffer.AppendLine("<BackBrush>" + ((System.Drawing.Color)this.c_SolidBrush.Value).ToArgb() + "</BackBrush>");
    buffer.AppendLine("<GridColor>" + ((System.Drawing.Color)this.c_GridColor.Value).ToArgb() + "</GridColor>");

    buffer.AppendLine("<GridStyle>" + this.c_Grid.SelectedIndex + "</GridStyle>");

    buffer.AppendLine("<DefaultLinkColorHighlighted>" + ((System.Drawing.Color)this.c_DefaultLinkHighlighted.Value).ToArgb() + "</DefaultLinkColorHighlighted>");
    // The invariant culture keeps the decimal point, so 1.5 is written as "1.5" under any locale.
    buffer.AppendLine("<DefaultLinkWidthHighlighted>" + ((double)this.n_DefaultLinkWidthHighlighted.Value).ToString(System.Globalization.CultureInfo.InvariantCulture) + "</DefaultLinkWidthHighlighted>");

    this.xmlSettings = buffer.ToString();

    // Setting DialogResult closes the modal dialog. Cancel needs no handler because b_cancel
    // carries DialogResult.Cancel.
    this.DialogResult = DialogResult.OK;
  }
  #endregion

  /// <summary>
  /// Builds the layout by hand; the width editor is limited to 0–5 in steps of 0.1.
  /// </summary>
  void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();
    this.c_GridColor = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
    this.header = new NORREFEN.Helper.GUI.HeaderPanel();
    this.bodyPanel_Bottom = new System.Windows.Forms.Panel();
    this.b_cancel = new Infragistics.Win.Misc.UltraButton();
    this.b_ok = new Infragistics.Win.Misc.UltraButton();
    this.bodyPanel_Body = new System.Windows.Forms.Panel();
    this.ilabel_BackBrush = new System.Windows.Forms.Label();
    this.label_grid = new System.Windows.Forms.Label();
    this.ilabel_grid = new System.Windows.Forms.Label();
    this.c_SolidBrush = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
    this.c_DefaultLinkHighlighted = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
    this.ilabel_DefaultLinkWidthHighlighted = new System.Windows.Forms.Label();
    this.ilabel_DefaultLinkColorHighlighted = new System.Windows.Forms.Label();
    this.c_Grid = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
    this.n_DefaultLinkWidthHighlighted = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
    this.ultraFormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
    this.bodyPanel = new System.Windows.Forms.Panel();
    this.borderArea_West = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
    this.borderArea_East = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
    this.borderArea_North = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
    this.borderArea_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
    ((System.ComponentModel.ISupportInitialize)(this.c_GridColor)).BeginInit();
    this.bodyPanel_Bottom.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(this.c_SolidBrush)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.c_DefaultLinkHighlighted)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.c_Grid)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.n_DefaultLinkWidthHighlighted)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
    this.bodyPanel.SuspendLayout();
    this.SuspendLayout();

    // grid color
    this.c_GridColor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    this.c_GridColor.Location = new System.Drawing.Point(160, 113);
    this.c_GridColor.Name = "c_GridColor";
    this.c_GridColor.Size = new System.Drawing.Size(135, 21);
    this.c_GridColor.TabIndex = 1;
    this.c_GridColor.Text = "Black";

    //header
    this.header.BackColor = System.Drawing.SystemColors.Control;
    this.header.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
    this.header.Caption = "Settings";
    this.header.Dock = DockStyle.Top;
    this.header.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F);
    this.header.Location = new System.Drawing.Point(0, 0);
    this.header.Margin = new System.Windows.Forms.Padding(6);
    this.header.Name = "header";
    this.header.Size = new System.Drawing.Size(307, 70);
    this.header.TabIndex = 2;
    this.header.TabStop = false;

    //panel bottom button
    this.bodyPanel_Bottom.BackColor = System.Drawing.SystemColors.Control;
    this.bodyPanel_Bottom.Controls.Add(this.bodyPanel_Body);
    this.bodyPanel_Bottom.Controls.Add(this.b_cancel);
    this.bodyPanel_Bottom.Controls.Add(this.b_ok);
    this.bodyPanel_Bottom.Dock = DockStyle.Bottom;
    this.bodyPanel_Bottom.Location = new System.Drawing.Point(0, 237);
    this.bodyPanel_Bottom.Name = "bodyPanel_Bottom";
    this.bodyPanel_Bottom.Size = new System.Drawing.Size(307, 55);
    this.bodyPanel_Bottom.TabIndex = 13;

    //cancel bouton
    this.b_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    this.b_cancel.DialogResult = DialogResult.Cancel;
    this.b_cancel.Location = new System.Drawing.Point(220, 14);
    this.b_cancel.Name = "b_cancel";
    this.b_cancel.Size = new System.Drawing.Size(75, 25);
    this.b_cancel.TabIndex = 1;
    this.b_cancel.Text = "Cancel";

    // Ok Bouton
    this.b_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    this.b_ok.Location = new System.Drawing.Point(139, 14);
    this.b_ok.Name = "b_ok";
    this.b_ok.Size = new System.Drawing.Size(75, 25);
    this.b_ok.TabIndex = 0;
    this.b_ok.Text = "Ok";
    this.b_ok.Click += new EventHandler(ButtonClick);

    // separator line
    this.bodyPanel_Body.BackColor = System.Drawing.SystemColors.ControlDarkDark;
    this.bodyPanel_Body.Dock = DockStyle.Top;
    this.bodyPanel_Body.Location = new System.Drawing.Point(0, 0);
    this.bodyPanel_Body.Name = "bodyPanel_Body";
    this.bodyPanel_Body.Size = new System.Drawing.Size(307, 1);
    this.bodyPanel_Body.TabIndex = 2;

    // labels
    this.ilabel_BackBrush.AutoSize = true;
    this.ilabel_BackBrush.Location = new System.Drawing.Point(102, 91);
    this.ilabel_BackBrush.Name = "ilabel_GridColor";
    this.ilabel_BackBrush.Size = new System.Drawing.Size(55, 13);
    this.ilabel_BackBrush.TabIndex = 12;
    this.ilabel_BackBrush.Text = "Backbrush:";

    this.label_grid.AutoSize = true;
    this.label_grid.Location = new System.Drawing.Point(101, 118);
    this.label_grid.Name = "label5";
    this.label_grid.Size = new System.Drawing.Size(56, 13);
    this.label_grid.TabIndex = 13;
    this.label_grid.Text = "Grid Color:";

    this.ilabel_grid.AutoSize = true;
    this.ilabel_grid.Location = new System.Drawing.Point(20, 145);
    this.ilabel_grid.Name = "label6";
    this.ilabel_grid.Size = new System.Drawing.Size(137, 13);
    this.ilabel_grid.TabIndex = 23;
    this.ilabel_grid.Text = "Color of the last highlighted link:";

    // back brush
    this.c_SolidBrush.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    this.c_SolidBrush.Location = new System.Drawing.Point(160, 140);
    this.c_SolidBrush.Name = "c_BackBrush";
    this.c_SolidBrush.Size = new System.Drawing.Size(135, 21);
    this.c_SolidBrush.TabIndex = 2;
    this.c_SolidBrush.Text = "Black";

    // highlighted link color
    this.c_DefaultLinkHighlighted.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    this.c_DefaultLinkHighlighted.Location = new System.Drawing.Point(160, 167);
    this.c_DefaultLinkHighlighted.Name = "c_DefaultLinkWidthHighlighted";
    this.c_DefaultLinkHighlighted.Size = new System.Drawing.Size(135, 21);
    this.c_DefaultLinkHighlighted.TabIndex = 3;
    this.c_DefaultLinkHighlighted.Text = "Black";

    this.ilabel_DefaultLinkWidthHighlighted.AutoSize = true;
    this.ilabel_DefaultLinkWidthHighlighted.Location = new System.Drawing.Point(44, 172);
    this.ilabel_DefaultLinkWidthHighlighted.Name = "ilabel_DefaultLinkWidthHighlighted";
    this.ilabel_DefaultLinkWidthHighlighted.Size = new System.Drawing.Size(113, 13);
    this.ilabel_DefaultLinkWidthHighlighted.TabIndex = 25;
    this.ilabel_DefaultLinkWidthHighlighted.Text = "Default link width highlighted:";

    this.ilabel_DefaultLinkColorHighlighted.AutoSize = true;
    this.ilabel_DefaultLinkColorHighlighted.Location = new System.Drawing.Point(40, 199);
    this.ilabel_DefaultLinkColorHighlighted.Name = "ilabel_DefaultLinkWidthHighlighted";
    this.ilabel_DefaultLinkColorHighlighted.Size = new System.Drawing.Size(117, 13);
    this.ilabel_DefaultLinkColorHighlighted.TabIndex = 26;
    this.ilabel_DefaultLinkColorHighlighted.Text = "Default link color highlighted:";

    // grid style
    this.c_Grid.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    this.c_Grid.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
    this.c_Grid.Location = new System.Drawing.Point(160, 86);
    this.c_Grid.Name = "c_Grid";
    this.c_Grid.Size = new System.Drawing.Size(135, 21);
    this.c_Grid.TabIndex = 0;

    // highlighted link width
    this.n_DefaultLinkWidthHighlighted.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    this.n_DefaultLinkWidthHighlighted.FormatString = @"\#";
    this.n_DefaultLinkWidthHighlighted.Location = new System.Drawing.Point(160, 194);
    this.n_DefaultLinkWidthHighlighted.MaxValue = 5;
    this.n_DefaultLinkWidthHighlighted.MinValue = 0m;
    this.n_DefaultLinkWidthHighlighted.Name = "n_DefaultLinkWidthHighlighted";
    this.n_DefaultLinkWidthHighlighted.NumericType = NumericType.Double;
    this.n_DefaultLinkWidthHighlighted.Size = new System.Drawing.Size(135, 21);
    this.n_DefaultLinkWidthHighlighted.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
    this.n_DefaultLinkWidthHighlighted.SpinIncrement = 0.1;
    this.n_DefaultLinkWidthHighlighted.TabIndex = 4;

    this.ultraFormManager.Form = this;

    //main panel
    this.bodyPanel.Controls.Add(this.bodyPanel_Bottom);
    this.bodyPanel.Controls.Add(this.n_DefaultLinkWidthHighlighted);
    this.bodyPanel.Controls.Add(this.ilabel_DefaultLinkColorHighlighted);
    this.bodyPanel.Controls.Add(this.c_Grid);
    this.bodyPanel.Controls.Add(this.ilabel_DefaultLinkWidthHighlighted);
    this.bodyPanel.Controls.Add(this.c_DefaultLinkHighlighted);
    this.bodyPanel.Controls.Add(this.ilabel_grid);
    this.bodyPanel.Controls.Add(this.c_SolidBrush);
    this.bodyPanel.Controls.Add(this.label_grid);
    this.bodyPanel.Controls.Add(this.c_GridColor);
    this.bodyPanel.Controls.Add(this.ilabel_BackBrush);
    this.bodyPanel.Controls.Add(this.header);
    this.bodyPanel.Cursor = System.Windows.Forms.Cursors.Default;
    this.bodyPanel.Dock = DockStyle.Fill;
    this.bodyPanel.Location = new System.Drawing.Point(8, 32);
    this.bodyPanel.Name = "SettingPanel";
    this.bodyPanel.Size = new System.Drawing.Size(307, 292);
    this.bodyPanel.TabIndex = 0;

    // vertical left
    this.borderArea_West.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    this.borderArea_West.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
    this.borderArea_West.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
    this.borderArea_West.ForeColor = System.Drawing.SystemColors.ControlText;
    this.borderArea_West.FormManager = this.ultraFormManager;
    this.borderArea_West.InitialResizeAreaExtent = 8;
    this.borderArea_West.Location = new System.Drawing.Point(0, 32);
    this.borderArea_West.Name = "borderArea_West";
    this.borderArea_West.Size = new System.Drawing.Size(8, 292);

    // vertical right
    this.borderArea_East.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    this.borderArea_East.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
    this.borderArea_East.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
    this.borderArea_East.ForeColor = System.Drawing.SystemColors.ControlText;
    this.borderArea_East.FormManager = this.ultraFormManager;
    this.borderArea_East.InitialResizeAreaExtent = 8;
    this.borderArea_East.Location = new System.Drawing.Point(315, 32);
    this.borderArea_East.Name = "borderArea_East";
    this.borderArea_East.Size = new System.Drawing.Size(8, 292);

    //horizontal top
    this.borderArea_North.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    this.borderArea_North.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
    this.borderArea_North.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
    this.borderArea_North.ForeColor = System.Drawing.SystemColors.ControlText;
    this.borderArea_North.FormManager = this.ultraFormManager;
    this.borderArea_North.Location = new System.Drawing.Point(0, 0);
    this.borderArea_North.Name = "borderArea_North";
    this.borderArea_North.Size = new System.Drawing.Size(323, 32);

    // horizontal bottom
    this.borderArea_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    this.borderArea_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
    this.borderArea_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
    this.borderArea_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
    this.borderArea_Bottom.FormManager = this.ultraFormManager;
    this.borderArea_Bottom.InitialResizeAreaExtent = 8;
    this.borderArea_Bottom.Location = new System.Drawing.Point(0, 324);
    this.borderArea_Bottom.Name = "borderArea_Bottom";
    this.borderArea_Bottom.Size = new System.Drawing.Size(323, 8);

    // form
    this.AcceptButton = this.b_ok;
    this.BackColor = System.Drawing.SystemColors.Control;
    this.CancelButton = this.b_cancel;
    this.ClientSize = new System.Drawing.Size(323, 332);
    this.Controls.Add(this.bodyPanel);
    this.Controls.Add(this.borderArea_West);
    this.Controls.Add(this.borderArea_East);
    this.Controls.Add(this.borderArea_North);
    this.Controls.Add(this.borderArea_Bottom);
    this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "SettingForm";
    this.ShowIcon = false;
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = "Setting";

    ((System.ComponentModel.ISupportInitialize)(this.c_GridColor)).EndInit();
    this.bodyPanel_Bottom.ResumeLayout(false);
    ((System.ComponentModel.ISupportInitialize)(this.c_SolidBrush)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.c_DefaultLinkHighlighted)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.c_Grid)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.n_DefaultLinkWidthHighlighted)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
    this.bodyPanel.ResumeLayout(false);
    this.bodyPanel.PerformLayout();
    this.ResumeLayout(false);
  }

  private Infragistics.Win.Misc.UltraButton b_ok;
  private Infragistics.Win.Misc.UltraButton b_cancel;

  private System.ComponentModel.IContainer components = null;
  private NORREFEN.Helper.GUI.HeaderPanel header;
  private System.Windows.Forms.Panel bodyPanel;
  private System.Windows.Forms.Panel bodyPanel_Bottom;
  private System.Windows.Forms.Panel bodyPanel_Body;
  private Infragistics.Win.UltraWinEditors.UltraColorPicker c_GridColor;
  private System.Windows.Forms.Label ilabel_grid;
  private Infragistics.Win.UltraWinEditors.UltraColorPicker c_SolidBrush;
  private System.Windows.Forms.Label label_grid;
  private System.Windows.Forms.Label ilabel_BackBrush;
  private System.Windows.Forms.Label ilabel_DefaultLinkColorHighlighted;
  private Infragistics.Win.UltraWinEditors.UltraColorPicker c_DefaultLinkHighlighted;
  private System.Windows.Forms.Label ilabel_DefaultLinkWidthHighlighted;
  private Infragistics.Win.UltraWinEditors.UltraComboEditor c_Grid;
  private Infragistics.Win.UltraWinEditors.UltraNumericEditor n_DefaultLinkWidthHighlighted;
  private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager;
  private Infragistics.Win.UltraWinForm.UltraFormDockArea borderArea_East;
  private Infragistics.Win.UltraWinForm.UltraFormDockArea borderArea_Bottom;
  private Infragistics.Win.UltraWinForm.UltraFormDockArea borderArea_North;
  private Infragistics.Win.UltraWinForm.UltraFormDockArea borderArea_West;

  /// <summary>
  /// Releases the resources used by this form.
  /// </summary>
  /// <param name="disposing"></param>
  protected override void Dispose(bool disposing)
  {
    // components owns ultraFormManager, so disposing it releases the form manager too.
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }
}
