namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using NORREFEN.SelraTor.Controls.ResourceManager;
    using Data;
    using DragDrop;
    using Interfaces;
    using Controls;
    using Enums;
    using Module = global::Module;
    using Sound = Controls.Sound;
    using Controls.TypeEditor;

    [Category("General")]
    [ToolboxBitmap(typeof(StateElement), "StateElement.ico")]
    [Designer(typeof(ControlDesigner))]
    [Serializable]
    public class StateElement : BaseSkinControl, IControlInterface
    {
        #region Events

        /// <summary>
        /// Represents the method that will handle the event.
        /// </summary>
        public new event EventHandler<SelraTorEventArgs> ControlValueChanged;

        #endregion

        #region DragDropWizard

        /// <summary>
        /// This property is not relevant for this control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DragDropWizard => null;

        #endregion

        #region Properties

        #region Font

        /// <summary>
        /// Gets the font of the text displayed by the control.
        /// </summary>
        [Browsable(false)]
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

        #endregion

        #region ForeColor

        /// <summary>
        /// Gets the foreground color of the control.
        /// </summary>
        [Browsable(false)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        #endregion

        #region DrawingMode

        /// <summary>
        /// Gets or sets the drawing mode.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets drawing mode.")]
        [DefaultValueEx(typeof(SmoothingMode), "General.DrawingMode")]
        [ControlUserMode(NORREFEN.SelraTor.ScreenDesigner.Controls.ControlUserModes.All)]
        public override SmoothingMode DrawingMode
        {
            get
            {
                return base.DrawingMode;
            }
            set
            {
                bool valueChanged = base.DrawingMode != value;
                base.DrawingMode = value;
                if (valueChanged)
                {
                    this.imagesInvalidated = true;
                    Invalidate();
                }
            }
        }

        #endregion

        #region ResendEventOnMouseUp

        private bool mResendEventOnMouseUp = true;

        /// <summary>
        /// Gets or sets a value indicating whether the event is raised on mouse up.
        /// </summary>
        [Category("Behavior")]
        [ControlUserMode(NORREFEN.SelraTor.ScreenDesigner.Controls.ControlUserModes.All)]
        [DefaultValue(true)]
        [Description("Get or sets a value indicating whether the event is raised on mouse up.")]
        public bool ResendEventOnMouseUp
        {
            get
            {
                return mResendEventOnMouseUp;
            }
            set
            {
                mResendEventOnMouseUp = value;
            }
        }

        #endregion

        #region RotationAngle

        /// <summary>
        /// Gets or sets the rotation of the images.
        /// </summary>
        [Editor(typeof(ValueTrackBarRotationEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Appearance")]
        [ControlUserMode(NORREFEN.SelraTor.ScreenDesigner.Controls.ControlUserModes.All)]
        [DefaultValue(0)]
        [Description("Get or sets the rotation of the images.")]
        public int RotationAngle
        {
            get
            {
                return mRotationAngle;
            }
            set
            {
                // Values outside 0 to 360 are ignored silently and the previous angle is kept.
                if (value < 0 || value > 360)
                {
                    return;
                }

                // Equal values cause no redraw.
                if (value != mRotationAngle)
                {
                    mRotationAngle = value;
                    this.imagesInvalidated = true;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Contains the rotation angle.
        /// </summary>
        private int mRotationAngle;

        #endregion

        #region StateElementType

        /// <summary>
        /// Gets or sets the control state element type.
        /// </summary>
        /// <seealso cref="StateElementTypes"/>
        [Category("Appearance")]
        [ControlUserMode(NORREFEN.SelraTor.ScreenDesigner.Controls.ControlUserModes.All)]
        [DefaultValue(typeof(StateElementTypes), "Window")]
        [Description("Get or sets the control state element type.")]
        public StateElementTypes StateElementType
        {
            get
            {
                return mStateElementType;
            }
            set
            {
                bool valueChanged = mStateElementType != value;
                mStateElementType = value;
                if (valueChanged)
                {
                    this.imagesInvalidated = true;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Contains the state element type.
        /// </summary>
        private StateElementTypes mStateElementType = StateElementTypes.Window;

        #endregion

        #region FillColorInvert

        /// <summary>
        /// Gets or sets a value indicating whether the fill colors are inverted.
        /// </summary>
        [Category("Appearance")]
        [ControlUserMode(NORREFEN.SelraTor.ScreenDesigner.Controls.ControlUserModes.ReadMode)]
        [DefaultValue(typeof(bool), "False")]
        [Description("Get or sets the state of inverted fill color.")]
        public bool FillColorInvert
        {
            get
            {
                return mFillColorInvert;
            }
            set
            {
                bool valueChanged = mFillColorInvert != value;
                mFillColorInvert = value;
                if (valueChanged)
                {
                    this.imagesInvalidated = true;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Contains a value indicating whether te color of the fill must be inverted.
        /// </summary>
        private bool mFillColorInvert = false;

        #endregion

        #region FixedElementSize

        /// <summary>
        /// Gets or sets the fixed element size.
        /// </summary>
        [Category("Appearance")]
        [ControlUserMode(NORREFEN.SelraTor.ScreenDesigner.Controls.ControlUserModes.All)]
        [DefaultValue(typeof(bool), "False")]
        [Description("Get or sets the fixed element size.")]
        public bool FixedElementSize
        {
            get
            {
                return this.bFixedElementSize;
            }
            set
            {
                bool valueChanged = bFixedElementSize != value;
                bFixedElementSize = value;
                if (valueChanged)
                {
                    this.imagesInvalidated = true;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Contains a value to be set if the selement size is fixed.
        /// </summary>
        private bool bFixedElementSize;

        #endregion

        #region WebImageOn

        /// <summary>
        /// Gets the <see cref="Image"/> displayed in web browser for the active state.
        /// </summary>
        /// <remarks>Used by the serializer.</remarks>
        [Browsable(false)]
        [Category("Appearance")]
        [Serialization(SerializationMode.Design)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Description("Gets the web image of active state.")]
        public Image WebImageOn
        {
            get
            {
                // The image is drawn lazily on first access and then reused until a repaint or
                // skin change replaces it.
                return WebImageOnCache ?? (WebImageOnCache = GetDrawnImage(true));
            }
        }

        #endregion

        #region WebImageOff

        /// <summary>
        /// Gets the <see cref="Image"/> displayed in web browser for the deactivate state.
        /// </summary>
        /// <remarks>Used by the serializer.</remarks>
        [Browsable(false)]
        [Category("Appearance")]
        [Serialization(SerializationMode.Design)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Description("Gets the web image of deactivate state.")]
        public Image WebImageOff
        {
            get
            {
                // This matches WebImageOn: the image is drawn on first access and kept afterwards.
                if (this.WebImageOffCache == null)
                {
                    this.WebImageOffCache = this.GetDrawnImage(false);
                }

                return WebImageOffCache;
            }
        }

        #endregion

        #region IControlInterface implementation

        /// <summary>
        /// Method implementation for the interface.
        /// </summary>
        /// <param name="isTestMode">Indicates if it is Design or Test mode.</param>
        public void SetDesignAndTestMode(bool isTestMode)
        {
            // Update the field only after comparison.
            if (this.isTestMode != isTestMode) this.isTestMode = isTestMode;
        }

        /// <summary>
        /// Method to set the state of the control based on the received value.
        /// </summary>
        /// <param name="sender">The originator of this event.</param>
        /// <param name="e">Event arguments containing the value.</param>
        public void SetValue(object sender, SelraTorEventArgs e)
        {
            // Check if the information passed in the value is right for this control.
            if (this.HasValue(e))
            {
                // In test mode, values are counted for blinking and never mapped to connections.
                if (this.isTestMode)
                {
                    // In test mode every numeric value makes the control blink.
                    if (!(e.Value is int || e.Value is short || e.Value is long || e.Value is double || e.Value is byte))
                    {
                        return;
                    }

                    // The counter starts at 0, so the first numeric value toggles the state. After
                    // that it toggles once every 10 values, which gives a visible blink instead of
                    // a flicker.
                    if (this.counter % 10 == 0)
                    {
                        this.state = !this.state;
                        Invalidate();
                    }

                    this.counter++;
                }
                else
                {
                    // Outside test mode, only bool values are accepted. With no connections, the
                    // value is ignored.
                    if (!(e.Value is bool) || this.mConnectionProperties == null || this.mConnectionProperties.Count == 0)
                    {
                        return;
                    }

                    bool value = (bool)e.Value;
                    int index = 0;

                    foreach (ConnectionProperty property in this.mConnectionProperties)
                    {
                        // Only output-direction properties are matched. The command entry, which
                        // has IsInput set, never changes the display here.
                        if (!property.IsInput && string.Compare(property.ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // The index counts every property in the collection, inputs included.
                            // So 0 is the first entry, the state, and 1 is the second, Enabled, as
                            // GetConnectionProperties builds them. Reordering the collection
                            // changes which value drives which effect.
                            switch (index)
                            {
                                case 0:
                                    this.state = value;
                                    Invalidate();
                                    break;
                                case 1:
                                    this.Enabled = value;
                                    break;
                            }
                        }

                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Resets the state of the control.
        /// </summary>
        public void Reset()
        {
            // Clearing the counter makes the next test value toggle straight away.
            this.state = false;
            this.counter = 0;
            Invalidate();
        }

        #region Connections

        /// <summary>
        /// Property that sotres the values for <see cref="ConnectionPropertyCollection"/>.
        /// </summary>
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(false)]
        public ConnectionPropertyCollection ConnectionProperties
        {
            get { return GetConnectionProperties(); }
            set { this.mConnectionProperties = value; }
        }

        /// <summary>
        /// Contains a collection of connections.
        /// </summary>
        private ConnectionPropertyCollection mConnectionProperties;

        /// <summary>
        /// Get the collection of connection objects.
        /// </summary>
        /// <returns>The collection of connections of the control.</returns>
        public ConnectionPropertyCollection GetConnectionProperties()
        {
            // A null or empty collection is replaced by the three default entries in fixed order:
            // state, enabled, command. SetValue and the mouse handlers depend on that order.
            if (this.mConnectionProperties == null || this.mConnectionProperties.Count == 0)
            {
                mConnectionProperties = new ConnectionPropertyCollection();
                ConnectionProperty stateConnections = new ConnectionProperty();
                stateConnections.ConnectionString = string.Empty;
                stateConnections.ControlElement = this.GetType().Name + Module.Request("5F53B644-BFD7-48C6-8EB7-23F57E5C10B7");
                stateConnections.Description = Module.Get("C72EF4C3-858E-452C-8DBD-87382812A412");
                // Output entries feed values into the control.
                stateConnections.IsInput = false;
                stateConnections.SupportedDataTypes.Add(SelraTorDataType.Boolean);
                this.mConnectionProperties.Add(stateConnections);

                ConnectionProperty enabled = new ConnectionProperty();
                enabled.ConnectionString = string.Empty;
                enabled.ControlElement = this.GetType().Name + Module.Ak("B6AE00B9-2BE2-47DC-B51D-EE9BFD87E2D6");
                enabled.Description = Module.Rq("CCBB63D7-4FF9-48FE-B73C-DF416FA8D5E5");
                enabled.IsInput = false;
                enabled.SupportedDataTypes.Add(SelraTorDataType.Boolean);
                this.mConnectionProperties.Add(enabled);

                ConnectionProperty stateCommand = new ConnectionProperty();
                stateCommand.ConnectionString = string.Empty;
                stateCommand.ControlElement = this.GetType().Name + Module.Rq("DF26F4F7-BB19-446D-BE46-FB906E2C7DA0");
                stateCommand.Description = Module.Rq("2BE2E648-016B-478C-BF12-B6B001A668F3");
                // The only input entry is the last one, and clicks write to it.
                stateCommand.IsInput = true;
                stateCommand.SupportedDataTypes.Add(SelraTorDataType.Boolean);
                this.mConnectionProperties.Add(stateCommand);
            }

            return this.mConnectionProperties;
        }

        /// <summary>
        /// Clean all connection parameters.
        /// </summary>
        public void ClearConnections()
        {
            ConnectionPropertyCollection.ClearConnections(this.mConnectionProperties);
        }
        
        /// <summary>
        /// Sets the parameters read from the Tag DragDrop to the specified connection property.
        /// </summary>
        /// <param name="property">Connection property to be filled with parameters.</param>
        /// <param name="dragDropItem">Drag drop information.</param>
        public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
        {
            if (dragDropItem != null && property != null)
            {
                property.SetParameters(dragDropItem);
            }
        }

        #endregion Connections

        #endregion IControlInterface implementation

        #endregion Properties

        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the StateElement class.
        /// </summary>
        public StateElement()
        {
            this.InitializeComponent();
        }

        #endregion Construction and Initialization

        #region Methods

        #region Event raising methods and overrides

        /// <summary>
        /// Gets the fired when <see cref="BaseSkinControl.OnSkinResourceChanged"/> method executes.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments for the event.</param>
        protected override void OnSkinChangeFinished(object sender, EventArgs e)
        {
            // Cached images are drawn with skin colours, so they are dropped here and rebuilt from
            // the new skin.
            if (this.WebImageOffCache != null)
            {
                this.WebImageOffCache.Dispose();
                this.WebImageOffCache = null;
            }

            if (this.WebImageOnCache != null)
            {
                this.WebImageOnCache.Dispose();
                this.WebImageOnCache = null;
            }

            // This forces the next paint to redraw even if a cache is recreated earlier through
            // the web image getters.
            this.imagesInvalidated = true;
            base.OnSkinChangeFinished(sender, e);
        }

        /// <summary>
        /// Firest when the <see cref="Control.Enabled"/> property value has changed.
        /// </summary>
        /// <param name="e">Event arguments for the event.</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // The images are redrawn only in design mode.
            if (this.DesignMode)
            {
                // The Enabled state is marked for redraw only in design mode.
                this.imagesInvalidated = true;
                Invalidate();
            }

            // The base handler still runs in every mode.
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Implements the control painting.
        /// </summary>
        /// <param name="e">Event arguments for the event.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Drawing is skipped while a skin change is in progress. It is also skipped at zero
            // size, because a zero-sized Bitmap cannot be created.
            if (this.SkinChanging || (this.Width <= 0 || this.Height <= 0)) return;

            Graphics g = e.Graphics;

            g.SmoothingMode = this.DrawingMode;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // Both cached images are redrawn before the current one is picked. Then WebImageOn and
            // WebImageOff always match what is shown.
            if (this.imagesInvalidated)
            {
                if (this.WebImageOnCache != null) this.WebImageOnCache.Dispose();
                if (this.WebImageOffCache != null) this.WebImageOffCache.Dispose();
                this.WebImageOnCache = GetDrawnImage(true);
                this.WebImageOffCache = GetDrawnImage(false);
            }

            // The returned image is a copy or a new disabled image, never the cache itself, so it
            // is disposed after drawing.
            Image img = GetDrawnImageCache();

            if (img != null)
            {
                g.DrawImage(img, 0, 0, img.Width, img.Height);
                img.Dispose();
            }

            // This is cleared only after drawing, so property changes made before this paint are
            // picked up in one redraw.
            this.imagesInvalidated = false;
        }

        /// <summary>
        /// Gets the <see cref="Image"/> object drawn accordingly to the state of the element.
        /// </summary>
        /// <param name="isActive">Indicates whether the active state is drawn.</param>
        /// <returns>The drawn image.</returns>
        private Image GetDrawnImage(bool isActive)
        {
            // The image has the control's current size. The caller owns it and must dispose it.
            Image image = new Bitmap(this.Width, this.Height, PixelFormat.Format32bppPArgb);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                // Smoothing is applied only for angles that are not multiples of 90. Axis-aligned
                // bars are drawn with the default mode so their edges stay on whole pixels.
                graphics.SmoothingMode = this.mRotationAngle % 90 != 0 ? this.DrawingMode : SmoothingMode.Default;
                graphics.TranslateTransform(this.Width / 2f, this.Height / 2f);
                graphics.RotateTransform(this.mRotationAngle);

                // A window bar is 10 units thick and the other types are 8. This thickness drives
                // both the inset and the bar height of W - 2.
                int W = this.mStateElementType == StateElementTypes.Window ? 10 : 8;

                RectangleF rect = this.ClientRectangle;
                // This shrinks each side by W/2 - 0.3, so the rotated bar's thickness stays inside
                // the control. For W = 10 each side loses 4.7.
                rect.Inflate(-W / 2f + 0.3f, -W / 2f + 0.3f);

                float activeWidth = this.Width;
                if (!this.FixedElementSize)
                {
                    // The bar length is twice the half-axis that fits inside the inset rectangle
                    // at this angle. With the default 102 x 10 window, the rectangle is 92.6 x
                    // 0.6. At 0° that gives 2 * 46.3 = 92.6.
                    activeWidth = Math.Abs(this.GetOppositeCoordSize(rect, this.RotationAngle)) * 2;
                }

                // The bar is centred on the rotated origin. Its x works out to -activeWidth / 2,
                // and it spans from -W/2 + 1 to W/2 - 1 vertically. With FixedElementSize set, it
                // uses the full control width.
                rect = new RectangleF(-this.Width / 2f + (this.Width - activeWidth) / 2f, -W / 2f + 1, activeWidth,
                                      W - 2);

                Color drawColor;
                if (isActive)
                {
                    drawColor = this.FillColorInvert ? NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.StateElement.Inactive : NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.StateElement.Active;
                }
                else
                {
                    drawColor = this.FillColorInvert ? NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.StateElement.Active : NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.StateElement.Inactive;
                }

                using (Brush brush = new SolidBrush(drawColor))
                {
                    graphics.FillRectangle(brush, rect);
                }

                if (this.mStateElementType == StateElementTypes.Window)
                {
                    using (Pen pen = new Pen(Color.FromArgb(255, NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.StateElement.BorderColor), 2f))
                    {
                        graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                    }
                }

                // The transform belongs to this Graphics only. Resetting it keeps the drawing
                // steps self-contained.
                graphics.ResetTransform();
            }

            return image;
        }

        /// <summary>
        /// Gets the <see cref="Image"/> object displayed by the control.
        /// </summary>
        /// <returns>A copy of the image for the current state, or null when none is available.</returns>
        private Image GetDrawnImageCache()
        {
            Image image;

            if (this.state)
            {
                if (this.WebImageOnCache != null)
                {
                    image = this.Enabled ? this.WebImageOnCache.Clone() as Image : Drawing.GetImageDisabled(this.WebImageOnCache);
                }
                else
                {
                    image = null;
                }
            }
            else
            {
                if (this.WebImageOffCache != null)
                {
                    image = this.Enabled ? this.WebImageOffCache.Clone() as Image : Drawing.GetImageDisabled(this.WebImageOffCache);
                }
                else
                {
                    image = null;
                }
            }

            return image;
        }

        /// <summary>
        /// Gets the distance from the center of the rectangle to its border along the rotated horizontal axis.
        /// </summary>
        /// <param name="rect">The rectangle in which the element is drawn.</param>
        /// <param name="rotationAngle">The rotation angle in degrees.</param>
        /// <returns>The half length of the rotated axis inside the rectangle.</returns>
        private float GetOppositeCoordSize(RectangleF rect, int rotationAngle)
        {
            float halfWidth = rect.Width / 2;
            float halfHeight = rect.Height / 2;
            // This is the angle of the rectangle's diagonal in degrees. For half sizes of 46.3 and
            // 0.3 it is about 0.37°, so almost any rotation makes the axis leave through the top
            // and bottom sides.
            float diagonalAngle = (float)(Math.Atan(halfHeight / halfWidth) * 180 / Math.PI);
            // This is the angle within the current quarter turn. For 135, angle is 45 and 135 / 90
            // = 1 is odd, so the axis runs closer to vertical. For 360, angle is 0 and 360 / 90 =
            // 4 is even, which gives the same result as 0.
            int angle = rotationAngle % 90;
            bool evenQuarter = ((rotationAngle / 90) % 2) == 0;

            if (angle == 0)
            {
                // Only right angles reach this line. At 0° and 180° the axis spans the width, and
                // at 90° and 270° it spans the height.
                return evenQuarter ? halfWidth : halfHeight;
            }

            double radians = angle / 180f * Math.PI;

            if (evenQuarter)
            {
                // The axis leaves through the left and right sides while it is flatter than the diagonal.
                return diagonalAngle >= angle ? (float)(halfWidth / Math.Cos(radians)) : (float)(halfHeight / Math.Sin(radians));
            }

            // In odd quarters the axis is measured from the vertical. That is why the roles of
            // sine and cosine swap compared with the even branch.
            return diagonalAngle >= 90 - angle ? (float)(halfWidth / Math.Sin(radians)) : (float)(halfHeight / Math.Cos(radians));
        }

        /// <summary>
        /// Firest when <see cref="Control.MouseDown"/> event occurs.
        /// </summary>
        /// <param name="e">Event arguments for the event.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // wasPressed stops a second press from sending again until the matching mouse up
            // clears it.
            if (e.Button != MouseButtons.Left || this.wasPressed)
            {
                return;
            }

            this.wasPressed = true;

            // Values are sent only outside the test mode and when the connection is set properly.
            if (this.isTestMode || this.ControlValueChanged == null || this.mConnectionProperties == null || this.mConnectionProperties.Count == 0 ||
                string.IsNullOrWhiteSpace(this.mConnectionProperties[this.mConnectionProperties.Count - 1].ConnectionString))
            {
                return;
            }

            string connectionString = this.mConnectionProperties[this.mConnectionProperties.Count - 1].ConnectionString;

            // With resend on, the element acts like a push button: it sends true on press and
            // false on release. With resend off, a single press sends the inverse of the displayed
            // state, toggling it.
            if (this.mResendEventOnMouseUp)
            {
                this.ControlValueChanged(this, new SelraTorEventArgs(connectionString, true));
            }
            else
            {
                this.ControlValueChanged(this, new SelraTorEventArgs(connectionString, !this.state));
            }

            if (this.PlayAudioOnClick)
            {
                Sound.PlaySound();
            }
        }

        /// <summary>
        /// Firest when <see cref="Control.MouseUp"/> event occurs.
        /// </summary>
        /// <param name="e">Event arguments for the event.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !this.wasPressed)
            {
                return;
            }

            // This is cleared even when nothing is sent, so the next press is accepted.
            this.wasPressed = false;

            // These are the same conditions as on mouse down. Release sends false only when press
            // could have sent true.
            bool connectionMissing = this.isTestMode || this.ControlValueChanged == null || this.mConnectionProperties == null || this.mConnectionProperties.Count == 0 ||
                string.IsNullOrWhiteSpace(this.mConnectionProperties[this.mConnectionProperties.Count - 1].ConnectionString);

            if (this.mResendEventOnMouseUp && !connectionMissing)
            {
                this.ControlValueChanged(this, new SelraTorEventArgs(this.mConnectionProperties[this.mConnectionProperties.Count - 1].ConnectionString, false));
            }
        }

        /// <summary>
        /// Firest when <see cref="Control.Resize"/> event occurs.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnResize(EventArgs e)
        {
            // The cached bitmaps have the old size, so they must be drawn again on the next paint.
            this.imagesInvalidated = true;
            base.OnResize(e);
        }

        #endregion

        #region Disposing and Dispose() Methods

        /// <summary>
        /// Disposes the resources used by the <see cref="StateElement"/>.
        /// </summary>
        /// <param name="disposing">Disposing mode.</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.IsDisposed && disposing)
            {
                // Both cached bitmaps are owned by this control and are released here.
                if (this.WebImageOnCache != null) WebImageOnCache.Dispose();
                if (this.WebImageOffCache != null) WebImageOffCache.Dispose();

                // Clear all references.
                this.WebImageOnCache = null;
                this.WebImageOffCache = null;
                // This drops subscribers so the disposed control no longer holds references to
                // their handlers.
                this.ControlValueChanged = null;
            }

            base.Dispose(disposing);
        }

        #endregion Disposing and Dispose() Methods

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Size = new System.Drawing.Size(102, 10);
            this.Name = Module.Get("9EA170A7-4690-4DBD-A4D0-2405D8CF9E8A");
            this.Font = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.FontRegular;
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code

        #endregion Methods

        #region Fields

        /// <summary>
        /// Contains the resized image to be displayed for active state.
        /// </summary>
        [NonSerialized]
        private Image WebImageOnCache;

        /// <summary>
        /// Contains the resized image to be displayed for deactive state.
        /// </summary>
        [NonSerialized]
        private Image WebImageOffCache;

        /// <summary>
        /// Containt the idicator for the actual state of the control.
        /// </summary>
        [NonSerialized]
        private bool state;

        /// <summary>
        /// Contains a value indicating whether this was clicked.
        /// </summary>
        [NonSerialized]
        private bool wasPressed;

        /// <summary>
        /// Contains a value indicating whether the control is in test mode.
        /// </summary>
        [NonSerialized]
        private bool isTestMode;

        /// <summary>
        /// Contains a value indicating whether the cached images must be drawn again.
        /// </summary>
        [NonSerialized]
        private bool imagesInvalidated;

        /// <summary>
        /// Contains a counter to be incremented after the test is done using the interface.
        /// </summary>
        private int counter;

        #endregion Fields
    }
}
