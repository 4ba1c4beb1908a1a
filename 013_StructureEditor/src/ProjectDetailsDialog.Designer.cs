using System;
using System.Linq;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

internal class ProjectDetailsDialog : System.Windows.Forms.Form
{
  /// <summary>
  /// Indicates whether the data in the form has been changed or not.
  /// </summary>
  public bool DataChanged { get; private set; }
  
  /// <summary>
  /// The name of the creator's company.
  /// </summary>
  public string CreatorCompany
  {
    get
    {
      return _tedtCreatorCompany.Text.Trim();
    }
    set
    {
      _tedtCreatorCompany.Text = value;
    }
  }
  
  /// <summary>
  /// The email address of the creator.
  /// </summary>
  public string CreatorEmail
  {
    get
    {
      return _tedtCreatorEmail.Text.Trim();
    }
    set
    {
      _tedtCreatorEmail.Text = value;
    }
  }
  
  /// <summary>
  /// The name of the creator.
  /// </summary>
  public string CreatorName
  {
    get
    {
      return _tedtCreatorName.Text.Trim();
    }
    set
    {
      _tedtCreatorName.Text = value;
    }
  }
  
  /// <summary>
  /// The phone number of the creator.
  /// </summary>
  public string CreatorPhone
  {
    get
    {
      return _tedtCreatorPhone.Text.Trim();
    }
    set
    {
      _tedtCreatorPhone.Text = value;
    }
  }
  
  /// <summary>
  /// The website of the creator.
  /// </summary>
  public string CreatorWebsite
  {
    get
    {
      return _tedtCreatorWebsite.Text.Trim();
    }
    set
    {
      _tedtCreatorWebsite.Text = value;
    }
  }
  
  /// <summary>
  /// The email address of the customer.
  /// </summary>
  public string CustomerEmail
  {
    get
    {
      return _tedtCustomerEmail.Text.Trim();
    }
    set
    {
      _tedtCustomerEmail.Text = value;
    }
  }
  
  /// <summary>
  /// The name of the customer.
  /// </summary>
  public string CustomerName
  {
    get
    {
      return _tedtCustomerName.Text.Trim();
    }
    set
    {
      _tedtCustomerName.Text = value;
    }
  }
  
  /// <summary>
  /// The phone number of the customer.
  /// </summary>
  public string CustomerPhone
  {
    get
    {
      return _tedtCustomerPhone.Text.Trim();
    }
    set
    {
      _tedtCustomerPhone.Text = value;
    }
  }
  
  /// <summary>
  /// The user comments.
  /// </summary>
  public string Comments
  {
    get
    {
      return _tedtComments.Text.Trim();
    }
    set
    {
      _tedtComments.Text = value;
    }
  }
  
  /// <summary>
  /// The keywords.
  /// </summary>
  public string Keywords
  {
    get
    {
      return _tedtKeywords.Text.Trim();
    }
    set
    {
      _tedtKeywords.Text = value;
    }
  }
  
  /// <summary>
  /// The title.
  /// </summary>
  public string Title
  {
    get
    {
      return _tedtTitle.Text.Trim();
    }
    set
    {
      _tedtTitle.Text = value;
    }
  }
  
  /// <summary>
  /// Creates the dialog for the given project information.
  /// </summary>
  /// <param name="information">The information to show and edit.</param>
  public ProjectDetailsDialog(ProjectInformation information)
  {
    if (information == null)
    {
      throw new ArgumentException("The project information is missing.", "information");
    }
    
    _mInformation = information;
    InitializeComponent();
  }
  
  /// <summary>
  /// Fills the editors with the project information.
  /// </summary>
  protected override void OnLoad(EventArgs e)
  {
    base.OnLoad(e);
    
    _lblCreated.Visible = ApplicationLicense.DeveloperMode && _mInformation.Created != _mInformation.Modified;
    
    Title = _mInformation.Title;
    Keywords = _mInformation.Keywords;
    Comments = _mInformation.Comments;
    CreatorName = _mInformation.Creator.Name;
    CreatorCompany = _mInformation.Creator.Company;
    CreatorEmail = _mInformation.Creator.Email;
    CreatorPhone = _mInformation.Creator.Phone;
    CreatorWebsite = _mInformation.Creator.Website;
    CustomerName = _mInformation.Customer.Name;
    CustomerEmail = _mInformation.Customer.Email;
    CustomerPhone = _mInformation.Customer.Phone;
    
    _lblCreated.Text = string.Format("Created {0}{1}Modified {2}", _mInformation.Created, Environment.NewLine, _mInformation.Modified);
  }
  
  /// <summary>
  /// Shows the stored users in developer mode.
  /// </summary>
  private void Header_Click(object sender, EventArgs e)
  {
    if (!ApplicationLicense.DeveloperMode || !_mInformation.StoragedUsers.Any())
    {
      return;
    }
    
    using (UserListForm userList = new UserListForm(_mInformation.StoragedUsers))
    {
      userList.ClientSize = ClientSize;
      userList.ShowDialog();
    }
  }
  
