/*
 * Shows a live camera picture fetched over HTTP as single JPEG images or an MJPEG stream. It adds
 * a header band for the caption and the last frame time, standby and progress images while no
 * frame is fresh, optional motion detection and a double-click full-screen switch. InitVideoSource
 * builds the url, creates a JPEGSource or MJPEGSource and subscribes DrawVideoFrame; ReleaseVideo
 * undoes this. Frames arrive on the source's worker thread, are cloned, optionally passed through
 * the motion detector and swapped into mImage under mImageLock for OnPaint. Streaming runs while
 * the control is enabled and its clip region is not empty, or in designer test mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Events;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using CategoryAttribute = System.ComponentModel.CategoryAttribute;
using ResourceManager = NORREFEN.SelraTor.Controls.ResourceManager;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard {
    
    [Serializable, ToolboxBitmap(typeof(VideoView), "VideoView.ico"), Category("Multimedia")]
    [Designer(typeof (ControlDesigner))]
    public partial class VideoView : BaseSkinControl, IControlInterface {
        #region Events

        /// <summary>
        /// Control value changed.
        /// </summary>
        public event EventHandler<SelraTorEventArgs> ControlValueChanged;
        #endregion

        #region Properties

        /// <summary>
        /// Gets text for modifying in Drag-&-Drop actions e.g.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public string DragDropWizard {
            // Always null; the control offers no drag-and-drop text.
            get { return null; }
        }

        /// <summary>
        /// Get or sets drawing mode.
        /// </summary>
        [Description("Get or sets drawing mode."), Category("Appearance"),
         DefaultValueEx(typeof (SmoothingMode), "General.DrawingMode"),
         ControlUserMode(ControlUserModes.Visible)]
        public override SmoothingMode DrawingMode {
            get { return base.DrawingMode; }
            set {
                if (base.DrawingMode == value)
                    return;

                base.DrawingMode = value;
                // Marks the cached header bitmap stale so the next OnPaint rebuilds it with the
                // new smoothing mode. No Invalidate here, so the change shows on the next repaint
                // from any cause.
                mDesignModified = true;
            }
        }

        /// <summary>
        /// Get or sets the color by alert.
        /// </summary>
        [Description("Get or sets the color by alert."), Category("Motion"),
         DefaultValueEx(typeof(Color), "VideoView.MotionAlertColor"),
         ControlUserMode(ControlUserModes.Visible | ControlUserModes.Independent)]
        public Color MotionAlertColor {
            get { return cMotionAlertColor; }
            set {
                if (cMotionAlertColor == value)
                    return;

                cMotionAlertColor = value;
                // Forwarded only to an existing detector. DrawVideoFrame also re-sends the colour
                // on every frame, so a detector created later gets it too.
                if (mMotionDetector != null)
                    mMotionDetector.AlarmColor = value;
            }
        }

        /// <summary>
        /// Activate or deactivate the motion detection.
        /// </summary>
        [Description("Activate or deactivate the motion detection."), Category("Motion"),
         DefaultValue(typeof (bool), "False"),
         ControlUserMode(ControlUserModes.Visible | ControlUserModes.Independent)]
        public bool MotionDetectionEnabled {
            get { return mMotionDetectionEnabled; }
            set {
                if (mMotionDetectionEnabled == value)
                    return;

                // Only stored: DrawVideoFrame checks it on each frame, creating the detector when
                // it turns true and dropping it when it turns false, so the change takes effect
                // with the next frame.
                mMotionDetectionEnabled = value;
            }
        }

        /// <summary>
        /// Activate or Deactivate if the alert is optical shown.
        /// </summary>
        [Description("Activate or Deactivate if the alert is optical shown."), Category("Motion"),
         DefaultValue(typeof (bool), "False"),
         ControlUserMode(ControlUserModes.Visible | ControlUserModes.Independent)]
        public bool MotionAlertEnabled {
            get { return mMotionAlertEnabled; }
            set {
                if (mMotionAlertEnabled == value)
                    return;

                mMotionAlertEnabled = value;

                if (mMotionDetector == null)
                    return;

                // A detector created later takes this value in DrawVideoFrame when it is built;
                // this value is not re-sent per frame.
                mMotionDetector.MotionAlarmActivate = value;
            }
        }

        /// <summary>
        /// Get or sets the motion alert level.
        /// </summary>
        [Description("Get or sets the motion alert level."), Category("Motion"),
         DefaultValue(typeof (double), "5"),
         ControlUserMode(ControlUserModes.Visible | ControlUserModes.Independent)]
        public double MotionAlertLevel {
            get { return mMotionAlertLevel; }
            set {
                if (mMotionAlertLevel == value)
                    return;

                mMotionAlertLevel = value;
                if (mMotionDetector == null)
                    return;

                // DrawVideoFrame re-sends the level on every frame as well, so a value set while
                // no detector exists still arrives.
                mMotionDetector.MotionAlarmLevel = value;
            }
        }

        /// <summary>
        /// Get or sets the motion detection fill color.
        /// </summary>
        [Description("Get or sets the motion detection fill color."), Category("Motion"),
         DefaultValueEx(typeof (Color), "VideoView.MotionDetectionFillColor"),
         ControlUserMode(ControlUserModes.Visible | ControlUserModes.Independent)]
        public Color MotionDetectionFillColor {
            get { return cMotionDetectionFillColor; }
            set {
                if (cMotionDetectionFillColor == value)
                    return;

                cMotionDetectionFillColor = value;
                if (mMotionDetector == null)
                    return;

                // Also re-sent by DrawVideoFrame before each frame is processed, so a detector
                // created later gets it too.
                mMotionDetector.MotionDetectionFillColor = value;
            }
        }

        /// <summary>
        /// Get or sets the type of camera.
        /// </summary>
        [Description("Get or sets the type of camera."), Category("Data"),
         DefaultValue(typeof (CameraTypes), "Unknown"),
         ControlUserMode(ControlUserModes.Visible)]
        public CameraTypes CameraType {
            get { return mCameraType; }
            set {
                if (mCameraType == value)
                    return;

                mCameraType = value;

                // The running source was built for the previous camera type, so it is stopped
                // before the restart check below.
                ReleaseVideo();
                // A new stream is started at once in designer test mode, or like the visibility
                // and enabled handlers do when the control is on screen and enabled.
                if (mDesignerMode || (mVisible && Enabled))
                    InitVideoSource(true);
            }
        }

        /// <summary>
        /// Get or sets the camera url, if empty then use the default camera type url.
        /// </summary>
        [Description("Get or sets the camera url, if empty then use the default camera type url."), Category("Data"),
         DefaultValue(typeof (string), ""),
         ControlUserMode(ControlUserModes.Member)]
        public string CameraUrl {
            get { return mCameraUrl; }
            set {
                // Trimming happens before the compare, so surrounding spaces alone do not count as
                // a change.
                if (!string.IsNullOrEmpty(value))
                    value = value.Trim();

                // Letter case alone does not count as a change, so such an assignment keeps both
                // the stored value and the running stream.
                if (string.Compare(mCameraUrl, value, StringComparison.OrdinalIgnoreCase) == 0)
                    return;

                mCameraUrl = value;
                // A leading slash is added so InitVideoSource can append the path right after the
                // server name: "video.cgi" is stored as "/video.cgi". An empty or null value stays
                // unprefixed and makes InitVideoSource use the camera type's default path.
                if (!string.IsNullOrWhiteSpace(mCameraUrl) &&
                    !mCameraUrl.StartsWith("/"))
                    mCameraUrl = "/" + mCameraUrl;

                ReleaseVideo();
                if (mDesignerMode || (mVisible && Enabled))
                    InitVideoSource(true);
            }
        }
        
        /// <summary>
        /// Get or sets frames per seconds.
        /// </summary>
        [Description("Get or sets frames per seconds."), Category("Behavior"),
         DefaultValue(typeof (FPSs), "FPS12"),
         ControlUserMode(ControlUserModes.Member)]
        public FPSs FramesPerSeconds {
            get { return mFramesPerSeconds; }
            set {
                if (mFramesPerSeconds == value)
                    return;

                mFramesPerSeconds = value;

                // A running source gets the new rate only in designer test mode; otherwise the
                // rate is used when InitVideoSource next builds a source. The fps value written
                // into the request url also changes only then.
                if (!mDesignerMode ||
                    mSourceVideo == null)
                    return;

                mSourceVideo.FramesPerSecond = mFramesPerSeconds;
            }
        }

        /// <summary>
        /// Get or sets the caption of control.
        /// </summary>
        [Description("Get or sets the caption of control."), Category("Appearance"),
         DefaultValue(typeof (string), "Caption"),
         ControlUserMode(ControlUserModes.Visible)]
        public string Caption {
            get { return mCaption; }
            set {
                if (string.Compare(mCaption, value, StringComparison.Ordinal) == 0)
                    return;

                mCaption = value;
                // The caption is drawn into the header bitmap, so that bitmap is marked stale and
                // the control repainted.
                mDesignModified = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Get or sets the header datetime visibility.
        /// </summary>
        [Description("Get or sets the header datetime visibility."), Category("Appearance"),
         DefaultValue(typeof (bool), "True"),
         ControlUserMode(ControlUserModes.Visible)]
        public bool HeaderDateTimeVisible {
            get { return mHeaderDateTimeVisible; }

            set {
                if (mHeaderDateTimeVisible == value)
                    return;

                mHeaderDateTimeVisible = value;
                mDesignModified = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Get or sets the header line visibility.
        /// </summary>
        [Description("Get or sets the header line visibility."), Category("Appearance"),
         DefaultValue(typeof(bool), "True"),
         ControlUserMode(ControlUserModes.Visible)]
        public bool HeaderLineVisible {
            get { return mHeaderLineVisible; }
            set {
                if (mHeaderLineVisible == value)
                    return;

                mHeaderLineVisible = value;
                mDesignModified = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Get or sets the header visibility.
        /// </summary>
        [Description("Get or sets the header visibility."), Category("Appearance"),
         DefaultValue(typeof (VideoViewHeaderVisibility), "Always"),
         ControlUserMode(ControlUserModes.Visible)]
        public VideoViewHeaderVisibility HeaderVisibility {
            get { return mHeaderVisibility; }
            set {
                if (mHeaderVisibility == value)
                    return;

                mHeaderVisibility = value;
                mDesignModified = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Get or sets the caption visibility.
        /// </summary>
        [Description("Get or sets the caption visibility."), Category("Appearance"),
         DefaultValue(typeof (bool), "True"),
         ControlUserMode(ControlUserModes.Visible)]
        public bool HeaderCaptionVisible {
            get { return mHeaderCaptionVisible; }
            set {
                if (mHeaderCaptionVisible == value)
                    return;

                mHeaderCaptionVisible = value;
                mDesignModified = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Get or sets the color of header.
        /// </summary>
        [Description("Get or sets the color of header."), Category("Appearance"),
         DefaultValueEx(typeof (Color), "VideoView.Header"),
         ControlUserMode(ControlUserModes.Visible | ControlUserModes.Independent)]
        public Color HeaderColor {
            get { return cHeaderColor; }
            set {
                if (cHeaderColor == value)
                    return;

                cHeaderColor = value;
                mDesignModified = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Get or sets the FontStyle.
        /// </summary>
        [Description("Get or sets the FontStyle."), Category("Appearance"),
         DefaultValueEx(typeof (Font), "VideoView.Font"),
         ControlUserMode(ControlUserModes.Visible)]
        public override Font Font {
            get { return base.Font; }
            set {
                // Font also sets the header height through WebHeaderHeight, so the rebuilt header
                // grows or shrinks with it.
                if (base.Font == value)
                    return;

                base.Font = value;
                mDesignModified = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Get or sets the color of the font style.
        /// </summary>
        [Description("Get or sets the color of the font style."), Category("Appearance"),
         DefaultValueEx(typeof (Color), "VideoView.ForeColor"),
         ControlUserMode(ControlUserModes.Visible | ControlUserModes.Independent)]
        public override Color ForeColor {
            get { return base.ForeColor; }
            set {
                if (base.ForeColor == value)
                    return;

                base.ForeColor = value;
                mDesignModified = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Get or sets the outline forecolor.
        /// </summary>
        [Description("Get or sets the outline forecolor."), Category("Appearance"),
         DefaultValueEx(typeof (Color), "VideoView.ForeColorOutline"),
         ControlUserMode(ControlUserModes.Visible | ControlUserModes.Independent)]
        public override Color ForeColorOutline {
            get { return base.ForeColorOutline; }
            set {
                if (base.ForeColorOutline == value)
                    return;

                mDesignModified = true;
                base.ForeColorOutline = value;
            }
        }

        /// <summary>
        /// Get or sets the glow effect of font style.
        /// </summary>
        [Description("Get or sets the glow effect of font style."), Category("Appearance"),
         DefaultValue(typeof (bool), "False"),
         ControlUserMode(ControlUserModes.Visible | ControlUserModes.Independent)]
        public override bool ShowGlow {
            get { return base.ShowGlow; }
            set {
                if (base.ShowGlow == value)
                    return;

                base.ShowGlow = value;
                mDesignModified = true;
            }
        }

        /// <summary>
        /// Get or sets the username.
        /// </summary>
        [Description("Get or sets the username."), Category("Data"),
         DefaultValue(typeof (string), ""),
         ControlUserMode(ControlUserModes.Visible)]
        public string Username {
            get { return mUsername; }
            set {
                if (string.Compare(mUsername, value, StringComparison.Ordinal) == 0)
                    return;

                mUsername = value;
                // Only designer test mode restarts the stream at once. At run time the new value
                // is used when InitVideoSource next runs, such as on the next visibility or
                // Enabled change.
                if (mDesignerMode)
                    InitVideoSource(true);
            }
        }

        /// <summary>
        /// Get or sets the password.
        /// </summary>
        [Description("Get or sets the password."), Category("Data"),
         DefaultValue(typeof (string), ""), PasswordPropertyText(true),
         ControlUserMode(ControlUserModes.Visible)]
        public string Password {
            get { return mPassword; }
            set {
                if (string.Compare(mPassword, value, StringComparison.Ordinal) == 0)
                    return;

                mPassword = value;
                if (mDesignerMode)
                    InitVideoSource(true);
            }
        }

        /// <summary>
        /// Get or sets the server.
        /// </summary>
        [Description("Get or sets the server."), Category("Data"),
         DefaultValue(typeof (string), "172.20.10.127"),
         ControlUserMode(ControlUserModes.Visible)]
        public string Server {
            get { return mServer; }
            set {
                if (string.Compare(mServer, value, StringComparison.OrdinalIgnoreCase) == 0)
                    return;

                mServer = value;
                // Same rule as Username: outside designer test mode a running stream keeps the old
                // server until the source is rebuilt.
                if (mDesignerMode)
                    InitVideoSource(true);
            }
        }

        /// <summary>
        /// Get or sets the type of stream.
        /// </summary>
        [Description("Get or sets the type of stream."), Category("Data"),
         DefaultValue(typeof (StreamTypes), "MJpeg"),
         ControlUserMode(ControlUserModes.Visible)]
        public StreamTypes StreamType {
            get { return mStreamType; }
            set {
                if (mStreamType == value)
                    return;

                mStreamType = value;

                // The stream type chooses between JPEGSource and MJPEGSource, so only a rebuild
                // applies it; outside test mode that happens at the next start.
                if (mDesignerMode)
                    InitVideoSource(true);
            }
        }

        /// <summary>
        /// Get or sets whether to switch at double click to full screen.
        /// </summary>
        [Description("Get or sets whether to switch at double click to full screen."), Category("Behavior"),
         DefaultValue(typeof(bool), "False"),
         ControlUserMode(ControlUserModes.Visible)]
        public bool FullScreenOnDoubleClick {
            get { return mFullScreenOnDoubleClick; }
            set {
                if (mFullScreenOnDoubleClick == value)
                    return;

                // Only stored; the double-click handler is subscribed in OnLoad and in
                // SwitchToDefault.
                mFullScreenOnDoubleClick = value;
            }
        }

        /// <summary>
        /// Get or sets the not connected image.
        /// </summary>
        [Description("Get or sets the not connected image."), Category("Appearance"),
         ControlUserMode(ControlUserModes.Member)]
        public Image StandbyImage {
            get { return imgStandbyImage; }
            set {
                if (imgStandbyImage == value)
                    return;

                // Repainted at once because the standby image shows whenever frames are older than
                // ConnectionTimeOut.
                imgStandbyImage = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Resets the standby image.
        /// </summary>
        protected void ResetStandbyImage() {
            StandbyImage = null;
        }
        /// <summary>
        /// Determines whether the standby image should be serialized.
        /// </summary>
        protected bool ShouldSerializeStandbyImage() {
            // Designer convention for a property without a DefaultValue: the image is serialized
            // only when set, and ResetStandbyImage backs the property grid's Reset command.
            return StandbyImage != null;
        }

        /// <summary>
        /// Gets the header height.
        /// </summary>
        [Description("Gets the header height."), Category("Appearance"),
        EditorBrowsable(EditorBrowsableState.Never), Browsable(false),
        Serialization(SerializationMode.Ignore)]
        public int WebHeaderHeight {
            // Font height plus 4 px of padding: a 13 px font gives a 17 px header band, with the
            // header line drawn at y = 17.
            get { return Font.Height + 4; }
        }

        #endregion

        #region Member

        /// <summary>
        /// Animated progress image shown while not connected.
        /// </summary>
        [NonSerialized]
        private static readonly GifImage sProgressImage = new GifImage(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.ProgressBar);

        /// <summary>
        /// Connection timeout.
        /// </summary>
        const int ConnectionTimeOut = 5000;

        /// <summary>
        /// Camera url.
        /// </summary>
        private string mCameraUrl = string.Empty;

        /// <summary>
        /// Caption.
        /// </summary>
        private string mCaption = "Caption";

        /// <summary>
        /// Time the last frame was received.
        /// </summary>
        [NonSerialized]
        private DateTime mLastFrameOn;

        /// <summary>
        /// Time the header image was created.
        /// </summary>
        [NonSerialized]
        private DateTime mLastLayoutOn;

        /// <summary>
        /// Camera image source.
        /// </summary>
        [NonSerialized]
        private IVideoSource mSourceVideo;

        /// <summary>
        /// Header image as internal buffer.
        /// </summary>
        [NonSerialized]
        private Image mBackgroundImage;

        /// <summary>
        /// Header must be recreated.
        /// </summary>
        [NonSerialized]
        private bool mDesignModified;

        /// <summary>
        /// Internal video buffer.
        /// </summary>
        [NonSerialized]
        private Image mImage;

        /// <summary>
        /// Guards the video buffer between the frame thread and painting.
        /// </summary>
        [NonSerialized]
        private readonly object mImageLock = new object();

        /// <summary>
        /// Motion detector.
        /// </summary>
        [NonSerialized]
        private MotionDetector mMotionDetector;

        /// <summary>
        /// Size before double click.
        /// </summary>
        [NonSerialized]
        private Size mSizeBeforeDblClick;

        /// <summary>
        /// Location before double click.
        /// </summary>
        [NonSerialized]
        private Point mLocationBeforeDblClick;

        /// <summary>
        /// Parent before double click.
        /// </summary>
        [NonSerialized]
        private Control mParentBeforeDblClick;

        /// <summary>
        /// Docking before double click.
        /// </summary>
        [NonSerialized]
        private DockStyle mDockingBeforeDblClick;

        /// <summary>
        /// Watches the real visibility of the control.
        /// </summary>
        [NonSerialized]
        private RealControlVisibility mRealControlVisibility;

        /// <summary>
        /// Timer to check the connection.
        /// </summary>
        [NonSerialized]
        private Timer mConnectionTimer;

        /// <summary>
        /// Timer to animate image.
        /// </summary>
        [NonSerialized]
        private Timer mAimateTimer;

        /// <summary>
        /// Playing thread.
        /// </summary>
        [NonSerialized]
        private System.Threading.Thread mPlayThread;

        /// <summary>
        /// Control is visible on screen.
        /// </summary>
        [NonSerialized]
        private bool mVisible;

        /// <summary>
        /// Current frame.
        /// </summary>
        [NonSerialized]
        private int mCurrentFrame;

        private bool mMotionDetectionEnabled;
        private bool mMotionAlertEnabled;
        /// <summary>
        /// Read in OnLoad to subscribe the double-click handler, and in both full-screen switches
        /// to remove and re-add it.
        /// </summary>
        private bool mFullScreenOnDoubleClick;
        /// <summary>
        /// Owned by the control: Dispose disposes the standby image, so an image assigned to
        /// StandbyImage is not usable after the control is disposed.
        /// </summary>
        private Image imgStandbyImage;

        /// <summary>
        /// Designer in test-mode.
        /// </summary>
        [NonSerialized]
        private bool mDesignerMode;

        /// <summary>
        /// Color by alert.
        /// </summary>
        private Color cMotionAlertColor = ResourceManager.DrawingSettings.VideoView.MotionAlertColor;
        /// <summary>
        /// These plain defaults match the DefaultValue attributes on their properties, which the
        /// designer compares against to decide what to serialize, so changing one means changing
        /// the other.
        /// </summary>
        private double mMotionAlertLevel = 5;
        private Color cMotionDetectionFillColor = Color.DodgerBlue;
        private CameraTypes mCameraType = CameraTypes.Unknown;
        private FPSs mFramesPerSeconds = FPSs.FPS12;
        private bool mHeaderDateTimeVisible = true;
        private bool mHeaderLineVisible = true;
        private VideoViewHeaderVisibility mHeaderVisibility = VideoViewHeaderVisibility.Always;
        private bool mHeaderCaptionVisible = true;
        private Color cHeaderColor = ResourceManager.DrawingSettings.VideoView.Header;
        private string mUsername = string.Empty;
        private string mPassword = string.Empty;
        private string mServer = "172.20.10.127";
        private StreamTypes mStreamType = StreamTypes.MJpeg;
        #endregion

        #region Operations

        /// <summary>
        /// Constructor set default values.
        /// </summary>
        public VideoView() {
            InitializeComponents();
        }

        /// <summary>
        /// OnLoad.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // Switches a System.Net configuration setting by reflection; the bool result is
            // ignored, so a runtime without the reflected members keeps its setting.
            ActivateUnsafeRequestFeature(true);

            // start and stop the video depending on the real visibility
            if (!DesignMode) {
                // The watcher's events start and stop the stream, so outside the designer no
                // stream runs until the control is first reported visible.
                mRealControlVisibility = new RealControlVisibility(this);
                mRealControlVisibility.ControlsVisibility += OnControlVisibilityStatusChanged;
                mRealControlVisibility.Start();
            }

            // double click switch to full screen
            if (mFullScreenOnDoubleClick) {
                // Only the flag's value at load adds the handler here; the FullScreenOnDoubleClick
                // setter itself subscribes nothing.
                DoubleClick += OnVideoViewDoubleClick;
            }

            // timer for broken connection information
            mConnectionTimer = new Timer();
            // Ticks every second until Dispose removes it; each tick repaints while frames are
            // stale, keeping the standby view current.
            mConnectionTimer.Interval = 1000;
            mConnectionTimer.Tick += TimeConnectionBroken;
            mConnectionTimer.Start();
        }

        /// <summary>
        /// Control event: Real visibility changed.
        /// </summary>
        private void OnControlVisibilityStatusChanged(object sender, RealControlVisibilityEventArgs e) {
            // An empty clip region means no part of the control is on screen, so animation and
            // stream stop and a full-screen view returns to its place.
            if (e.ClipType == ClipTypes.NullRegion) {
                StopAnimateTimer();
                ReleaseVideo();
                SwitchToDefault();
                mVisible = false;
            } else {
                // Only the change from hidden to visible starts the stream, so further visible
                // reports for a changed region do not restart it. A disabled control is marked
                // visible but stays stopped until OnEnabledChanged starts it.
                if (!mVisible &&
                    Enabled)
                    InitVideoSource(true);
                mVisible = true;
            }
        }

        /// <summary>
        /// Control value: Enabled changed.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e) {
            base.OnEnabledChanged(e);
            // In the designer the stream is driven by SetDesignAndTestMode instead.
            if (DesignMode)
                return;

            // Streaming needs both Enabled and on-screen visibility; disabling also leaves full
            // screen.
            if (Enabled &&
                mVisible) {
                InitVideoSource(true);
            } else {
                ReleaseVideo();
                SwitchToDefault();
            }

            // The header is rebuilt because DoVideoViewLayout greys it out for a disabled control.
            mDesignModified = true;
            Invalidate();
        }

        /// <summary>
        /// Control event: Click in full screen.
        /// </summary>
        private void OnVideoViewClick(object sender, EventArgs e) {
            // This handler is attached only in full screen, so any single click there returns the
            // control to its place.
            if (mParentBeforeDblClick != null)
                SwitchToDefault();

            if (PlayAudioOnClick)
                Sound.PlaySound();
        }


        /// <summary>
        /// Control event: Double click.
        /// </summary>
        private void OnVideoViewDoubleClick(object sender, EventArgs e) {
            // A null saved parent means normal mode; the check keeps the full-screen layout from
            // being saved over the normal one.
            if (mFullScreenOnDoubleClick &&
                mParentBeforeDblClick == null)
                SwitchToFullScreen();

            if (PlayAudioOnClick)
                Sound.PlaySound();
        }

        /// <summary>
        /// Control functionality: Switch to default mode.
        /// </summary>
        private void SwitchToDefault() {
            // Nothing was saved unless SwitchToFullScreen ran, so there is nothing to restore.
            if (mParentBeforeDblClick == null)
                return;

            // Dock is restored first: while the control is still docked to fill its parent, the
            // restored Size and Location would not take effect.
            Dock = mDockingBeforeDblClick;
            Size = mSizeBeforeDblClick;
            Location = mLocationBeforeDblClick;
            Parent = mParentBeforeDblClick;
            Click -= OnVideoViewClick;

            // Puts back the double-click handler that SwitchToFullScreen removed.
            if (mFullScreenOnDoubleClick)
                DoubleClick += OnVideoViewDoubleClick;

            // Null marks normal mode again for the click and double-click handlers.
            mParentBeforeDblClick = null;
        }

        /// <summary>
        /// Control functionality: Switch to full screen.
        /// </summary>
        private void SwitchToFullScreen() {
            var screen = ParentScreen;
            // Without a screen to fill, nothing is changed or saved.
            if (screen == null)
                return;

            if (mFullScreenOnDoubleClick) {
                // Removed so a double click in full screen cannot save the full-screen layout as
                // the normal one; a single Click now leaves full screen.
                DoubleClick -= OnVideoViewDoubleClick;
            }

            // These four values are what SwitchToDefault restores; the saved parent also serves as
            // the full-screen flag.
            mLocationBeforeDblClick = Location;
            mSizeBeforeDblClick = Size;
            mDockingBeforeDblClick = Dock;
            mParentBeforeDblClick = Parent;

            Parent = screen as Control;
            Dock = DockStyle.Fill;
            // BringToFront keeps the other controls on the screen from covering the filled view.
            BringToFront();
            Click += OnVideoViewClick;
        }

        /// <summary>
        /// OnPaint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            try {
                // A zero-size control has nothing to draw; the finally block still clears
                // mDesignModified.
                if (Width <= 0 || Height <= 0)
                    return;

                var g = e.Graphics;
                g.SmoothingMode = DrawingMode;

                // recreate header
                if (mDesignModified ||
                    DateTime.Now.Subtract(mLastLayoutOn).TotalMilliseconds > 1000) {
                    DoVideoViewLayout();
                    mLastLayoutOn = DateTime.Now;
                }

                #region video image
                // A disabled control shows no live picture, only the standby image greyed out.
                // Locked so the frame thread cannot dispose the picture while it is drawn.
                lock (mImageLock)
                    if (mImage != null &&
                        Enabled)
                        g.DrawImage(mImage, 0, 0, Width, Height);
                #endregion

                #region standby picture if not connected
                // Frames older than ConnectionTimeOut count as a lost connection. The standby
                // image, and while enabled the progress image, are drawn over whatever picture is
                // still held.
                if (DateTime.Now.Subtract(mLastFrameOn).TotalMilliseconds > ConnectionTimeOut) {
                    Image lImg = null;
                    if (Enabled) {
                        // At run time or in designer test mode the progress image animates; in the
                        // plain designer its first frame is shown as a still.
                        if (!DesignMode ||
                            mDesignerMode) {
                            // The animation timer is created on the first stale paint and stopped
                            // on the first fresh one, so its presence also tells the header switch
                            // below whether the view is offline.
                            if (mAimateTimer == null) {
                                mAimateTimer = new Timer();
                                mAimateTimer.Interval = 40;
                                mAimateTimer.Tick += TimeAnimate;
                                mAimateTimer.Start();
                            }
                            lImg = sProgressImage.GetFrame(mCurrentFrame);
                        } else {
                            lImg = sProgressImage.GetFrame(0);
                        }
                    }

                    if (imgStandbyImage != null) {
                        if (Enabled)
                            g.DrawImage(imgStandbyImage, 0, 0, Width, Height);
                        else
                            Drawing.DrawImageDisabled(g, imgStandbyImage, 0, 0, Width, Height);
                    }

                    if (lImg != null) {
                        // Centred horizontally at the bottom edge: with the default width 310 and
                        // a progress image 100 px wide, it starts at x = 155 - 50 = 105.
                        g.DrawImage(lImg, new Rectangle(Width / 2 - lImg.Width / 2,
                            Height - lImg.Height, lImg.Width, lImg.Height - 1));
                    }
                } else {
                    // Fresh frames: stopping the timer ends the animation and marks the view
                    // online for the header switch.
                    StopAnimateTimer();
                }
                #endregion

                #region header
                var lShowHeader = false;
                // Online shows the header only while frames are fresh and Offline only while they
                // are stale, both judged by whether the animation timer exists.
                switch (mHeaderVisibility) {
                    case VideoViewHeaderVisibility.Always:
                        lShowHeader = true;
                        break;

                    case VideoViewHeaderVisibility.Online:
                        lShowHeader = mAimateTimer == null;
                        break;

                    case VideoViewHeaderVisibility.Offline:
                        lShowHeader = mAimateTimer != null;
                        break;
                }

                // The header bitmap covers the whole control but only its top band is filled, so
                // drawing it at full size leaves the video visible below.
                if (lShowHeader &&
                    mBackgroundImage != null)
                    g.DrawImage(mBackgroundImage, 0, 0, mBackgroundImage.Width, mBackgroundImage.Height);
                #endregion
            }
            catch { }
            finally {
                // Cleared even after the early return or a swallowed drawing error, so a failed
                // header rebuild is retried only on the next change or the one-second refresh.
                mDesignModified = false;
            }
        }

        /// <summary>
        /// Control functionality: Stop the animation.
        /// </summary>
        private void StopAnimateTimer() {
            if (mAimateTimer == null)
                return;

            // Unsubscribed and disposed; OnPaint and the header switch read the null field as
            // online.
            mAimateTimer.Tick -= TimeAnimate;
            mAimateTimer.Dispose();
            mAimateTimer = null;
        }

        /// <summary>
        /// Control event: Timer animation.
        /// </summary>
        private void TimeAnimate(object sender, EventArgs e) {
            try {
                // Stopped while the tick is handled and restarted in finally only if
                // StopAnimateTimer has not removed the timer meanwhile.
                mAimateTimer.Stop();
                // Wraps the frame index back to 0 once it reaches the progress image's frame
                // count.
                if (mCurrentFrame >= sProgressImage.Frames) {
                    mCurrentFrame = 0;
                }
                // Invalidates only the band from 20 px above the bottom edge down, where the
                // progress image sits, instead of the whole control.
                Invalidate(new Rectangle(0, Height - 20, Width, Height - 20));
                ++mCurrentFrame;
            }
            catch { }
            finally {
                if (mAimateTimer != null)
                    mAimateTimer.Start();
            }
        }

        /// <summary>
        /// Control event: Timer broken connection.
        /// </summary>
        private void TimeConnectionBroken(object sender, EventArgs e) {
            try {
                mConnectionTimer.Stop();
                // Repaints once a second while visible and stale, so the standby view appears
                // after frames stop even though no frame event triggers a paint.
                if (mVisible &&
                    DateTime.Now.Subtract(mLastFrameOn).TotalMilliseconds > ConnectionTimeOut)
                    Invalidate();
            }
            catch { }
            finally {
                if (mConnectionTimer != null)
                    mConnectionTimer.Start();
            }
        }

        /// <summary>
        /// Control changed size.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            // The header bitmap is sized to the control, so it is rebuilt on the next paint.
            mDesignModified = true;
        }

        /// <summary>
        /// Control functionality: Create header image.
        /// </summary>
        private void DoVideoViewLayout() {
            if (Width == 0 || Height == 0)
                return;

            // Every rebuild makes a new bitmap, so the previous one is disposed first.
            if (mBackgroundImage != null)
                mBackgroundImage.Dispose();

            // Same size as the control with an alpha format; the drawing below fills only the
            // header band and leaves the rest untouched.
            mBackgroundImage = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);

            using (var g = Graphics.FromImage(mBackgroundImage)) {
                var lHeadherRegion = new Rectangle(0, 0, Width, WebHeaderHeight);
                // set rendering
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.SmoothingMode = DrawingMode;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                using (var brush = new SolidBrush(cHeaderColor)) {
                    g.FillRectangle(brush, lHeadherRegion);
                }

                // paint header caption and datetime if enabled
                if (mHeaderDateTimeVisible || mHeaderCaptionVisible) {
                    if (mHeaderCaptionVisible)
                        Drawing.DrawStringOutline(g, mCaption, Font, ForeColor,
                            ForeColorOutline, ContentAlignment.MiddleLeft, lHeadherRegion, ShowGlow);

                    // datetime of last frame
                    if (mHeaderDateTimeVisible) {
                        // Ticks of 0 is DateTime.MinValue, the field's value before any frame or
                        // backdating, and shows a dashed placeholder of the same shape instead of
                        // a time.
                        if (mLastFrameOn.Ticks > 0)
                            Drawing.DrawStringOutline(g, mLastFrameOn.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.CurrentCulture),
                                Font, ForeColor, ForeColorOutline, ContentAlignment.MiddleRight, lHeadherRegion, ShowGlow);
                        else
                            Drawing.DrawStringOutline(g, "--.--.---- --:--:--",
                                Font, ForeColor, ForeColorOutline, ContentAlignment.MiddleRight, lHeadherRegion, ShowGlow);
                    }
                }

                if (mHeaderLineVisible) {
                    // Default smoothing for the one-pixel line along the header's lower edge.
                    g.SmoothingMode = SmoothingMode.Default;
                    // A darker shade of the header colour with alpha forced to 255, so a
                    // translucent header colour still gets an opaque line.
                    using (var pen = new Pen(Color.FromArgb(255, ControlPaint.DarkDark(cHeaderColor)))) {
                        g.DrawLine(pen, 0, WebHeaderHeight, Width, WebHeaderHeight);
                    }
                }
            }

            // A disabled control gets a greyed copy of the header.
            if (!Enabled)
                mBackgroundImage = Drawing.GetImageDisabled(mBackgroundImage);
        }

        /// <summary>
        /// Set design- and test-mode.
        /// </summary>
        public void SetDesignAndTestMode(bool isTestMode) {
            mDesignerMode = isTestMode;

            // Backdates the last frame by 10 s, past the 5 s ConnectionTimeOut, so the standby
            // view shows until the first frame of the new stream arrives.
            mLastFrameOn = DateTime.Now.Subtract(new TimeSpan(0, 0, 10));

            // Test mode, or any call outside the designer, starts a stream; leaving test mode
            // inside the designer stops it.
            if (mDesignerMode || !DesignMode)
                InitVideoSource(true);
            else
                ReleaseVideo();
        }

        /// <summary>
        /// Set external image source.
        /// </summary>
        public void SetValue(object sender, SelraTorEventArgs e) {
        }

        /// <summary>
        /// Reset control.
        /// </summary>
        public void Reset() {
            if (mMotionDetector != null)
                mMotionDetector.ResetMotionState();
            // Same 10 s backdating as SetDesignAndTestMode, so the standby view shows until the
            // next frame arrives.
            mLastFrameOn = DateTime.Now.AddMilliseconds(-10000);
            // Drops the picture reference; a running source refills it with its next frame.
            mImage = null;
            mDesignModified = true;
            Invalidate();
        }

        #endregion

        #region Interface IControlInterface

        /// <summary>
        /// Gets or sets connection properties.
        /// </summary>
        [Browsable(false)]
        public ConnectionPropertyCollection ConnectionProperties {
            get { return GetConnectionProperties(); }
            set { }
        }

        /// <summary>
        /// Gets connection parameter.
        /// </summary>
        public ConnectionPropertyCollection GetConnectionProperties() {
            // No connection properties exist, so the ConnectionProperties getter also yields null
            // and its setter discards the value.
            return null;
        }

        /// <summary>
        /// Clear all connections.
        /// </summary>
        public void ClearConnections() {
        }

        /// <summary>
        /// Set connection parameter.
        /// </summary>
        public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem) {
        }
        
        #endregion
        
        #region Video operations

        /// <summary>
        /// Switches the unsafe web request setting of the runtime.
        /// </summary>
        internal bool ActivateUnsafeRequestFeature(bool enable) {
            // Finds the System.Net configuration assembly through a public type it contains.
            var httpWebRequestAssembly = Assembly.GetAssembly(typeof (System.Net.Configuration.SettingsSection));
            if (httpWebRequestAssembly == null)
                return false;

            // Internal type looked up by name. Each lookup here returns false when its member is
            // not present, leaving the setting unchanged.
            var webRequestInitData = httpWebRequestAssembly.GetType("System.Net.Configuration.WebRequestModulesSection");
            if (webRequestInitData == null)
                return false;

            // The static non-public property webRequestInitLock yields the object that holds the
            // setting; the ?. operator turns a missing property into null.
            var webRequestInitLock = webRequestInitData.GetProperty("webRequestInitLock", BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null, null);
            if (webRequestInitLock == null)
                return false;

            var unsafeWebRequestInitData = webRequestInitData.GetField("unsafeWebRequestInitialization", BindingFlags.Instance | BindingFlags.NonPublic);
            if (unsafeWebRequestInitData == null)
                return false;

            // Writes the instance field on that object; true is returned only when all four
            // lookups succeeded.
            unsafeWebRequestInitData.SetValue(webRequestInitLock, enable);
            return true;
        }

        /// <summary>
        /// Initialize video source and start it on request.
        /// </summary>
        private void InitVideoSource(bool start) {
            // In the designer a stream is opened only in test mode.
            if (DesignMode &&
                !mDesignerMode)
                return;

            // Any current source is stopped first, so at most one source per control runs and
            // delivers frames.
            ReleaseVideo();

            // Integer value of the frame-rate enum as invariant text, appended as the fps query
            // value for some camera types.
            var lFps = ((int) mFramesPerSeconds).ToString(CultureInfo.InvariantCulture);
            // The camera type chooses the url layout and the stream type the reader class. A
            // combination without a case leaves mSourceVideo null, so nothing starts and the
            // standby view stays.
            switch (mCameraType) {
                case CameraTypes.Unknown:
                    switch (mStreamType) {
                        case StreamTypes.Jpeg:
                            mSourceVideo = new JPEGSource();
                            // A custom path replaces the default path; it already starts with a
                            // slash from the CameraUrl setter, so scheme, server and path are
                            // simply concatenated.
                            if (!string.IsNullOrWhiteSpace(mCameraUrl))
                                mSourceVideo.VideoSource = "http://" + mServer + mCameraUrl;
                            else
                                mSourceVideo.VideoSource = "http://" + mServer + "/jpeg.cgi";
                            break;

                        case StreamTypes.MJpeg:
                            mSourceVideo = new MJPEGSource();
                            if (!string.IsNullOrWhiteSpace(mCameraUrl))
                                mSourceVideo.VideoSource = "http://" + mServer + mCameraUrl;
                            else
                                mSourceVideo.VideoSource = "http://" + mServer + "/mjpeg.cgi";
                            break;
                    }
                    break;
                
                case CameraTypes.Axis:
                    switch (mStreamType) {
                        case StreamTypes.Jpeg:
                            mSourceVideo = new JPEGSource();
                            if (!string.IsNullOrWhiteSpace(mCameraUrl)) {
                                // The fps query is joined with & when the custom path already
                                // holds a query, else with ?. "/video" becomes "/video?fps=" plus
                                // lFps, and "/video?res=1" becomes "/video?res=1&fps=" plus lFps.
                                if (mCameraUrl.IndexOf("?", StringComparison.OrdinalIgnoreCase) > -1)
                                    mSourceVideo.VideoSource = "http://" + mServer + mCameraUrl + "&fps=" + lFps;
                                else
                                    mSourceVideo.VideoSource = "http://" + mServer + mCameraUrl + "?fps=" + lFps;
                            } else
                                mSourceVideo.VideoSource = "http://" + mServer + "/axis-cgi/jpg/image.cgi?fps=" + lFps;
                            
                            break;

                        case StreamTypes.MJpeg:
                            mSourceVideo = new MJPEGSource();
                            if (!string.IsNullOrWhiteSpace(mCameraUrl)) {
                                if (mCameraUrl.IndexOf("?", StringComparison.OrdinalIgnoreCase) > -1)
                                    mSourceVideo.VideoSource = "http://" + mServer + mCameraUrl + "&fps=" + lFps;
                                else
                                    mSourceVideo.VideoSource = "http://" + mServer + mCameraUrl + "?fps=" + lFps;
                            } else
                                mSourceVideo.VideoSource = "http://" + mServer + "/axis-cgi/mjpg/video.cgi?fps=" + lFps;
                            break;
                    }
                    break;

                case CameraTypes.AxisM7001VideoEncoder:
                    switch (mStreamType) {
                        case StreamTypes.Jpeg:
                            mSourceVideo = new JPEGSource();
                            if (!string.IsNullOrWhiteSpace(mCameraUrl))
                                mSourceVideo.VideoSource = "http://" + mServer + mCameraUrl;
                            else
                                mSourceVideo.VideoSource = "http://" + mServer + "/cgi-bin/jpg/image?fps=";
                            break;

                        case StreamTypes.MJpeg:
                            mSourceVideo = new MJPEGSource();
                            if (!string.IsNullOrWhiteSpace(mCameraUrl))
                                mSourceVideo.VideoSource = "http://" + mServer + mCameraUrl;
                            else
                                mSourceVideo.VideoSource = "http://" + mServer + "/cgi-bin/mjpg/video.cgi?channel=0&fps=";
                            break;
                    }
                    break;

                case CameraTypes.Panasonic:
                    // This camera type reads both stream types through JPEGSource; the stream type
                    // only chooses the url.
                    mSourceVideo = new JPEGSource();
                    switch (mStreamType) {
                        case StreamTypes.Jpeg:
                            if (!string.IsNullOrWhiteSpace(mCameraUrl)) {
                                // A custom path holding a query gets the resolution and quality
                                // parameters appended. Without a query, a fixed path carrying
                                // those parameters is appended instead.
                                if (mCameraUrl.IndexOf("?", StringComparison.OrdinalIgnoreCase) > -1)
                                    mSourceVideo.VideoSource = "http://" + mServer + mCameraUrl + "&Resolution=640x480&Quality=Standard";
                                else
                                    mSourceVideo.VideoSource = "http://" + mServer + mCameraUrl + "/SnapshotJPEG?Resolution=640x480&Quality=Standard";
                            } else
                                mSourceVideo.VideoSource = "http://" + mServer + "/nphMotionJpeg?Resolution=640x480&Quality=Standard&fps=";
                            break;

                        case StreamTypes.MJpeg:
                            if (!string.IsNullOrWhiteSpace(mCameraUrl)) {
                                if (mCameraUrl.IndexOf("?", StringComparison.OrdinalIgnoreCase) > -1)
                                    mSourceVideo.VideoSource = "http://" + mServer + mCameraUrl + "&Resolution=640x480&Quality=Standard";
                                else
                                    mSourceVideo.VideoSource = "http://" + mServer + mCameraUrl + "/nphMotionJpeg?Resolution=640x480&Quality=Standard";
                            } else
                                mSourceVideo.VideoSource = "http://" + mServer + "/nphMotionJpeg?Resolution=640x480&Quality=Standard&fps=";
                            break;
                    }
                    break;

                case CameraTypes.DLink:
                    switch (mStreamType) {
                        case StreamTypes.Jpeg:
                            mSourceVideo = new JPEGSource();
                            if (!string.IsNullOrWhiteSpace(mCameraUrl))
                                mSourceVideo.VideoSource = "http://" + mServer + mCameraUrl;
                            else
                                mSourceVideo.VideoSource = "http://" + mServer + "/video.cgi?resolution=VGA&quality=4&fps=";
                            break;

                        case StreamTypes.MJpeg:
                            mSourceVideo = new MJPEGSource();
                            if (!string.IsNullOrWhiteSpace(mCameraUrl))
                                mSourceVideo.VideoSource = "http://" + mServer + mCameraUrl;
                            else
                                mSourceVideo.VideoSource = "http://" + mServer + "/video.cgi?resolution=VGA&quality=4&fps=";
                            break;
                    }
                    break;

                case CameraTypes.MOBOTIXT24:
                    // This camera type ignores the stream type and always uses JPEGSource.
                    mSourceVideo = new JPEGSource();
                    if (!string.IsNullOrWhiteSpace(mCameraUrl))
                        mSourceVideo.VideoSource = "http://" + mServer + mCameraUrl;
                    else
                        mSourceVideo.VideoSource = "http://" + mServer + "/control/faststream.jpg?JpegFramesPerSecond=";
                    break;
            }

            if (mSourceVideo == null)
                return;

            // Credentials and rate are set before Start because the worker reads them when it
            // builds each request and checks each frame's interval.
            mSourceVideo.Password = mPassword;
            mSourceVideo.Username = mUsername;
            mSourceVideo.FramesPerSecond = mFramesPerSeconds;
            // Subscribed before Start so the first frame already reaches DrawVideoFrame.
            mSourceVideo.Frame += DrawVideoFrame;

            if (start)
                mSourceVideo.Start();
        }

        /// <summary>
        /// Release video.
        /// </summary>
        private void ReleaseVideo() {
            if (mSourceVideo != null) {
                // Unsubscribed before Stop so frames raised from now on no longer reach this
                // control.
                mSourceVideo.Frame -= DrawVideoFrame;
                mSourceVideo.Stop();
                mSourceVideo = null;
            }

            if (mMotionDetector != null)
                mMotionDetector.ResetMotionState();

            // Pushes the last frame time back by ConnectionTimeOut so the standby view appears at
            // once: a frame received 1 s ago now counts as 6 s old. MinValue is skipped because
            // subtracting from it would throw.
            if (mLastFrameOn != DateTime.MinValue)
                mLastFrameOn = mLastFrameOn.AddMilliseconds(-ConnectionTimeOut);

            // The last picture is dropped only when a standby image exists to take its place;
            // otherwise it stays as a still under the progress image.
            if (imgStandbyImage != null)
                mImage = null;

            Invalidate();
        }

        /// <summary>
        /// Buffer the received picture.
        /// </summary>
        private void DrawVideoFrame(object sender, Bitmap image) {
            Bitmap lImage = null;
            if (image != null) {
                // Runs on the source's worker thread. The source disposes its Bitmap once the
                // handlers return, so a clone is kept. A null image leaves mLastFrameOn unchanged
                // and stores no picture.
                lImage = image.Clone() as Bitmap;
                mLastFrameOn = DateTime.Now;
            }

            // The detector follows MotionDetectionEnabled per frame: it is created on the first
            // frame after enabling and dropped on the first frame after disabling.
            if (mMotionDetector == null &&
                mMotionDetectionEnabled) {
                mMotionDetector = new MotionDetector();
                mMotionDetector.MotionAlarmActivate = mMotionAlertEnabled;
            }

            if (!mMotionDetectionEnabled &&
                mMotionDetector != null)
                mMotionDetector = null;

            if (mMotionDetector != null) {
                mMotionDetector.MotionDetectionFillColor = cMotionDetectionFillColor;
                // Passed by ref, so the detector can replace the clone; whatever it leaves in
                // lImage is what gets stored and painted.
                mMotionDetector.ProcessFrame(ref lImage);

                // Alarm colour and level are re-sent on every frame, so setter changes also reach
                // a detector created after them.
                mMotionDetector.AlarmColor = cMotionAlertColor;
                mMotionDetector.MotionAlarmLevel = mMotionAlertLevel;
            }

            // The frame before is disposed under the paint lock, so no paint still draws it.
            lock (mImageLock) {
                var lOldImage = mImage;
                mImage = lImage;
                if (lOldImage != null)
                    lOldImage.Dispose();
            }
            // The header shows the time of this frame, so it is rebuilt on the repaint.
            mDesignModified = true;
            Invalidate();
        }

        #endregion

        #region SurfaceShifter

        /// <summary>
        /// Dispose video view area.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // A second Dispose call returns at once.
            if (IsDisposed)
                return;

            if (disposing) {
                // Unsubscribing and disposing the connection timer ends its once-a-second
                // repaints.
                if (mConnectionTimer != null) {
                    mConnectionTimer.Tick -= TimeConnectionBroken;
                    mConnectionTimer.Dispose();
                    mConnectionTimer = null;
                }

                StopAnimateTimer();

                if (mMotionDetector != null) {
                    mMotionDetector.ResetMotionState();
                    mMotionDetector = null;
                }

                if (mBackgroundImage != null) {
                    mBackgroundImage.Dispose();
                    mBackgroundImage = null;
                }

                // The standby image is owned by the control and disposed with it.
                if (imgStandbyImage != null) {
                    imgStandbyImage.Dispose();
                    imgStandbyImage = null;
                }

                if (mRealControlVisibility != null) {
                    mRealControlVisibility.ControlsVisibility -= OnControlVisibilityStatusChanged;
                    mRealControlVisibility.Dispose();
                    mRealControlVisibility = null;
                }

                if (mPlayThread != null) {
                    mPlayThread.Abort();
                    mPlayThread = null;
                }

                // Stops the source's worker thread and unsubscribes the frame handler.
                ReleaseVideo();
                // Drops all subscribers of ControlValueChanged.
                ControlValueChanged = null;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Component initialization.
        /// </summary>
        private void InitializeComponents() {
            // Layout is suspended during the assignments and resumed without forcing a layout
            // pass.
            SuspendLayout();
            Name = "VideoView";
            // Font and colours come from the shared VideoView drawing settings; 310 by 210 is the
            // size of a newly created control.
            Font = ResourceManager.DrawingSettings.VideoView.Font;
            BackgroundImageLayout = ImageLayout.None;
            Size = new System.Drawing.Size(310, 210);
            ForeColor = ResourceManager.DrawingSettings.VideoView.ForeColor;
            ForeColorOutline = ResourceManager.DrawingSettings.VideoView.ForeColorOutline;

            ResumeLayout(false);
        }

        #endregion

        #region Video source

        /// <summary>
        /// Byte array search helper.
        /// </summary>
        internal static class ByteArrayUtils {
            /// <summary>
            /// Finds the needle in the array and returns its index or -1.
            /// </summary>
            internal static int IndexOfNeedle(byte[] array, byte[] needle, int startIndex, int count) {
                // Searches only the window from startIndex over count bytes and reports a match
                // only when the whole needle lies inside it; a window shorter than the needle
                // returns -1 at once.
                var lNeedleLength = needle.Length;

                while (count >= lNeedleLength) {
                    // Candidate starts are limited to count minus needle length plus 1 positions,
                    // so the inner comparison never reads past the window.
                    var lIndex = Array.IndexOf(array, needle[0], startIndex, count - lNeedleLength + 1);
                    if (lIndex == -1)
                        return -1;

                    var lMatched = 0;
                    var lPosition = lIndex;
                    while (lMatched < lNeedleLength &&
                           array[lPosition] == needle[lMatched]) {
                        lMatched++;
                        lPosition++;
                    }

                    if (lMatched == lNeedleLength)
                        return lIndex;

                    // After a partial match the window shrinks to start one past the candidate.
                    // For needle "ab" in "xaxab" with start 0 and count 5, the candidate at 1
                    // fails at index 2. The window becomes start 2, count 3, and the candidate at
                    // 3 matches, so 3 is returned.
                    count -= lIndex - startIndex + 1;
                    startIndex = lIndex + 1;
                }

                return -1;
            }
        }

        /// <summary>
        /// Video source interface.
        /// </summary>
        internal interface IVideoSource {
            /// <summary>
            /// New frame received.
            /// </summary>
            event EventHandler<Bitmap> Frame;

            /// <summary>
            /// Gets or sets the url of the video.
            /// </summary>
            string VideoSource { get; set; }

            /// <summary>
            /// Gets or sets the username.
            /// </summary>
            string Username { get; set; }

            /// <summary>
            /// Gets or sets the password.
            /// </summary>
            string Password { get; set; }

            /// <summary>
            /// Gets or sets the frames per second.
            /// </summary>
            FPSs FramesPerSecond { get; set; }

            /// <summary>
            /// Returns the received frames and resets the counter.
            /// </summary>
            int FramesReceived { get; }

            /// <summary>
            /// Returns the received bytes and resets the counter.
            /// </summary>
            int BytesReceived { get; }

            /// <summary>
            /// Starts receiving.
            /// </summary>
            void Start();

            /// <summary>
            /// Stops receiving.
            /// </summary>
            void Stop();
        }

        #endregion
    }
}
