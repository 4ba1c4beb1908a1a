namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
	using NORREFEN.SelraTor.Controls.ResourceManager;
	using NORREFEN.SelraTor.Controls.Skins;
	using NORREFEN.SelraTor.Data;
	using NORREFEN.SelraTor.ScreenDesigner.Controls;
	using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
	using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Web browser.
	/// </summary>
	[ToolboxVisible(true)]
	[Category("Container")]
	[ToolboxBitmap(typeof(WebBrowser), "WebBrowser.ico")]
	[Designer(typeof(ControlDesigner))]
	[Serializable]
	public class WebBrowser : UserControl, IControlInterface
	{
		#region Private fields

		/// <summary>
		/// Last accepted address; stays null until a value passes the parse check in the Url
		/// setter.
		/// </summary>
		private string mUrl;

		private bool mShowScrollbars = true;

		/// <summary>
		/// Skipped by binary serialization, so a deserialized copy holds null here because the
		/// constructor does not run; UpdateSkin checks for null for this reason.
		/// </summary>
		[NonSerialized]
		private System.Windows.Forms.WebBrowser webBrowser;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="WebBrowser"/> class.
		/// </summary>
		public WebBrowser()
		{
			// Must run first, because the steps below use the inner browser it creates.
			InitializeComponent();

			// draw all the control relevants parts manually or it produces lot of flicker 
			// while programmically changing transparency or size of form and self-drawing borders
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);

			this.SetStyle(ControlStyles.Selectable, false);
			this.SetStyle(ControlStyles.ResizeRedraw, false);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.SetStyle(ControlStyles.StandardDoubleClick, false);

			// Keeps the browser from showing script error dialogs for pages with faulty scripts.
			this.webBrowser.ScriptErrorsSuppressed = true;

			// event raised by SkinManager when skin was changed
			SkinManager.SkinChangeFinished += this.SkinManagerSkinChangeFinished;
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Represents the event. This event is raised when skin in changed.
		/// </summary>
		/// <param name="sender">The sending control.</param>
		/// <param name="e">Event argument.</param>
		void SkinManagerSkinChangeFinished(object sender, System.EventArgs e)
		{
			this.UpdateSkin();
		}

		/// <summary>
		/// Represents the event. This event is raised when page in loaded.
		/// </summary>
		/// <param name="sender">The sending control.</param>
		/// <param name="e">Event argument.</param>
		void WebbrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			// Each loaded document starts with its own background, so the skin color is applied
			// again after every page load.
			this.UpdateSkin();
		}

		/// <summary>
		/// Updates the skin that the browser has the same skin as application.
		/// </summary>
		void UpdateSkin()
		{
			// The field is cleared on Dispose, so it is read once into a local that both the check
			// and the assignment use.
			System.Windows.Forms.WebBrowser browser = this.webBrowser;
			if (browser != null && browser.Document != null)
			{
				browser.Document.BackColor = DrawingSettings.General.BackColor;
			}
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets the url of the web browser.
		/// </summary>
		[ControlUserMode(ControlUserModes.Default)]
		[Description("Get or sets the url of the web browser.")]
		[Category("Data")]
		[DefaultValue("")]
		public string Url
		{
			get { return this.mUrl; }
			set
			{
				// A string that does not parse as an absolute address, including null, is ignored,
				// and the previous address stays. An empty string is taken and clears the page.
				if (!Uri.TryCreate(value, value == string.Empty ? UriKind.Relative : UriKind.Absolute, out Uri uri))
				{
					return;
				}

				// A case-only difference counts as the same address and does not reload the page.
				if (string.Compare(this.mUrl, value, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return;
				}

				this.mUrl = value;
				// Assigning the Uri starts navigation; DocumentCompleted then reapplies the skin.
				this.webBrowser.Url = uri;
			}
		}

		/// <summary>
		/// Gets or sets the visibility of scrollbars.
		/// </summary>
		[ControlUserMode(ControlUserModes.Default)]
		[Description("Get or sets the visibility of scrollbars.")]
		[Category("Appearance")]
		[DefaultValue(true)]
		public bool ShowScrollbars
		{
			get { return this.mShowScrollbars; }
			set
			{
				// Skips reassigning the browser property when the value has not changed.
				if (this.mShowScrollbars == value)
				{
					return;
				}

				this.mShowScrollbars = value;
				this.webBrowser.ScrollBarsEnabled = this.mShowScrollbars;
			}
		}

		#endregion

		#region Public methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string DragDropWizard
		{
			get { return null; }
		}

		/// <summary>
		/// Sets the design and test mode.
		/// </summary>
		/// <param name="isTestMode">If set to <c>true</c> control is in test mode.</param>
		public void SetDesignAndTestMode(bool isTestMode)
		{
		}

		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="sender">The sending object.</param>
		/// <param name="e">Data event.</param>
		public void SetValue(object sender, SelraTorEventArgs e)
		{
		}

		/// <summary>
		/// Resets the control.
		/// </summary>
		public void Reset()
		{
		}

		/// <summary>
		/// Represents the event. This event is raised when values of control can be changed.
		/// </summary>
		public event EventHandler<SelraTorEventArgs> ControlValueChanged;

		/// <summary>
		/// Gets or sets the connection interface collection.
		/// </summary>
		[Browsable(false)]
		public ConnectionPropertyCollection ConnectionProperties
		{
			get { return this.GetConnectionProperties(); }
			// Assigned values are discarded; the getter always yields null.
			set { }
		}

		/// <summary>
		/// Gets connection interface collection.
		/// </summary>
		/// <returns>The connection property collection.</returns>
		public ConnectionPropertyCollection GetConnectionProperties()
		{
			return null;
		}

		/// <summary>
		/// Clears the connections.
		/// </summary>
		public void ClearConnections()
		{
		}

		/// <summary>
		/// Sets the connection parameters.
		/// </summary>
		/// <param name="property">The connection property.</param>
		/// <param name="dragDropItem">The drag and drop item.</param>
		public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
		{
		}
		#endregion

		#region Protected methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">
		/// <c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				// Drops all subscribers so this control no longer holds references to them.
				ControlValueChanged = null;

				// event raised by SkinManager when skin was changed
				SkinManager.SkinChangeFinished -= this.SkinManagerSkinChangeFinished;

				// unattach event from the browser
				if (this.webBrowser != null)
				{
					// Unhooked before disposal so a late DocumentCompleted does not reach a
					// disposed control.
					this.webBrowser.DocumentCompleted -= this.WebbrowserDocumentCompleted;
				}
				if (this.webBrowser != null) 
				{
					this.webBrowser.Dispose();
					// Set to null so UpdateSkin and the checks above treat the browser as gone.
					this.webBrowser = null;
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Private designer methods

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.webBrowser = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();

			// webBrowser
			this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser.Location = new System.Drawing.Point(0, 0);
			this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser.Name = "webBrowser";
			this.webBrowser.Size = new System.Drawing.Size(466, 280);
			this.webBrowser.TabIndex = 0;
			this.webBrowser.DocumentCompleted += this.WebbrowserDocumentCompleted;
			this.webBrowser.IsWebBrowserContextMenuEnabled = false;

			// WebBrowser
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.Controls.Add(this.webBrowser);
			this.Font = DrawingSettings.General.FontRegular;
			this.ForeColor = DrawingSettings.General.ForeColor;
			this.Name = "WebBrowser";
			this.Size = new System.Drawing.Size(400, 250);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