  /// <summary>
  /// Writes changed values back to the project information.
  /// </summary>
  private void OK_Click(object sender, EventArgs e)
  {
    bool changed = string.Compare(_mInformation.Title, Title, StringComparison.Ordinal) != 0
      || string.Compare(_mInformation.Keywords, Keywords, StringComparison.Ordinal) != 0
      || string.Compare(_mInformation.Comments, Comments, StringComparison.Ordinal) != 0
      || string.Compare(_mInformation.Creator.Name, CreatorName, StringComparison.Ordinal) != 0
      || string.Compare(_mInformation.Creator.Company, CreatorCompany, StringComparison.Ordinal) != 0
      || string.Compare(_mInformation.Creator.Email, CreatorEmail, StringComparison.Ordinal) != 0
      || string.Compare(_mInformation.Creator.Phone, CreatorPhone, StringComparison.Ordinal) != 0
      || string.Compare(_mInformation.Creator.Website, CreatorWebsite, StringComparison.Ordinal) != 0
      || string.Compare(_mInformation.Customer.Name, CustomerName, StringComparison.Ordinal) != 0
      || string.Compare(_mInformation.Customer.Email, CustomerEmail, StringComparison.Ordinal) != 0
      || string.Compare(_mInformation.Customer.Phone, CustomerPhone, StringComparison.Ordinal) != 0;
    
    if (changed)
    {
      _mInformation.Title = Title;
      _mInformation.Keywords = Keywords;
      _mInformation.Comments = Comments;
      _mInformation.Creator.Name = CreatorName;
      _mInformation.Creator.Company = CreatorCompany;
      _mInformation.Creator.Email = CreatorEmail;
      _mInformation.Creator.Phone = CreatorPhone;
      _mInformation.Creator.Website = CreatorWebsite;
      _mInformation.Customer.Name = CustomerName;
      _mInformation.Customer.Email = CustomerEmail;
      _mInformation.Customer.Phone = CustomerPhone;
      DataChanged = true;
    }
    
    DialogResult = System.Windows.Forms.DialogResult.OK;
  }
  
  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  /// <param name="disposing">true if managed resources should be disposed;
  /// otherwise, false.</param>
  protected override void Dispose(bool disposing)
  {
    if (disposing && (_components != null))
    {
      _components.Dispose();
      _components = null;
    }
    
    base.Dispose(disposing);
  }
  
  #region Designer generated code
  
  /// <summary>
  /// The information to show and edit.
  /// </summary>
  private readonly ProjectInformation _mInformation;
  
  /// <summary>
  /// Required designer variable.
  /// </summary>
  private System.ComponentModel.IContainer _components = null;
  
  private Infragistics.Win.Misc.UltraLabel _lblCreated;
  
  private NORREFEN.Helper.GUI.HeaderPanel _pnlHeader;
  
  private System.Windows.Forms.Panel _pnlButtons;
  
  private System.Windows.Forms.Panel _pnlPadding3;
  
  private Infragistics.Win.Misc.UltraButton _ubtnCancel;
  
  private Infragistics.Win.Misc.UltraButton _ubtnOK;
  
  private Infragistics.Win.Misc.UltraLabel _ulblTitle;
  
  private Infragistics.Win.UltraWinEditors.UltraTextEditor _tedtComments;
  
  private Infragistics.Win.UltraWinEditors.UltraTextEditor _tedtCreatorName;
  
  private Infragistics.Win.Misc.UltraLabel _ulblKeywords;
  
  private Infragistics.Win.Misc.UltraLabel _ulblComments;
  
  private Infragistics.Win.Misc.UltraLabel _ulblCreatorName;
  
  private Infragistics.Win.UltraWinEditors.UltraTextEditor _tedtTitle;
  
  private Infragistics.Win.UltraWinEditors.UltraTextEditor _tedtKeywords;
  
  private Infragistics.Win.UltraWinForm.UltraFormManager _formManager;
  
  private System.Windows.Forms.Panel _pnlPadding2;
  
  private Infragistics.Win.UltraWinForm.UltraFormDockArea _udfdLeft;
  
  private Infragistics.Win.UltraWinForm.UltraFormDockArea _udfdRight;
  
  private Infragistics.Win.UltraWinForm.UltraFormDockArea _udfdTop;
  
  private Infragistics.Win.UltraWinForm.UltraFormDockArea _udfdBottom;
  
  private Infragistics.Win.UltraWinEditors.UltraTextEditor _tedtCreatorEmail;
  
  private Infragistics.Win.Misc.UltraLabel _ulblCreatorEmail;
  
  private Infragistics.Win.UltraWinEditors.UltraTextEditor _tedtCreatorWebsite;
  
  private Infragistics.Win.Misc.UltraLabel _ulblCreatorWebsite;
  
