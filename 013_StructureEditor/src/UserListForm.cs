/// <summary>
/// Shows a fixed-size dialog listing the user records passed to the constructor, one row each with
/// username, domain, the Created value and machine name. The constructor stores the sequence and
/// builds the controls, but rows are filled only in OnLoad, so the sequence is enumerated when the
/// form loads. Close is the form's CancelButton, so Close or Escape ends the dialog with
/// DialogResult.Cancel.
/// </summary>
internal class UserListForm : System.Windows.Forms.Form
{
    private readonly System.Collections.Generic.IEnumerable<NORREFEN.SelraTor.Data.Elements.UserInformation> users;

    private System.Windows.Forms.ListView userListView;

    private System.Windows.Forms.ColumnHeader usernameColumn;

    private System.Windows.Forms.ColumnHeader domainColumn;

    private System.Windows.Forms.ColumnHeader issuedAtColumn;

    private System.Windows.Forms.ColumnHeader machineNameColumn;

    private System.Windows.Forms.Panel actionPanel;

    private System.Windows.Forms.Panel separatorPanel;

    private System.Windows.Forms.Panel listPanel;

    private NORREFEN.Helper.GUI.HeaderPanel headerPanel;

    private Infragistics.Win.Misc.UltraButton closeButton;

    private Infragistics.Win.UltraWinForm.UltraFormManager formManager;

    private Infragistics.Win.UltraWinForm.UltraFormDockArea dockAreaLeft;

    private Infragistics.Win.UltraWinForm.UltraFormDockArea dockAreaRight;

    private Infragistics.Win.UltraWinForm.UltraFormDockArea dockAreaTop;

    private Infragistics.Win.UltraWinForm.UltraFormDockArea dockAreaBottom;

    private System.ComponentModel.IContainer components = null;

    public UserListForm(System.Collections.Generic.IEnumerable<NORREFEN.SelraTor.Data.Elements.UserInformation> information)
    {
        // A null sequence fails here with an ArgumentException instead of failing later in OnLoad.
        this.users = information ?? throw new System.ArgumentException("A value cannot be null.", nameof(information));
        this.InitializeComponent();
    }

