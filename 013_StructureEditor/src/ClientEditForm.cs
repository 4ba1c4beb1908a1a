/*
 * Runs a modal dialog that either creates a client in a SelraTorElements collection or edits an
 * existing SelraTorClient. The constructor loads every ClientTypes value into the combo box. With
 * no node it fills in defaults; with a node it copies the node's values into the controls and its
 * database settings into a local working copy. The OK handler checks the name, the cycle-time
 * range, name uniqueness and, when editing, whether the function blocks fit the new type. It then
 * adds the client or writes the values back and closes with DialogResult.OK. The connect and clear
 * buttons change only the working copy until OK succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using global::NORREFEN.Helper.GUI;
using global::NORREFEN.SelraTor.Data;
using global::NORREFEN.SelraTor.Data.Elements;
using global::Infragistics.Win.UltraWinEditors;
using global::System.Linq;
using global::Infragistics.Win;
using global::Infragistics.Win.UltraWinForm;
using global::Infragistics.Win.Misc;


internal class ClientEditForm 
    : System.Windows.Forms.Form
	{
		#region Declarations

        /// <summary>
        /// Collection used for the name checks and for AddClient; the constructor rejects null for
        /// it.
        /// </summary>
        private readonly SelraTorElements elements; 
		private Infragistics.Win.UltraWinForm.UltraFormDockArea formDockAreaLeft;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea formDockAreaRight;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea formDockAreaTop;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea formDockAreaBottom;
		private HeaderPanel headerPanel;
		private Panel panelButtonsLine;
		private Panel panelButtons;
		private Panel panelContent;
		private Panel panelHeaderClient;
		private Label labelHeaderClient;
		private Panel panelHeaderClientBottomLine;
		private Panel panelHeaderClientTopLine;
		private UltraComboEditor comboClientType;
		private UltraTextEditor textClientName;
		private Label labelClientName;
		private Label labelDescription;
		private Label labelClientType;
		private UltraTextEditor textDescription;
		private Label labelCycleTimeMax;
		private Label labelCycleTimeMin;
		private UltraNumericEditor numericCycleTimeMin;
		private UltraNumericEditor numericCycleTimeMax;
		private UltraCheckEditor checkDataLogChange;
		private UltraCheckEditor checkDataLogCycle;
        private UltraButton buttonCancel;
        private UltraFormManager formManager;
        /// <summary>
        /// Working copy of the database settings; the connect and clear buttons change only this,
        /// and the OK handler copies it into Node.
        /// </summary>
        private readonly DatabaseInformation databaseInformation = new DatabaseInformation();
		private Panel panelHeaderDatabase;
		private Label labelHeaderDatabase;
		private Panel panelHeaderDatabaseBottomLine;
		private Panel panelHeaderDatabaseTopLine;
		private Panel panelHeaderSettings;
		private Label labelHeaderSettings;
		private Panel panelHeaderSettingsBottomLine;
		private Panel panelHeaderSettingsTopLine;
		private Panel panelDatabase;
		private Panel panelCycleTime;
		private UltraButton buttonOk;
		private UltraButton buttonDatabaseConnect;
		private UltraButton buttonDatabaseClear;
		#endregion

		#region Class Properties
        /// <summary>
        /// Null in create mode until OK succeeds; afterwards it is the newly added client or the
        /// edited one.
        /// </summary>
        public SelraTorClient Node { get; private set; }
		#endregion

		#region Functions: Private

        /// <summary>
        /// Enables the clear button only while the working copy holds something; it is called after
        /// each change to that copy.
        /// </summary>
        private void UpdateDatabaseButtons()
        {
            buttonDatabaseClear.Enabled = !databaseInformation.IsEmpty;

        }

		#endregion Functions: Private

		#region Class Constructors

        public ClientEditForm(SelraTorElements elements, SelraTorClient node)
        {
            // A null node is allowed and selects create mode, but a null collection throws
            // ArgumentException.
            this.elements = elements ?? throw new ArgumentException("Data cannot be null!", nameof(elements));
            Node = node;

            InitializeComponent();

            // hideExtendedSettings is a static readonly true, so both panels are hidden and the
            // window shrinks by their designer heights, 125 + 110 = 235 pixels.
            if (hideExtendedSettings)
            {
                panelDatabase.Visible = false;
                panelCycleTime.Visible = false;

                this.Height -= panelDatabase.Height;
                this.Height -= panelCycleTime.Height;
            }

            // Items are added in enum declaration order, and the code converts between
            // SelectedIndex and ClientTypes by casting, so this relies on the enum values being 0,
            // 1, 2 and so on in that order.
            foreach (var v in Enum.GetValues(typeof(ClientTypes)))
                comboClientType.Items.Add(v);

            if (Node == null)
            {
                // With no clients the name defaults to "Client 01" and with one to "Client 02";
                // with two or more the box stays empty and shows its "Client Name" placeholder.
                if (elements.ElementClients.Count() == 0)
                    textClientName.Text = "Client 01";
                else if (elements.ElementClients.Count() == 1)
                    textClientName.Text = "Client 02";

                comboClientType.SelectedIndex = 0;
            }
            else
            {
                comboClientType.SelectedIndex = (int)Node.ClientType;

                this.Text = "Edit Client";
                buttonOk.Text = "Edit";
                headerPanel.Caption = this.Text;
                 
                this.textClientName.Text = Node.Name;
                textDescription.Text = Node.Description;

                // The node's settings are copied in rather than referenced, so Cancel leaves the
                // node's database settings untouched.
                databaseInformation.Clone(Node.DatabaseInformation);
                this.UpdateDatabaseButtons();

                this.numericCycleTimeMin.Value = Node.CycleTimeMin;
                this.numericCycleTimeMax.Value = Node.CycleTimeMax;


                checkDataLogChange.Checked = Node.DataLogChangeEnabled;
                checkDataLogCycle.Checked = Node.DataLogCycleEnabled;
            }

            // Puts the caret in the name box when the dialog opens.
            textClientName.Select();
        }

		#endregion Class Constructors

		#region Class EventHandlers

        /// <summary>
        /// Wired to KeyDown of both the name box and the multiline description box, so Enter in
        /// either runs the OK handler.
        /// </summary>
        private void KeyPressed(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                button_Ok_Click(sender, e);
        }

        private void button_Ok_Click(object sender, EventArgs e)
        {
            // The trimmed name is both the one that is checked and the one that is stored.
            string name = textClientName.Text.Trim();

            if (string.IsNullOrWhiteSpace(name))
            {
                CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, UiResources.MessageNodeNameInsert, string.Empty, false, false);
                return;
            }

            // Values are truncated to int before comparing; equal values pass, so 100 and 100 are
            // accepted while 200 and 100 are rejected.
            if ((int)numericCycleTimeMin.Value > (int)numericCycleTimeMax.Value)
            {
                CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, UiResources.MessageNodeCycleTimeMinMaxInvalid, string.Empty, false, false);
                return;
            }

            if (Node == null)
            {
                if (elements.ValidateClientNameExist(name))
                {
                    CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, UiResources.MessageNodeNameExists, string.Empty, false, false);
                    return;
                }
            }
            else
            {
                // The edited node is skipped by reference, so keeping its own name or only
                // changing its case is accepted, while any other client with the same name in any
                // case is a clash.
                foreach (var client in elements.ElementClients)
                {
                    if (!ReferenceEquals(client, Node) && string.Compare(client.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, UiResources.MessageNodeNameExists, string.Empty, false, false);
                        return;
                    }
                }

                try
                {
                    // Incompatibility is signalled by an exception; any exception counts as
                    // incompatible, and the dialog stays open with the chosen type's text in the
                    // message.
                    SelraTorElements.CompatibilityOfClientTargetType((ClientTypes)comboClientType.SelectedItem.DataValue, Node.FunctionBlocks.ToArray());
                }
                catch
                {
                    CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, UiResources.MessageNodeTypeChangeNotCompatible + " '" + comboClientType.Text + "'", string.Empty, false, false);
                    return;
                }
            }

            if (Node == null)
            {
                // The cycle times entered here reach AddClient even though their panel is hidden,
                // so the designer defaults of 100 and 1000 are passed.
                Node = elements.AddClient(name, (ClientTypes)comboClientType.SelectedIndex, (int)numericCycleTimeMin.Value, (int)numericCycleTimeMax.Value);
            }
            else
            {
                Node.ClientType = (ClientTypes)comboClientType.SelectedIndex;
                Node.Name = name;
                // When the new maximum is below the current minimum, the minimum is set first.
                if ((int)numericCycleTimeMax.Value < Node.CycleTimeMin)
                    Node.CycleTimeMin = (int)numericCycleTimeMin.Value;
                // Example: the node has 500/1000 and the user enters 100/200; since 200 < 500, Min
                // becomes 100 first, then Max becomes 200, then Min is set to 100 again.
                Node.CycleTimeMax = (int)numericCycleTimeMax.Value;
                Node.CycleTimeMin = (int)numericCycleTimeMin.Value;
            }

            // These assignments run in both modes, so a new client also receives the description
            // and the database settings.
            Node.DataLogChangeEnabled = checkDataLogChange.Checked;
            Node.DataLogCycleEnabled = checkDataLogCycle.Checked;
            Node.Description = textDescription.Text;
            Node.DatabaseInformation.Clone(databaseInformation);

            // Setting DialogResult closes the modal form; each failed check returns before this,
            // which keeps the dialog open.
            DialogResult = DialogResult.OK;
        }

        private void btn_Connect_Click(object sender, EventArgs e)
        {
            // The sub-dialog receives the working copy and is disposed after it closes; its result
            // is copied back only when it returns OK.
            using (var connectionForm = new DatabaseConnectionForm(databaseInformation))
            {
                if (connectionForm.ShowDialog() == DialogResult.OK)
                {
                    databaseInformation.Clone(connectionForm.DatabaseInformation);
                    UpdateDatabaseButtons();
                }
            }
        }

        private void btn_DataClear_Click(object sender, EventArgs e)
        {
            // The copy is cleared only on Yes, but the button state is refreshed either way.
            if (CustomMessageBox.Show(WindowType.YesNo, HeaderImage.Question, UiResources.MessageClearDatabaseConnection, string.Empty, false, false) == DialogResult.Yes)
                databaseInformation.Clear();

            UpdateDatabaseButtons();
        }

        #endregion Class EventHandlers

        #region Disposing

        /// <summary>
        /// Disposes the container that owns formManager, then lets the base form dispose its child
        /// controls.
        /// </summary>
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


        #endregion Disposing	

		#region Designer


		#region InitializeComponent

			/// <summary>
			///  Required method for Designer support - do not modify
			///  the contents of this method with the code editor.
			/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearanceClear = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceConnect = new Infragistics.Win.Appearance();
            this.headerPanel = new NORREFEN.Helper.GUI.HeaderPanel();
            this.formDockAreaLeft = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.formDockAreaRight = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.formDockAreaTop = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.formDockAreaBottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
            this.buttonOk = new Infragistics.Win.Misc.UltraButton();
            this.panelButtonsLine = new System.Windows.Forms.Panel();
            this.panelContent = new System.Windows.Forms.Panel();
            this.panelCycleTime = new System.Windows.Forms.Panel();
            this.panelHeaderSettings = new System.Windows.Forms.Panel();
            this.labelHeaderSettings = new System.Windows.Forms.Label();
            this.panelHeaderSettingsBottomLine = new System.Windows.Forms.Panel();
            this.panelHeaderSettingsTopLine = new System.Windows.Forms.Panel();
            this.numericCycleTimeMin = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.numericCycleTimeMax = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.labelCycleTimeMin = new System.Windows.Forms.Label();
            this.labelCycleTimeMax = new System.Windows.Forms.Label();
            this.panelDatabase = new System.Windows.Forms.Panel();
            this.panelHeaderDatabase = new System.Windows.Forms.Panel();
            this.labelHeaderDatabase = new System.Windows.Forms.Label();
            this.panelHeaderDatabaseTopLine = new System.Windows.Forms.Panel();
            this.panelHeaderDatabaseBottomLine = new System.Windows.Forms.Panel();
            this.buttonDatabaseClear = new Infragistics.Win.Misc.UltraButton();
            this.checkDataLogChange = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.checkDataLogCycle = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.buttonDatabaseConnect = new Infragistics.Win.Misc.UltraButton();
            this.panelHeaderClient = new System.Windows.Forms.Panel();
            this.labelHeaderClient = new System.Windows.Forms.Label();
            this.panelHeaderClientBottomLine = new System.Windows.Forms.Panel();
            this.panelHeaderClientTopLine = new System.Windows.Forms.Panel();
            this.comboClientType = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.textClientName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.labelClientName = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelClientType = new System.Windows.Forms.Label();
            this.textDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.formManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this.panelButtons.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.panelCycleTime.SuspendLayout();
            this.panelHeaderSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericCycleTimeMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericCycleTimeMin)).BeginInit();
            this.panelDatabase.SuspendLayout();
            this.panelHeaderDatabase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkDataLogChange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDataLogCycle)).BeginInit();
            this.panelHeaderClient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboClientType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textClientName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formManager)).BeginInit();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            this.headerPanel.BackColor = System.Drawing.SystemColors.Control;
            this.headerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.headerPanel.Caption = "Create client";
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F);
            this.headerPanel.Location = new System.Drawing.Point(8, 32);
            this.headerPanel.Margin = new System.Windows.Forms.Padding(6);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(481, 70);
            this.headerPanel.TabIndex = 29;
            this.headerPanel.TabStop = false;

            // 
            // formDockAreaLeft
            // 
            this.formDockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.formDockAreaLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.formDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.formDockAreaLeft.FormManager = this.formManager;
            this.formDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            this.formDockAreaLeft.InitialResizeAreaExtent = 8;
            this.formDockAreaLeft.Location = new System.Drawing.Point(0, 32);
            this.formDockAreaLeft.Name = "formDockAreaLeft";
            this.formDockAreaLeft.Size = new System.Drawing.Size(8, 533);
            // 
            // formDockAreaRight
            // 
            this.formDockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.formDockAreaRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.formDockAreaRight.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.formDockAreaRight.FormManager = this.formManager;
            this.formDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.formDockAreaRight.InitialResizeAreaExtent = 8;
            this.formDockAreaRight.Location = new System.Drawing.Point(489, 32);
            this.formDockAreaRight.Name = "formDockAreaRight";
            this.formDockAreaRight.Size = new System.Drawing.Size(8, 533);
            // 
            // formDockAreaTop
            // 
            this.formDockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.formDockAreaTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.formDockAreaTop.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.formDockAreaTop.FormManager = this.formManager;
            this.formDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.formDockAreaTop.Location = new System.Drawing.Point(0, 0);
            this.formDockAreaTop.Name = "formDockAreaTop";
            this.formDockAreaTop.Size = new System.Drawing.Size(497, 32);
            // 
            // formDockAreaBottom
            // 
            this.formDockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.formDockAreaBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.formDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.formDockAreaBottom.FormManager = this.formManager;
            this.formDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.formDockAreaBottom.InitialResizeAreaExtent = 8;
            this.formDockAreaBottom.Location = new System.Drawing.Point(0, 565);
            this.formDockAreaBottom.Name = "formDockAreaBottom";
            this.formDockAreaBottom.Size = new System.Drawing.Size(497, 8);
            // 
            // panelButtonsLine
            // 
            this.panelButtonsLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelButtonsLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelButtonsLine.ImeMode = System.Windows.Forms.ImeMode.On;
            this.panelButtonsLine.Location = new System.Drawing.Point(0, 0);
            this.panelButtonsLine.Name = "panelButtonsLine";
            this.panelButtonsLine.Size = new System.Drawing.Size(481, 1);
            this.panelButtonsLine.TabIndex = 72;
            // 
            // panelButtons
            // 
            this.panelButtons.BackColor = System.Drawing.SystemColors.Control;
            this.panelButtons.Controls.Add(this.panelButtonsLine);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(8, 510);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(481, 55);
            this.panelButtons.TabIndex = 73;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(313, 14);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 73;
            this.buttonOk.Text = "Create";
            this.buttonOk.Click += new System.EventHandler(this.button_Ok_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(394, 14);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 74;
            this.buttonCancel.Text = "Cancel";
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.panelCycleTime);
            this.panelContent.Controls.Add(this.panelDatabase);
            this.panelContent.Controls.Add(this.panelHeaderClient);
            this.panelContent.Controls.Add(this.labelClientName);
            this.panelContent.Controls.Add(this.textClientName);
            this.panelContent.Controls.Add(this.labelClientType);
            this.panelContent.Controls.Add(this.comboClientType);
            this.panelContent.Controls.Add(this.labelDescription);
            this.panelContent.Controls.Add(this.textDescription);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(8, 102);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(481, 408);
            this.panelContent.TabIndex = 117;
            // 
            // panelCycleTime
            // 
            this.panelCycleTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCycleTime.Controls.Add(this.panelHeaderSettings);
            this.panelCycleTime.Controls.Add(this.numericCycleTimeMin);
            this.panelCycleTime.Controls.Add(this.numericCycleTimeMax);
            this.panelCycleTime.Controls.Add(this.labelCycleTimeMin);
            this.panelCycleTime.Controls.Add(this.labelCycleTimeMax);
            this.panelCycleTime.Location = new System.Drawing.Point(0, 162);
            this.panelCycleTime.Name = "panelCycleTime";
            this.panelCycleTime.Size = new System.Drawing.Size(481, 110);
            this.panelCycleTime.TabIndex = 136;
            // 
            // panelHeaderSettings
            // 
            this.panelHeaderSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHeaderSettings.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelHeaderSettings.Controls.Add(this.labelHeaderSettings);
            this.panelHeaderSettings.Controls.Add(this.panelHeaderSettingsBottomLine);
            this.panelHeaderSettings.Controls.Add(this.panelHeaderSettingsTopLine);
            this.panelHeaderSettings.Location = new System.Drawing.Point(-8, 6);
            this.panelHeaderSettings.Name = "panelHeaderSettings";
            this.panelHeaderSettings.Size = new System.Drawing.Size(497, 25);
            this.panelHeaderSettings.TabIndex = 129;
            // 
            // labelHeaderSettings
            // 
            this.labelHeaderSettings.AutoSize = true;
            this.labelHeaderSettings.BackColor = System.Drawing.Color.Transparent;
            this.labelHeaderSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeaderSettings.Location = new System.Drawing.Point(21, 6);
            this.labelHeaderSettings.Name = "labelHeaderSettings";
            this.labelHeaderSettings.Size = new System.Drawing.Size(75, 13);
            this.labelHeaderSettings.TabIndex = 103;
            this.labelHeaderSettings.Text = "General settings";
            // 
            // panelHeaderSettingsBottomLine
            // 
            this.panelHeaderSettingsBottomLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelHeaderSettingsBottomLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelHeaderSettingsBottomLine.Location = new System.Drawing.Point(0, 24);
            this.panelHeaderSettingsBottomLine.Name = "panelHeaderSettingsBottomLine";
            this.panelHeaderSettingsBottomLine.Size = new System.Drawing.Size(497, 1);
            this.panelHeaderSettingsBottomLine.TabIndex = 1;
            // 
            // panelHeaderSettingsTopLine
            // 
            this.panelHeaderSettingsTopLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelHeaderSettingsTopLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeaderSettingsTopLine.Location = new System.Drawing.Point(0, 0);
            this.panelHeaderSettingsTopLine.Name = "panelHeaderSettingsTopLine";
            this.panelHeaderSettingsTopLine.Size = new System.Drawing.Size(497, 1);
            this.panelHeaderSettingsTopLine.TabIndex = 0;
            // 
            // numericCycleTimeMin
            // 
            this.numericCycleTimeMin.FormatString = "0";
            this.numericCycleTimeMin.Location = new System.Drawing.Point(131, 46);
            this.numericCycleTimeMin.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numericCycleTimeMin.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericCycleTimeMin.Name = "numericCycleTimeMin";
            this.numericCycleTimeMin.Size = new System.Drawing.Size(94, 21);
            this.numericCycleTimeMin.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.numericCycleTimeMin.SpinIncrement = 10D;
            this.numericCycleTimeMin.TabIndex = 0;
            this.numericCycleTimeMin.Value = 100;
            // 
            // numericCycleTimeMax
            // 
            this.numericCycleTimeMax.FormatString = "0";
            this.numericCycleTimeMax.Location = new System.Drawing.Point(130, 73);
            this.numericCycleTimeMax.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numericCycleTimeMax.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericCycleTimeMax.Name = "numericCycleTimeMax";
            this.numericCycleTimeMax.Size = new System.Drawing.Size(94, 21);
            this.numericCycleTimeMax.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.numericCycleTimeMax.SpinIncrement = 10D;
            this.numericCycleTimeMax.TabIndex = 1;
            this.numericCycleTimeMax.Value = 1000;
            // 
            // labelCycleTimeMin
            // 
            this.labelCycleTimeMin.BackColor = System.Drawing.Color.Transparent;
            this.labelCycleTimeMin.Location = new System.Drawing.Point(45, 46);
            this.labelCycleTimeMin.Name = "labelCycleTimeMin";
            this.labelCycleTimeMin.Size = new System.Drawing.Size(80, 20);
            this.labelCycleTimeMin.TabIndex = 122;
            this.labelCycleTimeMin.Text = "Cycle Time Min";
            this.labelCycleTimeMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelCycleTimeMax
            // 
            this.labelCycleTimeMax.BackColor = System.Drawing.Color.Transparent;
            this.labelCycleTimeMax.Location = new System.Drawing.Point(45, 73);
            this.labelCycleTimeMax.Name = "labelCycleTimeMax";
            this.labelCycleTimeMax.Size = new System.Drawing.Size(80, 20);
            this.labelCycleTimeMax.TabIndex = 121;
            this.labelCycleTimeMax.Text = "Cycle Time Max";
            this.labelCycleTimeMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelDatabase
            // 
            this.panelDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDatabase.Controls.Add(this.panelHeaderDatabase);
            this.panelDatabase.Controls.Add(this.buttonDatabaseClear);
            this.panelDatabase.Controls.Add(this.checkDataLogChange);
            this.panelDatabase.Controls.Add(this.buttonDatabaseConnect);
            this.panelDatabase.Controls.Add(this.checkDataLogCycle);
            this.panelDatabase.Location = new System.Drawing.Point(0, 269);
            this.panelDatabase.Name = "panelDatabase";
            this.panelDatabase.Size = new System.Drawing.Size(481, 125);
            this.panelDatabase.TabIndex = 135;
            // 
            // panelHeaderDatabase
            // 
            this.panelHeaderDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHeaderDatabase.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelHeaderDatabase.Controls.Add(this.labelHeaderDatabase);
            this.panelHeaderDatabase.Controls.Add(this.panelHeaderDatabaseTopLine);
            this.panelHeaderDatabase.Controls.Add(this.panelHeaderDatabaseBottomLine);
            this.panelHeaderDatabase.Location = new System.Drawing.Point(-8, 4);
            this.panelHeaderDatabase.Name = "panelHeaderDatabase";
            this.panelHeaderDatabase.Size = new System.Drawing.Size(497, 25);
            this.panelHeaderDatabase.TabIndex = 130;
            // 
            // labelHeaderDatabase
            // 
            this.labelHeaderDatabase.AutoSize = true;
            this.labelHeaderDatabase.BackColor = System.Drawing.Color.Transparent;
            this.labelHeaderDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeaderDatabase.Location = new System.Drawing.Point(21, 6);
            this.labelHeaderDatabase.Name = "labelHeaderDatabase";
            this.labelHeaderDatabase.Size = new System.Drawing.Size(52, 13);
            this.labelHeaderDatabase.TabIndex = 103;
            this.labelHeaderDatabase.Text = "Database";
            // 
            // panelHeaderDatabaseTopLine
            // 
            this.panelHeaderDatabaseTopLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelHeaderDatabaseTopLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeaderDatabaseTopLine.Location = new System.Drawing.Point(0, 0);
            this.panelHeaderDatabaseTopLine.Name = "panelHeaderDatabaseTopLine";
            this.panelHeaderDatabaseTopLine.Size = new System.Drawing.Size(497, 1);
            this.panelHeaderDatabaseTopLine.TabIndex = 0;
            // 
            // panelHeaderDatabaseBottomLine
            // 
            this.panelHeaderDatabaseBottomLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelHeaderDatabaseBottomLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelHeaderDatabaseBottomLine.Location = new System.Drawing.Point(0, 24);
            this.panelHeaderDatabaseBottomLine.Name = "panelHeaderDatabaseBottomLine";
            this.panelHeaderDatabaseBottomLine.Size = new System.Drawing.Size(497, 1);
            this.panelHeaderDatabaseBottomLine.TabIndex = 1;
            // 
            // buttonDatabaseClear
            // 
            appearanceClear.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearanceClear.ImageVAlign = Infragistics.Win.VAlign.Middle;
            appearanceClear.Image = UiResources.Delete_16x16;
            this.buttonDatabaseClear.Appearance = appearanceClear;
            this.buttonDatabaseClear.Location = new System.Drawing.Point(180, 40);
            this.buttonDatabaseClear.Name = "buttonDatabaseClear";
            this.buttonDatabaseClear.Size = new System.Drawing.Size(44, 30);
            this.buttonDatabaseClear.TabIndex = 1;
            this.buttonDatabaseClear.Click += new System.EventHandler(this.btn_DataClear_Click);
            // 
            // checkDataLogChange
            // 
            this.checkDataLogChange.AutoSize = true;
            this.checkDataLogChange.Location = new System.Drawing.Point(131, 76);
            this.checkDataLogChange.Name = "checkDataLogChange";
            this.checkDataLogChange.Size = new System.Drawing.Size(101, 17);
            this.checkDataLogChange.TabIndex = 2;
            this.checkDataLogChange.Text = "Data Logg Value";
            // 
            // checkDataLogCycle
            // 
            this.checkDataLogCycle.AutoSize = true;
            this.checkDataLogCycle.Location = new System.Drawing.Point(131, 99);
            this.checkDataLogCycle.Name = "checkDataLogCycle";
            this.checkDataLogCycle.Size = new System.Drawing.Size(93, 17);
            this.checkDataLogCycle.TabIndex = 3;
            this.checkDataLogCycle.Text = "Data Logg Cycle";
            // 
            // buttonDatabaseConnect
            // 
            appearanceConnect.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearanceConnect.ImageVAlign = Infragistics.Win.VAlign.Middle;
            appearanceConnect.Image = UiResources.Client_Edit_16x16;
            this.buttonDatabaseConnect.Appearance = appearanceConnect;
            this.buttonDatabaseConnect.Location = new System.Drawing.Point(131, 40);
            this.buttonDatabaseConnect.Name = "buttonDatabaseConnect";
            this.buttonDatabaseConnect.Size = new System.Drawing.Size(44, 30);
            this.buttonDatabaseConnect.TabIndex = 0;
            this.buttonDatabaseConnect.Click += new System.EventHandler(this.btn_Connect_Click);
            // 
            // panelHeaderClient
            // 
            this.panelHeaderClient.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHeaderClient.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelHeaderClient.Controls.Add(this.labelHeaderClient);
            this.panelHeaderClient.Controls.Add(this.panelHeaderClientBottomLine);
            this.panelHeaderClient.Controls.Add(this.panelHeaderClientTopLine);
            this.panelHeaderClient.Location = new System.Drawing.Point(-8, -1);
            this.panelHeaderClient.Name = "panelHeaderClient";
            this.panelHeaderClient.Size = new System.Drawing.Size(497, 25);
            this.panelHeaderClient.TabIndex = 131;
            // 
            // labelHeaderClient
            // 
            this.labelHeaderClient.AutoSize = true;
            this.labelHeaderClient.BackColor = System.Drawing.Color.Transparent;
            this.labelHeaderClient.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeaderClient.Location = new System.Drawing.Point(21, 6);
            this.labelHeaderClient.Name = "labelHeaderClient";
            this.labelHeaderClient.Size = new System.Drawing.Size(51, 13);
            this.labelHeaderClient.TabIndex = 103;
            this.labelHeaderClient.Text = "Geometry";
            // 
            // panelHeaderClientBottomLine
            // 
            this.panelHeaderClientBottomLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelHeaderClientBottomLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelHeaderClientBottomLine.Location = new System.Drawing.Point(0, 24);
            this.panelHeaderClientBottomLine.Name = "panelHeaderClientBottomLine";
            this.panelHeaderClientBottomLine.Size = new System.Drawing.Size(497, 1);
            this.panelHeaderClientBottomLine.TabIndex = 1;
            // 
            // panelHeaderClientTopLine
            // 
            this.panelHeaderClientTopLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelHeaderClientTopLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeaderClientTopLine.Location = new System.Drawing.Point(0, 0);
            this.panelHeaderClientTopLine.Name = "panelHeaderClientTopLine";
            this.panelHeaderClientTopLine.Size = new System.Drawing.Size(497, 1);
            this.panelHeaderClientTopLine.TabIndex = 0;
            // 
            // comboClientType
            // 
            this.comboClientType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboClientType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.comboClientType.Location = new System.Drawing.Point(131, 40);
            this.comboClientType.Name = "comboClientType";
            this.comboClientType.Size = new System.Drawing.Size(338, 21);
            this.comboClientType.TabIndex = 0;
            // 
            // textClientName
            // 
            this.textClientName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textClientName.Location = new System.Drawing.Point(131, 67);
            this.textClientName.Name = "textClientName";
            this.textClientName.NullText = "Client Name";
            this.textClientName.Size = new System.Drawing.Size(338, 21);
            this.textClientName.TabIndex = 1;
            this.textClientName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyPressed);
            // 
            // labelClientName
            // 
            this.labelClientName.BackColor = System.Drawing.Color.Transparent;
            this.labelClientName.Location = new System.Drawing.Point(45, 68);
            this.labelClientName.Name = "labelClientName";
            this.labelClientName.Size = new System.Drawing.Size(80, 20);
            this.labelClientName.TabIndex = 126;
            this.labelClientName.Text = "Client Name";
            this.labelClientName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelDescription
            // 
            this.labelDescription.BackColor = System.Drawing.Color.Transparent;
            this.labelDescription.Location = new System.Drawing.Point(45, 94);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(80, 20);
            this.labelDescription.TabIndex = 127;
            this.labelDescription.Text = "Description";
            this.labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // labelClientType
            // 
            this.labelClientType.BackColor = System.Drawing.Color.Transparent;
            this.labelClientType.Location = new System.Drawing.Point(45, 41);
            this.labelClientType.Name = "labelClientType";
            this.labelClientType.Size = new System.Drawing.Size(80, 20);
            this.labelClientType.TabIndex = 128;
            this.labelClientType.Text = "Client Type";
            this.labelClientType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textDescription
            // 
            this.textDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textDescription.Location = new System.Drawing.Point(131, 94);
            this.textDescription.Multiline = true;
            this.textDescription.Name = "textDescription";
            this.textDescription.NullText = "Description";
            this.textDescription.Size = new System.Drawing.Size(338, 60);
            this.textDescription.TabIndex = 2;
            this.textDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyPressed);
            // 
            // formManager
            // 
            this.formManager.Form = this;
            // 
            // ClientForm
            // 
            this.AcceptButton = this.buttonOk;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(497, 573);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.formDockAreaLeft);
            this.Controls.Add(this.formDockAreaRight);
            this.Controls.Add(this.formDockAreaTop);
            this.Controls.Add(this.formDockAreaBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClientForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New client";
            this.panelButtons.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            this.panelCycleTime.ResumeLayout(false);
            this.panelCycleTime.PerformLayout();
            this.panelHeaderSettings.ResumeLayout(false);
            this.panelHeaderSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericCycleTimeMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericCycleTimeMin)).EndInit();
            this.panelDatabase.ResumeLayout(false);
            this.panelDatabase.PerformLayout();
            this.panelHeaderDatabase.ResumeLayout(false);
            this.panelHeaderDatabase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkDataLogChange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDataLogCycle)).EndInit();
            this.panelHeaderClient.ResumeLayout(false);
            this.panelHeaderClient.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboClientType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textClientName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formManager)).EndInit();
            this.ResumeLayout(false);
		}
		#endregion InitializeComponent

        #endregion Designer

        #region FormComponents

        /// <summary>
        /// Container created in InitializeComponent that owns the form manager.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion FormComponents

        #region Static

        /// <summary>
        /// Fixed at true, so the constructor always hides the database and cycle-time panels.
        /// </summary>
        private static readonly bool hideExtendedSettings = true;

        #endregion Static
    }
