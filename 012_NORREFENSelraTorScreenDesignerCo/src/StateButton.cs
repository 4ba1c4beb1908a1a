using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.Windows.Forms;
using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
	/// <summary>
	/// Screen designer state button.
	/// </summary>
	[ToolboxBitmap(typeof(StateButton), "StateButton.ico")]
	[Designer(typeof(ControlDesigner))]
	[Serializable()]
	[Category("General")]
	public class StateButton : BaseSkinControl, IControlInterface
	{
		#region Construction
		/// <summary>
		/// Constructor
		/// </summary>
		public StateButton()
		{
			// This call is required by the designer.
			InitializeComponent();

			// Initialize drawing resources
			InitSkinDrawResources(false);
		}

		/// <summary>
		/// Initializes the designer settings of the control.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// StateButton
			// 
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.Font = DrawingSettings.StateButton.Font;
			this.ForeColor = DrawingSettings.StateButton.ForeColor;
			this.ForeColorOutline = DrawingSettings.StateButton.ForeColorOutline;
			this.Name = "StateButton";
			this.Size = new System.Drawing.Size(SegmentWidth, SegmentHeight);
			this.ResumeLayout(false);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Event handler for OnSkinChangeFinished
		/// </summary>
		protected override void OnSkinChangeFinished(object sender, EventArgs e)
		{
			// Re-init skin specific draw resources
			InitSkinDrawResources(true);

			// Base implementation
			base.OnSkinChangeFinished(sender, e);
		}

		/// <summary>
		/// OnEnabledChanged event handler.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			// Redraw
			if(this.DesignMode) 
				this.Invalidate();

			// Base implementation
			base.OnEnabledChanged(e);
		}

		/// <summary>
		/// Draws the button.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Exit here if in the middle of changing the skin
			if(base.SkinChanging) return;

			// Prevent control crash when minimizing the parent form (width zero)
			if(this.Width <= 0) return;
			if(this.Height <= 0) return;

			// Prepare graphics object and properties
			Graphics gfx = e.Graphics;
			gfx.SmoothingMode = base.DrawingMode;
			gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
			gfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			if(this.Enabled)
			{
				if(mValue)
				{
					// Create bitmap if it doesn't exist yet
					if(mActiveImage==null) CreateActiveImage();

					// Draw active state
					if(mActiveImage!=null)
						gfx.DrawImage(mActiveImage,0,0,mActiveImage.Width,mActiveImage.Height);
				}
				else
				{
					// Create bitmap if it doesn't exist yet
					if(mInactiveImage==null) CreateInactiveImage();

					// Draw inactive state
					if(mInactiveImage!=null)
						gfx.DrawImage(mInactiveImage,0,0,mInactiveImage.Width,mInactiveImage.Height);
				}
			}
			else
			{
				// Either missing disabled bitmap rebuilds both, so the pair always comes from the
				// same state bitmaps.
				if(mValue)
				{
					// Create disabled bitmaps if they don't exist yet
					if(mActiveDisabledImage==null) CreateDisabledImages();

					// Draw disabled active state
					if(mActiveDisabledImage!=null)
						gfx.DrawImage(mActiveDisabledImage,0,0,mActiveDisabledImage.Width,mActiveDisabledImage.Height);
				}
				else
				{
					// Create disabled bitmaps if they don't exist yet
					if(mInactiveDisabledImage==null) CreateDisabledImages();

					// Draw disabled inactive state
					if(mInactiveDisabledImage!=null)
						gfx.DrawImage(mInactiveDisabledImage,0,0,mInactiveDisabledImage.Width,mInactiveDisabledImage.Height);
				}
			}
		}

		/// <summary>
		/// Re-creates the cached state bitmaps and redraws the control.
		/// </summary>
		/// <param name="skinChanged">True if the skin change has finished</param>
		private void InitSkinDrawResources(bool skinChanged = false)
		{
			// Skip while the skin is changing
			if(base.SkinChanging && !skinChanged) return;

			// Re-create bitmaps
			CreateActiveImage();
			CreateInactiveImage();
			CreateDisabledImages();

			// Redraw
			this.Invalidate();
		}

		/// <summary>
		/// Create a bitmap with only "On" state image & caption.
		/// </summary>
		private void CreateActiveImage()
		{
			// Create bitmap
			if(mActiveImage!=null) mActiveImage.Dispose();
			// Sized from the current control size, which OnResize pins to SegmentWidth x
			// SegmentHeight (180 x 105). The Bitmap constructor throws on a zero width or height.
			// The old bitmap was disposed just above, so callers must not keep references to it.
			mActiveImage = new Bitmap(this.Width,this.Height,System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			using (Graphics gfx = Graphics.FromImage(mActiveImage))
			{
				// Dont use skins ?
				if(!this.UseSkin){
					// Draw caption and image
					DrawContent(gfx,mCaptionActive,mImageOn);
				}else {
					// Draw caption and image
					DrawContent(gfx,mCaptionActive,mImageOn!=null?NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(mImageOn,DrawingSettings.General.Replace,DrawingSettings.StateButton.Active,true):null);
				}
			}
		}

		/// <summary>
		/// Create a bitmap with only "Off" state image & caption.
		/// </summary>
		private void CreateInactiveImage()
		{
			// Create bitmap
			if(mInactiveImage!=null) mInactiveImage.Dispose();
			mInactiveImage = new Bitmap(this.Width,this.Height,System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

			using (Graphics gfx = Graphics.FromImage(mInactiveImage))
			{
				// Dont use skins ?
				if(!this.UseSkin){
					// Draw caption and image
					DrawContent(gfx,mCaptionInactive,mImageOff);
				}else {
					// Draw caption and image
					DrawContent(gfx,mCaptionInactive,mImageOff!=null?NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(mImageOff,DrawingSettings.General.Replace,DrawingSettings.StateButton.Inactive,true):null);
				}
			}
		}

		/// <summary>
		/// Create the disabled "On" and "Off" state bitmaps
		/// based on the "On" and "Off" state bitmaps.
		/// </summary>
		private void CreateDisabledImages()
		{
			// Create state bitmaps if they don't exist yet
			if(mActiveImage==null) CreateActiveImage();
			if(mInactiveImage==null) CreateInactiveImage();

			// Create disabled bitmap based on "On" state bitmap
			if(mActiveDisabledImage!=null) mActiveDisabledImage.Dispose();
			// Built from whatever mActiveImage holds now. A stale state bitmap gives a stale
			// disabled bitmap, which is why state changes go through InitSkinDrawResources.
			mActiveDisabledImage = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetImageDisabled(mActiveImage);

			// Create disabled bitmap based on "Off" state bitmap
			if(mInactiveDisabledImage!=null) mInactiveDisabledImage.Dispose();
			mInactiveDisabledImage = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetImageDisabled(mInactiveImage);
		}

		/// <summary>
		/// Draw caption and image onto graphics object.
		/// </summary>
		private void DrawContent(Graphics gfx, string caption, Image img)
		{
			// Check parameters
			if(gfx==null || this.Width <= 0 || this.Height <= 0) return;

			// Prepare graphics properties
			gfx.SmoothingMode = this.DrawingMode;
			gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
			gfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			// Draw background bracket
			Rectangle r1 = new Rectangle(0,this.Height-90,this.Width,85);
			// The bracket spans y = 105-90 = 15 to 100 at the fixed height of 105.
			NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawBracket(gfx,string.Empty,this.Font,this.ForeColor,this.ForeColorOutline,r1,this.cLineColor,9,false);

			// Draw caption
			if(!string.IsNullOrEmpty(caption))
			{
				// Get text size
				SizeF size = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetAutoSize(caption,this.Font);

				// Caption
				int width = 120;
				// The caption box is at least 120 px wide and grows to the measured text width.
				Size captionSize = size.ToSize();
				if(captionSize.Width > width) 
					width = captionSize.Width;

				// Prevent out of range rendering errors
				if(width > 164) 
					width = 164;

				// Draw text
				r1 = new Rectangle(16,this.Height-30,width,20);
				NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawStringOutline(gfx,caption,this.Font,this.ForeColor,this.ForeColorOutline,this.mTextAlign,r1,false);
			}

			// Draw image
			if(img!=null)
			{
				// The image is drawn at its own size from x = 16, y = 0, with no scaling. Larger
				// images can overlap the bracket and caption.
				r1 = new Rectangle(16,0,img.Width,img.Height);
				NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawImage(gfx,img,r1,ContentAlignment.MiddleCenter);
			}
		}
		#endregion 

		#region Events
		/// <summary>
		/// OnResize  event handler.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			// Force size
			this.Size = new Size(SegmentWidth,SegmentHeight);

			// Base implementation
			base.OnResize(e);
		}

		/// <summary>
		/// Tests if the state value of the button is connected (used on mouse events).
		/// </summary>
		/// <returns>True if the state value is connected</returns>
		private bool IsValueConnected()
		{
			// Prepare default
			bool b=false;

			// Check connection key element
			if(this.mConnectionProperties!=null && this.mConnectionProperties.Count == 4 && !this.mConnectionProperties[0].IsEmpty) b=true;

			// Check if valid
			return b;
		}

		/// <summary>
		/// Event handler for mouse down, raises the key event with a true value.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// No action without a control handle
			if(!this.IsHandleCreated) return;

			// Base implementation
			base.OnMouseDown(e);

			// Only react on the first left button press
			if(e.Button != MouseButtons.Left || this.mMouseDown) return;

			// Save the mouse down state
			this.mMouseDown = true;

			// Show pressed state if the value is not driven by a connection
			if(!IsValueConnected()) mValue = true;
			// Redraw even when connected, so the image always matches mValue, whether it was set
			// here or pushed by SetValue.
			this.Invalidate();

			// Get events enabled state
			if(this.mTestMode || this.mConnectionProperties == null || this.mConnectionProperties.Count < 2) return;
			// Count-2 is the key entry in the four-entry layout built by GetConnectionProperties.
			// With no key connection, no press event is sent, but the pressed state is still
			// shown.
			if(string.IsNullOrWhiteSpace(this.mConnectionProperties[this.mConnectionProperties.Count-2].ConnectionString)) return;

			// No action, if event is empty
			if(this.ControlValueChanged!=null)
			{ // Invoke event
				// The press sends true on the key connection. OnMouseUp sends the matching false,
				// so consumers see a down/up pair.
				this.ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[this.mConnectionProperties.Count-2].ConnectionString, true));
			}
		}

		/// <summary>
		/// Event handler for MouseUp. 
		/// Raises the key and message events and jumps to the destination screen.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Base implementation
			base.OnMouseUp(e);

			// Only react on the left button after a press
			if(e.Button != MouseButtons.Left || !this.mMouseDown) return;

			// Action flag
			bool handled = false;

			// Get events enabled state
			bool b = !this.mTestMode && this.ControlValueChanged != null && this.mConnectionProperties != null && this.mConnectionProperties.Count >= 2;
			// b also requires a subscriber, so nothing counts as handled when no one listens.
			// Unlike the press, the release does not check mTestMode again after this.
			if(b)
			{
				// Release key
				if(!string.IsNullOrWhiteSpace(this.mConnectionProperties[this.mConnectionProperties.Count - 2].ConnectionString))
				{ // Invoke event
					// The key release goes out before the message, so a consumer sees the key drop
					// first.
					this.ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[this.mConnectionProperties.Count -2].ConnectionString, false));
					handled = true;
				}

				// Send message
				if(!string.IsNullOrWhiteSpace(this.mConnectionProperties[this.mConnectionProperties.Count - 1].ConnectionString))
				{ // Invoke event
					// Count-1 is the message entry. It carries the Message text and can fire in
					// the same release as the key event.
					this.ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[this.mConnectionProperties.Count -1].ConnectionString, strMessage));
					handled = true;
				}
			}

			// Reset the mouse down state
			this.mMouseDown = false;
			// Read after the events are sent, so a handler that changes the connections affects
			// the released state and the fallback jump below.
			bool connected = IsValueConnected();

			// Show released state if the value is not driven by a connection
			if(!connected) mValue = false;
			this.Invalidate();

			// handled by screen viewer
			NORREFEN.SelraTor.ScreenDesigner.Interfaces.IScreenViewer parentScreen = base.ScreenViewer;
			// A destination screen always wins and counts as handled, even when key or message
			// events were already sent.
			if(parentScreen != null && !string.IsNullOrEmpty(mDestinationScreen))
			{ // Jump to specified screen
				parentScreen.SetScreenDestination(this.mDestinationScreen);
				handled = true;
			}
			else if(!handled && !connected && string.IsNullOrEmpty(mDestinationScreen) && parentScreen != null)
			{ // Jump without destination
				// Fallback jump only when this release sent no event, the value is not connected
				// and no destination is set. It also makes the click sound play.
				parentScreen.SetScreenDestination(string.Empty);
				handled = true;
			}

			// Play click sound
			if(base.PlayAudioOnClick && handled)
				NORREFEN.SelraTor.ScreenDesigner.Controls.Sound.PlaySound();
		}

		/// <summary>
		/// Releases the resources used by this Control.
		/// </summary>
		protected override	void	Dispose( bool disposing )
		{
			// Nothing to do if already disposed
			if(this.IsDisposed) return;

			// Cleanup embedded containers
			if(disposing)
			{
				// Dispose bitmaps
				if(mActiveDisabledImage != null) mActiveDisabledImage.Dispose();
				if(mInactiveDisabledImage != null) mInactiveDisabledImage.Dispose();
				if(mActiveImage != null) mActiveImage.Dispose();
				if(mInactiveImage != null) mInactiveImage.Dispose();

				// Remove references
				mActiveDisabledImage = null;
				mInactiveDisabledImage = null;	
				mActiveImage = null;	
				mInactiveImage = null;	

				// Remove event references
				ControlValueChanged = null;
			}

			// Base implementation
			base.Dispose( disposing );
		}
		#endregion

		#region ControlInterface
		/// <summary>
		/// Occurs when the on value is changed.
		/// </summary>
		public event EventHandler<SelraTorEventArgs> ControlValueChanged;

		/// <summary>
		/// Flag to use Skin for colors
		/// </summary>
		[Category("Override Skin")]
		[DefaultValue(typeof(bool), "True")]
		[ControlUserMode(ControlUserModes.Advanced)]
		public override bool UseSkin
		{
			get
			{
				return base.UseSkin;
			}
			set
			{
				// The change flag is read before the base setter runs, so resources are rebuilt
				// only on an actual change.
				bool val = base.UseSkin == value;

				// Base implementation
				base.UseSkin = value;

				// Re-initialize resources
				if(!val) InitSkinDrawResources();
			}
		}

		/// <summary>
		/// Sets or gets the current value.
		/// </summary>
		/// 
		[Browsable(false)]
		public bool Value
		{
			get{return mValue;}
			set
			{
				if(mValue!=value)
				{
					mValue=value;
					// Only redraws. It raises no event and does not touch the connections.
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// For internal use only. Adds or sets drag & drop setup steps on control.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public string DragDropWizard
		{ 
			get
			{ 
				return null;
			} 
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets drawing mode.
		/// </summary>
		[Description("Get or sets drawing mode.")]
		[Category("Appearance"), DefaultValueEx(typeof(System.Drawing.Drawing2D.SmoothingMode), "General.DrawingMode")]
		[ControlUserMode(ControlUserModes.Simple)]
		public override System.Drawing.Drawing2D.SmoothingMode DrawingMode
		{
			get {return base.DrawingMode;}
			// The smoothing mode is baked into the cached bitmaps, so they must be rebuilt, not
			// just invalidated.
			set
			{
				// Update redraw
				if(base.DrawingMode != value)
				{ 
					// Save value
					base.DrawingMode = value;

					// Re-init draw resources
					InitSkinDrawResources();
				}
			}
		}

		/// <summary>
		/// Gets or sets the message sent by the on key.
		/// </summary>
		[Description("Get or sets the message to send on mouse up."), DefaultValue(typeof(string),"")]
		[Category("Appearance")]
		[ControlUserMode(ControlUserModes.General)]
		public string Message
		{
			get { return this.strMessage; }
			set
			{
				// Init changed flag
				if(string.Compare(this.strMessage,value,StringComparison.Ordinal) != 0)
				{ // Set value
					// Not drawn, so no redraw. The text is read only when OnMouseUp sends the
					// message event.
					this.strMessage=value;
				}
			}
		}

		private string strMessage = string.Empty;

		/// <summary>
		/// Gets or sets the image displayed in the on state.
		/// </summary>
		[XmlIgnore()]
		[Category("Appearance"), Description("Get or sets the on image state.")]
		[ControlUserMode(ControlUserModes.Simple)]
		public Image ImageOn
		{
			get { return this.mImageOn; }
			set
			{
				// Create update flag
				bool b = mImageOn == value;

				// Check if update is necessary.
				if(!b) 
				{
					// Ask for confirmation if the resolution differs from the default image.
					if(this.DesignMode && this.Created && value != null && value.Size!=new System.Drawing.Size(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.StateButtonDefault.Width, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.StateButtonDefault.Height))
					{ // Ask for confirmation.
						if(System.Windows.Forms.MessageBox.Show("Vom "+Environment.NewLine+"Bild mit der Größe: "+ NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.StateButtonDefault.Width + " x " + NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.StateButtonDefault.Height + " Pixel muss abweichen.","Ungültige Auflösung",System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
						{
							// Escape.
							return;
						}
					}

					// Save image
					mImageOn=value;

					// Re-init draw resources
					InitSkinDrawResources();
				}
			}
		}

		/// <summary>
		/// Initializes the property ImageOn with StateButtonDefault-Image
		/// </summary>
		protected void ResetImageOn()
		{
			// Set default
			this.ImageOn = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.StateButtonDefault;
		}
	
		/// <summary>
		/// Checks if property needs serializing.
		/// </summary>
		protected bool ShouldSerializeImageOn()
		{
			// Serialize if different from default
			return this.ImageOn != NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.StateButtonDefault;
		}

		/// <summary>
		/// Gets or sets the image displayed in the off state.
		/// </summary>
		[ControlUserMode(ControlUserModes.Simple)]
		[XmlIgnore()]
		[Category("Appearance"), Description("Get or sets the off image state.")]
		public Image ImageOff
		{
			get { return this.mImageOff; }
			set
			{
				// Create update flag
				bool b = mImageOff == value;

				// Save if image is valid
				if(!b) 
				{
					// Ask for confirmation if the resolution differs from the default image.
					if(this.DesignMode && this.Created && value != null && value.Size != new System.Drawing.Size(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.StateButtonDefault.Width,NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.StateButtonDefault.Height)) 
					{ // Ask for confirmation.
						if(System.Windows.Forms.MessageBox.Show("Das "+Environment.NewLine+"Bild mit der Größe: "+ NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.StateButtonDefault.Width + " x " + NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.StateButtonDefault.Height + " Pixel muss abweichen.","Ungültige Auflösung",System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
						{
							// Escape.
							return;
						}
					}

					// Save image
					mImageOff=value;

					// Re-init draw resources
					InitSkinDrawResources();
				}
			}
		}

		/// <summary>
		/// Initializes the property ImageOff with StateButtonDefault-Image
		/// </summary>
		protected void ResetImageOff()
		{
			// Set default
			this.ImageOff = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.StateButtonDefault;
		}
	
		/// <summary>
		/// Checks if property needs serializing.
		/// </summary>
		protected bool ShouldSerializeImageOff()
		{
			// Serialize if different from default
			return this.ImageOff != NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.StateButtonDefault;
		}

		/// <summary>
		/// Gets or sets the on state caption.
		/// </summary>
		[Description("Get or sets the caption of active state."), DefaultValue(typeof(string),"Caption")]
		[ControlUserMode(ControlUserModes.Simple)]
		[Category("Appearance")]
		public string CaptionActive
		{
			get { return mCaptionActive; }
			set
			{
				// Create update flag
				if(string.Compare(mCaptionActive,value,StringComparison.Ordinal) != 0)
				{ // Set value
					// Captions are baked into the state bitmaps, so each change rebuilds them.
					mCaptionActive = value;

					// Re-init draw resources
					InitSkinDrawResources();
				}
			}
		}

		/// <summary>
		/// Gets or sets the off state caption.
		/// </summary>
		[Description("Get or sets the caption of inactive state."), DefaultValue(typeof(string),"Caption")]
		[ControlUserMode(ControlUserModes.Simple)]
		[Category("Appearance")]
		public string CaptionInactive
		{
			get { return mCaptionInactive; }
			set
			{
				// Create update flag
				if(string.Compare(mCaptionInactive,value,StringComparison.Ordinal) != 0)
				{ // Set value
					mCaptionInactive = value;

					// Re-init draw resources
					InitSkinDrawResources();
				}
			}
		}

		/// <summary>
		/// Gets or sets FontStyle.
		/// </summary>
		[Description("Get or sets the FontStyle.")]
		[Category("Appearance"), DefaultValueEx(typeof(System.Drawing.Font), "StateButton.Font")]
		[ControlUserMode(ControlUserModes.Simple)]
		public override System.Drawing.Font Font
		{ // Call base implementation
			get	{ return base.Font; }
			set
			{ // Call base implementation
				base.Font = value;
			}
		}

		/// <summary>
		/// Gets or sets the color of the font style.
		/// </summary>
		[Description("Get or sets the color of the font style."), DefaultValueEx(typeof(System.Drawing.Color), "StateButton.ForeColor")]
		[ControlUserMode(ControlUserModes.Advanced)]
		[Category("Appearance")]
		public override System.Drawing.Color ForeColor
		{ // Call base implementation
			get	{ return base.ForeColor; }
			set
			{ // Call base implementation
				// Rebuilds on every assignment, even with the same colour, because the caption
				// colour is baked into the cached bitmaps.
				base.ForeColor = value;

				// Re-init draw resources
				InitSkinDrawResources();
			}
		}

		/// <summary>
		/// Gets or sets the outline forecolor.
		/// </summary>
		[Description("Get or sets the outline forecolor."), DefaultValueEx(typeof(System.Drawing.Color), "StateButton.ForeColorOutline")]
		[ControlUserMode(ControlUserModes.Advanced)]
		[Category("Appearance")]
		public override System.Drawing.Color ForeColorOutline
		{ // Call base implementation
			get	{ return base.ForeColorOutline; }
			set
			{ // Call base implementation
				if(base.ForeColorOutline != value)
				{ // Call base implementation
					base.ForeColorOutline = value;

					// Re-init draw resources
					InitSkinDrawResources();
				}
			}
		}

		/// <summary>
		/// Gets or sets the colore of the separating line.
		/// </summary>
		[Description("Get or sets the color of line."), DefaultValueEx(typeof(System.Drawing.Color), "StateButton.Line")]
		[ControlUserMode(ControlUserModes.Advanced)]
		[Category("Appearance")]
		public Color LineColor
		{
			get { return this.cLineColor; }
			set
			{
				// Create change flag
				bool f = cLineColor == value;

				// Update caption
				if(!f)
				{ // Set value
					// Used for the background bracket, which is drawn into every cached bitmap.
					cLineColor=value;

					// Re-init draw resources
					InitSkinDrawResources();
				}
			}
		}

		private Color cLineColor = DrawingSettings.StateButton.Line;

		/// <summary>
		/// Gets or sets the destination screen string.
		/// </summary>
		[Category("Destination Screen")]
		[Description("Get or sets the screen destination.")]
		[ControlUserMode(ControlUserModes.General)]
		[Editor(typeof(DestinationScreenEditor), typeof(UITypeEditor))]
		public string DestinationScreen
		{
			get { return this.mDestinationScreen; }
			set
			{
				// Get set status
				bool b = !string.IsNullOrEmpty(value);

				// Clear value
				if(b) value = value.Trim();

				// Update value
				if(string.Compare(mDestinationScreen,value,StringComparison.Ordinal) != 0) 
				{ // Set member variable
					// Stored trimmed, so a whitespace-only value becomes empty and counts as no
					// destination in OnMouseUp.
					this.mDestinationScreen = value;
				}
			}
		}

		/// <summary>
		/// Text alignment.
		/// </summary>
		[Description("Get or sets the text alignment.")]
		[ControlUserMode(ControlUserModes.Advanced)]
		[Category("Appearance"), DefaultValue(typeof(System.Drawing.ContentAlignment),"MiddleCenter")]
		public ContentAlignment TextAlign
		{ // Get value
			get	{ return this.mTextAlign; }
			set
			{ // Create change flag
				bool val = (mTextAlign == value);
				if(!val)
				{ // Set value
					this.mTextAlign = value;

					// Re-init draw resources
					InitSkinDrawResources();
				}
			}
		}

		/// <summary>
		/// Gets the active web image.
		/// </summary>
		[Description("Gets the active web image.")]
		[Category("Appearance")]
		[Serialization(SerializationMode.Off)]
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public Image WebImageActive
		{
			get 
			{ // Check creation state
				// Returns the cached bitmap itself. The next re-init or Dispose disposes it, so
				// callers must copy it if they keep it.
				if(mActiveImage==null) CreateActiveImage();

				// Return image
				return this.mActiveImage;
			}
		}


		/// <summary>
		/// Gets the inactive web image.
		/// </summary>
		[Description("Gets the inactive web image.")]
		[Category("Appearance")]
		[Serialization(SerializationMode.Off)]
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public Image WebImageInactive
		{
			get 
			{ // Check creation state
				// Same ownership rule as WebImageActive: this instance is replaced and disposed on
				// re-init.
				if(mInactiveImage==null) CreateInactiveImage();

				// Return image
				return this.mInactiveImage; 
			}
		}
		#endregion
		
		#region Protected variables

		/// <summary>
		/// OnResize forces this size. DrawContent's layout (caption up to x = 180, bracket from
		/// height-90) assumes it.
		/// </summary>
		private const int SegmentWidth = 180;
		private const int SegmentHeight = 105;
		/// <summary>
		/// Set on left press, cleared on release. It blocks repeated presses and ignores releases
		/// without a press.
		/// </summary>
		[NonSerialized()] private bool mMouseDown;
		[NonSerialized()] private int mTestModeCounter;
		[NonSerialized()] private Image mActiveDisabledImage;
		[NonSerialized()] private Image mInactiveDisabledImage;
		/// <summary>
		/// Not marked NonSerialized, unlike the other runtime state, so the current state is
		/// serialized with the control.
		/// </summary>
		private bool mValue;
		[NonSerialized()] private Image mActiveImage;
		[NonSerialized()] private Image mInactiveImage;
		[NonSerialized()] private bool mTestMode;

		/// <summary>
		/// On and off images start as the same default resource.
		/// </summary>
		private Image mImageOn = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.StateButtonDefault;
		private Image mImageOff = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.StateButtonDefault;
		private string mCaptionActive = "Active";
		private string mCaptionInactive = "Inactive";
		private string mDestinationScreen = string.Empty;
		private System.Drawing.ContentAlignment mTextAlign = System.Drawing.ContentAlignment.MiddleCenter;

		/// <summary>
		/// Connection properties
		/// </summary>
		private ConnectionPropertyCollection mConnectionProperties;
		#endregion

		#region IControlInterface Members
		/// <summary>
		/// Sets the design and test mode flag
		/// </summary>
		/// <param name="isTestMode"></param>
		public void SetDesignAndTestMode(bool isTestMode)
		{
			// Change value check
			if(mTestMode != isTestMode) mTestMode = isTestMode;
		}

		/// <summary>
		/// Sets the state value or the enabled state from a connected data value.
		/// </summary>
		public void SetValue(object sender, NORREFEN.SelraTor.Data.SelraTorEventArgs e)
		{
			// Check if the value concerns this control
			if(!ConnectionPropertyExtension.HasValue(this, e)) return;

			// Simulate value changes in test mode
			if(mTestMode)
			{
				// The counter starts at 0, so the first matching call toggles, then every tenth
				// one (0, 10, 20 …). This happens for any value type, because it runs before the
				// bool check.
				if(mTestModeCounter % 10 == 0)
				{
					mValue = !mValue;
					this.Invalidate();
				}
				mTestModeCounter++;
				return;
			}

			// Only boolean values are supported
			if(!(e.Value is bool)) return;
			bool newValue = (bool)e.Value;

			// Check connection properties
			if(mConnectionProperties == null || mConnectionProperties.Count == 0) return;

			// index counts every entry, including inputs. Positions 0 and 1 match the state and
			// enabled entries built by GetConnectionProperties.
			int index = 0;
			foreach(ConnectionProperty itm in mConnectionProperties)
			{
				// Only output entries are updated from data. The comparison ignores case, and
				// every matching entry acts, so one connection string can drive both state and
				// enabled.
				if(!itm.IsInput && string.Compare(itm.ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
				{
					if(index == 0)
					{ // State value
						// Data-driven state changes raise no ControlValueChanged. Only mouse
						// actions do.
						mValue = newValue;
						this.Invalidate();
					}
					else if(index == 1)
					{ // Enabled state
						this.Enabled = newValue;
					}
				}
				index++;
			}
		}

		/// <summary>
		/// Resets the state of the control and redraws it.
		/// </summary>
		public void Reset()
		{
			// With the counter back at 0, the next test-mode update toggles immediately.
			this.mValue = false;
			this.mTestModeCounter = 0;
			this.Invalidate();
		}
		#endregion

		#region Property ConnectionProperty
		/// <summary>
		/// Sets or gets the property used on this control.
		/// </summary>
		/// 
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Data")]
		public ConnectionPropertyCollection ConnectionProperties
		{ 
			get 
			{
				// Guarantee the connection properties are created
				return GetConnectionProperties();
			}
			set
			{ 
				// Stored as given. The getter rebuilds only a null or empty collection. A
				// collection with another count is kept, and IsValueConnected then never reports
				// connected, because it needs exactly four entries.
				this.mConnectionProperties=value;
			} 
		}
		/// <summary>
		/// Retrieves actual connection properties of the control.
		/// </summary>
		/// <returns>A ConnectionPropertyCollection object</returns>
		public ConnectionPropertyCollection GetConnectionProperties()
		{
			// Guarantee the connection properties are created
			if(mConnectionProperties==null || mConnectionProperties.Count == 0)
			{
				// Guarantee connection properties
				mConnectionProperties = new ConnectionPropertyCollection();
 
				// State value
				ConnectionProperty c = new ConnectionProperty();
				// Entry order is part of the contract: 0 state, 1 enabled, 2 key, 3 message.
				// SetValue, IsValueConnected and the mouse handlers index by position.
				c.ConnectionString = string.Empty;
				// Uses the runtime type name, so a derived class reports its own name in the
				// element path.
				c.ControlElement = this.GetType().Name+ ".Value";
				c.IsInput = false;
				c.SupportedDataTypes.Add(SelraTorDataType.Bool);
				c.Description = "On State.";
				mConnectionProperties.Add(c);
 
				// Enabled state
				c = new ConnectionProperty();
				c.ConnectionString = string.Empty;
				c.ControlElement = this.GetType().Name+ ".Enabled";
				c.IsInput = false;
				c.SupportedDataTypes.Add(SelraTorDataType.Bool);
				c.Description = "Enabled State.";
				mConnectionProperties.Add(c);

				// Key state
				c = new ConnectionProperty();
				c.ConnectionString = string.Empty;
				c.ControlElement = this.GetType().Name+ ".Key";
				// Key and message are inputs. SetValue skips them, and mouse events send on them
				// via Count-2 and Count-1.
				c.IsInput = true;
				c.SupportedDataTypes.Add(SelraTorDataType.Bool);
				c.Description = "Key State.";
				mConnectionProperties.Add(c);

				// Message
				c = new ConnectionProperty();
				c.ConnectionString = string.Empty;
				c.ControlElement = this.GetType().Name+ ".Message";
				c.IsInput = true;
				c.SupportedDataTypes.Add(SelraTorDataType.String);
				c.Description = "Message.";
				mConnectionProperties.Add(c);
			}
			return mConnectionProperties; 
		}

		/// <summary>
		/// Clears all connections on the control.
		/// </summary>
		public void ClearConnections()
		{
			ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
		}

		/// <summary>
		/// Sets the name string and connection string properties according to the present drag and drop serialization string.
		/// </summary>
		/// <param name="property">The actually used connection property</param>
		/// <param name="dragDropItem">The drag and drop serialization object</param>
		public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
		{
			// Propagate to the connection property element
			if(property!=null && dragDropItem!=null) 
				property.SetParameters(dragDropItem);
		}
		#endregion
	}
}