  private Infragistics.Win.UltraWinEditors.UltraTextEditor _tedtCreatorPhone;
  
  private Infragistics.Win.Misc.UltraLabel _ulblCreatorPhone;
  
  private System.Windows.Forms.Panel _pnlCustomer;
  
  private Infragistics.Win.Misc.UltraLabel _lblCustomer;
  
  private System.Windows.Forms.Panel _pnlCustomerBottom;
  
  private System.Windows.Forms.Panel _pnlCustomerTop;
  
  private Infragistics.Win.Misc.UltraLabel _ulblCustomerName;
  
  private Infragistics.Win.UltraWinEditors.UltraTextEditor _tedtCustomerName;
  
  private Infragistics.Win.Misc.UltraLabel _ulblCustomerPhone;
  
  private Infragistics.Win.UltraWinEditors.UltraTextEditor _tedtCustomerEmail;
  
  private Infragistics.Win.UltraWinEditors.UltraTextEditor _tedtCustomerPhone;
  
  private Infragistics.Win.Misc.UltraLabel _ulblCustomerEmail;
  
  private System.Windows.Forms.Panel _pnlCreator;
  
  private Infragistics.Win.Misc.UltraLabel _lblCreator;
  
  private System.Windows.Forms.Panel _pnlCreatorBottom;
  
  private System.Windows.Forms.Panel _pnlCreatorTop;
  
  private Infragistics.Win.UltraWinEditors.UltraTextEditor _tedtCreatorCompany;
  
  private Infragistics.Win.Misc.UltraLabel _ulblCreatorCompany;
  
  private System.Windows.Forms.Panel _pnlCustomerRight;
  
