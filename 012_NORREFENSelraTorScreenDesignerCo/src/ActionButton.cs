/*
 * Draws a push button from frame and surface images, tinted with skin colors and optionally
 * nine-sliced to the client size, with a caption drawn on top and a timed cross-fade between the
 * unpressed and pressed looks. Property setters, resizes and skin changes only set
 * mRecreateImages; the next GetImage call rebuilds both cached composites through CreateImages and
 * then composes a fresh bitmap for each paint. Left mouse down and up flip mPressed, start a
 * background fade thread that steps mAnimationValue and marshals repaints to the UI thread, and
 * raise ControlValueChanged with true, false or the Message text for entries counted from the end
 * of the connection collection. Mouse up then asks the screen viewer to switch screens. Values
 * coming in through SetValue are routed by collection position: position 0 sets the caption and
 * position 1 enables or disables the button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Xml.Serialization;
using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;
using NORREFEN.SelraTor.ScreenDesigner.Controls.TypeEditor;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using NORREFEN.SelraTor.Data;

using ScreenControls = NORREFEN.SelraTor.ScreenDesigner.Controls;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    /// The action button control class.
    /// </summary>
    [Serializable]
    [ToolboxBitmap(typeof(ActionButton), "ActionButton.ico")]
    [Designer(typeof(ControlDesigner))]
    [Converter]
    [Category("General")]
    public class ActionButton : BaseSkinControl, IControlInterface
    {
        #region Events

        /// <summary>
        /// Raised only through OnControlValueChanged and only for a non-blank connection string;
        /// the payload is true on press, false on release, or the Message text on release when the
        /// collection has four entries.
        /// </summary>
        public event EventHandler<SelraTorEventArgs> ControlValueChanged;

        /// <summary>
        /// On control value changed.
        /// </summary>
        protected virtual void OnControlValueChanged(string connectionString, object value)
        {
            // A blank connection string marks an unbound entry, so nothing is raised; this is a
            // second guard behind the blank-string checks in the mouse handlers.
            if (string.IsNullOrWhiteSpace(connectionString))
                return;

            // Copying the delegate into a local first means a handler removed on another thread
            // between the null check and the call cannot turn the invocation into a null
            // reference.
            var evt = ControlValueChanged;
            evt?.Invoke(this, new SelraTorEventArgs(connectionString, value));
        }

        #endregion Events

        #region Fields

        /// <summary>
        /// Caption inset in pixels on each side; with the default 100x35 size the caption rectangle
        /// is 100 - 2 * 12 = 76 pixels wide, unless IgnoreBorderOffset replaces it.
        /// </summary>
        private const int BorderOffset = 12;

        /// <summary>
        /// When false, mouse handlers start no fade thread, so mAnimationValue only changes when
        /// OnVisibleChanged resets it to zero.
        /// </summary>
        [NonSerialized] 
        internal bool UseAnimation = true;
        /// <summary>
        /// When set, GetImage draws the caption into the full client rectangle, ignoring both
        /// BorderOffset and the rotation-swapped rectangle.
        /// </summary>
        [NonSerialized]
        public bool IgnoreBorderOffset;
        /// <summary>
        /// When set, mouse up plays the click sound even when no connection was written and no
        /// screen switch succeeded.
        /// </summary>
        [NonSerialized]
        public bool PlayAlwaysClickSound;

        // Images
        [NonSerialized]
        private Image mImageCache;
        /// <summary>
        /// mImageCache and mImageCachePressed hold the merged surface-plus-frame composites; the
        /// control owns them and disposes them before each rebuild and in Dispose.
        /// </summary>
        [NonSerialized]
        private Image mImageCachePressed;

        // Mouse handling fields
        [NonSerialized]
        private int mSimulationCounter;
        /// <summary>
        /// True between an accepted left mouse down and its matching up, and toggled by SetValue in
        /// test mode; OnPaint and the fade thread both read it to choose the state and the fade
        /// direction.
        /// </summary>
        [NonSerialized]
        private bool mPressed;

        /// <summary>
        /// Non-null while a fade thread runs; the mouse handlers start a new thread only when it is
        /// null, and the thread clears it in its finally block.
        /// </summary>
        [NonSerialized]
        private Thread mAnimationThread;

        // Animation handling fields
        [NonSerialized]
        private float mAnimationValue;
        /// <summary>
        /// Dirty flag for the cached composites: anything that changes their look sets it, and
        /// GetImage rebuilds them and clears it.
        /// </summary>
        [NonSerialized]
        private bool mRecreateImages;
        /// <summary>
        /// Set through SetDesignAndTestMode; suppresses connection writes and the fade overlay, and
        /// makes SetValue simulate presses instead of applying values.
        /// </summary>
        [NonSerialized]
        private bool mTestMode;
        /// <summary>
        /// Set when the confirmation dialog on mouse down is declined, so the following mouse up
        /// still releases the button but skips connection writes, the screen switch and the sound.
        /// </summary>
        [NonSerialized]
        private bool mDialogCanceled;

        /// <summary>
        /// When true and UseSkin is on, the unpressed surface is tinted with
        /// cOverrideSurfaceSkinColor, or with the skin's action button surface color when the
        /// override is null.
        /// </summary>
        private bool mUseSurfaceSkinColor = true;

        /// <summary>
        /// Null means the skin default is used; any value wins over the skin default but not over
        /// the Active1 color chosen by the active-skin flags.
        /// </summary>
        private Color? cOverrideSurfaceSkinColor;

        private bool mUseSurfacePressedSkinColor = true;

        private Color? cOverrideSurfacePressedSkinColor;

        private bool mUseFrameSkinColor = true;

        private Color? cOverrideFrameSkinColor;

        private bool mUseFramePressedSkinColor = true;

        private Color? cOverrideFramePressedSkinColor;

        /// <summary>
        /// Replaces the pressed surface tint with the skin's Active1 color and also switches the
        /// pressed caption colors to the skin's general active fore colors.
        /// </summary>
        private bool mUseActiveSkinColorSurfacePressed;

        /// <summary>
        /// Replaces the pressed frame tint with Active1; only consulted when
        /// mUseFramePressedSkinColor and UseSkin are both on.
        /// </summary>
        private bool mUseActiveSkinColorFramePressed;

        /// <summary>
        /// When true, CreateImages stretches every source image to the client rectangle with the
        /// nine-slice drawing helper; when false the artwork keeps its own size and is centered.
        /// </summary>
        private bool mUseNineSlice = true;

        /// <summary>
        /// Unpressed sources start from the built-in resource images; the pressed sources start as
        /// null, and CreateImages then falls back to clones of these.
        /// </summary>
        private Image mImageFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.ActionButtonFrame;
        private Image mImageSurface = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.ActionButtonSurface;
        private Image mImageFramePressed;

        private Image mImageSurfacePressed;

        /// <summary>
        /// Rotation in degrees applied at draw time in GetImage; 0 and 360 both mean no rotation,
        /// and only 90 and 270 swap the caption rectangle's width and height.
        /// </summary>
        private int mRotationAngle;

        private string mCaption = global::Module.ao<string>(1473828321u);

        /// <summary>
        /// Text written to the last connection entry on mouse up, and only when the collection has
        /// exactly four entries.
        /// </summary>
        private string strMessage = string.Empty;
        /// <summary>
        /// When true, OnSetScreenDestination returns false without contacting the screen viewer,
        /// for named and empty destinations alike.
        /// </summary>
        private bool mIgnoreDestinationScreen;
        private bool mUseDialog;

        /// <summary>
        /// Pressed-state caption colors, used unless mUseActiveSkinColorSurfacePressed selects the
        /// skin's general active colors instead.
        /// </summary>
        private Color cForeColorActive = DrawingSettings.ActionButton.ForeColorActive;

        private Color cForeColorOutlineActive = DrawingSettings.ActionButton.ForeColorOutlineActive;

        /// <summary>
        /// Trimmed screen name for mouse up; when it is blank and nothing else succeeded, mouse up
        /// calls the viewer with an empty string instead.
        /// </summary>
        private string mDestinationScreen = string.Empty;

        private ContentAlignment mTextAlign = ContentAlignment.MiddleCenter;

        private MessageBoxButtons mDialogButtons = MessageBoxButtons.OK;

        private string mDialogHeadline = string.Empty;

        private string mDialogText = string.Empty;

        /// <summary>
        /// Connection bindings; GetConnectionProperties fills in four default entries when it is
        /// null or empty, and their positions matter because SetValue uses positions 0 and 1 while
        /// the mouse handlers count from the end.
        /// </summary>
        protected ConnectionPropertyCollection mConnectionProperties;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ActionButton()
        {
            // Sets the name, the skin's font and fore colors, and the default 100x35 size.
            InitializeComponent();
        }

        #endregion Constructor

        #region Override methods

        /// <summary>
        /// On skin change finished.
        /// </summary>
        protected override void OnSkinChangeFinished(object sender, EventArgs e)
        {
            // Request redraw
            mRecreateImages = true;

            // The flag is set before the base call so that any paint after the skin change
            // rebuilds the composites with the new skin colors.
            base.OnSkinChangeFinished(sender, e);
        }

        /// <summary>
        /// The On Load method.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Request redraw
            mRecreateImages = true;
            // Marks the composites stale and repaints once the control is loaded, because the
            // images depend on the final size and skin.
            Invalidate();

            // Reassigns Enabled to its own value through the virtual hook, so a subclass that
            // overrides OnEnabledChanging also sees the initial state.
            OnEnabledChanging(Enabled);

            // Call base method
            base.OnLoad(e);
        }

        /// <summary>
        /// On paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Painting is skipped until base initialisation finishes, for a zero or negative size,
            // and while the skin is changing; the control then shows no new content for that
            // paint.
            if (!InitializeFinished)
                return;

            if (Width <= 0 || Height <= 0)
                return;

            if (SkinChanging)
                return;

            // Do high quality
            Graphics g = e.Graphics;
            // GetImage applies the same smoothing, anti-aliased text and pixel offset settings to
            // its own temporary graphics, so the composed bitmap and its copy onto the screen
            // match.
            g.SmoothingMode = DrawingMode;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            Image image = null;

            // Disabled takes priority over pressed; mAnimationValue is passed as the fade amount,
            // and GetImage reads it differently for the pressed and normal states.
            if (!Enabled)
                image = GetImage(ActionButtonState.Disabled, mAnimationValue, true);
            else if (mPressed)
                image = GetImage(ActionButtonState.Pressed, mAnimationValue, true);
            else
                image = GetImage(ActionButtonState.Normal, mAnimationValue, true);

            if (image == null)
                return;

            // Draw image
            g.DrawImage(image, 0, 0, image.Width, image.Height);
            // GetImage allocates a new bitmap on every call and hands ownership to the caller, so
            // the paint handler disposes it right after drawing.
            image.Dispose();
        }

        /// <summary>
        /// On resize
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // Request redraw
            mRecreateImages = true;

            // Call base method
            base.OnResize(e);
        }

        #endregion Override methods

        #region Methods

        #region Public methods

        /// <summary>
        /// Set the design and test mode.
        /// </summary>
        /// <param name="isTestMode"></param>
        public void SetDesignAndTestMode(bool isTestMode)
        {
            // Repeating the current mode returns early; changing it only sets the flag and does
            // not repaint.
            if (mTestMode == isTestMode)
                return;

            mTestMode = isTestMode;
        }

        /// <summary>
        /// Applies a value arriving for one of this control's output bindings; in test mode any
        /// accepted event only animates the pressed state instead of being applied.
        /// </summary>
        public virtual void SetValue(object sender, SelraTorEventArgs e)
        {
            // Events that ConnectionPropertyExtension.HasValue rejects for this control are
            // ignored before any state changes, including the test-mode simulation.
            if (!ConnectionPropertyExtension.HasValue(this, e))
                return;

            // Simulate the pressed state in test mode
            if (mTestMode)
            {
                // The counter is read before incrementing, so calls that see 0, 10, 20 and so on
                // flip mPressed: the 1st, 11th and 21st calls toggle, producing a slow blink in
                // test mode.
                var counter = mSimulationCounter++;
                if (counter % 10 == 0)
                    mPressed = !mPressed;

                Invalidate();
                return;
            }

            // With no bindings there is nothing to match; this reads the field directly and does
            // not create the default entries.
            if (mConnectionProperties == null || mConnectionProperties.Count == 0)
                return;

            // Only string and bool values are handled; an int or double value, for example, is
            // dropped without effect.
            if (!(e.Value is string) && !(e.Value is bool))
                return;

            // index is the entry's position in the whole collection, not among outputs, because
            // the finally block increments it on every path, including continue.
            var index = 0;
            foreach (var property in mConnectionProperties)
            {
                try
                {
                    // Input entries are written by the mouse handlers and are never applied here.
                    if (property.IsInput)
                        continue;

                    // The match is case-insensitive and the break below makes the first matching
                    // output entry the only one applied.
                    if (string.Compare(property.ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) != 0)
                        continue;

                    // Position 0 takes any string or bool as the caption, so true becomes "True";
                    // position 1 only reacts to bool values and toggles Enabled; a match at
                    // position 2 or later ends the loop without effect.
                    if (index == 0)
                        OnSetCaption(e.Value.ToString());
                    else if (index == 1 && e.Value is bool)
                        OnEnabledChanging((bool) e.Value);

                    // A match that was not applied, such as a string at position 1, also ends the
                    // loop, so later entries with the same connection string are never tried.
                    break;
                }
                finally
                {
                    // Incrementing in finally keeps index aligned with the collection position
                    // even when the body leaves early with continue.
                    index++;
                }
            }
        }

        /// <summary>
        /// Reset the value.
        /// </summary>
        public void Reset()
        {
            // Init members
            mSimulationCounter = 0;
            // Clears the simulated blink and the pressed look but leaves mAnimationValue
            // unchanged, so a partly faded overlay can remain until the next fade.
            mPressed = false;

            // Request redraw
            Invalidate();
        }

        /// <summary>
        /// Get or set the connection properties.
        /// </summary>
        [Browsable(false)]
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(UITypeEditor))]
        public ConnectionPropertyCollection ConnectionProperties
        {
            // Reading goes through GetConnectionProperties, so the first read creates the four
            // default entries; an empty collection assigned through the setter is also replaced on
            // the next read.
            get { return GetConnectionProperties(); }
            set { mConnectionProperties = value; }
        }

        /// <summary>
        /// Get connection properties.
        /// </summary>
        /// <returns><see cref="ConnectionPropertyCollection"/>.</returns>
        public virtual ConnectionPropertyCollection GetConnectionProperties()
        {
            // A null or empty collection is rebuilt as two outputs (string, then bool) followed by
            // two inputs (bool, then string); SetValue relies on positions 0 and 1, and the mouse
            // handlers rely on count - 2 for the press state and count - 1 for the message.
            if (mConnectionProperties == null || mConnectionProperties.Count == 0)
            {
                ConnectionProperty property;
                // Create collection with entries
                mConnectionProperties = new ConnectionPropertyCollection();

                property = new ConnectionProperty();
                property.ConnectionString = string.Empty;
                // Each ControlElement is prefixed with the runtime type name, so a subclass
                // produces element names under its own type name.
                property.ControlElement = GetType().Name + global::Module.an<string>(2804411928u);
                property.IsInput = false;
                property.SupportedDataTypes.Add(SelraTorDataType.String);
                property.Description = global::Module.ap<string>(3373980259u);
                mConnectionProperties.Add(property);

                property = new ConnectionProperty();
                property.ConnectionString = string.Empty;
                property.ControlElement = GetType().Name + global::Module.ap<string>(278579045u);
                property.IsInput = false;
                property.SupportedDataTypes.Add(SelraTorDataType.Boolean);
                property.Description = global::Module.am<string>(626055352u);
                mConnectionProperties.Add(property);

                property = new ConnectionProperty();
                property.ConnectionString = string.Empty;
                property.ControlElement = GetType().Name + global::Module.ao<string>(604343892u);
                // Input entries are the ones the mouse handlers write to; SetValue skips them.
                property.IsInput = true;
                property.SupportedDataTypes.Add(SelraTorDataType.Boolean);
                property.Description = global::Module.ao<string>(2846307432u);
                mConnectionProperties.Add(property);

                property = new ConnectionProperty();
                property.ConnectionString = string.Empty;
                property.ControlElement = GetType().Name + global::Module.ap<string>(3812953285u);
                property.IsInput = true;
                property.SupportedDataTypes.Add(SelraTorDataType.String);
                property.Description = global::Module.ap<string>(3181008241u);
                mConnectionProperties.Add(property);
            }

            return mConnectionProperties;
        }

        /// <summary>
        /// Clear connections.
        /// </summary>
        public virtual void ClearConnections()
        {
            // Passes the field itself rather than calling GetConnectionProperties, so clearing
            // does not create the default entries.
            ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
        }

        /// <summary>
        /// Set connection parameters.
        /// </summary>
        /// <param name="property"></param>
        /// <param name="parameter"></param>
        public virtual void SetConnectionParameters(ConnectionProperty property, DragDropItem parameter)
        {
            // A null property or parameter is ignored instead of raising an exception.
            if (property == null || parameter == null)
                return;

            property.SetParameters(parameter);
        }

        #endregion Public methods

        #region Private methods

        #region Threaded handling methods

        /// <summary>
        /// Threaded update control display method.
        /// </summary>
        private void DoThreadUpdateControl()
        {
            // Called from the fade thread after every step; it stops when the control is disposed,
            // has no window handle or is hidden, since BeginInvoke needs a live handle.
            if (IsDisposed || !IsHandleCreated || !Visible)
                return;

            // On a worker thread it queues itself to the UI thread without waiting; on the UI
            // thread Refresh paints synchronously, so each fade step produces one repaint.
            if (InvokeRequired)
            {
                // Call method via BeginInvoke
                BeginInvoke(new Action(DoThreadUpdateControl));
            }
            else
            {
                // Request redraw
                Refresh();
            }
        }

        /// <summary>
        /// Create images.
        /// </summary>
        private void CreateImages()
        {
            // Dispose cached images
            if (mImageCache != null)
            {
                // Old composites are disposed before rebuilding so repeated rebuilds on resize or
                // skin change do not keep GDI handles alive.
                mImageCache.Dispose();
                mImageCache = null;
            }

            if (mImageCachePressed != null)
            {
                mImageCachePressed.Dispose();
                mImageCachePressed = null;
            }

            // Check frame
            var frame = mImageFrame != null ? mImageFrame.Clone() as Image : null;

            // Check surface
            var surface = mImageSurface != null ? mImageSurface.Clone() as Image : null;

            // Check frame pressed
            var frameP = mImageFramePressed != null ? mImageFramePressed.Clone() as Image : null;

            // Check surface pressed
            var surfaceP = mImageSurfacePressed != null ? mImageSurfacePressed.Clone() as Image : null;

            // Use unpressed images where no pressed images are set
            if (frameP == null)
                frameP = mImageFrame != null ? mImageFrame.Clone() as Image : null;

            // Every source, including the fallback for a missing pressed image, is a clone, so
            // nine-slicing and merging never change the stored images and the clones can all be
            // disposed at the end.
            if (surfaceP == null)
                surfaceP = mImageSurface != null ? mImageSurface.Clone() as Image : null;

            // Apply nine slice
            if (mUseNineSlice)
            {
                // Handle frame
                if (frame != null)
                    frame = Drawing.DrawNineSliceImage(frame, ClientRectangle);

                // Handle frame pressed
                if (frameP != null)
                    frameP = Drawing.DrawNineSliceImage(frameP, ClientRectangle);

                // Handle surface
                if (surface != null)
                    surface = Drawing.DrawNineSliceImage(surface, ClientRectangle);

                // Handle surface pressed
                if (surfaceP != null)
                    surfaceP = Drawing.DrawNineSliceImage(surfaceP, ClientRectangle);
            }

            // The tints stay null when their Use flag or UseSkin is off and are passed to the
            // merge as Color.Empty; a set override wins over the skin's action button color.
            Color? colorS = null;
            Color? colorF = null;

            // Check surface color and apply
            if (mUseSurfaceSkinColor && UseSkin)
                colorS = cOverrideSurfaceSkinColor ?? DrawingSettings.ActionButton.Surface;

            // Check frame color and apply
            if (mUseFrameSkinColor && UseSkin)
                colorF = cOverrideFrameSkinColor ?? DrawingSettings.ActionButton.Frame;

            // Merge surface and frame
            mImageCache = Drawing.GetMergedImage(surface, frame, DrawingSettings.General.Replace,
                colorS ?? Color.Empty, colorF ?? Color.Empty, Point.Empty, false);

            // Check surface pressed color and apply
            if (mUseSurfacePressedSkinColor && UseSkin)
            {
                // The pressed tints reuse colorS and colorF, so when a pressed flag is off the
                // pressed composite keeps the unpressed tint computed above; for example,
                // UseSurfacePressedSkinColor false with UseSurfaceSkinColor true tints the pressed
                // surface with the normal surface color.
                colorS = cOverrideSurfacePressedSkinColor ?? DrawingSettings.ActionButton.SurfacePressed;

                // Check surface color pressed and apply skin active color
                if (mUseActiveSkinColorSurfacePressed)
                    colorS = DrawingSettings.General.Active1;
            }

            // Check frame pressed color and apply
            if (mUseFramePressedSkinColor && UseSkin)
            {
                // As for the surface, Active1 replaces even an explicit pressed override when
                // mUseActiveSkinColorFramePressed is on.
                colorF = cOverrideFramePressedSkinColor ?? DrawingSettings.ActionButton.FramePressed;

                // Check frame color pressed and apply skin active color
                if (mUseActiveSkinColorFramePressed)
                    colorF = DrawingSettings.General.Active1;
            }

            // Merge surface pressed and frame pressed
            mImageCachePressed = Drawing.GetMergedImage(surfaceP, frameP, DrawingSettings.General.Replace,
                colorS ?? Color.Empty, colorF ?? Color.Empty, Point.Empty, false);

            // Dispose temporary images
            surface?.Dispose();
            // Only the temporary clones are disposed here; the two merged composites stay cached
            // until the next rebuild or Dispose.
            frame?.Dispose();
            surfaceP?.Dispose();
            frameP?.Dispose();
        }

        /// <summary>
        /// Get the image of the given state.
        /// </summary>
        /// <param name="state"></param>
        /// <param name="opacity"></param>
        /// <param name="drawCaption"></param>
        /// <returns><see cref="Image"/>.</returns>
        private Image GetImage(ActionButtonState state, float opacity, bool drawCaption)
        {
            // Returns a newly allocated bitmap the caller must dispose, or null for a zero or
            // negative size; state picks which composite is drawn and opacity controls the overlay
            // of the other one.
            Image image = null;

            if (Width <= 0 || Height <= 0)
                return image;

            // Check whether to update cached images
            if (mRecreateImages || (mImageCache == null && mImageCachePressed == null))
            {
                // Create frame, surface, frame pressed and surface presssed
                CreateImages();
                // Rebuilding happens when the dirty flag is set or when both caches are missing,
                // for example on the first paint.
                mRecreateImages = false;
            }

            // The bitmap always covers the full client size in premultiplied ARGB, so the paint
            // handler can draw it at 0,0 at its own size.
            var bitmap = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            using (var gTemp = Graphics.FromImage(bitmap))
            {
                gTemp.SmoothingMode = DrawingMode;
                gTemp.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                gTemp.PixelOffsetMode = PixelOffsetMode.HighQuality;

                var dx = 0f;
                var dy = 0f;
                // For rotation the origin moves to the client center before rotating, and every
                // draw call subtracts dx and dy; for a 100x35 button at 90 degrees dx = 50 and dy
                // = 17.5, so a full-size composite drawn at (-50, -17.5) is centered on the
                // rotation point.
                if (mRotationAngle != 0 && mRotationAngle != 360)
                {
                    dx = Width / 2f;
                    dy = Height / 2f;
                    gTemp.TranslateTransform(dx, dy);
                    gTemp.RotateTransform(mRotationAngle);
                }

                // The disabled state draws the unpressed composite, or the pressed one if the
                // unpressed composite is missing, with no fade; the grayscale step below makes it
                // look disabled.
                if (state == ActionButtonState.Disabled)
                {
                    // Get image
                    var img = mImageCache ?? mImageCachePressed;
                    if (img != null)
                    {
                        // Centering uses integer division; nine-sliced composites match the client
                        // size, so x and y are 0, while 80-pixel-wide artwork on a 100-pixel
                        // button gives x = 50 - 40 = 10.
                        var x = Width / 2 - img.Width / 2;
                        var y = Height / 2 - img.Height / 2;
                        gTemp.DrawImage(img, -dx + x, -dy + y, img.Width, img.Height);
                    }
                }
                else if (state == ActionButtonState.Pressed && mImageCachePressed != null)
                {
                    // The pressed composite is drawn fully, then the unpressed one is laid over at
                    // 1 - opacity; the fade starts at 0.4, so the unpressed look begins at 60
                    // percent and is gone after about eight 20 ms steps.
                    var x = Width / 2 - mImageCachePressed.Width / 2;
                    var y = Height / 2 - mImageCachePressed.Height / 2;
                    gTemp.DrawImage(mImageCachePressed, -dx + x, -dy + y, mImageCachePressed.Width,
                        mImageCachePressed.Height);

                    // Fade out the unpressed image
                    if (!mTestMode && mImageCache != null && opacity < 1f)
                    {
                        using (var drawImg = Drawing.SetImageOpacity(mImageCache, 1f - opacity))
                        {
                            x = Width / 2 - drawImg.Width / 2;
                            y = Height / 2 - drawImg.Height / 2;
                            gTemp.DrawImage(drawImg, -dx + x, -dy + y, drawImg.Width, drawImg.Height);
                        }
                    }
                }
                else if (state == ActionButtonState.Normal && mImageCache != null)
                {
                    // The unpressed composite is drawn fully and the pressed one laid over at the
                    // current opacity; after a full press opacity falls 0.03 per step from 1,
                    // fading out in about 34 steps, roughly 680 ms.
                    var x = Width / 2 - mImageCache.Width / 2;
                    var y = Height / 2 - mImageCache.Height / 2;
                    gTemp.DrawImage(mImageCache, -dx + x, -dy + y, mImageCache.Width, mImageCache.Height);

                    // Fade out the pressed image
                    if (!mTestMode && opacity > 0f && mImageCachePressed != null)
                    {
                        using (var drawImg = Drawing.SetImageOpacity(mImageCachePressed, opacity))
                        {
                            x = Width / 2 - drawImg.Width / 2;
                            y = Height / 2 - drawImg.Height / 2;
                            gTemp.DrawImage(drawImg, -dx + x, -dy + y, drawImg.Width, drawImg.Height);
                        }
                    }
                }

                // Draw text
                if (drawCaption && !string.IsNullOrEmpty(mCaption))
                {
                    // The caption rectangle is in transformed coordinates; unrotated it is (12, 0,
                    // 76, 35) for a 100x35 button, and at 90 or 270 degrees width and height swap
                    // so the text runs along the rotated long edge: (-5.5, -50, 11, 100).
                    var rect = new RectangleF(-dx + BorderOffset, -dy, Width - 2 * BorderOffset, Height);
                    if (mRotationAngle == 90 || mRotationAngle == 270)
                        rect = new RectangleF(-dy + BorderOffset, -dx, Height - 2 * BorderOffset, Width);

                    // This rectangle starts at 0,0 and ignores the dx and dy offsets applied for
                    // rotation.
                    if (IgnoreBorderOffset)
                        rect = new RectangleF(0f, 0f, Width, Height);

                    // A control 24 pixels wide or narrower leaves no positive caption width with
                    // the border inset, for example 20 - 24 = -4, so the caption is skipped.
                    if (rect.Width > 0f)
                    {
                        var color = ForeColor;
                        var colorOutline = ForeColorOutline;
                        // Pressed captions use the skin's general active colors when the surface
                        // active-skin flag is set, otherwise this control's own active colors; the
                        // normal and disabled states use ForeColor and ForeColorOutline.
                        if (state == ActionButtonState.Pressed)
                        {
                            colorOutline = mUseActiveSkinColorSurfacePressed
                                ? DrawingSettings.General.ForeColorOutlineActive
                                : cForeColorOutlineActive;

                            color = mUseActiveSkinColorSurfacePressed
                                ? DrawingSettings.General.ForeColorActive
                                : cForeColorActive;
                        }

                        Drawing.DrawStringOutline(gTemp, mCaption, Font, color, colorOutline, mTextAlign, rect,
                            ShowGlow);
                    }
                }

                gTemp.ResetTransform();
            }

            // Process gray scale
            if (state == ActionButtonState.Disabled)
                bitmap = Drawing.GetImageDisabled(bitmap) as Bitmap ?? bitmap;

            image = bitmap;
            return image;
        }

        #endregion Threaded handling methods

        /// <summary>
        /// The OnEnabledChanged event handler.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // Check for designer
            if (DesignMode)
                return;

            // Call base method
            base.OnEnabledChanged(e);

            // Request redraw
            Invalidate();
        }

        /// <summary>
        /// On visible changed
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Call base method
            base.OnVisibleChanged(e);

            // Init members
            mPressed = false;
            // Showing or hiding resets the pressed look and the fade, so a button hidden mid-press
            // reappears unpressed; a running fade thread then finds its loop condition false and
            // ends.
            mAnimationValue = 0f;
        }

        /// <summary>
        /// On mouse down callback method
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Check load progress
            if (!IsHandleCreated)
                return;

            // The try/finally runs base.OnMouseDown on every path, including early returns; with
            // UseDialog the finally also runs the release logic right away, and mDialogCanceled
            // then decides whether release actions happen.
            try
            {
                // Only the left button counts, and a second down while already pressed is ignored,
                // so the press actions cannot repeat without a release.
                if (e.Button != MouseButtons.Left || mPressed)
                    return;

                mPressed = true;
                // The dialog result is cleared for each new press, so a declined dialog only
                // suppresses the release of that press.
                mDialogCanceled = false;

                // Start fading animation
                if (mAnimationThread == null && UseAnimation)
                {
                    // A new thread starts only if none is running; a thread already fading out
                    // re-reads mPressed every step and reverses direction without the jump to 0.4.
                    mAnimationThread = new Thread(DoThreadAnimationFade);
                    mAnimationThread.Name = string.Concat(global::Module.am<string>(4228173381u), Name);
                    mAnimationThread.Start();
                }

                if (mUseDialog)
                {
                    // The dialog is modal inside mouse down; Cancel, No, Abort, Ignore and None
                    // count as declined, while OK, Yes and Retry continue, so with YesNo buttons
                    // answering No skips the connection write.
                    var result = ScreenControls.MessageBox.Show(this, mDialogText, mDialogHeadline, mDialogButtons);
                    if (result == DialogResult.Cancel || result == DialogResult.No || result == DialogResult.Abort || result == DialogResult.Ignore || result == DialogResult.None)
                    {
                        mDialogCanceled = true;
                        return;
                    }
                }

                // Test mode and unbound controls skip the press write; the pressed look and fade
                // above still run.
                if (mTestMode || !ConnectionPropertyExtension.HasConnections(this))
                    return;

                // The entry receiving true depends on the count: with 2 or 3 entries it is the
                // last one, with 4 it is the second-to-last (the default bool input) so the last
                // stays free for the message; 1 or 5 and more entries receive nothing.
                var count = mConnectionProperties.Count;
                if (count == 2 && !string.IsNullOrWhiteSpace(mConnectionProperties[count - 1].ConnectionString))
                    OnControlValueChanged(mConnectionProperties[count - 1].ConnectionString, true);
                else if (count == 3 && !string.IsNullOrWhiteSpace(mConnectionProperties[count - 1].ConnectionString))
                    OnControlValueChanged(mConnectionProperties[count - 1].ConnectionString, true);
                else if (count == 4 && !string.IsNullOrWhiteSpace(mConnectionProperties[count - 2].ConnectionString))
                    OnControlValueChanged(mConnectionProperties[count - 2].ConnectionString, true);
            }
            finally
            {
                // Call base method
                base.OnMouseDown(e);

                // The dialog swallows the mouse up event
                if (mUseDialog)
                    OnMouseUp(e);
            }
        }

        /// <summary>
        /// On set screen destination handler.
        /// </summary>
        protected virtual bool OnSetScreenDestination(string e)
        {
            // Returns true only when the flag permits and a screen viewer exists; mouse up counts
            // true as a successful action when deciding on the click sound.
            if (mIgnoreDestinationScreen)
                return false;

            if (ScreenViewer == null)
                return false;

            // The name is passed on unchanged, including the empty string from the mouse-up
            // fallback.
            ScreenViewer.SetScreenDestination(e);
            return true;
        }

        protected virtual void OnSetCaption(string value)
        {
            // Unlike the Caption setter this skips the equality check, so every incoming caption
            // value forces a repaint.
            mCaption = value;
            Invalidate();
        }

        /// <summary>
        /// Set enabled property.
        /// </summary>
        /// <param name="state"></param>
        protected virtual void OnEnabledChanging(bool state)
        {
            // Shared hook for OnLoad and SetValue; assigning Enabled goes through the Enabled
            // change handling, which repaints outside design mode.
            Enabled = state;
        }

        /// <summary>
        /// On mouse up callback method.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Check load progress
            if (!IsHandleCreated)
                return;

            // The try/finally runs base.OnMouseUp on every path, including the early returns for
            // other buttons and declined dialogs.
            try
            {
                // A release only counts after an accepted press, which also stops the dialog path
                // from running it twice.
                if (e.Button != MouseButtons.Left || !mPressed)
                    return;

                // mPressed is cleared before the fade thread starts, so a new thread fades the
                // pressed overlay out instead of in.
                mPressed = false;

                // Start fading animation
                if (mAnimationThread == null && UseAnimation)
                {
                    mAnimationThread = new Thread(DoThreadAnimationFade);
                    mAnimationThread.Name = global::Module.aq<string>(447609777u) + Name;
                    mAnimationThread.Start();
                }

                // Dialog was canceled on mouse down
                if (mDialogCanceled)
                    return;

                // okay records whether a connection was written or the screen switch succeeded; it
                // only decides whether PlayAudioOnClick plays the sound.
                var okay = false;
                // Unlike mouse down, this does not consult HasConnections; it checks for a null
                // collection and skips blank connection strings entry by entry.
                if (!mTestMode && mConnectionProperties != null)
                {
                    var count = mConnectionProperties.Count;
                    // With 2 or 3 entries the last gets false; with 4 the second-to-last gets
                    // false and then the last gets the Message text, so the default collection
                    // with both inputs bound sees true then false on entry 2 and the message on
                    // entry 3.
                    if (count == 2 || count == 3)
                    {
                        if (!string.IsNullOrWhiteSpace(mConnectionProperties[count - 1].ConnectionString))
                        {
                            OnControlValueChanged(mConnectionProperties[count - 1].ConnectionString, false);
                            okay = true;
                        }
                    }
                    else if (count == 4)
                    {
                        if (!string.IsNullOrWhiteSpace(mConnectionProperties[count - 2].ConnectionString))
                        {
                            OnControlValueChanged(mConnectionProperties[count - 2].ConnectionString, false);
                            okay = true;
                        }

                        if (!string.IsNullOrWhiteSpace(mConnectionProperties[count - 1].ConnectionString))
                        {
                            OnControlValueChanged(mConnectionProperties[count - 1].ConnectionString, strMessage);
                            okay = true;
                        }
                    }
                }

                // A named destination is always attempted after the connection writes; a false
                // result leaves okay unchanged but does not stop the sound decision.
                var isScreen = !string.IsNullOrWhiteSpace(mDestinationScreen);
                if (isScreen)
                {
                    if (OnSetScreenDestination(mDestinationScreen))
                        okay = true;
                }

                // When nothing else happened and no destination is set, the viewer is still asked
                // with an empty string, unless IgnoreDestinationScreen blocks it.
                if (!okay && string.IsNullOrWhiteSpace(mDestinationScreen))
                {
                    if (OnSetScreenDestination(string.Empty))
                        okay = true;
                }

                // The non-short-circuit & on two bools gives the same result as &&, only
                // evaluating both sides; the sound plays when forced or when audio on click is on
                // and an action succeeded.
                if (PlayAlwaysClickSound || (PlayAudioOnClick & okay))
                    Sound.PlaySound();
            }
            finally
            {
                // Call base method
                base.OnMouseUp(e);
            }
        }

        #endregion Private methods

        #region Property

        /// <summary>
        /// UseSkin gates all four tints in CreateImages, so changing it marks the composites stale
        /// in addition to the base behaviour.
        /// </summary>
        [Category("Override Skin")]
        [DefaultValue(typeof(bool), "True")]
        [ControlUserMode(ControlUserModes.NotVisible)]
        public override bool UseSkin
        {
            get { return base.UseSkin; }
            set
            {
                if (base.UseSkin == value)
                    return;
                base.UseSkin = value;

                mRecreateImages = true;
                Invalidate();
            }
        }

        #region SkinColor

        [Category("Override Skin")]
        [Description("Get or sets mode of using inactive surface color.")]
        [ControlUserMode(ControlUserModes.Graphics)]
        [DefaultValue(typeof(bool), "True")]
        public bool UseSurfaceSkinColor
        {
            get { return mUseSurfaceSkinColor; }
            set
            {
                // The equality guard avoids rebuilding the composites when the value does not
                // change; any real change marks them stale and repaints.
                if (mUseSurfaceSkinColor == value)
                    return;

                mUseSurfaceSkinColor = value;

                // Request redraw
                mRecreateImages = true;
                Invalidate();
            }
        }

        [Category("Override Skin")]
        [Description("Get or sets the inactive surface color.")]
        [ControlUserMode(ControlUserModes.NotVisible)]
        [DefaultValue(typeof(Color?), "null")]
        public Color? OverrideSurfaceSkinColor
        {
            get { return cOverrideSurfaceSkinColor; }
            set
            {
                // Nullable equality compares presence and value, so null to null and Red to Red
                // are no-ops, while null to Red or Red to Blue rebuild.
                if (cOverrideSurfaceSkinColor == value) return;
                cOverrideSurfaceSkinColor = value;

                mRecreateImages = true;
                Invalidate();
            }
        }

        [Category("Override Skin")]
        [Description("Get or sets mode of using active surface color.")]
        [ControlUserMode(ControlUserModes.NotVisible)]
        [DefaultValue(typeof(bool), "True")]
        public bool UseSurfacePressedSkinColor
        {
            get { return mUseSurfacePressedSkinColor; }
            set
            {
                if (mUseSurfacePressedSkinColor == value)
                    return;
                mUseSurfacePressedSkinColor = value;

                mRecreateImages = true;
                Invalidate();
            }
        }

        [Category("Override Skin")]
        [Description("Get or sets the active surface color.")]
        [ControlUserMode(ControlUserModes.NotVisible)]
        [DefaultValue(typeof(Color?), "null")]
        public Color? OverrideSurfacePressedSkinColor
        {
            get { return cOverrideSurfacePressedSkinColor; }
            set
            {
                var current = cOverrideSurfacePressedSkinColor;

                // Spelled-out nullable comparison: a change is detected when exactly one side is
                // null or both hold different colors; null to null or Red to Red returns early.
                var set = current.HasValue != value.HasValue || (current.HasValue && !current.GetValueOrDefault().Equals(value.GetValueOrDefault()));
                if (!set)
                    return;

                cOverrideSurfacePressedSkinColor = value;

                mRecreateImages = true;
                Invalidate();
            }
        }

        [Category("Override Skin")]
        [Description("Get or sets mode of using inactive frame color.")]
        [ControlUserMode(ControlUserModes.Graphics)]
        [DefaultValue(typeof(bool), "True")]
        public bool UseFrameSkinColor
        {
            get { return mUseFrameSkinColor; }
            set
            {
                if (mUseFrameSkinColor == value)
                    return;

                mUseFrameSkinColor = value;

                // Request redraw
                mRecreateImages = true;
                Invalidate();
            }
        }

        [Category("Override Skin")]
        [Description("Get or sets the inactive frame color.")]
        [ControlUserMode(ControlUserModes.NotVisible)]
        [DefaultValue(typeof(Color?), "null")]
        public Color? OverrideFrameSkinColor
        {
            get { return cOverrideFrameSkinColor; }
            set
            {
                var current = cOverrideFrameSkinColor;

                // Same nullable comparison as the pressed surface override: setting the same color
                // twice does not rebuild.
                var set = current.HasValue != value.HasValue || (current.HasValue && !current.GetValueOrDefault().Equals(value.GetValueOrDefault()));
                if (!set)
                    return;

                cOverrideFrameSkinColor = value;

                mRecreateImages = true;
                Invalidate();
            }
        }

        [Category("Override Skin")]
        [Description("Get or sets mode of using active frame color.")]
        [ControlUserMode(ControlUserModes.NotVisible)]
        [DefaultValue(typeof(bool), "True")]
        public bool UseFramePressedSkinColor
        {
            get { return mUseFramePressedSkinColor; }
            set
            {
                if (mUseFramePressedSkinColor == value)
                    return;

                mUseFramePressedSkinColor = value;

                // Request redraw
                mRecreateImages = true;
                Invalidate();
            }
        }

        [Category("Override Skin")]
        [Description("Get or sets the active frame color.")]
        [ControlUserMode(ControlUserModes.NotVisible)]
        [DefaultValue(typeof(Color?), "null")]
        public Color? OverrideFramePressedSkinColor
        {
            get { return cOverrideFramePressedSkinColor; }
            set
            {
                var current = cOverrideFramePressedSkinColor;

                var set = current.HasValue != value.HasValue || (current.HasValue && !current.GetValueOrDefault().Equals(value.GetValueOrDefault()));
                if (!set)
                    return;

                cOverrideFramePressedSkinColor = value;

                mRecreateImages = true;
                Invalidate();
            }
        }

        [Category("Override Skin")]
        [Description("Get or sets mode of using active skin color for surface pressed.")]
        [ControlUserMode(ControlUserModes.Graphics)]
        [DefaultValue(typeof(bool), "False")]
        public bool UseActiveSkinColorSurfacePressed
        {
            get { return mUseActiveSkinColorSurfacePressed; }
            set
            {
                // This flag also changes the pressed caption colors, which are drawn in GetImage
                // on every call, not only the cached surface tint.
                if (mUseActiveSkinColorSurfacePressed == value)
                    return;

                mUseActiveSkinColorSurfacePressed = value;

                // Request redraw
                mRecreateImages = true;
                Invalidate();
            }
        }

        [Category("Override Skin")]
        [Description("Get or sets mode of using active skin color for frame pressed.")]
        [ControlUserMode(ControlUserModes.Graphics)]
        [DefaultValue(typeof(bool), "False")]
        public bool UseActiveSkinColorFramePressed
        {
            get { return mUseActiveSkinColorFramePressed; }
            set
            {
                if (mUseActiveSkinColorFramePressed == value)
                    return;

                mUseActiveSkinColorFramePressed = value;

                // Request redraw
                mRecreateImages = true;
                Invalidate();
            }
        }

        #endregion SkinColor

        #region DragDrop

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string DragDropWizard
        {
            // Always returns null; the property exists only to be found by name and stays hidden
            // from the designer grid.
            get { return null; }
        }

        #endregion DragDrop

        #region NineSlice

        [Category("Nine Slice")]
        [Description("Get or sets the value, whether the nine slice algorithm should be used.")]
        [ControlUserMode(ControlUserModes.Graphics)]
        [DefaultValue(typeof(bool), "True")]
        public bool UseNineSlice
        {
            get { return mUseNineSlice; }
            set
            {
                // Switching nine-slice changes the size of every composite, so they must be
                // rebuilt.
                if (mUseNineSlice == value)
                    return;

                mUseNineSlice = value;

                // Request redraw
                mRecreateImages = true;
                Invalidate();
            }
        }
        #endregion NineSlice

        #region Images

        [Category("Appearance")]
        [Description("Get or sets frame image of unpressed state.")]
        [ControlUserMode(ControlUserModes.Graphics)]
        [XmlIgnore]
        public Image ImageFrame
        {
            get { return mImageFrame; }
            set
            {
                // The guard compares references, so assigning a different Image instance with
                // identical pixels still triggers a rebuild.
                if ((mImageFrame == value))
                    return;

                mImageFrame = value;

                // Request redraw
                mRecreateImages = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Designer reset restores the built-in frame image through the setter, which marks the
        /// composites stale.
        /// </summary>
        protected virtual void ResetImageFrame()
        {
            ImageFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.ActionButtonFrame;
        }

        protected virtual bool ShouldSerializeImageFrame()
        {
            // The frame is serialized only when it is not the built-in resource image, compared by
            // reference.
            return ImageFrame != NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.ActionButtonFrame;
        }

        [Category("Appearance")]
        [Description("Get or sets frame image of pressed state.")]
        [ControlUserMode(ControlUserModes.NotVisible)]
        [XmlIgnore]
        public Image ImageFramePressed
        {
            get { return mImageFramePressed; }
            set
            {

                if ((mImageFramePressed == value))
                    return;
                mImageFramePressed = value;
                
                // Request redraw
                mRecreateImages = true;
                Invalidate();

            }
        }

        protected virtual void ResetImageFramePressed()
        {
            // Resetting to null makes CreateImages fall back to a clone of the unpressed frame.
            ImageFramePressed = null;
        }

        protected virtual bool ShouldSerializeImageFramePressed()
        {
            // A pressed frame is serialized only when one has been set.
            return ImageFramePressed != null;
        }

        [Category("Appearance")]
        [Description("Get or sets surface image of unpressed state.")]
        [ControlUserMode(ControlUserModes.Graphics)]
        [XmlIgnore]
        public Image ImageSurface
        {
            get { return mImageSurface; }
            set
            {
                if ((mImageSurface == value))
                    return;

                mImageSurface = value;

                // Request redraw
                mRecreateImages = true;
                Invalidate();
            }
        }

        protected virtual void ResetImageSurface()
        {
            // Designer reset restores the built-in surface image through the setter.
            ImageSurface = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.ActionButtonSurface;
        }

        protected virtual bool ShouldSerializeImageSurface()
        {
            return ImageSurface != NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.ActionButtonSurface;
        }

        [Category("Appearance")]
        [Description("Get or sets surface image of pressed state.")]
        [ControlUserMode(ControlUserModes.NotVisible)]
        [XmlIgnore]
        public Image ImageSurfacePressed
        {
            get { return mImageSurfacePressed; }
            set
            {
                if (((mImageSurfacePressed == value)))
                    return;

                mImageSurfacePressed = value;

                // Request redraw
                mRecreateImages = true;
                Invalidate();
            }
        }

        protected virtual void ResetImageSurfacePressed()
        {
            // Resetting to null makes CreateImages fall back to a clone of the unpressed surface.
            ImageSurfacePressed = null;
        }

        protected virtual bool ShouldSerializeImageSurfacePressed()
        {
            return ImageSurfacePressed != null;
        }

        [Category("Appearance")]
        [Description("Get or sets the rotation of the images.")]
        [Editor(typeof(ValueTrackBarRotationEditor), typeof(UITypeEditor))]
        [ControlUserMode(ControlUserModes.Graphics)]
        [DefaultValue(0)]
        public int RotationAngle
        {
            get { return mRotationAngle; }
            set
            {
                if (mRotationAngle == value)
                    return;

                mRotationAngle = value;
                // Only repaints, without marking the composites stale, because rotation is applied
                // at draw time in GetImage rather than baked into the cache.
                Invalidate();
            }
        }

        #endregion Images

        #region Text
        [Category("Appearance")]
        [Description("Get or sets the caption.")]
        [ControlUserMode(ControlUserModes.User)]
        [DefaultValue(typeof (string), "Caption")]
        public string Caption
        {
            get { return mCaption; }
            set
            {
                // Check whether caption already does have value
                if (string.Compare(mCaption, value, StringComparison.Ordinal) == 0)
                    return;

                mCaption = value;

                // Request redraw
                Invalidate();
            }
        }
        #endregion Text

        #region Message

        [ControlUserMode(ControlUserModes.Graphics)]
        [Description("Get or sets the message to send on mouse up.")]
        [Category("Appearance")]
        [DefaultValue(typeof (string), "")]
        public string Message
        {
            get { return strMessage; }
            set
            {
                // Check whether message already does have value
                if (string.Compare(strMessage, value, StringComparison.Ordinal) == 0)
                    return;

                // No repaint follows because the message is not drawn; it is only read on mouse
                // up.
                strMessage = value;
            }
        }
        #endregion Message

        #region Font
        [Category("Appearance")]
        [Description("Get or sets the font.")]
        [ControlUserMode(ControlUserModes.User)]
        [DefaultValueEx(typeof (Font), "ActionButton.Font")]
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                // Equality here is by reference, so assigning an equal but distinct Font still
                // reaches the base setter.
                if (((Font) base.Font == value))
                    return;

                base.Font = value;
            }
        }
        #endregion Font

        #region ForeColor

        [Category("Appearance")]
        [Description("Get or sets the color of the font style.")]
        [ControlUserMode(ControlUserModes.NotVisible)]
        [DefaultValueEx(typeof (Color), "ActionButton.ForeColor")]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            // The fore color is read in GetImage for normal and disabled captions, so it takes
            // effect at the next paint.
            set { base.ForeColor = value; }
        }

        [Category("Appearance")]
        [Description("Get or sets the color of the font style in active mode.")]
        [ControlUserMode(ControlUserModes.NotVisible)]
        [DefaultValueEx(typeof (Color), "ActionButton.ForeColorActive")]
        public Color ForeColorActive
        {
            get { return cForeColorActive; }
            set
            {
                // Used for pressed captions only when UseActiveSkinColorSurfacePressed is off.
                if (cForeColorActive == value) return;
                cForeColorActive = value;

                Invalidate();
            }
        }

        #endregion ForeColor

        #region ForeColorOutline

        [Category("Appearance")]
        [Description("Get or sets the outline forecolor.")]
        [ControlUserMode(ControlUserModes.NotVisible)]
        [DefaultValueEx(typeof (Color), "ActionButton.ForeColorOutline")]
        public override Color ForeColorOutline
        {
            get { return base.ForeColorOutline; }
            set
            {
                // The outline color is read in GetImage for normal and disabled captions.
                if (base.ForeColorOutline == value)
                    return;

                base.ForeColorOutline = value;
            }
        }

        [Category("Appearance")]
        [Description("Get or sets the item forecolor of outline in active mode.")]
        [ControlUserMode(ControlUserModes.NotVisible)]
        [DefaultValueEx(typeof (Color), "ActionButton.ForeColorOutlineActive")]
        public Color ForeColorOutlineActive
        {
            get { return cForeColorOutlineActive; }
            set
            {
                if (cForeColorOutlineActive == value)
                    return;

                // Used for the pressed caption outline only when UseActiveSkinColorSurfacePressed
                // is off.
                cForeColorOutlineActive = value;

                Invalidate();
            }
        }

        #endregion ForeColorOutline

        #region Action: Destination screen

        [Category("Destination Screen")]
        [Converter("IgnoreDestinationScreen")]
        [Description("Get or sets the flag that the screen destionation can be ignored (can be empty).")]
        [ControlUserMode(ControlUserModes.Graphics)]
        [DefaultValue(typeof (bool), "False")]
        public bool IgnoreDestinationScreen
        {
            get { return mIgnoreDestinationScreen; }
            // Read in OnSetScreenDestination on every release; no repaint is needed.
            set { mIgnoreDestinationScreen = value; }
        }

        [Category("Destination Screen")]
        [Converter("DestinationScreen")]
        [Description("Get or sets the screen destination.")]
        [ControlUserMode(ControlUserModes.Graphics)]
        [DefaultValue(typeof (string), "")]
        [Editor(typeof (DestinationScreenEditor), typeof (UITypeEditor))]
        public string DestinationScreen
        {
            get { return mDestinationScreen; }
            set
            {
                // Non-empty names are trimmed before the comparison, so " Main " and "Main" count
                // as equal; null stays null, which the mouse-up blank checks treat like empty.
                if (!string.IsNullOrEmpty(value))
                    value = value.Trim();

                if (string.Compare(mDestinationScreen, value, StringComparison.Ordinal) == 0)
                    return;

                mDestinationScreen = value;
            }
        }
        #endregion Action: Destination screen

        #region TextAlign

        [Category("Appearance")]
        [Description("Get or sets the text alignment.")]
        [ControlUserMode(ControlUserModes.User)]
        [DefaultValue(typeof (ContentAlignment), "MiddleCenter")]
        public ContentAlignment TextAlign
        {
            get { return mTextAlign; }
            set
            {
                if (mTextAlign == value)
                    return;
                mTextAlign = value;

                // Request redraw
                Invalidate();
            }
        }

        #endregion TextAlign

        #region DialogBox

        [Category("DialogBox")]
        [Description("Get or sets the state whether the dialog should be used.")]
        [ControlUserMode(ControlUserModes.Action)]
        [DefaultValue(typeof (bool), "False")]
        public bool UseDialog
        {
            get { return mUseDialog; }
            set
            {
                // Read in mouse down; changing it needs no repaint.
                if (mUseDialog == value)
                    return;
                mUseDialog = value;
            }
        }

        [Category("DialogBox")]
        [Description("Get or sets the dialog box buttons.")]
        [ControlUserMode(ControlUserModes.Action)]
        [DefaultValue(typeof (MessageBoxButtons), "OK")]
        public MessageBoxButtons DialogButtons
        {
            get { return mDialogButtons; }
            set
            {
                // Only the declined results listed in mouse down cancel the release actions, so
                // the chosen buttons decide which answers can cancel.
                if (mDialogButtons == value)
                    return;
                mDialogButtons = value;
            }
        }

        [Category("DialogBox")]
        [Description("Get or sets the dialog box headline.")]
        [ControlUserMode(ControlUserModes.Action)]
        [DefaultValue(typeof (string), "")]
        public string DialogHeadline
        {
            get { return mDialogHeadline; }
            set
            {
                // Headline and text are passed to the message box as they are.
                if (string.Compare(mDialogHeadline, value, StringComparison.Ordinal) == 0)
                    return;

                mDialogHeadline = value;
            }
        }

        [Category("DialogBox")]
        [Description("Get or sets the dialog box text.")]
        [ControlUserMode(ControlUserModes.Action)]
        [DefaultValue(typeof (string), "")]
        public string DialogText
        {
            get { return mDialogText; }
            set
            {
                if (string.Compare(mDialogText, value, StringComparison.Ordinal) == 0)
                    return;

                mDialogText = value;
            }
        }

        #endregion DialogBox
        #region WebImage and WebImageOnClick

        [Category("Appearance")]
        [Description("Gets the web image.")]
        [Converter("ImageDefault")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.SkinNet)]
        public Image WebImage
        {
            // Renders the unpressed state with opacity 0, so no pressed overlay; the caption is
            // included only when there is no first connection entry or it is unbound, leaving out
            // a caption fed by a live value. Each read returns a new bitmap the caller must
            // dispose.
            get { return GetImage(ActionButtonState.Normal, 0f, mConnectionProperties == null || mConnectionProperties.Count == 0 || string.IsNullOrWhiteSpace(mConnectionProperties[0].ConnectionString)); }
        }
        [Category("Appearance")]
        [Description("Gets the web image on click.")]
        [Converter("ImageClicked")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.SkinNet)]
        public Image WebImageOnClick
        {
            get
            {
                // Renders the pressed state with opacity 1, so the unpressed overlay is skipped
                // and only the pressed composite and caption appear.
                return GetImage(ActionButtonState.Pressed, 1f, mConnectionProperties == null || mConnectionProperties.Count == 0 || string.IsNullOrWhiteSpace(mConnectionProperties[0].ConnectionString));
            }
        }
        #endregion WebImage and WebImageOnClick

        #endregion Property

        #region Animation handling methods

        /// <summary>
        /// Fading animation.
        /// </summary>
        private void DoThreadAnimationFade()
        {
            // A press starts the fade at 0.4 for immediate feedback; a release starts from the
            // current value, so a short click fades back from wherever the press reached.
            if (mPressed)
                mAnimationValue = 0.4f;

            try
            {
                // The loop re-reads mPressed every step, so the direction follows the mouse
                // mid-fade, and it ends once the value reaches 1 while pressed or 0 while
                // released.
                while ((mPressed && mAnimationValue < 1f) || (!mPressed && mAnimationValue > 0f))
                {
                    // 20 ms per step gives about 50 repaint requests per second.
                    Thread.Sleep(20);

                    if (mPressed)
                    {
                        // Fading in at 0.08 per step takes 8 steps from 0.4, clamped at 1.
                        mAnimationValue = mAnimationValue + 0.08f;
                        if (mAnimationValue > 1f)
                            mAnimationValue = 1f;
                    }
                    else
                    {
                        // Fading out at 0.03 per step is slower than fading in: about 34 steps
                        // from 1, clamped at 0.
                        mAnimationValue = mAnimationValue - 0.03f;
                        if (mAnimationValue < 0f)
                            mAnimationValue = 0f;
                    }

                    // Request redraw
                    DoThreadUpdateControl();
                }
            }
            catch
            {
                // Ignore it.
            }
            finally
            {
                // Cleared in finally so the next mouse event can start a new thread even if the
                // loop ended by an exception.
                mAnimationThread = null;
            }
        }

        #endregion Animation handling methods

        #endregion Methods

        protected override void Dispose(bool disposing)
        {
            // The IsDisposed guard makes repeated Dispose calls skip the cleanup and go straight
            // to the base call.
            if (!IsDisposed && disposing)
            {
                if (mAnimationThread != null)
                {
                    // The fade thread is stopped first because its repaints would otherwise draw
                    // from images disposed below.
                    mAnimationThread.Abort();
                    mAnimationThread = null;
                }

                if (mImageSurface != null)
                {
                    mImageSurface.Dispose();
                    mImageSurface = null;
                }

                if (mImageFrame != null)
                {
                    mImageFrame.Dispose();
                    mImageFrame = null;
                }

                if (mImageCache != null)
                {
                    mImageCache.Dispose();
                    mImageCache = null;
                }

                if (mImageCachePressed != null)
                {
                    mImageCachePressed.Dispose();
                    mImageCachePressed = null;
                }

                // Clearing the event drops all subscribers so they are no longer reachable through
                // this control.
                ControlValueChanged = null;
            }

            // The base call runs on every path, including finalizer calls with disposing false.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Name
            // 
            this.Name = global::Module.ap<string>(3748629279u);
            // 
            // Font
            // 
            this.Font = DrawingSettings.ActionButton.Font;
            // 
            // ForeColor
            // 
            this.ForeColor = DrawingSettings.ActionButton.ForeColor;
            // 
            // ForeColorOutline
            // 
            this.ForeColorOutline = DrawingSettings.ActionButton.ForeColorOutline;
            // 
            // Size
            // 
            this.Size = new System.Drawing.Size(100, 35);
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

        /// <summary>
        /// The drawing state of the button image.
        /// </summary>
        private enum ActionButtonState
        {
            /// <summary>
            /// Disabled draws the unpressed composite and grays it; Pressed and Normal differ in
            /// which composite is drawn fully and which one fades over it.
            /// </summary>
            Disabled = 0,
            Pressed = 1,
            Normal = 2,
        }
    }
}