    protected override void OnLoad(System.EventArgs e)
    {
        base.OnLoad(e);
        try
        {
            this.userListView.BeginUpdate();
            System.Collections.Generic.List<System.Windows.Forms.ListViewItem> items = new System.Collections.Generic.List<System.Windows.Forms.ListViewItem>();
            // Rows appear in reverse of the sequence order, so users A, B, C are listed as C, B,
            // A.
            foreach (NORREFEN.SelraTor.Data.Elements.UserInformation user in System.Linq.Enumerable.Reverse(this.users))
            {
                // The subitems must follow the column order set in InitializeComponent: username,
                // domain, issued at, machine name.
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(user.Username);
                item.SubItems.Add(user.Domain);
                item.SubItems.Add(user.Created.ToString());
                item.SubItems.Add(user.MachineName);
                items.Add(item);
            }

            // AddRange fills userListView in one batch (through its own Items: under Mono a new
            // ListViewItemCollection does not wrap the ListView). An empty sequence leaves the list empty.
            this.userListView.Items.AddRange(items.ToArray());
        }
        finally
        {
            // This runs even if enumerating the users throws, so the list view is not left with
            // drawing suspended.
            this.userListView.EndUpdate();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            bool hasComponents = this.components != null;
            if (hasComponents)
            {
                // The container owns formManager, so this disposes it too; setting the field to
                // null stops a second Dispose call from disposing it again.
                this.components.Dispose();
                this.components = null;
            }
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.usernameColumn = new System.Windows.Forms.ColumnHeader();
        this.domainColumn = new System.Windows.Forms.ColumnHeader();
        this.issuedAtColumn = new System.Windows.Forms.ColumnHeader();
        this.machineNameColumn = new System.Windows.Forms.ColumnHeader();
        this.userListView = new System.Windows.Forms.ListView();
        this.actionPanel = new System.Windows.Forms.Panel();
        this.separatorPanel = new System.Windows.Forms.Panel();
        this.closeButton = new Infragistics.Win.Misc.UltraButton();
        this.listPanel = new System.Windows.Forms.Panel();
        this.headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
        this.components = new System.ComponentModel.Container();
        this.formManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
        this.dockAreaLeft = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.dockAreaRight = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.dockAreaTop = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.dockAreaBottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this.actionPanel.SuspendLayout();
        this.listPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.formManager).BeginInit();
        this.SuspendLayout();
        this.usernameColumn.Text = "Username";
        this.usernameColumn.Width = 120;
        this.domainColumn.Text = "Domain";
        this.domainColumn.Width = 80;
        this.issuedAtColumn.Text = "Issued at";
        this.issuedAtColumn.Width = 100;
        this.machineNameColumn.Text = "Machine Name";
        this.machineNameColumn.Width = 150;
        this.userListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.userListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.usernameColumn,
            this.domainColumn,
            this.issuedAtColumn,
            this.machineNameColumn});
        this.userListView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.userListView.FullRowSelect = true;
        this.userListView.Location = new System.Drawing.Point(0, 0);
        this.userListView.Name = "bindingsList";
        this.userListView.Size = new System.Drawing.Size(478, 302);
        this.userListView.TabIndex = 0;
        this.userListView.UseCompatibleStateImageBehavior = false;
        this.userListView.View = System.Windows.Forms.View.Details;
        this.actionPanel.BackColor = System.Drawing.SystemColors.Control;
        this.actionPanel.Controls.Add(this.closeButton);
        this.actionPanel.Controls.Add(this.separatorPanel);
        this.actionPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.actionPanel.Location = new System.Drawing.Point(8, 404);
        this.actionPanel.Name = "actionPanel";
        this.actionPanel.Size = new System.Drawing.Size(478, 55);
        this.actionPanel.TabIndex = 2;
        this.separatorPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
        this.separatorPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.separatorPanel.Location = new System.Drawing.Point(0, 0);
        this.separatorPanel.Name = "d";
        this.separatorPanel.Size = new System.Drawing.Size(478, 1);
        this.separatorPanel.TabIndex = 0;
        ((Infragistics.Win.Misc.UltraButtonBase)this.closeButton).DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.closeButton.Location = new System.Drawing.Point(392, 14);
        this.closeButton.Name = "closeButton";
        this.closeButton.Size = new System.Drawing.Size(75, 25);
        this.closeButton.TabIndex = 77;
        this.closeButton.Text = "Close";
        this.listPanel.Controls.Add(this.userListView);
        this.listPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.listPanel.Location = new System.Drawing.Point(8, 102);
        this.listPanel.Name = "bindingsListPanel";
        this.listPanel.Size = new System.Drawing.Size(478, 302);
        this.listPanel.TabIndex = 3;
        this.headerPanel.BackColor = System.Drawing.SystemColors.Control;
        this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.headerPanel.Caption = "License Bindings";
        this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.headerPanel.Font = new System.Drawing.Font("Segoe UI", 20F);
        this.headerPanel.Location = new System.Drawing.Point(8, 32);
        this.headerPanel.Margin = new System.Windows.Forms.Padding(6);
        this.headerPanel.Name = "headerPanel";
        this.headerPanel.Size = new System.Drawing.Size(478, 70);
        this.headerPanel.TabIndex = 4;
        this.formManager.Form = this;
        this.dockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.dockAreaLeft.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this.dockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
        this.dockAreaLeft.FormManager = this.formManager;
        this.dockAreaLeft.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
        this.dockAreaLeft.Location = new System.Drawing.Point(0, 32);
        this.dockAreaLeft.Name = "frameDockAreaLeft";
        this.dockAreaLeft.Size = new System.Drawing.Size(8, 427);
        this.dockAreaLeft.InitialResizeAreaExtent = 8;
        this.dockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.dockAreaRight.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this.dockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
        this.dockAreaRight.FormManager = this.formManager;
        this.dockAreaRight.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
        this.dockAreaRight.Location = new System.Drawing.Point(486, 32);
        this.dockAreaRight.Name = "frameDockAreaRight";
        this.dockAreaRight.Size = new System.Drawing.Size(8, 427);
        this.dockAreaRight.InitialResizeAreaExtent = 8;
        this.dockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.dockAreaTop.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this.dockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
        this.dockAreaTop.FormManager = this.formManager;
        this.dockAreaTop.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
        this.dockAreaTop.Location = new System.Drawing.Point(0, 0);
        this.dockAreaTop.Name = "frameDockAreaTop";
        this.dockAreaTop.Size = new System.Drawing.Size(494, 32);
        this.dockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.dockAreaBottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this.dockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
        this.dockAreaBottom.FormManager = this.formManager;
        this.dockAreaBottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
        this.dockAreaBottom.Location = new System.Drawing.Point(0, 459);
        this.dockAreaBottom.Name = "frameDockAreaBottom";
        this.dockAreaBottom.Size = new System.Drawing.Size(494, 8);
        this.dockAreaBottom.InitialResizeAreaExtent = 8;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton = this.closeButton;
        this.ClientSize = new System.Drawing.Size(494, 467);
        this.Controls.Add(this.dockAreaRight);
        this.Controls.Add(this.dockAreaLeft);
        this.Controls.Add(this.actionPanel);
        this.Controls.Add(this.listPanel);
        this.Controls.Add(this.headerPanel);
        this.Controls.Add(this.dockAreaBottom);
        this.Controls.Add(this.dockAreaTop);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "bindingsListDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Existing bindings";
        this.actionPanel.ResumeLayout(false);
        this.listPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this.formManager).EndInit();
        this.ResumeLayout(false);
    }
}
