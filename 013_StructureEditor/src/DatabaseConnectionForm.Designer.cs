partial class DatabaseConnectionForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
            components = null;
        }
        base.Dispose(disposing);
    }


    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.contentPanel = new System.Windows.Forms.Panel();
        this.leftDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.rightDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.topDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.bottomDockArea = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.buttonPanel = new System.Windows.Forms.Panel();
        this.okButton = new Infragistics.Win.Misc.UltraButton();
        this.separatorPanel = new System.Windows.Forms.Panel();
        this.headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
        this.usernameLabel = new System.Windows.Forms.Label();
        this.passwordLabel = new System.Windows.Forms.Label();
        this.databaseLabel = new System.Windows.Forms.Label();
        this.serverLabel = new System.Windows.Forms.Label();
        this.databaseTypeComboBox = new System.Windows.Forms.ComboBox();
        this.typeLabel = new System.Windows.Forms.Label();
        this.serverTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.databaseTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.usernameTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.passwordTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.cancelButton = new Infragistics.Win.Misc.UltraButton();
        this.formManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
        this.contentPanel.SuspendLayout();
        this.buttonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.serverTextEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.databaseTextEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.usernameTextEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.passwordTextEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.formManager)).BeginInit();
        this.SuspendLayout();
        // 
        // contentPanel
        // 
        this.contentPanel.Controls.Add(this.typeLabel);
        this.contentPanel.Controls.Add(this.passwordTextEditor);
        this.contentPanel.Controls.Add(this.usernameTextEditor);
        this.contentPanel.Controls.Add(this.databaseTextEditor);
        this.contentPanel.Controls.Add(this.serverTextEditor);
        this.contentPanel.Controls.Add(this.databaseTypeComboBox);
        this.contentPanel.Controls.Add(this.serverLabel);
        this.contentPanel.Controls.Add(this.databaseLabel);
        this.contentPanel.Controls.Add(this.passwordLabel);
        this.contentPanel.Controls.Add(this.usernameLabel);
        this.contentPanel.Controls.Add(this.headerPanel);
        this.contentPanel.Controls.Add(this.buttonPanel);
        this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
        this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.contentPanel.Location = new System.Drawing.Point(8, 32);
        this.contentPanel.Name = "ayc";
        this.contentPanel.Size = new System.Drawing.Size(340, 292);
        this.contentPanel.TabIndex = 0;
        // 
        // leftDockArea
        // 
        this.leftDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.leftDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.leftDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
        this.leftDockArea.FormManager = this.formManager;
        this.leftDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.leftDockArea.InitialResizeAreaExtent = 8;
        this.leftDockArea.Location = new System.Drawing.Point(0, 32);
        this.leftDockArea.Name = "ayd";
        this.leftDockArea.Size = new System.Drawing.Size(8, 292);
        // 
        // rightDockArea
        // 
        this.rightDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.rightDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.rightDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
        this.rightDockArea.FormManager = this.formManager;
        this.rightDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.rightDockArea.InitialResizeAreaExtent = 8;
        this.rightDockArea.Location = new System.Drawing.Point(348, 32);
        this.rightDockArea.Name = "aye";
        this.rightDockArea.Size = new System.Drawing.Size(8, 292);
        // 
        // topDockArea
        // 
        this.topDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.topDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.topDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
        this.topDockArea.FormManager = this.formManager;
        this.topDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.topDockArea.Location = new System.Drawing.Point(0, 0);
        this.topDockArea.Name = "ayf";
        this.topDockArea.Size = new System.Drawing.Size(356, 32);
        // 
        // bottomDockArea
        // 
        this.bottomDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.bottomDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.bottomDockArea.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
        this.bottomDockArea.FormManager = this.formManager;
        this.bottomDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.bottomDockArea.InitialResizeAreaExtent = 8;
        this.bottomDockArea.Location = new System.Drawing.Point(0, 324);
        this.bottomDockArea.Name = "ayg";
        this.bottomDockArea.Size = new System.Drawing.Size(356, 8);
        // 
        // buttonPanel
        // 
        this.buttonPanel.BackColor = System.Drawing.SystemColors.Control;
        this.buttonPanel.Controls.Add(this.cancelButton);
        this.buttonPanel.Controls.Add(this.okButton);
        this.buttonPanel.Controls.Add(this.separatorPanel);
        this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.buttonPanel.Location = new System.Drawing.Point(0, 237);
        this.buttonPanel.Name = "axm";
        this.buttonPanel.Size = new System.Drawing.Size(340, 55);
        this.buttonPanel.TabIndex = 4;
        // 
        // okButton
        // 
        this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okButton.Location = new System.Drawing.Point(171, 14);
        this.okButton.Name = "aya";
        this.okButton.Size = new System.Drawing.Size(75, 25);
        this.okButton.TabIndex = 77;
        this.okButton.Text = "&OK";
        this.okButton.Click += new System.EventHandler(this.okButton_Click);
        // 
        // separatorPanel
        // 
        this.separatorPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
        this.separatorPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.separatorPanel.Location = new System.Drawing.Point(0, 0);
        this.separatorPanel.Name = "axn";
        this.separatorPanel.Size = new System.Drawing.Size(340, 1);
        this.separatorPanel.TabIndex = 0;
        // 
        // headerPanel
        // 
        this.headerPanel.Caption = "Verbindung";
        this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.headerPanel.Location = new System.Drawing.Point(0, 0);
        this.headerPanel.Name = "axo";
        this.headerPanel.Size = new System.Drawing.Size(340, 70);
        this.headerPanel.TabIndex = 1;
        this.headerPanel.TabStop = false;
        // 
        // usernameLabel
        // 
        this.usernameLabel.AutoSize = true;
        this.usernameLabel.Location = new System.Drawing.Point(22, 175);
        this.usernameLabel.Name = "axp";
        this.usernameLabel.Size = new System.Drawing.Size(58, 13);
        this.usernameLabel.TabIndex = 4;
        this.usernameLabel.Text = "Username:";
        // 
        // passwordLabel
        // 
        this.passwordLabel.AutoSize = true;
        this.passwordLabel.Location = new System.Drawing.Point(24, 202);
        this.passwordLabel.Name = "axq";
        this.passwordLabel.Size = new System.Drawing.Size(56, 13);
        this.passwordLabel.TabIndex = 5;
        this.passwordLabel.Text = "Password:";
        // 
        // databaseLabel
        // 
        this.databaseLabel.AutoSize = true;
        this.databaseLabel.Location = new System.Drawing.Point(24, 148);
        this.databaseLabel.Name = "axr";
        this.databaseLabel.Size = new System.Drawing.Size(56, 13);
        this.databaseLabel.TabIndex = 6;
        this.databaseLabel.Text = "Data Base:";
        // 
        // serverLabel
        // 
        this.serverLabel.AutoSize = true;
        this.serverLabel.Location = new System.Drawing.Point(39, 121);
        this.serverLabel.Name = "axs";
        this.serverLabel.Size = new System.Drawing.Size(41, 13);
        this.serverLabel.TabIndex = 7;
        this.serverLabel.Text = "Server:";
        // 
        // databaseTypeComboBox
        // 
        this.databaseTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.databaseTypeComboBox.FormattingEnabled = true;
        this.databaseTypeComboBox.Location = new System.Drawing.Point(86, 90);
        this.databaseTypeComboBox.Name = "axt";
        this.databaseTypeComboBox.Size = new System.Drawing.Size(241, 21);
        this.databaseTypeComboBox.TabIndex = 8;
        // 
        // typeLabel
        // 
        this.typeLabel.AutoSize = true;
        this.typeLabel.Location = new System.Drawing.Point(46, 93);
        this.typeLabel.Name = "axu";
        this.typeLabel.Size = new System.Drawing.Size(34, 13);
        this.typeLabel.TabIndex = 9;
        this.typeLabel.Text = "Type:";
        // 
        // serverTextEditor
        // 
        this.serverTextEditor.Location = new System.Drawing.Point(86, 117);
        this.serverTextEditor.Name = "axv";
        this.serverTextEditor.NullText = "Enter Database Server or Instance";
        this.serverTextEditor.Size = new System.Drawing.Size(241, 21);
        this.serverTextEditor.TabIndex = 10;
        // 
        // databaseTextEditor
        // 
        this.databaseTextEditor.Location = new System.Drawing.Point(86, 144);
        this.databaseTextEditor.Name = "axw";
        this.databaseTextEditor.NullText = "Enter Database Name";
        this.databaseTextEditor.Size = new System.Drawing.Size(241, 21);
        this.databaseTextEditor.TabIndex = 11;
        // 
        // usernameTextEditor
        // 
        this.usernameTextEditor.Location = new System.Drawing.Point(86, 171);
        this.usernameTextEditor.Name = "axx";
        this.usernameTextEditor.NullText = "Enter Username";
        this.usernameTextEditor.Size = new System.Drawing.Size(241, 21);
        this.usernameTextEditor.TabIndex = 12;
        // 
        // passwordTextEditor
        // 
        this.passwordTextEditor.Location = new System.Drawing.Point(86, 198);
        this.passwordTextEditor.Name = "axy";
        this.passwordTextEditor.NullText = "Enter Password";
        this.passwordTextEditor.PasswordChar = '*';
        this.passwordTextEditor.Size = new System.Drawing.Size(241, 21);
        this.passwordTextEditor.TabIndex = 13;
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(252, 14);
        this.cancelButton.Name = "axz";
        this.cancelButton.Size = new System.Drawing.Size(75, 25);
        this.cancelButton.TabIndex = 78;
        this.cancelButton.Text = "&Cancel";
        // 
        // formManager
        // 
        this.formManager.Form = this;
        // 
        // UIDatabase
        // 
        this.AcceptButton = this.okButton;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(356, 332);
        this.Controls.Add(this.contentPanel);
        this.Controls.Add(this.leftDockArea);
        this.Controls.Add(this.rightDockArea);
        this.Controls.Add(this.bottomDockArea);
        this.Controls.Add(this.topDockArea);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "UIDatabase";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "isecure Database Connection";
        this.contentPanel.ResumeLayout(false);
        this.contentPanel.PerformLayout();
        this.buttonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.serverTextEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.databaseTextEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.usernameTextEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.passwordTextEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.formManager)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Panel buttonPanel;
    private System.Windows.Forms.Panel separatorPanel;
    private NORREFEN.Helper.GUI.HeaderPanel headerPanel;
    private System.Windows.Forms.Label usernameLabel;
    private System.Windows.Forms.Label passwordLabel;
    private System.Windows.Forms.Label databaseLabel;
    private System.Windows.Forms.Label serverLabel;
    private System.Windows.Forms.ComboBox databaseTypeComboBox;
    private System.Windows.Forms.Label typeLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor serverTextEditor;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor databaseTextEditor;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor usernameTextEditor;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor passwordTextEditor;
    private Infragistics.Win.Misc.UltraButton cancelButton;
    private Infragistics.Win.Misc.UltraButton okButton;
    private Infragistics.Win.UltraWinForm.UltraFormManager formManager;
    private System.Windows.Forms.Panel contentPanel;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea leftDockArea;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea rightDockArea;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea topDockArea;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea bottomDockArea;
}
