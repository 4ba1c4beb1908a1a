/*
 * Draws a fixed-width bracket figure, made of a top rule, a side rule and one horizontal rule per
 * bracket, and keeps the control's height in step with the bracket settings. Whenever Brackets,
 * HeaderHeight or BracketHeight changes, UpdateSize recomputes the height, and OnResize calls it
 * again so outside resizes are overridden. Painting does not draw lines directly: OnPaint and
 * WebImage both ask GetInternalImage for a bitmap. That bitmap comes from a static cache shared by
 * every instance and keyed by the full drawing configuration. The designer and connection members
 * of IControlInterface are empty or return null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using NORREFEN.SelraTor.Controls;
using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;


namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    /// Represents the extended bracket control.
    /// </summary>
    [Serializable, Converter, Designer(typeof (ControlDesigner)), Category("General"), ToolboxBitmap(typeof (Bracket), "Bracket.ico")]
    public class Bracket : BaseSkinControl, IControlInterface, IDisposable
    {
        #region Private members

        /// <summary>
        /// Process-wide bitmap cache shared by all Bracket instances, indexed by
        /// GetConfigurationHash; the images are returned directly, so callers must not dispose
        /// them.
        /// </summary>
        [NonSerialized] private static readonly Dictionary<long, Image> gInternalImages = new Dictionary<long, Image>();
        /// <summary>
        /// Exact configuration string for each cached hash, so that two configurations with the
        /// same hash never share an image.
        /// </summary>
        [NonSerialized] private static readonly Dictionary<long, string> gInternalImageKeys = new Dictionary<long, string>();
        /// <summary>
        /// Only the BracketColor setter changes this pen's colour, and it keeps the pen equal to
        /// mBracketColor; GetInternalImage hashes the pen colour rather than the field.
        /// </summary>
        [NonSerialized] private readonly Pen mDrawPen = new Pen(DrawingSettings.Bracket.Line, 1f);
        /// <summary>
        /// Re-entrancy guard for OnResize, because UpdateSize sets Size, which raises OnResize
        /// again.
        /// </summary>
        [NonSerialized] private bool mIsInitialize;
        private Color mBracketColor = DrawingSettings.Bracket.Line;
        /// <summary>
        /// The property setters reject zero, so mBrackets - 1 in UpdateSize never wraps around.
        /// </summary>
        private uint mBrackets = 2;
        private uint mHeaderHeight = 33;
        private uint mBracketHeight = 45;
        private bool mFlipBracket;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public Bracket()
        {
            InitializeComponent();
        }

        #region Overridden base members

        /// <summary>
        /// Called when skin was changed.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        protected override void OnSkinChangeFinished(object sender, EventArgs e)
        {
            base.OnSkinChangeFinished(sender, e);
        }

        #endregion

        #region IControlInterface Members

        /// <summary>
        /// Event of control value changed.
        /// </summary>
        public event EventHandler<SelraTorEventArgs> ControlValueChanged;

        /// <summary>
        /// Gets the DragDrop wizard to designs of xml files.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public string DragDropWizard
        {
            // No drag-drop wizard exists for this control.
            get { return null; }
        }

        /// <summary>
        /// Sets the design and test mode.
        /// </summary>
        /// <param name="isTestMode">true if test mode otherwise false</param>
        public void SetDesignAndTestMode(bool isTestMode)
        {
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="sender">Sender (object)</param>
        /// <param name="e">Event args(SelraTorEventArgs)</param>
        public void SetValue(object sender, SelraTorEventArgs e)
        {
        }

        /// <summary>
        /// Reset the control.
        /// </summary>
        public void Reset()
        {
        }

        #endregion

        #region IControlConnectionInterface Members

        /// <summary>
        /// Gets or sets the connection properties.
        /// </summary>
        [Browsable(false)]
        public ConnectionPropertyCollection ConnectionProperties
        {
            // Reading always yields null and assigning is ignored, so the control never keeps
            // connection properties.
            get { return GetConnectionProperties(); }
            set { }
        }

        /// <summary>
        /// Gets the connection properties.
        /// </summary>
        /// <returns></returns>
        public ConnectionPropertyCollection GetConnectionProperties()
        {
            return null;
        }


        /// <summary>
        /// Clears the connection.
        /// </summary>
        public void ClearConnections()
        {
        }

        /// <summary>
        /// Sets the connection parameters.
        /// </summary>
        /// <param name="property">Property.</param>
        /// <param name="dragDropItem">Drag drop item</param>
        public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
        {
        }

        #endregion

        #region Draw methods

        /// <summary>
        /// Overridden to enabled/disabled from code. We need some properties to continue after changing of enabled property.
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // In design mode neither the base handler nor the repaint runs, so the designer keeps
            // showing the control as drawn before.
            if (!DesignMode)
            {
                base.OnEnabledChanged(e);
                Invalidate();
            }
        }

        /// <summary>
        /// Custom drawing method.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Skips drawing for an empty client area, during a skin change and before the base
            // class reports initialisation finished.
            if (Height <= 0 || Width <= 0 || SkinChanging || !InitializeFinished)
            {
                return;
            }
            var g = e.Graphics;
            g.SmoothingMode = DrawingMode;
            // The image may be a cached instance drawn for another control with an identical
            // configuration.
            var image = GetInternalImage();
            var hasImage = image != null;
            if (!hasImage)
            {
                return;
            }
            // Draws at the bitmap's own size, which matches the control because the key includes
            // ClientRectangle.
            g.DrawImage(image, 0, 0, image.Width, image.Height);

            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // The image is drawn normally first, then handed to Drawing.DrawImageDisabled for the
            // disabled appearance.
            if (!Enabled)
            {
                Drawing.DrawImageDisabled(g, image);
            }
        }

        /// <summary>
        /// Called when size of control changing.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // The outer call sets the flag, UpdateSize triggers a nested OnResize that skips this
            // block, and the flag is then cleared; any resize therefore snaps back to the computed
            // size.
            if (!mIsInitialize)
            {
                mIsInitialize = true;
                UpdateSize();
                mIsInitialize = false;
            }
            base.OnResize(e);
        }

        private Image GetInternalImage()
        {
            // The hash selects the slot, and the string key confirms the slot belongs to this
            // exact configuration.
            var hash = GetConfigurationHash(mBrackets, mBracketHeight, mHeaderHeight, mFlipBracket, mDrawPen.Color, ClientRectangle);
            var key = GetConfigurationKey(mBrackets, mBracketHeight, mHeaderHeight, mFlipBracket, mDrawPen.Color, ClientRectangle);
            string cachedKey;
            // A hash hit with a different key counts as a miss, so the image is redrawn and
            // overwrites that slot.
            var exists = gInternalImages.ContainsKey(hash) && gInternalImageKeys.TryGetValue(hash, out cachedKey) && cachedKey == key;
            if (exists)
            {
                return gInternalImages[hash];
            }
            // Premultiplied 32-bit ARGB, so unpainted pixels stay transparent over the parent's
            // background.
            using (var image = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
            using (var g = Graphics.FromImage(image))
            {
                g.SmoothingMode = SmoothingMode.Default;

                // The top rule spans the full width and the left rule the full height, both at
                // offset 0.
                g.DrawLine(mDrawPen, 0, 0, Width, 0);
                g.DrawLine(mDrawPen, 0, 0, 0, Height);

                // Rules sit at y = HeaderHeight + i * BracketHeight; with defaults 33, 45 and 2
                // brackets they are at 33 and 78, and the last one lands on the bottom row of the
                // 79-pixel height from UpdateSize.
                var y = (int)mHeaderHeight;
                for (long i = 0; i < mBrackets; i++)
                {
                    // Starting at x = 1 leaves the left rule's column untouched.
                    g.DrawLine(mDrawPen, 1, y, Width, y);
                    y += (int)mBracketHeight;
                }
                // Mirroring horizontally moves the side rule to the right edge, and the rules then
                // run from that side.
                if (mFlipBracket)
                {
                    image.RotateFlip(RotateFlipType.RotateNoneFlipX);
                }
                // The cache entry is not removed here; it is only replaced when another
                // configuration with the same hash value is drawn.
                gInternalImages[hash] = image.Clone() as Image;
                gInternalImageKeys[hash] = key;
                return gInternalImages[hash];
            }
        }

        private static long GetConfigurationHash(long brackets, long bracketHeight, long hederHeight, bool flipBrackets, Color lineColor, Rectangle bounds)
        {
            // Each long hashes to its own value for small non-negative numbers, and XOR is
            // order-free, so Brackets 3 with BracketHeight 5 hashes the same as 5 with 3; the
            // string key tells them apart.
            var hash = brackets.GetHashCode() ^ bracketHeight.GetHashCode() ^ hederHeight.GetHashCode() ^ flipBrackets.GetHashCode() ^ lineColor.GetHashCode() ^ bounds.GetHashCode();
            return hash;
        }

        private static string GetConfigurationKey(long brackets, long bracketHeight, long hederHeight, bool flipBrackets, Color lineColor, Rectangle bounds)
        {
            // The colour goes in as its ARGB integer, so two Color values with the same components
            // produce the same key.
            return string.Format("{0}|{1}|{2}|{3}|{4}|{5}", brackets, bracketHeight, hederHeight, flipBrackets, lineColor.ToArgb(), bounds);
        }

        private void UpdateSize()
        {
            // Height = header + bracketHeight * (brackets - 1) + 1, so the final rule fits on the
            // last row; for example 3 brackets of 45 under a 33 header give 33 + 90 + 1 = 124.
            // Width is always forced to 9.
            Size = new Size(9, (int)mHeaderHeight + ((int)mBracketHeight * (int)(mBrackets - 1 )) + 1);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing">Specifies whether to dispose managed resources or not</param>
        protected override void Dispose(bool disposing)
        {
            // Guards against disposing the pen twice when Dispose is called again.
            if (IsDisposed)
            {
                return;
            }
            if (disposing)
            {
                mDrawPen.Dispose();
                //release events
                ControlValueChanged = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer visible members

        /// <summary>
        /// Gets or sets drawing mode.
        /// </summary>
        [Description("Get or sets drawing mode."), Category("Appearance"), ControlUserMode(ControlUserModes.Test), DefaultValueEx(typeof(SmoothingMode), "General.DrawingMode")]
        public override SmoothingMode DrawingMode
        {
            get { return base.DrawingMode; }
            set { base.DrawingMode = value; }
        }

        /// <summary>
        /// Gets or sets bracket color.
        /// </summary>
        [Description("Get or sets bracket color."), Category("Appearance"), ControlUserMode(ControlUserModes.Design), DefaultValueEx(typeof(Color), "Bracket.Line")]
        public Color BracketColor
        {
            get { return mBracketColor; }
            set
            {
                if (mBracketColor == value)
                {
                    return;
                }
                mBracketColor = value;
                // Changing the pen colour changes the cache hash and key, so the next paint draws
                // or finds an image in the new colour.
                mDrawPen.Color = mBracketColor;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the count of brackets.
        /// </summary>
        [Category("Appearance"), Description("Get or sets the count of brackets."), DefaultValue(typeof(uint), "2"), ControlUserMode(ControlUserModes.Test)]
        public uint Brackets
        {
            get { return mBrackets; }
            set
            {
                // Zero brackets is rejected before any state changes, so a failed assignment
                // leaves size and drawing untouched.
                var valid = value > 0;
                if (!valid)
                {
                    throw new ArgumentException(Resource.MustBeGreaterThan0);
                }
                // Assigning the current value returns early, so no resize or repaint happens.
                if (mBrackets == value)
                {
                    return;
                }
                mBrackets = value;
                UpdateSize();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the height of header.
        /// </summary>
        [Category("Appearance"), Description("Get or sets the height of header."), DefaultValue(typeof(uint), "33"), ControlUserMode(ControlUserModes.Design)]
        public uint HeaderHeight
        {
            get { return mHeaderHeight; }
            set
            {
                if (value == 0)
                {
                    throw new ArgumentException(Resource.ValueMustBeGreaterThan0);
                }
                if (mHeaderHeight == value)
                {
                    return;
                }
                mHeaderHeight = value;
                UpdateSize();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the height of one bracket.
        /// </summary>
        [Category("Appearance"), Description("Get or sets the height of one bracket."), DefaultValue(typeof(uint), "45"), ControlUserMode(ControlUserModes.Design)]
        public uint BracketHeight
        {
            get { return mBracketHeight; }
            set
            {
                var valid = (value != 0);
                if (!valid)
                {
                    throw new ArgumentException(Resource.ValueMustBeGreaterThan0);
                }
                if (mBracketHeight == value)
                {
                    return;
                }
                mBracketHeight = value;
                UpdateSize();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the bracket flip mode.
        /// </summary>
        [Category("Appearance"), Description("Get or sets the bracket flip mode."), DefaultValue(typeof(bool), "False"), ControlUserMode(ControlUserModes.Design)]
        public bool FlipBracket
        {
            get { return mFlipBracket; }
            set
            {
                if (mFlipBracket == value)
                {
                    return;
                }
                // Flipping leaves the size unchanged, so only a repaint is needed; the next paint
                // picks a different cache entry.
                mFlipBracket = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the web image.
        /// </summary>
        [Description("Gets the web image."), Category("Appearance"), Converter("ImageDefault"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Serialization(SerializationMode.Off)]
        public Image WebImage
        {
            // Returns the shared cached bitmap, not a copy.
            get { return GetInternalImage(); }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The 9 x 50 size set here is replaced by UpdateSize on the first resize.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Font = DrawingSettings.General.FontRegular;
            Name = "Bracket";
            Size = new Size(9, 50);
            ResumeLayout(false);
        }

        #endregion
    }
}
