/*
 * Modal dialog for creating or editing a layer. The caller passes every existing layer and, to
 * edit, one of them; the constructor then copies that layer's values into the editors. Clicking
 * OK, or pressing Enter in the name or namespace editor, normalizes the name and namespace and
 * rejects an empty name or a name and namespace pair that another layer already has. Otherwise it
 * writes the values into the edited layer, if there is one, and closes with DialogResult.OK.
 */
using System;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data.Elements;
using System.Collections.Generic;
using CultureInfo = System.Globalization.CultureInfo;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;
using System.ComponentModel;
using Keys = System.Windows.Forms.Keys;
internal class LayerEditorForm : Form
{
    /// <summary>
    /// Existing layers scanned on OK for a clashing name and namespace pair; must not be null.
    /// </summary>
    private readonly IEnumerable<SelraTorLayer> layers;
    /// <summary>
    /// Layer being edited, or null when creating one; OK writes results straight into it.
    /// </summary>
    private readonly SelraTorLayer layer;
    private HeaderPanel headerPanel;
    private Panel buttonPanel;
    private Panel separatorPanel;
    private UltraColorPicker namespaceColorPicker;
    private UltraLabel nameLabel;
    private UltraLabel namespaceLabel;
    private UltraLabel namespaceColorLabel;
    private UltraLabel descriptionLabel;
    private UltraLabel imageLabel;
    private UltraButton browseImageButton;
    private UltraTextEditor nameTextEditor;
    private UltraTextEditor namespaceTextEditor;
    private UltraTextEditor descriptionTextEditor;
    private UltraButton cancelButton;
    private UltraButton okButton;
    private PictureBox imagePictureBox;
    private UltraFormManager formManager;
    private Panel clientPanel;
    private UltraFormDockArea dockAreaLeft;
    private UltraFormDockArea dockAreaRight;
    private UltraFormDockArea dockAreaTop;
    private UltraFormDockArea dockAreaBottom;
    public string LayerNamespace
    {
        get
        {
            // Goes through SelraTorLayer.FormatNamespace, so the result may differ from the typed
            // text; OkButtonClick writes it back into the editor.
            return SelraTorLayer.FormatNamespace(namespaceTextEditor.Text);
        }
    }
    public string LayerName
    {
        get
        {
            return SelraTorLayer.FormatName(nameTextEditor.Text);
        }
    }
    public Color LayerNamespaceColor
    {
        get
        {
            return namespaceColorPicker.Color;
        }
    }
    public string LayerDescription
    {
        get
        {
            // Only the description is trimmed here; name and namespace rely on the Format helpers
            // instead.
            return descriptionTextEditor.Text.Trim();
        }
    }
    public Image LayerImage
    {
        get
        {
            return imagePictureBox.Image;
        }
    }
    private IContainer components = null;
    public LayerEditorForm(IEnumerable<SelraTorLayer> layers, SelraTorLayer layer)
    {
        // A null collection throws before any control is built.
        this.layers = layers ?? throw new ArgumentException(Module.br<string>(2702739530u), Module.bp<string>(2697776140u));
        this.layer = layer;
        InitializeComponent();
        // InitializeComponent must run first because the lines below fill its controls; a null
        // layer keeps the default captions and empty fields.
        if (this.layer == null) return;
        Text = Module.bq<string>(4139383967u);
        headerPanel.Caption = Module.bs<string>(2200523453u);
        nameTextEditor.Text = this.layer.Name;
        namespaceTextEditor.Text = this.layer.Namespace;
        imagePictureBox.Image = this.layer.Image;
        namespaceColorPicker.Color = this.layer.NamespaceColor;
        descriptionTextEditor.Text = this.layer.Description;
    }
    private void OkButtonClick(object sender, EventArgs e)
    {
        // Writing the formatted name back shows the user the normalized value and makes the
        // duplicate check compare it.
        nameTextEditor.Text = LayerName;
        if (string.IsNullOrWhiteSpace(nameTextEditor.Text))
        {
            CustomMessageBox.Show(WindowType.Basic, HeaderImage.Warning, UiResources.MessageLayerName, string.Empty, false, false);
            return;
        }
        namespaceTextEditor.Text = LayerNamespace;
        foreach (SelraTorLayer existingLayer in layers)
        {
            // Reference inequality skips the layer being edited, so saving it unchanged is no
            // clash; both parts must match ignoring case, e.g. "Core" in "app" clashes with "core"
            // in "APP".
            if (layer != existingLayer && (string.Compare(existingLayer.Name, nameTextEditor.Text, StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(existingLayer.Namespace, namespaceTextEditor.Text, StringComparison.OrdinalIgnoreCase) == 0))
            {
                CustomMessageBox.Show(WindowType.Basic, HeaderImage.Warning, UiResources.MessageLayerNameExists, string.Empty, false, false);
                return;
            }
        }
        // For a new layer nothing is stored; the caller reads the Layer* properties after the
        // dialog closes.
        if (layer != null)
        {
            layer.Description = LayerDescription;
            layer.Image = LayerImage;
            layer.Name = LayerName;
            layer.Namespace = LayerNamespace;
            layer.NamespaceColor = LayerNamespaceColor;
        }
        // Closes the modal dialog; the early returns above keep it open.
        DialogResult = DialogResult.OK;
    }
    private void TextEditorKeyPress(object sender, KeyPressEventArgs e)
    {
        bool isEnter;
        // Keys.Return has the value 13, so this matches a carriage return typed in the name or
        // namespace editor.
        isEnter = e.KeyChar == Convert.ToChar(Keys.Return, CultureInfo.InvariantCulture);
        if (!isEnter) return;
        OkButtonClick(sender, EventArgs.Empty);
    }
    private void DisableAcceptButton(object sender, EventArgs e)
    {
        // Without an AcceptButton, Enter reaches the focused control instead of clicking OK;
        // EnableAcceptButton restores it.
        AcceptButton = null;
    }
    private void EnableAcceptButton(object sender, EventArgs e)
    {
        AcceptButton = okButton;
    }
    private void BrowseImageButtonClick(object sender, EventArgs e)
    {
        bool cancelled;
        OpenFileDialog dialog = new OpenFileDialog();
        try
        {
            dialog.Filter = Module.bp<string>(3085346951u);
            dialog.AddExtension = true;
            // Any result other than OK leaves the current image unchanged.
            cancelled = !(dialog.ShowDialog() == DialogResult.OK);
            if (cancelled) return;
            try
            {
                imagePictureBox.Image = Image.FromFile(dialog.FileName);
            }
            catch (Exception ex)
            {
                // An unreadable file is reported in an error box and the previous image stays in
                // place.
                CustomMessageBox.Show(WindowType.Basic, HeaderImage.Error, ex.Message, ex.ToString(), false, true);
            }
        }
        finally
        {
            // Disposes the file dialog whether the user cancelled, loaded an image or hit an
            // error.
            if (dialog != null)
            {
                dialog.Dispose();
            }
        }
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
                components = null;
            }
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Wires the Enter handler to the name and namespace editors and sets Cancel as CancelButton;
    /// okButton has no DialogResult, so closing depends on OkButtonClick.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
        buttonPanel = new Panel();
        separatorPanel = new Panel();
        namespaceColorPicker = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
        nameTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        nameLabel = new Infragistics.Win.Misc.UltraLabel();
        namespaceLabel = new Infragistics.Win.Misc.UltraLabel();
        namespaceTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        namespaceColorLabel = new Infragistics.Win.Misc.UltraLabel();
        descriptionLabel = new Infragistics.Win.Misc.UltraLabel();
        imageLabel = new Infragistics.Win.Misc.UltraLabel();
        browseImageButton = new Infragistics.Win.Misc.UltraButton();
        descriptionTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        cancelButton = new Infragistics.Win.Misc.UltraButton();
        okButton = new Infragistics.Win.Misc.UltraButton();
        imagePictureBox = new PictureBox();
        formManager = new Infragistics.Win.UltraWinForm.UltraFormManager(components);
        clientPanel = new Panel();
        dockAreaLeft = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        dockAreaRight = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        dockAreaTop = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        dockAreaBottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        ((ISupportInitialize)namespaceColorPicker).BeginInit();
        ((ISupportInitialize)nameTextEditor).BeginInit();
        ((ISupportInitialize)namespaceTextEditor).BeginInit();
        ((ISupportInitialize)descriptionTextEditor).BeginInit();
        ((ISupportInitialize)imagePictureBox).BeginInit();
        buttonPanel.SuspendLayout();
        ((ISupportInitialize)formManager).BeginInit();
        clientPanel.SuspendLayout();
        SuspendLayout();
        headerPanel.BackColor = SystemColors.Control;
        headerPanel.BackgroundImageLayout = ImageLayout.None;
        headerPanel.Caption = Module.br<string>(1455783871u);
        headerPanel.Dock = DockStyle.Top;
        headerPanel.Font = new Font(Module.bp<string>(125181949u), 20.0f);
        headerPanel.Location = new Point(0, 0);
        headerPanel.Margin = new Padding(6);
        headerPanel.Name = Module.bp<string>(118844274u);
        headerPanel.Size = new Size(343, 70);
        headerPanel.TabIndex = 4;
        headerPanel.TabStop = false;
        buttonPanel.BackColor = SystemColors.Control;
        buttonPanel.Controls.Add(separatorPanel);
        buttonPanel.Controls.Add(cancelButton);
        buttonPanel.Controls.Add(okButton);
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Location = new Point(0, 361);
        buttonPanel.Name = Module.bq<string>(3595844698u);
        buttonPanel.Size = new Size(343, 55);
        buttonPanel.TabIndex = 8;
        separatorPanel.BackColor = SystemColors.ControlDarkDark;
        separatorPanel.Dock = DockStyle.Top;
        separatorPanel.Location = new Point(0, 0);
        separatorPanel.Name = Module.br<string>(2209942050u);
        separatorPanel.Size = new Size(343, 1);
        separatorPanel.TabIndex = 0;
        namespaceColorPicker.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
        namespaceColorPicker.Color = Color.Empty;
        namespaceColorPicker.Location = new Point(124, 172);
        namespaceColorPicker.Name = Module.bq<string>(3236760877u);
        namespaceColorPicker.Size = new Size(207, 21);
        namespaceColorPicker.TabIndex = 3;
        nameTextEditor.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
        nameTextEditor.KeyPress += new KeyPressEventHandler(TextEditorKeyPress);
        nameTextEditor.Location = new Point(124, 87);
        nameTextEditor.Name = Module.bs<string>(513126373u);
        nameTextEditor.NullText = Module.bq<string>(2474463082u);
        nameTextEditor.Size = new Size(207, 21);
        nameTextEditor.TabIndex = 0;
        nameLabel.AutoSize = true;
        nameLabel.Location = new Point(80, 91);
        nameLabel.Name = Module.bs<string>(3319454811u);
        nameLabel.Size = new Size(38, 14);
        nameLabel.TabIndex = 10;
        nameLabel.Text = Module.bq<string>(1167405274u);
        namespaceLabel.AutoSize = true;
        namespaceLabel.Location = new Point(50, 118);
        namespaceLabel.Name = Module.bs<string>(1654962246u);
        namespaceLabel.Size = new Size(68, 14);
        namespaceLabel.TabIndex = 11;
        namespaceLabel.Text = Module.bt<string>(2464927113u);
        namespaceTextEditor.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
        namespaceTextEditor.KeyPress += new KeyPressEventHandler(TextEditorKeyPress);
        namespaceTextEditor.Location = new Point(124, 114);
        namespaceTextEditor.Name = Module.bs<string>(4114487699u);
        namespaceTextEditor.NullText = Module.bq<string>(4170635185u);
        namespaceTextEditor.Size = new Size(207, 21);
        namespaceTextEditor.TabIndex = 1;
        namespaceColorLabel.AutoSize = true;
        namespaceColorLabel.Location = new Point(35, 176);
        namespaceColorLabel.Name = Module.bt<string>(3719946821u);
        namespaceColorLabel.Size = new Size(83, 14);
        namespaceColorLabel.TabIndex = 12;
        namespaceColorLabel.Text = Module.bq<string>(3081115159u);
        descriptionLabel.AutoSize = true;
        descriptionLabel.Location = new Point(54, 202);
        descriptionLabel.Name = Module.bt<string>(3169212090u);
        descriptionLabel.Size = new Size(64, 14);
        descriptionLabel.TabIndex = 13;
        descriptionLabel.Text = Module.bq<string>(2427891441u);
        imageLabel.AutoSize = true;
        imageLabel.Location = new Point(79, 146);
        imageLabel.Name = Module.br<string>(559720448u);
        imageLabel.Size = new Size(39, 14);
        imageLabel.TabIndex = 14;
        imageLabel.Text = Module.bs<string>(1747389121u);
        browseImageButton.Location = new Point(155, 141);
        browseImageButton.Name = Module.bt<string>(2994835285u);
        browseImageButton.Size = new Size(37, 25);
        browseImageButton.TabIndex = 2;
        browseImageButton.Text = Module.br<string>(2474199054u);
        browseImageButton.Click += new EventHandler(BrowseImageButtonClick);
        descriptionTextEditor.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
        descriptionTextEditor.Location = new Point(124, 199);
        descriptionTextEditor.Multiline = true;
        descriptionTextEditor.Name = Module.bq<string>(420427902u);
        descriptionTextEditor.NullText = Module.bp<string>(29144188u);
        descriptionTextEditor.Size = new Size(207, 147);
        descriptionTextEditor.TabIndex = 4;
        cancelButton.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new Point(256, 15);
        cancelButton.Name = Module.bp<string>(474726710u);
        cancelButton.Size = new Size(75, 25);
        cancelButton.TabIndex = 79;
        cancelButton.Text = Module.bq<string>(1510558300u);
        okButton.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
        okButton.Location = new Point(175, 15);
        okButton.Name = Module.bt<string>(1496181338u);
        okButton.Size = new Size(75, 25);
        okButton.TabIndex = 78;
        okButton.Text = Module.bs<string>(77992127u);
        okButton.Click += new EventHandler(OkButtonClick);
        imagePictureBox.BorderStyle = BorderStyle.FixedSingle;
        imagePictureBox.Location = new Point(124, 141);
        imagePictureBox.Name = Module.bt<string>(1544612213u);
        imagePictureBox.Size = new Size(25, 25);
        imagePictureBox.SizeMode = PictureBoxSizeMode.Zoom;
        imagePictureBox.TabIndex = 20;
        imagePictureBox.TabStop = false;
        formManager.Form = this;
        clientPanel.Controls.Add(imageLabel);
        clientPanel.Controls.Add(nameLabel);
        clientPanel.Controls.Add(headerPanel);
        clientPanel.Controls.Add(nameTextEditor);
        clientPanel.Controls.Add(namespaceTextEditor);
        clientPanel.Controls.Add(namespaceLabel);
        clientPanel.Controls.Add(imagePictureBox);
        clientPanel.Controls.Add(descriptionLabel);
        clientPanel.Controls.Add(descriptionTextEditor);
        clientPanel.Controls.Add(namespaceColorLabel);
        clientPanel.Controls.Add(browseImageButton);
        clientPanel.Controls.Add(namespaceColorPicker);
        clientPanel.Controls.Add(buttonPanel);
        clientPanel.Cursor = Cursors.Default;
        clientPanel.Dock = DockStyle.Fill;
        clientPanel.Location = new Point(8, 32);
        clientPanel.Name = Module.bp<string>(3148723701u);
        clientPanel.Size = new Size(343, 416);
        clientPanel.TabIndex = 0;
        dockAreaLeft.AccessibleRole = AccessibleRole.Grouping;
        dockAreaLeft.BackColor = Color.FromArgb(191, 219, 255);
        dockAreaLeft.FormManager = formManager;
        dockAreaLeft.InitialResizeAreaExtent = 8;
        dockAreaLeft.Location = new Point(0, 32);
        dockAreaLeft.Name = Module.br<string>(1194903606u);
        dockAreaLeft.Size = new Size(8, 416);
        dockAreaLeft.DockedPosition = DockedPosition.Left;
        dockAreaLeft.ForeColor = SystemColors.ControlText;
        dockAreaRight.AccessibleRole = AccessibleRole.Grouping;
        dockAreaRight.BackColor = Color.FromArgb(191, 219, 255);
        dockAreaRight.FormManager = formManager;
        dockAreaRight.InitialResizeAreaExtent = 8;
        dockAreaRight.Location = new Point(351, 32);
        dockAreaRight.Name = Module.bq<string>(2428501813u);
        dockAreaRight.Size = new Size(8, 416);
        dockAreaRight.DockedPosition = DockedPosition.Right;
        dockAreaRight.ForeColor = SystemColors.ControlText;
        dockAreaTop.AccessibleRole = AccessibleRole.Grouping;
        dockAreaTop.BackColor = Color.FromArgb(191, 219, 255);
        dockAreaTop.FormManager = formManager;
        dockAreaTop.Location = new Point(0, 0);
        dockAreaTop.Name = Module.bs<string>(3555022020u);
        dockAreaTop.Size = new Size(359, 32);
        dockAreaTop.DockedPosition = DockedPosition.Top;
        dockAreaTop.ForeColor = SystemColors.ControlText;
        dockAreaBottom.AccessibleRole = AccessibleRole.Grouping;
        dockAreaBottom.BackColor = Color.FromArgb(191, 219, 255);
        dockAreaBottom.FormManager = formManager;
        dockAreaBottom.InitialResizeAreaExtent = 8;
        dockAreaBottom.Location = new Point(0, 448);
        dockAreaBottom.Name = Module.br<string>(820840930u);
        dockAreaBottom.Size = new Size(359, 8);
        dockAreaBottom.DockedPosition = DockedPosition.Bottom;
        dockAreaBottom.ForeColor = SystemColors.ControlText;
        BackColor = SystemColors.Control;
        CancelButton = cancelButton;
        ClientSize = new Size(359, 456);
        Controls.Add(clientPanel);
        Controls.Add(dockAreaRight);
        Controls.Add(dockAreaLeft);
        Controls.Add(dockAreaBottom);
        Controls.Add(dockAreaTop);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = Module.bp<string>(3326178601u);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = Module.bp<string>(3720087087u);
        ((ISupportInitialize)namespaceColorPicker).EndInit();
        ((ISupportInitialize)nameTextEditor).EndInit();
        ((ISupportInitialize)namespaceTextEditor).EndInit();
        ((ISupportInitialize)descriptionTextEditor).EndInit();
        ((ISupportInitialize)imagePictureBox).EndInit();
        buttonPanel.ResumeLayout(false);
        ((ISupportInitialize)formManager).EndInit();
        clientPanel.ResumeLayout(false);
        clientPanel.PerformLayout();
        ResumeLayout(false);
    }
}
