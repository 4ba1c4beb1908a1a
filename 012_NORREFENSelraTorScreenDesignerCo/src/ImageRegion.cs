/*
 * Shows an image as a Windows Forms skin control. The control is clipped to a region built from a
 * transparency key color, and a translucent fill can be drawn over it, chosen by boolean states
 * that arrive through connection properties. SetValue maps incoming bool values onto those states
 * by the position of the matching output connection and marks the cached composite dirty. OnPaint
 * then rebuilds the composite through CreateWebImage before drawing it. Setting Image or resizing
 * runs CtrlToRegion, which snaps the control to the image size and rebuilds the clip region. A
 * left click raises ControlValueChanged with true on press and false on release, and can open a
 * destination screen.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing.Drawing2D;
    using System.Xml.Serialization;

    using Controls;
    using DragDrop;
    using Interfaces;
    using Controls.Editor;
    using Controls.TypeEditor;
    using NORREFEN.SelraTor.Controls.ResourceManager;
    using NORREFEN.SelraTor.Data;

    /// <summary>
    /// Image Region Control
    /// </summary>
    [Serializable]

    [Category(@"General")]
    [ToolboxBitmap(typeof(ImageRegion), "ImageRegion.ico")]
    [Designer(typeof(ControlDesigner))]
    public class ImageRegion : BaseSkinControl, IControlInterface
    {
        #region EVENTS

        public event EventHandler<SelraTorEventArgs> ControlValueChanged;

        #endregion

        #region FIELDS

        /// <summary>
        /// Driven by the connection at position 0. When true it selects the dominant fill, whatever
        /// the other states are.
        /// </summary>
        [NonSerialized]
        private bool mStateOn;
        /// <summary>
        /// Driven by the connection at position 1. CreateWebImage combines it with mFillByStateOff
        /// to decide whether the plain fill color is drawn.
        /// </summary>
        [NonSerialized]
        private bool mStateOff;
        /// <summary>
        /// Composite image owned by this control. OnPaint disposes and replaces it whenever
        /// mWebImageRefresh is set.
        /// </summary>
        [NonSerialized]
        private Image mWebImageCache;
        /// <summary>
        /// Counts SetValue calls made in test mode, so that only every tenth call toggles the on
        /// state.
        /// </summary>
        [NonSerialized]
        private int mHelpCount;
        /// <summary>
        /// Dirty flag for mWebImageCache. Every setter that affects the overlay sets it, and
        /// OnPaint clears it at the end of each paint.
        /// </summary>
        [NonSerialized]
        private bool mWebImageRefresh;
        /// <summary>
        /// Latch that pairs a left press with its release. A second press is ignored until a
        /// release clears it, and a release with no recorded press does nothing.
        /// </summary>
        [NonSerialized]
        private bool mMouseDown;

        private Image mImage;

        private bool mFillByStateOff;

        /// <summary>
        /// Alpha shared by both fill overlays, from 0 (invisible) to 255 (opaque). The default of
        /// 140 covers the image at about 55 percent.
        /// </summary>
        private byte mFillColorAlpha = 140;

        private Color mFillColorDominant = DrawingSettings.General.Active1;

        private Color mFillColor = DrawingSettings.General.Inactive;

        private Color mTransparencyKey = DrawingSettings.General.Replace;

        private string mDestinationScreen = string.Empty;

        [NonSerialized]
        private bool mIsTestMode;

        /// <summary>
        /// Order matters. SetValue reads the first three entries by position, and the mouse
        /// handlers use only the last entry's connection string.
        /// </summary>
        private ConnectionPropertyCollection mConnectionProperties;

        #endregion

        #region CLASS VIEW

        public ImageRegion()
        {
            // Applies the default font, colors and a 180 by 80 size. That size remains in effect
            // until an image is assigned.
            InitializeComponent();
        }

        #endregion

        #region BASE PROPERTIES

        /// <summary>
        /// Get or sets the background image.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }

            set
            {
                base.BackgroundImage = value;
            }
        }

        /// <summary>
        /// Re-declared only to hide it from the property grid and XML serialization. Get and set
        /// pass straight through to the base.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }

            set
            {
                base.BackColor = value;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        [DefaultValueEx(typeof(Font), "General.FontRegular")]
        public override Font Font
        {
            get
            {
                return base.Font;
            }

            set
            {
                base.Font = value;
            }
        }

        /// <summary>
        /// Get or sets the color of the font style.
        /// </summary>
        [Description("Get or sets the color of the font style.")]
        [DefaultValueEx(typeof(Color), "General.ForeColor")]
        [Category("Appearance")]
        [XmlIgnore]
        [Browsable(false)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }

            set
            {
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// Get or sets the outline forecolor.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the outline forecolor.")]
        [DefaultValueEx(typeof(Color), "General.ForeColorOutline")]
        [Browsable(false)]
        [XmlIgnore]
        public override Color ForeColorOutline
        {
            get
            {
                return base.ForeColorOutline;
            }

            set
            {
                base.ForeColorOutline = value;
            }
        }

        [XmlIgnore]
        [DefaultValue(typeof(bool), "False")]
        [Description("Get or sets the glow effect of font style.")]
        [Browsable(false)]
        [Category("Appearance")]
        public override bool ShowGlow
        {
            get
            {
                return base.ShowGlow;
            }

            set
            {
                base.ShowGlow = value;
            }
        }

        /// <summary>
        /// Hidden from every editor and always returns null.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DragDropWizard
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region BROWSABLE PROPERTIES

        /// <summary>
        /// Get or sets the region image.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the region image.")]
        [ControlUserMode(ControlUserModes.Design)]
        [XmlIgnore]
        public Image Image
        {
            get
            {
                return mImage;
            }

            // Assigning the same instance returns early. Otherwise the control is sized to the
            // image, and assigning null leaves the size as it is.
            set
            {
                if (mImage == value)
                {
                    return;
                }

                mImage = value;

                bool size = mImage != null;

                if (size)
                {
                    Size = new Size(mImage.Width, mImage.Height);
                }

                // Called explicitly because setting Size to an unchanged value raises no Resize.
                // Without it, a new image of the same dimensions would keep the old clip region.
                OnResize(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Together with ShouldSerializeImage, this follows the designer's Reset/ShouldSerialize
        /// naming pattern for the Image property.
        /// </summary>
        protected void ResetImage()
        {
            Image = null;
        }

        protected bool ShouldSerializeImage()
        {
            return mImage != null;
        }

        /// <summary>
        /// Fill with inactive state or all time same on ON and OFF
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(bool), "False")]
        [ControlUserMode(ControlUserModes.Test)]
        public bool FillByStateOff
        {
            get
            {
                return mFillByStateOff;
            }

            set
            {
                if (mFillByStateOff == value)
                {
                    return;
                }

                mFillByStateOff = value;
                // Only the overlay choice changes, so marking the cache dirty and invalidating is
                // enough. The region stays as it is.
                mWebImageRefresh = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Get or sets the overlay fill color alpha
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(Byte), "140")]
        [ControlUserMode(ControlUserModes.Background)]
        [Editor(typeof(ValueTrackBarAlphaEditor), typeof(UITypeEditor))]
        public Byte FillColorAlpha
        {
            get
            {
                return mFillColorAlpha;
            }

            set
            {
                if (mFillColorAlpha == value)
                {
                    return;
                }

                mFillColorAlpha = value;
                mWebImageRefresh = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Get or sets the fill color (dominant). 
        /// </summary>
        [Description("Get or sets the fill color (dominant).")]
        [ControlUserMode(ControlUserModes.Design)]
        [Category("Appearance")]
        [DefaultValueEx(typeof(Color), "General.Active1")]
        public Color FillColorDominant
        {
            get
            {
                return mFillColorDominant;
            }

            set
            {
                if (mFillColorDominant == value)
                {
                    return;
                }

                mFillColorDominant = value;
                mWebImageRefresh = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Get or sets the fill color.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the fill color.")]
        [ControlUserMode(ControlUserModes.Design)]
        [DefaultValueEx(typeof(Color), "General.Inactive")]
        public Color FillColor
        {
            get
            {
                return mFillColor;
            }

            set
            {
                if (mFillColor == value)
                {
                    return;
                }

                mFillColor = value;
                mWebImageRefresh = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Get or sets the replace color.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the color to analyze the region.")]
        [ControlUserMode(ControlUserModes.Design)]
        [DefaultValueEx(typeof(Color), "General.Replace")]
        [XmlIgnore]
        public Color TransparencyKey
        {
            get
            {
                return mTransparencyKey;
            }

            // Unlike the fill setters, this one also rebuilds the clip region, because the
            // region's shape is derived from the key color. The old region is disposed before it
            // is replaced.
            set
            {
                if (mTransparencyKey == value)
                {
                    return;
                }

                mTransparencyKey = value;
                mWebImageRefresh = true;


                if (Region != null)
                {
                    Region.Dispose();
                    Region = null;
                }

                Region = Drawing.GetRegion(mImage, mTransparencyKey);
                Invalidate();
            }
        }

        #endregion

        #region CUSTOM PROPERTIES

        /// <summary>
        /// Get or sets the screen destination.
        /// </summary>
        [Category("Destination Screen")]
        [Description("Get or sets the screen destination.")]
        [ControlUserMode(ControlUserModes.Test)]
        [Editor(typeof(DestinationScreenEditor), typeof(UITypeEditor))]
        public string DestinationScreen
        {
            get
            {
                return mDestinationScreen;
            }

            // Non-empty input is trimmed before comparing, so "  Main " is stored as "Main". A
            // null value is kept as null, and an ordinal match with the stored value leaves the
            // field unchanged.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                }

                bool old = string.Compare(mDestinationScreen, value, StringComparison.Ordinal) == 0;

                if (old)
                {
                    return;
                }

                mDestinationScreen = value;
            }
        }

        #endregion

        #region IMAGE PROPERTIES

        /// <summary>
        /// Get the finished generated image.
        /// </summary>
        [Category("Appearance")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Description("Get the finished generated image.")]
        [Browsable(false)]
        [Serialization(SerializationMode.Visible)]
        public Image WebImage
        {
            // Builds a new bitmap on every read, and the caller must dispose it. All states are
            // passed as false, so neither fill branch runs and the result is the clipped image
            // with no overlay. The result is null when there is no image or the size is zero.
            get
            {
                Image image = CreateWebImage(false, false, false);

                return image;
            }
        }

        #endregion

        #region IControlInterface Members

        /// <param name="isTestMode"></param>
        public void SetDesignAndTestMode(bool isTestMode)
        {
            // Only the flag changes here. Nothing is repainted until the next SetValue or paint.
            if (mIsTestMode == isTestMode)
            {
                return;
            }

            mIsTestMode = isTestMode;
        }

        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SetValue(object sender, SelraTorEventArgs e)
        {
            // Ignores calls that carry no event data or no value, in both modes.
            if (e == null || e.Value == null)
            {
                return;
            }

            if (mIsTestMode)
            {
                // With the counter starting at 0, the 1st, 11th, 21st and later such calls toggle
                // the on state. The nine calls after each toggle only advance the counter.
                if (mHelpCount % 10 == 0)
                {
                    mStateOn = !mStateOn;
                    mWebImageRefresh = true;
                    Invalidate();
                }

                mHelpCount++;
                return;
            }

            // Outside test mode, only bool values are applied, and only when connections exist.
            if (mConnectionProperties == null || mConnectionProperties.Count <= 0 || !(e.Value is bool))
            {
                return;
            }

            bool myValue = (bool)e.Value;
            int count = 0;

            // The finally block runs even after continue, so count is the property's position in
            // the collection, not the number of matches. For example, a match at position 1 sets
            // mStateOff even if position 0 did not match. Every output property at positions 0 to
            // 2 whose connection string matches, ignoring case, applies the value. Positions 3 and
            // above change nothing.
            foreach (ConnectionProperty property in mConnectionProperties)
            {
                try
                {
                    if (property.IsInput || string.Compare(property.ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        continue;
                    }

                    switch (count)
                    {
                        case 0:
                            mStateOn = myValue;
                            mWebImageRefresh = true;
                            Invalidate();
                            break;
                        case 1:
                            mStateOff = myValue;
                            mWebImageRefresh = true;
                            Invalidate();
                            break;
                        case 2:
                            // Changing Enabled makes OnPaint use the disabled drawing the next
                            // time it paints.
                            Enabled = myValue;
                            break;
                    }
                }
                finally
                {
                    count++;
                }
            }
        }

        public void Reset()
        {
            // Clears both overlay states and repaints. Enabled and the test-mode counter are left
            // unchanged.
            mStateOn = false;
            mStateOff = false;
            mWebImageRefresh = true;
            Invalidate();

        }

        #endregion

        #region CONTROL BINDING

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Data")]
        [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        public ConnectionPropertyCollection ConnectionProperties
        {
            get
            {
                // Reading through this getter never yields an empty collection, because
                // GetConnectionProperties fills it with defaults first.
                return GetConnectionProperties();
            }

            set
            {
                mConnectionProperties = value;
            }
        }

        /// <returns></returns>
        public ConnectionPropertyCollection GetConnectionProperties()
        {
            // Lazily builds the four default connections when the collection is missing or empty.
            // The order is relied on elsewhere: the three outputs feed SetValue positionally (on
            // state, off state, Enabled), and the final input is the one the mouse handlers raise
            // events for.
            if (mConnectionProperties == null || mConnectionProperties.Count == 0)
            {
                mConnectionProperties = new ConnectionPropertyCollection();
                ConnectionProperty property;

                property = new ConnectionProperty();

                property.ConnectionString = string.Empty;
                // The prefix is the runtime type name, so a derived control gets its own name here
                // instead of ImageRegion.
                property.ControlElement = GetType().Name + @".Background Color";
                property.Description = @"Background color of the control";
                property.IsInput = false;
                property.SupportedDataTypes.Add(SelraTorDataType.ViciBool);
                mConnectionProperties.Add(property);

                property = new ConnectionProperty();

                property.ConnectionString = string.Empty;
                property.ControlElement = GetType().Name + @".Drop";
                property.Description = @"Opporunity to drop an item on the object";
                property.IsInput = false;
                property.SupportedDataTypes.Add(SelraTorDataType.ViciBool);
                mConnectionProperties.Add(property);

                property = new ConnectionProperty();

                property.ConnectionString = string.Empty;
                property.ControlElement = GetType().Name + @".Active";
                property.Description = @"Allow usage of the control by enabling.";
                property.IsInput = false;
                property.SupportedDataTypes.Add(SelraTorDataType.ViciBool);
                mConnectionProperties.Add(property);

                property = new ConnectionProperty();

                property.ConnectionString = string.Empty;
                property.ControlElement = GetType().Name + @".Screen destination";
                property.Description = @"Screen to show in a popup window after clicking on this control.";
                property.IsInput = true;
                property.SupportedDataTypes.Add(SelraTorDataType.ViciBool);
                mConnectionProperties.Add(property);

            }

            return mConnectionProperties;
        }

        public void ClearConnections()
        {
            ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
        }

        /// <param name="property"></param>
        /// <param name="dragDropItem"></param>
        public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
        {
            // Parameters are applied only when both the property and the drag-drop item are
            // non-null. Otherwise the call does nothing.
            bool connected = dragDropItem == null;

            if (property != null)
            {
                if (connected)
                {
                    return;
                }

                property.SetParameters(dragDropItem);

            }
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Raises the System.Windows.Forms.Control.EnabledChanged event.
        /// </summary>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // The disabled look is applied at draw time in OnPaint, not baked into the cache.
            // Outside design mode the cache is therefore left as it is.
            if (DesignMode)
            {
                mWebImageRefresh = true;
                Invalidate();
            }

            base.OnEnabledChanged(e);
        }

        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.SmoothingMode = DrawingMode;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            // With no image, only a centered "No Image" caption is drawn.
            if (mImage == null)
            {
                Drawing.DrawStringOutline(g, @"No Image", Font, ForeColor, DrawingSettings.General.ForeColorOutline, ContentAlignment.MiddleCenter, ClientRectangle, false);
            }
            else
            {
                // The previous composite is disposed before it is replaced. CreateWebImage can
                // return null for a zero-sized control, and in that case nothing is drawn.
                if (mWebImageRefresh || mWebImageCache == null)
                {
                    if (mWebImageCache != null)
                    {
                        mWebImageCache.Dispose();
                        mWebImageCache = null;
                    }

                    mWebImageCache = CreateWebImage(mStateOn, mStateOff, mFillByStateOff);
                }

                if (mWebImageCache != null)
                {
                    if (!Enabled)
                    {
                        Drawing.DrawImageDisabled(g, mWebImageCache, Point.Empty);
                    }
                    else
                    {
                        g.DrawImage(mWebImageCache, Point.Empty);
                    }
                }
            }

            // Cleared after every paint, including the no-image case, so the composite is rebuilt
            // only when something else sets the flag again.
            mWebImageRefresh = false;
        }

        /// <summary>
        /// Creates the image with the fill overlays.
        /// </summary>
        /// <param name="state">ON active</param>
        /// <param name="offstate">OFF state</param>
        /// <param name="staticografic">Fill by state off</param>
        /// <returns></returns>
        private Image CreateWebImage(bool state, bool offstate, bool staticografic)
        {
            // No composite can be built without a positive size and an image, so null is returned.
            if (Width <= 0 || Height <= 0)
            {
                return null;
            }

            if (mImage == null)
            {
                return null;
            }

            // Sized to the control, not the image, and the image is stretched to fit. CtrlToRegion
            // normally keeps both sizes equal. Premultiplied ARGB keeps the pixels outside the
            // clip transparent.
            Image image = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);

            using (Graphics g = Graphics.FromImage(image))
            {
                g.SmoothingMode = DrawingMode;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                // Clipping to the region means both the image and the overlay appear only inside
                // the shape derived from the transparency key.
                if (Region != null)
                {
                    g.Clip = Region;
                }

                g.DrawImage(mImage, 0, 0, Width, Height);

                if (state)
                {
                    using (var dBrush = new SolidBrush(Color.FromArgb(mFillColorAlpha, mFillColorDominant)))
                    {
                        g.FillRectangle(dBrush, 0, 0, Width, Height);
                    }
                }
                else if (offstate ? !staticografic : staticografic)
                {
                    using (var cBrush = new SolidBrush(Color.FromArgb(mFillColorAlpha, mFillColor)))
                    {
                        g.FillRectangle(cBrush, 0, 0, Width, Height);
                    }
                }
            }

            return image;
        }


        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || mMouseDown)
            {
                return;
            }

            // The latch is set before the remaining checks, so OnMouseUp still runs (destination
            // screen, sound) even when no event is raised here.
            mMouseDown = true;

            if (mIsTestMode || ControlValueChanged == null || mConnectionProperties == null || mConnectionProperties.Count == 0)
            {
                return;
            }

            // Uses the last connection, which is the input "Screen destination" entry in the
            // default set. A blank connection string raises nothing.
            string connectionString = mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString;

            if (string.IsNullOrWhiteSpace(connectionString))
            {
                return;
            }

            ControlValueChanged(this, new SelraTorEventArgs(connectionString, true));
        }

        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !mMouseDown)
            {
                return;
            }

            bool clicked = false;

            // Mirrors OnMouseDown but sends false, so subscribers see a press/release pair on the
            // same connection string.
            if (!mIsTestMode && ControlValueChanged != null && mConnectionProperties != null && mConnectionProperties.Count > 0 && !string.IsNullOrWhiteSpace(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString))
            {
                ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString, false));
                clicked = true;
            }

            // Navigation does not depend on test mode or on connections. A non-blank destination
            // and an available ScreenViewer are enough.
            if (!string.IsNullOrWhiteSpace(mDestinationScreen) && ScreenViewer != null)
            {
                ScreenViewer.SetScreenDestination(mDestinationScreen);
                clicked = true;
            }

            // The sound plays once if either the event or the navigation happened.
            if (clicked && PlayAudioOnClick)
            {
                Sound.PlaySound();
            }

            mMouseDown = false;
        }

        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // The base handler runs first. CtrlToRegion then sets Size back to the image size, so
            // a control holding an image cannot be resized to other dimensions. The nested Resize
            // this can raise ends once the size stops changing.
            base.OnResize(e);

            CtrlToRegion();

            mWebImageRefresh = true;
        }

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drops all subscribers, so no value events can be raised after disposal.
                ControlValueChanged = null;

                if (mImage != null)
                {
                    mImage.Dispose();
                    mImage = null;
                }

                // mImage is already null at this point, so this call only disposes the current
                // region.
                CtrlToRegion();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region CTRL REGION

        private void CtrlToRegion()
        {
            // The old region is disposed before it is replaced. Without an image the region stays
            // null and the control is left rectangular.
            bool hotRegion = Region != null;

            if (hotRegion)
            {
                Region.Dispose();
                Region = null;
            }

            if (mImage == null)
            {
                return;
            }

            // The size is set before the region is built, so the region and CreateWebImage's
            // bitmap match the image's dimensions.
            Size = mImage.Size;
            Region = Drawing.GetRegion(mImage, mTransparencyKey);
        }

        #endregion

        #region INITIALIZED COMPONENT

        /// <summary>
        /// Designer-style setup run from the constructor. Layout is suspended while the defaults
        /// are applied and resumed without forcing a layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // ImageRegion
            // 
            BackgroundImageLayout = ImageLayout.None;
            Font = DrawingSettings.General.FontRegular;
            ForeColor = DrawingSettings.General.ForeColor;
            Name = "ImageRegion";
            Size = new Size(180, 80);
            ResumeLayout(false);
        }

        #endregion
    }
}