  private System.Windows.Forms.Panel _pnlCreatorRight;
  
  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
    Infragistics.Win.Appearance backColorAppearance = new Infragistics.Win.Appearance();
    _components = new System.ComponentModel.Container();
    _pnlHeader = new NORREFEN.Helper.GUI.HeaderPanel();
    _pnlButtons = new System.Windows.Forms.Panel();
    _ubtnCancel = new Infragistics.Win.Misc.UltraButton();
    _ubtnOK = new Infragistics.Win.Misc.UltraButton();
    _pnlPadding3 = new System.Windows.Forms.Panel();
    _lblCreated = new Infragistics.Win.Misc.UltraLabel();
    _ulblTitle = new Infragistics.Win.Misc.UltraLabel();
    _tedtComments = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
    _tedtCreatorName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
    _ulblKeywords = new Infragistics.Win.Misc.UltraLabel();
    _ulblComments = new Infragistics.Win.Misc.UltraLabel();
    _ulblCreatorName = new Infragistics.Win.Misc.UltraLabel();
    _tedtTitle = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
    _tedtKeywords = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
    _formManager = new Infragistics.Win.UltraWinForm.UltraFormManager(_components);
    _pnlPadding2 = new System.Windows.Forms.Panel();
    _tedtCreatorEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
    _tedtCreatorPhone = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
    _ulblCreatorEmail = new Infragistics.Win.Misc.UltraLabel();
    _tedtCreatorWebsite = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
    _ulblCreatorWebsite = new Infragistics.Win.Misc.UltraLabel();
    _ulblCreatorPhone = new Infragistics.Win.Misc.UltraLabel();
    _pnlCustomer = new System.Windows.Forms.Panel();
    _pnlCustomerRight = new System.Windows.Forms.Panel();
    _lblCustomer = new Infragistics.Win.Misc.UltraLabel();
    _pnlCustomerBottom = new System.Windows.Forms.Panel();
    _pnlCustomerTop = new System.Windows.Forms.Panel();
    _ulblCustomerName = new Infragistics.Win.Misc.UltraLabel();
    _tedtCustomerName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
    _ulblCustomerPhone = new Infragistics.Win.Misc.UltraLabel();
    _tedtCustomerEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
    _tedtCustomerPhone = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
    _ulblCustomerEmail = new Infragistics.Win.Misc.UltraLabel();
    _pnlCreator = new System.Windows.Forms.Panel();
    _pnlCreatorRight = new System.Windows.Forms.Panel();
    _tedtCreatorCompany = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
    _ulblCreatorCompany = new Infragistics.Win.Misc.UltraLabel();
    _lblCreator = new Infragistics.Win.Misc.UltraLabel();
    _pnlCreatorBottom = new System.Windows.Forms.Panel();
    _pnlCreatorTop = new System.Windows.Forms.Panel();
    _udfdLeft = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
    _udfdRight = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
    _udfdTop = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
    _udfdBottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
    _pnlButtons.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(_tedtComments)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtCreatorName)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtTitle)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtKeywords)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(_formManager)).BeginInit();
    _pnlPadding2.SuspendLayout();
    _pnlCustomer.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(_tedtCustomerName)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtCustomerEmail)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtCustomerPhone)).BeginInit();
    _pnlCreator.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(_tedtCreatorCompany)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtCreatorWebsite)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtCreatorEmail)).BeginInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtCreatorPhone)).BeginInit();
    SuspendLayout();
    // 
    // _pnlHeader
    // 
    _pnlHeader.BackColor = System.Drawing.SystemColors.Control;
    _pnlHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
    _pnlHeader.Caption = "Information";
    _pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
    _pnlHeader.Font = new System.Drawing.Font("Calibri", 20F);
    _pnlHeader.Location = new System.Drawing.Point(0, 0);
    _pnlHeader.Margin = new System.Windows.Forms.Padding(6);
    _pnlHeader.Name = "_pnlHeader";
    _pnlHeader.Size = new System.Drawing.Size(755, 70);
    _pnlHeader.TabIndex = 73;
    _pnlHeader.TabStop = false;
    _pnlHeader.Click += new System.EventHandler(Header_Click);
    // 
    // _pnlButtons
    // 
    _pnlButtons.BackColor = System.Drawing.SystemColors.Control;
    _pnlButtons.Controls.Add(_ubtnCancel);
    _pnlButtons.Controls.Add(_ubtnOK);
    _pnlButtons.Controls.Add(_pnlPadding3);
    _pnlButtons.Controls.Add(_lblCreated);
    _pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
    _pnlButtons.Location = new System.Drawing.Point(0, 398);
    _pnlButtons.Name = "_pnlButtons";
    _pnlButtons.Size = new System.Drawing.Size(755, 55);
    _pnlButtons.TabIndex = 86;
    // 
    // _ubtnCancel
    // 
    _ubtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
    _ubtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    _ubtnCancel.Location = new System.Drawing.Point(660, 14);
    _ubtnCancel.Name = "_ubtnCancel";
    _ubtnCancel.Size = new System.Drawing.Size(75, 25);
    _ubtnCancel.TabIndex = 1;
    _ubtnCancel.Text = "&Cancel";
    // 
    // _ubtnOK
    // 
    _ubtnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
    _ubtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
    _ubtnOK.Location = new System.Drawing.Point(579, 14);
    _ubtnOK.Name = "_ubtnOK";
    _ubtnOK.Size = new System.Drawing.Size(75, 25);
    _ubtnOK.TabIndex = 0;
    _ubtnOK.Text = "&OK";
    _ubtnOK.Click += new System.EventHandler(OK_Click);
    // 
    // _pnlPadding3
    // 
    _pnlPadding3.BackColor = System.Drawing.SystemColors.ControlDarkDark;
    _pnlPadding3.Dock = System.Windows.Forms.DockStyle.Top;
    _pnlPadding3.Location = new System.Drawing.Point(0, 0);
    _pnlPadding3.Name = "_pnlPadding3";
    _pnlPadding3.Size = new System.Drawing.Size(755, 1);
    _pnlPadding3.TabIndex = 73;
    // 
    // _lblCreated
    // 
    backColorAppearance.BackColor = System.Drawing.Color.Transparent;
    backColorAppearance.BackColor2 = System.Drawing.Color.Transparent;
    backColorAppearance.BackColorDisabled = System.Drawing.Color.Transparent;
    backColorAppearance.BackColorDisabled2 = System.Drawing.Color.Transparent;
    backColorAppearance.ForeColor = System.Drawing.Color.Silver;
    backColorAppearance.TextHAlignAsString = "Left";
    backColorAppearance.TextVAlignAsString = "Middle";
    _lblCreated.Appearance = backColorAppearance;
    _lblCreated.BackColorInternal = System.Drawing.Color.Transparent;
    _lblCreated.Location = new System.Drawing.Point(6, 6);
    _lblCreated.Name = "_lblCreated";
    _lblCreated.Size = new System.Drawing.Size(567, 40);
    _lblCreated.TabIndex = 72;
    _lblCreated.Text = "Created 2011-02-12\r\nModified 2017-06-02";
    _lblCreated.Click += new System.EventHandler(Header_Click);
    // 
    // _pnlPadding2
    // 
    _pnlPadding2.Controls.Add(_ulblTitle);
    _pnlPadding2.Controls.Add(_tedtComments);
    _pnlPadding2.Controls.Add(_ulblKeywords);
    _pnlPadding2.Controls.Add(_ulblComments);
    _pnlPadding2.Controls.Add(_tedtTitle);
    _pnlPadding2.Controls.Add(_tedtKeywords);
    _pnlPadding2.Controls.Add(_pnlCustomer);
    _pnlPadding2.Controls.Add(_pnlCreator);
    _pnlPadding2.Controls.Add(_pnlHeader);
    _pnlPadding2.Controls.Add(_pnlButtons);
    _pnlPadding2.Cursor = System.Windows.Forms.Cursors.Default;
    _pnlPadding2.Dock = System.Windows.Forms.DockStyle.Fill;
    _pnlPadding2.Location = new System.Drawing.Point(8, 32);
    _pnlPadding2.Name = "_pnlPadding2";
    _pnlPadding2.Size = new System.Drawing.Size(755, 453);
    _pnlPadding2.TabIndex = 0;
    // 
    // _ulblTitle
    // 
    _ulblTitle.AutoSize = true;
    _ulblTitle.Location = new System.Drawing.Point(444, 85);
    _ulblTitle.Name = "_ulblTitle";
    _ulblTitle.Size = new System.Drawing.Size(29, 14);
    _ulblTitle.TabIndex = 92;
    _ulblTitle.Text = "Title";
    // 
    // _tedtComments
    // 
    _tedtComments.Location = new System.Drawing.Point(479, 247);
    _tedtComments.MaxLength = 1000;
    _tedtComments.Multiline = true;
    _tedtComments.Name = "_tedtComments";
    _tedtComments.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
    _tedtComments.Size = new System.Drawing.Size(256, 129);
    _tedtComments.TabIndex = 4;
    // 
    // _ulblKeywords
    // 
    _ulblKeywords.AutoSize = true;
    _ulblKeywords.Location = new System.Drawing.Point(416, 114);
    _ulblKeywords.Name = "_ulblKeywords";
    _ulblKeywords.Size = new System.Drawing.Size(57, 14);
    _ulblKeywords.TabIndex = 94;
    _ulblKeywords.Text = "Tags";
    // 
    // _ulblComments
    // 
    _ulblComments.AutoSize = true;
    _ulblComments.Location = new System.Drawing.Point(411, 251);
    _ulblComments.Name = "_ulblComments";
    _ulblComments.Size = new System.Drawing.Size(62, 14);
    _ulblComments.TabIndex = 95;
    _ulblComments.Text = "Comments";
    // 
    // _tedtTitle
    // 
    _tedtTitle.Location = new System.Drawing.Point(479, 81);
    _tedtTitle.MaxLength = 50;
    _tedtTitle.Name = "_tedtTitle";
    _tedtTitle.Size = new System.Drawing.Size(256, 21);
    _tedtTitle.TabIndex = 2;
    // 
    // _tedtKeywords
    // 
    _tedtKeywords.Location = new System.Drawing.Point(479, 108);
    _tedtKeywords.MaxLength = 1000;
    _tedtKeywords.Multiline = true;
    _tedtKeywords.Name = "_tedtKeywords";
    _tedtKeywords.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
    _tedtKeywords.Size = new System.Drawing.Size(256, 130);
    _tedtKeywords.TabIndex = 3;
    // 
    // _formManager
    // 
    _formManager.Form = this;
    // 
    // _pnlCustomer
    // 
    _pnlCustomer.Controls.Add(_pnlCustomerTop);
    _pnlCustomer.Controls.Add(_ulblCustomerEmail);
    _pnlCustomer.Controls.Add(_pnlCustomerRight);
    _pnlCustomer.Controls.Add(_tedtCustomerPhone);
    _pnlCustomer.Controls.Add(_ulblCustomerPhone);
    _pnlCustomer.Controls.Add(_tedtCustomerEmail);
    _pnlCustomer.Controls.Add(_ulblCustomerName);
    _pnlCustomer.Controls.Add(_lblCustomer);
    _pnlCustomer.Controls.Add(_pnlCustomerBottom);
    _pnlCustomer.Controls.Add(_tedtCustomerName);
    _pnlCustomer.Location = new System.Drawing.Point(0, 67);
    _pnlCustomer.Name = "_pnlCustomer";
    _pnlCustomer.Size = new System.Drawing.Size(400, 138);
    _pnlCustomer.TabIndex = 0;
    // 
    // _pnlCustomerTop
    // 
    _pnlCustomerTop.BackColor = System.Drawing.SystemColors.ControlDarkDark;
    _pnlCustomerTop.Dock = System.Windows.Forms.DockStyle.Top;
    _pnlCustomerTop.Location = new System.Drawing.Point(0, 0);
    _pnlCustomerTop.Name = "_pnlCustomerTop";
    _pnlCustomerTop.Size = new System.Drawing.Size(400, 1);
    _pnlCustomerTop.TabIndex = 0;
    // 
    // _ulblCustomerEmail
    // 
    _ulblCustomerEmail.AutoSize = true;
    _ulblCustomerEmail.Location = new System.Drawing.Point(78, 74);
    _ulblCustomerEmail.Name = "_ulblCustomerEmail";
    _ulblCustomerEmail.Size = new System.Drawing.Size(36, 14);
    _ulblCustomerEmail.TabIndex = 106;
    _ulblCustomerEmail.Text = "E-mail   ";
    // 
    // _pnlCustomerRight
    // 
    _pnlCustomerRight.BackColor = System.Drawing.SystemColors.ControlDarkDark;
    _pnlCustomerRight.Dock = System.Windows.Forms.DockStyle.Right;
    _pnlCustomerRight.Location = new System.Drawing.Point(399, 1);
    _pnlCustomerRight.Name = "_pnlCustomerRight";
    _pnlCustomerRight.Size = new System.Drawing.Size(1, 136);
    _pnlCustomerRight.TabIndex = 111;
    // 
    // _tedtCustomerPhone
    // 
    _tedtCustomerPhone.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right);
    _tedtCustomerPhone.Location = new System.Drawing.Point(120, 97);
    _tedtCustomerPhone.MaxLength = 50;
    _tedtCustomerPhone.Name = "_tedtCustomerPhone";
    _tedtCustomerPhone.Size = new System.Drawing.Size(256, 21);
    _tedtCustomerPhone.TabIndex = 2;
    // 
    // _ulblCustomerPhone
    // 
    _ulblCustomerPhone.AutoSize = true;
    _ulblCustomerPhone.Location = new System.Drawing.Point(74, 101);
    _ulblCustomerPhone.Name = "_ulblCustomerPhone";
    _ulblCustomerPhone.Size = new System.Drawing.Size(40, 14);
    _ulblCustomerPhone.TabIndex = 102;
    _ulblCustomerPhone.Text = "Phone";
    // 
    // _tedtCustomerEmail
    // 
    _tedtCustomerEmail.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right);
    _tedtCustomerEmail.Location = new System.Drawing.Point(120, 70);
    _tedtCustomerEmail.MaxLength = 50;
    _tedtCustomerEmail.Name = "_tedtCustomerEmail";
    _tedtCustomerEmail.Size = new System.Drawing.Size(256, 21);
    _tedtCustomerEmail.TabIndex = 1;
    // 
    // _ulblCustomerName
    // 
    _ulblCustomerName.AutoSize = true;
    _ulblCustomerName.Location = new System.Drawing.Point(76, 47);
    _ulblCustomerName.Name = "_ulblCustomerName";
    _ulblCustomerName.Size = new System.Drawing.Size(38, 14);
    _ulblCustomerName.TabIndex = 100;
    _ulblCustomerName.Text = "Name ";
    // 
    // _lblCustomer
    // 
    _lblCustomer.AutoSize = true;
    _lblCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    _lblCustomer.Location = new System.Drawing.Point(37, 10);
    _lblCustomer.Name = "_lblCustomer";
    _lblCustomer.Size = new System.Drawing.Size(95, 24);
    _lblCustomer.TabIndex = 107;
    _lblCustomer.Text = "Customer";
    // 
    // _pnlCustomerBottom
    // 
    _pnlCustomerBottom.BackColor = System.Drawing.SystemColors.ControlDarkDark;
    _pnlCustomerBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
    _pnlCustomerBottom.Location = new System.Drawing.Point(0, 137);
    _pnlCustomerBottom.Name = "_pnlCustomerBottom";
    _pnlCustomerBottom.Size = new System.Drawing.Size(400, 1);
    _pnlCustomerBottom.TabIndex = 1;
    // 
    // _tedtCustomerName
    // 
    _tedtCustomerName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right);
    _tedtCustomerName.Location = new System.Drawing.Point(120, 43);
    _tedtCustomerName.MaxLength = 50;
    _tedtCustomerName.Name = "_tedtCustomerName";
    _tedtCustomerName.Size = new System.Drawing.Size(256, 21);
    _tedtCustomerName.TabIndex = 0;
    // 
    // _pnlCreator
    // 
    _pnlCreator.Controls.Add(_tedtCreatorCompany);
    _pnlCreator.Controls.Add(_ulblCreatorPhone);
    _pnlCreator.Controls.Add(_tedtCreatorEmail);
    _pnlCreator.Controls.Add(_tedtCreatorPhone);
    _pnlCreator.Controls.Add(_ulblCreatorName);
    _pnlCreator.Controls.Add(_tedtCreatorName);
    _pnlCreator.Controls.Add(_ulblCreatorEmail);
    _pnlCreator.Controls.Add(_ulblCreatorWebsite);
    _pnlCreator.Controls.Add(_pnlCreatorBottom);
    _pnlCreator.Controls.Add(_pnlCreatorTop);
    _pnlCreator.Controls.Add(_ulblCreatorCompany);
    _pnlCreator.Controls.Add(_lblCreator);
    _pnlCreator.Controls.Add(_tedtCreatorWebsite);
    _pnlCreator.Controls.Add(_pnlCreatorRight);
    _pnlCreator.Location = new System.Drawing.Point(0, 204);
    _pnlCreator.Name = "_pnlCreator";
    _pnlCreator.Size = new System.Drawing.Size(400, 208);
    _pnlCreator.TabIndex = 1;
    // 
    // _tedtCreatorCompany
    // 
    _tedtCreatorCompany.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right);
    _tedtCreatorCompany.Location = new System.Drawing.Point(120, 70);
    _tedtCreatorCompany.MaxLength = 50;
    _tedtCreatorCompany.Name = "_tedtCreatorCompany";
    _tedtCreatorCompany.Size = new System.Drawing.Size(256, 21);
    _tedtCreatorCompany.TabIndex = 1;
    // 
    // _ulblCreatorPhone
    // 
    _ulblCreatorPhone.AutoSize = true;
    _ulblCreatorPhone.Location = new System.Drawing.Point(74, 128);
    _ulblCreatorPhone.Name = "_ulblCreatorPhone";
    _ulblCreatorPhone.Size = new System.Drawing.Size(40, 14);
    _ulblCreatorPhone.TabIndex = 102;
    _ulblCreatorPhone.Text = "Phone";
    // 
    // _tedtCreatorEmail
    // 
    _tedtCreatorEmail.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right);
    _tedtCreatorEmail.Location = new System.Drawing.Point(120, 97);
    _tedtCreatorEmail.MaxLength = 50;
    _tedtCreatorEmail.Name = "_tedtCreatorEmail";
    _tedtCreatorEmail.Size = new System.Drawing.Size(256, 21);
    _tedtCreatorEmail.TabIndex = 2;
    // 
    // _tedtCreatorPhone
    // 
    _tedtCreatorPhone.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right);
    _tedtCreatorPhone.Location = new System.Drawing.Point(120, 124);
    _tedtCreatorPhone.MaxLength = 50;
    _tedtCreatorPhone.Name = "_tedtCreatorPhone";
    _tedtCreatorPhone.Size = new System.Drawing.Size(256, 21);
    _tedtCreatorPhone.TabIndex = 3;
    // 
    // _ulblCreatorName
    // 
    _ulblCreatorName.AutoSize = true;
    _ulblCreatorName.Location = new System.Drawing.Point(76, 47);
    _ulblCreatorName.Name = "_ulblCreatorName";
    _ulblCreatorName.Size = new System.Drawing.Size(38, 14);
    _ulblCreatorName.TabIndex = 100;
    _ulblCreatorName.Text = "Name";
    // 
    // _tedtCreatorName
    // 
    _tedtCreatorName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right);
    _tedtCreatorName.Location = new System.Drawing.Point(120, 43);
    _tedtCreatorName.MaxLength = 50;
    _tedtCreatorName.Name = "_tedtCreatorName";
    _tedtCreatorName.Size = new System.Drawing.Size(256, 21);
    _tedtCreatorName.TabIndex = 0;
    // 
    // _ulblCreatorEmail
    // 
    _ulblCreatorEmail.AutoSize = true;
    _ulblCreatorEmail.Location = new System.Drawing.Point(78, 101);
    _ulblCreatorEmail.Name = "_ulblCreatorEmail";
    _ulblCreatorEmail.Size = new System.Drawing.Size(36, 14);
    _ulblCreatorEmail.TabIndex = 106;
    _ulblCreatorEmail.Text = "E-mail";
    // 
    // _ulblCreatorWebsite
    // 
    _ulblCreatorWebsite.AutoSize = true;
    _ulblCreatorWebsite.Location = new System.Drawing.Point(66, 155);
    _ulblCreatorWebsite.Name = "_ulblCreatorWebsite";
    _ulblCreatorWebsite.Size = new System.Drawing.Size(48, 14);
    _ulblCreatorWebsite.TabIndex = 104;
    _ulblCreatorWebsite.Text = "Website";
    // 
    // _pnlCreatorBottom
    // 
    _pnlCreatorBottom.BackColor = System.Drawing.SystemColors.ControlDarkDark;
    _pnlCreatorBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
    _pnlCreatorBottom.Location = new System.Drawing.Point(0, 207);
    _pnlCreatorBottom.Name = "_pnlCreatorBottom";
    _pnlCreatorBottom.Size = new System.Drawing.Size(400, 1);
    _pnlCreatorBottom.TabIndex = 1;
    // 
    // _pnlCreatorTop
    // 
    _pnlCreatorTop.BackColor = System.Drawing.SystemColors.ControlDarkDark;
    _pnlCreatorTop.Dock = System.Windows.Forms.DockStyle.Top;
    _pnlCreatorTop.Location = new System.Drawing.Point(0, 0);
    _pnlCreatorTop.Name = "_pnlCreatorTop";
    _pnlCreatorTop.Size = new System.Drawing.Size(400, 1);
    _pnlCreatorTop.TabIndex = 0;
    // 
    // _ulblCreatorCompany
    // 
    _ulblCreatorCompany.AutoSize = true;
    _ulblCreatorCompany.Location = new System.Drawing.Point(58, 74);
    _ulblCreatorCompany.Name = "_ulblCreatorCompany";
    _ulblCreatorCompany.Size = new System.Drawing.Size(56, 14);
    _ulblCreatorCompany.TabIndex = 109;
    _ulblCreatorCompany.Text = "Company";
    // 
    // _lblCreator
    // 
    _lblCreator.AutoSize = true;
    _lblCreator.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    _lblCreator.Location = new System.Drawing.Point(37, 10);
    _lblCreator.Name = "_lblCreator";
    _lblCreator.Size = new System.Drawing.Size(75, 24);
    _lblCreator.TabIndex = 107;
    _lblCreator.Text = "Creator";
    // 
    // _tedtCreatorWebsite
    // 
    _tedtCreatorWebsite.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right);
    _tedtCreatorWebsite.Location = new System.Drawing.Point(120, 151);
    _tedtCreatorWebsite.MaxLength = 50;
    _tedtCreatorWebsite.Name = "_tedtCreatorWebsite";
    _tedtCreatorWebsite.Size = new System.Drawing.Size(256, 21);
    _tedtCreatorWebsite.TabIndex = 4;
    // 
    // _pnlCreatorRight
    // 
    _pnlCreatorRight.BackColor = System.Drawing.SystemColors.ControlDarkDark;
    _pnlCreatorRight.Dock = System.Windows.Forms.DockStyle.Right;
    _pnlCreatorRight.Location = new System.Drawing.Point(399, 1);
    _pnlCreatorRight.Name = "_pnlCreatorRight";
    _pnlCreatorRight.Size = new System.Drawing.Size(1, 206);
    _pnlCreatorRight.TabIndex = 110;
    // 
    // _udfdLeft
    // 
    _udfdLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    _udfdLeft.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
    _udfdLeft.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
    _udfdLeft.ForeColor = System.Drawing.SystemColors.ControlText;
    _udfdLeft.FormManager = _formManager;
    _udfdLeft.InitialResizeAreaExtent = 8;
    _udfdLeft.Location = new System.Drawing.Point(0, 32);
    _udfdLeft.Name = "_udfdLeft";
    _udfdLeft.Size = new System.Drawing.Size(8, 453);
    // 
    // _udfdRight
    // 
    _udfdRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    _udfdRight.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
    _udfdRight.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
    _udfdRight.ForeColor = System.Drawing.SystemColors.ControlText;
    _udfdRight.FormManager = _formManager;
    _udfdRight.InitialResizeAreaExtent = 8;
    _udfdRight.Location = new System.Drawing.Point(763, 32);
    _udfdRight.Name = "_udfdRight";
    _udfdRight.Size = new System.Drawing.Size(8, 453);
    // 
    // _udfdTop
    // 
    _udfdTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    _udfdTop.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
    _udfdTop.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
    _udfdTop.ForeColor = System.Drawing.SystemColors.ControlText;
    _udfdTop.FormManager = _formManager;
    _udfdTop.Location = new System.Drawing.Point(0, 0);
    _udfdTop.Name = "_udfdTop";
    _udfdTop.Size = new System.Drawing.Size(771, 32);
    // 
    // _udfdBottom
    // 
    _udfdBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
    _udfdBottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
    _udfdBottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
    _udfdBottom.ForeColor = System.Drawing.SystemColors.ControlText;
    _udfdBottom.FormManager = _formManager;
    _udfdBottom.InitialResizeAreaExtent = 8;
    _udfdBottom.Location = new System.Drawing.Point(0, 485);
    _udfdBottom.Name = "_udfdBottom";
    _udfdBottom.Size = new System.Drawing.Size(771, 8);
    // 
    // Information
    // 
    AcceptButton = _ubtnOK;
    BackColor = System.Drawing.SystemColors.Control;
    CancelButton = _ubtnCancel;
    ClientSize = new System.Drawing.Size(771, 493);
    Controls.Add(_pnlPadding2);
    Controls.Add(_udfdLeft);
    Controls.Add(_udfdRight);
    Controls.Add(_udfdTop);
    Controls.Add(_udfdBottom);
    FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    MaximizeBox = false;
    MinimizeBox = false;
    Name = "Information";
    ShowIcon = false;
    ShowInTaskbar = false;
    StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
    Text = "Project Properties";
    _pnlButtons.ResumeLayout(false);
    ((System.ComponentModel.ISupportInitialize)(_tedtComments)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtCreatorName)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtTitle)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtKeywords)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(_formManager)).EndInit();
    _pnlPadding2.ResumeLayout(false);
    _pnlPadding2.PerformLayout();
    _pnlCustomer.ResumeLayout(false);
    _pnlCustomer.PerformLayout();
    ((System.ComponentModel.ISupportInitialize)(_tedtCustomerName)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtCustomerEmail)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtCustomerPhone)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtCreatorCompany)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtCreatorWebsite)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtCreatorEmail)).EndInit();
    ((System.ComponentModel.ISupportInitialize)(_tedtCreatorPhone)).EndInit();
    _pnlCreator.ResumeLayout(false);
    _pnlCreator.PerformLayout();
    ResumeLayout(false);
  }
  #endregion
  
}
