/*
 * Shows a picture whose source string arrives on a connection. SetValue stores the string and
 * starts a load thread that downloads it when it forms an absolute URI, or decodes it as base64
 * otherwise; RefreshControl then marks the control for re-render on the UI thread. When
 * RefreshInterval is positive, a visibility watcher starts a refresh loop while the control is
 * visible and stops it when it is clipped away; each pass of the loop waits for the previous load
 * and starts a new one. OnPaint rebuilds a cached bitmap from the cover, or from the NoCover image
 * when there is no cover or the control is disabled, and draws EffectLayer on top. Left clicks can
 * send true and false on the third connection and can switch to DestinationScreen.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Net;
  using System.Threading;
  using System.Windows.Forms;

  using Data;
  using Controls;
  using Controls.Editor;
  using Controls.Events;

  using DragDrop;
  using Interfaces;

  /// <summary>Picture control.</summary>
  [Serializable]
  [Designer(typeof(ControlDesigner))]
  [ToolboxBitmap(typeof(Cover), "Cover.ico")]
  [Category("Multimedia")]
  public partial class Cover : BaseSkinControl, IControlInterface
  {
    #region Fields

    /// <summary>
    /// Non-null while a load runs; ThreadStart sets it back to null in its finally, and the refresh
    /// loop polls it to wait for that.
    /// </summary>
    [NonSerialized]
    private Thread mLoadThread;

    /// <summary>
    /// Non-null while the refresh loop runs; StartRefreshThread checks it so a second loop is never
    /// started.
    /// </summary>
    [NonSerialized]
    private Thread mRefreshThread;

    /// <summary>
    /// Set by RefreshControl and cleared at the end of OnPaint, so the cached bitmap is rebuilt
    /// only after a change and not on every paint.
    /// </summary>
    [NonSerialized]
    private bool mRenderRequired;

    [NonSerialized]
    private Image mCoverImage;

    /// <summary>
    /// Static, so a single lock is shared by every Cover instance; ReleaseImage and RenderImage
    /// take it around mCoverImage.
    /// </summary>
    private static readonly object CoverImageLock = new object();

    /// <summary>
    /// Created only when RefreshInterval is positive outside design mode; its visibility events
    /// start and stop the refresh loop.
    /// </summary>
    [NonSerialized]
    private RealControlVisibility mVisibility;

    /// <summary>
    /// Cached composition built by RenderImage at the control's current size and drawn at the
    /// origin by OnPaint.
    /// </summary>
    [NonSerialized]
    private Image mRenderedImage;

    /// <summary>
    /// Set by a left mouse down and cleared by the matching mouse up, so repeated downs are ignored
    /// and an up without a prior down does nothing.
    /// </summary>
    [NonSerialized]
    private bool mIsPressed;

    private Image imgNoCover;

    private Image mEffectLayer;

    /// <summary>
    /// Used as milliseconds by Thread.Sleep in the refresh loop; zero or less turns periodic
    /// reloading off.
    /// </summary>
    private int mRefreshInterval;

    /// <summary>
    /// While true, SetValue drops incoming values and mouse clicks send nothing.
    /// </summary>
    [NonSerialized]
    private bool mIsTestMode;

    /// <summary>
    /// SetValue reads entry 0 as the image source string and entry 1 as a bool for Enabled; the
    /// mouse handlers send on the last entry only when there are exactly three.
    /// </summary>
    private ConnectionPropertyCollection mConnectionProperties;

    /// <summary>
    /// Written by SetValue and read by the load and refresh threads.
    /// </summary>
    [NonSerialized]
    private string mImageSource = string.Empty;

    /// <summary>
    /// Trimmed screen name; when non-empty, a left click asks ScreenViewer to switch to it.
    /// </summary>
    private string mDestinationScreen = string.Empty;

    #endregion

    /// <summary>
    /// Raised with true on left mouse down and with false on the matching mouse up, on the third
    /// connection's string.
    /// </summary>
    public event EventHandler<SelraTorEventArgs> ControlValueChanged;

    #region Properties

    /// <summary>Gets the drag and drop wizard.</summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string DragDropWizard
    {
      get
      {
        return null;
      }
    }

    [ControlUserMode(ControlUserModes.Standard)]
    [Category("Appearance")]
    [Description("Get or sets the image for no cover found.")]
    public Image NoCover
    {
      get
      {
        return imgNoCover;
      }

      set
      {
        // Only a different image reference triggers a redraw.
        if (imgNoCover != value)
        {
          imgNoCover = value;

          RefreshControl();
        }
      }
    }

    /// <summary>Resets the NoCover value.</summary>
    protected void ResetNoCover()
    {
      // The designer finds this method by its Reset prefix; setting null also makes
      // ShouldSerializeNoCover return false.
      NoCover = null;
    }

    /// <summary>Determines if the property will be serialized.</summary>
    /// <returns><c>true</c> if needs to be serialized.</returns>
    protected bool ShouldSerializeNoCover()
    {
      return NoCover != null;
    }

    [Category("Appearance")]
    [Description("Get or sets the image above the normal image.")]
    [ControlUserMode(ControlUserModes.Dynamic)]
    public Image EffectLayer
    {
      get
      {
        return mEffectLayer;
      }

      set
      {
        if (mEffectLayer != value)
        {
          mEffectLayer = value;

          RefreshControl();
        }
      }
    }

    /// <summary>Resets the EffectLayer value.</summary>
    protected void ResetEffectLayer()
    {
      EffectLayer = null;
    }

    /// <summary>Determines if the property will be serialized.</summary>
    /// <returns><c>true</c> if needs to be serialized.</returns>
    protected bool ShouldSerializeEffectLayer()
    {
      return EffectLayer != null;
    }

    /// <summary>Gets or sets the interval of auto refresh. If interval is zero, no refresh performed.</summary>
    [Category("Appearance")]
    [DefaultValue(typeof(int), "0")]
    [Description("Get or sets the interval of auto refresh. If interval is zero, no refresh performed.")]
    [ControlUserMode(ControlUserModes.Standard)]
    public int RefreshInterval
    {
      get
      {
        return mRefreshInterval;
      }

      set
      {
        if (mRefreshInterval == value)
        {
          return;
        }

        mRefreshInterval = value;

        // A positive interval only sets up the visibility watcher; the loop itself is started by
        // OnVisibilityChanged once the control is reported visible.
        var startThreadIntervalIsSet = mRefreshInterval > 0;
        if (startThreadIntervalIsSet)
        {
          // Without a created handle the watcher is deferred, and OnLoad creates it later if the
          // interval is still positive.
          var needVisibilityWatch = !base.DesignMode && IsHandleCreated && mVisibility == null;

          if (needVisibilityWatch)
          {
            mVisibility = new RealControlVisibility(this);
            mVisibility.ControlsVisibility += OnVisibilityChanged;
            mVisibility.Start();
          }

          return;
        }

        // Zero or negative interval: the watcher is detached and disposed and both threads are
        // stopped, so no further reloads start.
        if (mVisibility != null)
        {
          mVisibility.ControlsVisibility -= OnVisibilityChanged;
          mVisibility.Dispose();
          mVisibility = null;
        }

        StopRefreshThread();
      }
    }

    /// <summary>Gets or sets the screen destination.</summary>
    [Category("Destination Screen")]
    [Description("Get or sets the screen destination.")]
    [ControlUserMode(ControlUserModes.Standard)]
    [Editor(typeof(DestinationScreenEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string DestinationScreen
    {
      get
      {
        return mDestinationScreen;
      }

      set
      {
        // Null and empty values are stored as given; other values are trimmed, so " Main " becomes
        // "Main" and whitespace-only becomes empty.
        var valueIsSet = !string.IsNullOrEmpty(value);
        if (valueIsSet)
        {
          value = value.Trim();
        }

        if (string.Compare(mDestinationScreen, value, StringComparison.Ordinal) == 0)
        {
          return;
        }

        mDestinationScreen = value;
      }
    }

    #endregion

    #region Construction

    /// <summary>Initializes a new instance of the <see cref="Cover"/> class.</summary>
    /// <include file="Comments.xml" path="//comment[@type='constructor' and @for='Cover']/*" />
    public Cover()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Sets a 300 by 300 default size and an untiled background image.
    /// </summary>
    private void InitializeComponent()
    {
      SuspendLayout();

      BackgroundImageLayout = ImageLayout.None;
      Name = cControlName;
      Size = new Size(300, 300);

      ResumeLayout(false);
    }

    /// <summary>Initializes an instance of the control.</summary>
    /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // Same setup as the RefreshInterval setter, for an interval that was assigned before the
      // handle existed.
      var startThreadIntervalIsSet = !DesignMode && mVisibility == null && mRefreshInterval > 0;
      if (!startThreadIntervalIsSet)
      {
        return;
      }

      mVisibility = new RealControlVisibility(this);
      mVisibility.ControlsVisibility += OnVisibilityChanged;
      mVisibility.Start();
    }

    private void OnVisibilityChanged(object source, RealControlVisibilityEventArgs e)
    {
      // A null clip region means no part of the control is visible, so loading stops; any other
      // clip type starts the loop, which is a no-op when it already runs.
      var isHidden = e.ClipType == ClipTypes.NullRegion;
      if (isHidden)
      {
        StopRefreshThread();

        return;
      }

      StartRefreshThread();
    }

    #endregion

    #region Refresh Thread

    private void StopRefreshThread()
    {
      var refreshRunning = mRefreshThread != null;

      if (refreshRunning)
      {
        // The abort raises ThreadAbortException in RefreshThreadStart, whose handlers reset it and
        // abort that loop's pending load.
        mRefreshThread.Abort();

        mRefreshThread = null;
      }

      // Also aborts a load started by SetValue when no refresh loop was running.
      if (mLoadThread != null)
      {
        mLoadThread.Abort();

        mLoadThread = null;
      }
    }

    private void StartRefreshThread()
    {
      if (mRefreshThread != null)
      {
        return;
      }

      mRefreshThread = new Thread(RefreshThreadStart)
              {
                Name = cGigInProgressRefreshThread + Name
              };

      mRefreshThread.Start();
    }

    /// <summary>Refresh thread start point.</summary>
    private void RefreshThreadStart()
    {
      try
      {
        try
        {
          while (true)
          {
            try
            {
              try
              {
                // Waits until the previous load clears mLoadThread, so the loop never overlaps its
                // own loads.
                while (mLoadThread != null)
                {
                  Thread.Sleep(10);
                }

                // A blank source clears any shown cover and redraws, then waits an extra 100 ms on
                // top of the interval before checking again.
                if (string.IsNullOrWhiteSpace(mImageSource))
                {
                  var hasImage = mCoverImage != null;

                  if (hasImage)
                  {
                    ReleaseImage(true);
                  }

                  Thread.Sleep(100);
                }
                else
                {
                  // The next pass waits for this load at the top of the loop before starting
                  // another.
                  mLoadThread = new Thread(ThreadStart)
                          {
                            Name = cGigInProgressRefreshThread + Name
                          };

                  mLoadThread.Start();
                }
              }
              catch
              {
                // errors are ignored, the next refresh tries again
              }
            }
            finally
            {
              // In a finally, so the delay follows every pass, failed or not; with 5000 a new load
              // starts about every five seconds, or later when a download takes longer.
              Thread.Sleep(mRefreshInterval);
            }
          }
        }
        catch (ThreadAbortException)
        {
          // ResetAbort stops the exception from being rethrown, so the thread ends normally
          // through the outer finally.
          Thread.ResetAbort();
        }
      }
      finally
      {
        // Runs however the loop ended and aborts a load that is still running.
        var aborted = mLoadThread != null;

        if (aborted)
        {
          mLoadThread.Abort();

          mLoadThread = null;
        }
      }
    }

    /// <summary>Downloads the image from URI or gets base64 string, and converts it to image.</summary>
    private void ThreadStart()
    {
        try
        {
          // Drops the old image without a redraw; the finally redraws once, after the new image or
          // none is in place.
          ReleaseImage(false);

          // Runs once; each branch breaks right after assigning mCoverImage.
          while (true)
          {
            // A source that forms an absolute URI is downloaded as bytes; anything else is treated
            // as base64 image data.
            if (IsAbsoluteUriSource(mImageSource))
            {
              using (var webClient = new WebClient())
              {
                using (var stream = new MemoryStream(webClient.DownloadData(mImageSource)))
                {
                  mCoverImage = Image.FromStream(stream, true);
                }
              }

              break;
            }

            mCoverImage = SelraTor.Data.Convert.Base64ToImage(mImageSource);
            break;
          }
        }
        catch
        {
          // do nothing - image can't be loaded
        }
        finally
        {
          // Clearing this ends the refresh loop's wait; the redraw happens whether loading
          // succeeded or not.
          mLoadThread = null;

          RefreshControl();
        }
    }

    /// <summary>Determines whether the source is a well-formed absolute URI.</summary>
    /// <param name="source">The image source.</param>
    /// <returns><c>true</c> if the source is an absolute URI.</returns>
    private static bool IsAbsoluteUriSource(string source)
    {
      try
      {
        // Escaping first lets sources with spaces or other unescaped characters still count as
        // absolute URIs.
        return Uri.IsWellFormedUriString(Uri.EscapeUriString(source), UriKind.Absolute);
      }
      catch (UriFormatException)
      {
        return false;
      }
    }

    /// <summary>Sets the control design and test mode.</summary>
    /// <param name="isTestMode">If <c>true</c> - test mode.</param>
    public void SetDesignAndTestMode(bool isTestMode)
    {
      // Only a changed flag is stored; nothing is redrawn.
      var imageType = mIsTestMode == isTestMode;

      if (imageType)
      {
        return;
      }

      mIsTestMode = isTestMode;
    }

    #endregion
    /// <summary>Sets the value to this control.</summary>
    /// <param name="sender">Item, that sends the new value.</param>
    /// <param name="e">The <see cref="SelraTorEventArgs"/> instance containing the event data.</param>
    public void SetValue(object sender, SelraTorEventArgs e)
    {
      // With no connections configured every value is ignored.
      var connectionsMissing = mConnectionProperties == null || mConnectionProperties.Count == 0;

      if (connectionsMissing)
      {
        return;
      }

      // Values that ConnectionPropertyExtension.HasValue rejects, and any value in test mode, are
      // dropped.
      var ignoreValue = !ConnectionPropertyExtension.HasValue(this, e) || mIsTestMode;

      if (ignoreValue)
      {
        return;
      }

      // Connection strings are matched case-insensitively against entry 0 first, then entry 1.
      var portFirstIsValid = mConnectionProperties.Count > 0 &&
                             string.Compare(mConnectionProperties[0].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0;

      if (portFirstIsValid)
      {
        // Non-string values on the first connection are ignored.
        var isValueString = e.Value as string;

        if (isValueString == null)
        {
          return;
        }

        mImageSource = isValueString;

        // With auto refresh the loop is restarted, so the new source loads at once instead of
        // after the current interval.
        if (mRefreshInterval > 0)
        {
          StopRefreshThread();
          StartRefreshThread();

          return;
        }

        // Without auto refresh each new value triggers a single load.
        mLoadThread = new Thread(ThreadStart)
                {
                  Name = cGigInProgressRefreshThread + Name
                };

        mLoadThread.Start();

        return;
      }

      // The second connection sets Enabled from a bool value; values of other types are ignored.
      var portSecondIsValid = mConnectionProperties.Count > 1 &&
                              string.Compare(mConnectionProperties[1].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0;

      if (!portSecondIsValid)
      {
        return;
      }

      if (e.Value is bool)
      {
        Enabled = (bool)e.Value;
      }
    }

    /// <summary>Releases the loaded image.</summary>
    /// <param name="refresh">If <c>true</c>, the control is redrawn.</param>
    private void ReleaseImage(bool refresh = true)
    {
      // Held while disposing so RenderImage never draws an image that is being released.
      lock (CoverImageLock)
      {
        if (mCoverImage != null)
        {
          mCoverImage.Dispose();

          mCoverImage = null;
        }
      }

      if (refresh)
      {
        RefreshControl();
      }
    }

    /// <summary>Releases the loaded image and redraws the control.</summary>
    public void Reset()
    {
      ReleaseImage(true);
    }

    /// <summary>Sets the control value.</summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Browsable(false)]
    [Category("Data")]
    [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public ConnectionPropertyCollection ConnectionProperties
    {
      get
      {
        // Reading never yields null or empty, because the getter creates the default connections.
        return GetConnectionProperties();
      }

      set
      {
        mConnectionProperties = value;
      }
    }

    /// <summary>Gets the connection properties.</summary>
    /// <returns>The<see cref="ConnectionPropertyCollection"/>collection.</returns>
    public ConnectionPropertyCollection GetConnectionProperties()
    {
      var portTypeIsEmpty = mConnectionProperties == null || mConnectionProperties.Count == 0;

      // With no collection, or an empty one, three default entries are built: a string port, then
      // two bool ports, the last marked as input.
      if (portTypeIsEmpty)
      {
        mConnectionProperties = new ConnectionPropertyCollection();

        ConnectionProperty property = new ConnectionProperty();

        property.Description = cPortDescriptionOne;
        property.ControlElement = this.GetType().Name + cPortTitleOneConst;
        property.ConnectionString = string.Empty;

        property.IsInput = false;
        property.SupportedDataTypes.Add(SelraTorDataType.String);
        mConnectionProperties.Add(property);

        property = new ConnectionProperty();

        property.ControlElement = this.GetType().Name + cPortTitleTwoConst;
        property.Description = "Value of the FrameOut control's HD->PIP SDI input video \r\nnear the time of recording (for test purposes only)";
        property.ConnectionString = string.Empty;

        property.IsInput = false;
        property.SupportedDataTypes.Add(SelraTorDataType.Bool);
        mConnectionProperties.Add(property);

        property = new ConnectionProperty();

        property.ControlElement = this.GetType().Name + cPortTitleThreeConst;
        property.Description = "Test for recordings from IP";
        property.ConnectionString = string.Empty;

        property.IsInput = true;
        property.SupportedDataTypes.Add(SelraTorDataType.Bool);
        mConnectionProperties.Add(property);
      }

      return mConnectionProperties;
    }

    /// <summary>Clears the connections.</summary>
    public void ClearConnections()
    {
      ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
    }

    /// <summary>Sets the connectionp property.</summary>
    /// <param name="property">The property.</param>
    /// <param name="dragDropItem">The drag drop item.</param>
    public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
    {
      if (property == null || null == dragDropItem)
      {
        return;
      }

      property.SetParameters(dragDropItem);
    }

    /// <summary>Handles the <see cref="E:EnabledChanged"/> event.</summary>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    protected override void OnEnabledChanged(EventArgs e)
    {
      // In design mode the base handler is skipped as well as the redraw.
      if (base.DesignMode)
      {
        return;
      }

      base.OnEnabledChanged(e);

      RefreshControl();
    }

    private void RefreshControl()
    {
      // RefreshControl is also called from load threads; BeginInvoke reruns it on the UI thread
      // without blocking the caller.
      var invokeRequired = InvokeRequired;

      if (!invokeRequired)
      {
        mRenderRequired = true;
        Invalidate();

        return;
      }

      BeginInvoke((Action)RefreshControl);
    }

    /// <summary>Creates graphic disabled effect.</summary>
    /// <param name="e">The <see cref="PaintEventArgs" /> instance containing the event data.</param>
    protected override void OnPaint(PaintEventArgs e)
    {
      // A zero-sized control paints nothing and leaves mRenderRequired set.
      var faultyDimensions = Width <= 0 || Height <= 0;

      if (faultyDimensions)
      {
        return;
      }

      var graph = e.Graphics;
      graph.SmoothingMode = DrawingMode;
      graph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

      // The bitmap is rebuilt only after RefreshControl has flagged a change.
      if (mRenderRequired)
      {
        RenderImage();
      }

      if (mRenderedImage != null)
      {
        graph.DrawImage(mRenderedImage, 0, 0);
      }

      var effectLayerIsSet = mEffectLayer != null;

      if (effectLayerIsSet)
      {
        // The effect layer is not cached: it is stretched to the control's size on every paint,
        // using its disabled variant while the control is disabled.
        graph.DrawImage(Enabled ? mEffectLayer : Drawing.GetImageDisabled(mEffectLayer), 0, 0, Width, Height);
      }

      mRenderRequired = false;
    }

    /// <summary>Renders the image.</summary>
    private void RenderImage()
    {
      // Returns when width or height is not positive, since a Bitmap cannot have a zero dimension.
      var dimensionsAreValid = Width <= 0 || Height <= 0;

      if (dimensionsAreValid)
      {
        return;
      }

      var hasOldImage = mRenderedImage != null;

      if (hasOldImage)
      {
        mRenderedImage.Dispose();
      }

      // Sized to the control, which is why OnResize calls RefreshControl.
      mRenderedImage = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

      var graphic = Graphics.FromImage(mRenderedImage);

      try
      {
        graphic.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
        graphic.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        graphic.SmoothingMode = DrawingMode;

        lock (CoverImageLock)
        {
          // A disabled control shows NoCover even when a cover is loaded; the result is then
          // turned into the disabled variant below.
          var showCover = mCoverImage != null && Enabled;

          if (showCover)
          {
            graphic.DrawImage(mCoverImage, 0, 0, Width, Height);
          }
          else
          {
            var portHasImage = imgNoCover != null;

            if (portHasImage)
            {
              graphic.DrawImage(imgNoCover, 0, 0, Width, Height);
            }
          }
        }
      }
      finally
      {
        var newImageIsInvalid = graphic != null;

        if (newImageIsInvalid)
        {
          graphic.Dispose();
        }
      }

      var isDisabled = ! Enabled;

      if (isDisabled)
      {
        // The cached bitmap is replaced by the result of Drawing.GetImageDisabled.
        mRenderedImage = Drawing.GetImageDisabled(mRenderedImage);
      }
    }

    /// <summary>Handles the <see cref="E:Resize" /> event.</summary>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    protected override void OnResize(EventArgs e)
    {
      if (base.DesignMode)
      {
        base.OnResize(e);

        return;
      }

      base.OnResize(e);

      RefreshControl();
    }

    /// <summary>Handles the <see cref="E:MouseDown" /> event.</summary>
    /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      // Only a left press that is not already active is handled.
      if (e.Button != MouseButtons.Left || mIsPressed)
      {
        return;
      }

      mIsPressed = true;

      // mIsPressed is already set, so the matching mouse up still clears it even when nothing is
      // sent here.
      var noOutput = mIsTestMode || ControlValueChanged == null || mConnectionProperties == null;

      if (noOutput)
      {
        return;
      }

      // Sending requires exactly three connections and a non-blank last connection string.
      var isEmptyThirdConnection = mConnectionProperties.Count != 3 ||
                                   string.IsNullOrWhiteSpace(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString);

      if (isEmptyThirdConnection)
      {
        return;
      }

      ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString, true));
    }

    /// <summary>Handles the <see cref="E:MouseUp" /> event.</summary>
    /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left || !mIsPressed)
      {
        return;
      }

      var clicked = false;

      var canSendValue = !mIsTestMode && ControlValueChanged != null && mConnectionProperties != null;

      if (canSendValue)
      {
        var hasThirdConnection = mConnectionProperties.Count == 3 &&
                                 !string.IsNullOrWhiteSpace(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString);

        if (hasThirdConnection)
        {
          ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString, false));

          clicked = true;
        }
      }

      mIsPressed = false;

      // Refresh repaints synchronously before any screen switch.
      Refresh();

      // The screen switch does not depend on connections or test mode.
      var destinationScreenIsSet = !string.IsNullOrEmpty(mDestinationScreen) && base.ScreenViewer != null;

      if (destinationScreenIsSet)
      {
        base.ScreenViewer.SetScreenDestination(mDestinationScreen);

        clicked = true;
      }

      // The sound plays only when a value was sent or a screen switch was requested.
      if (PlayAudioOnClick & clicked)
      {
        Sound.PlaySound();
      }
    }

    /// <summary>Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/> and its child controls and optionally releases the managed resources.</summary>
    /// <param name="disposing">
    /// <see langword="true"/> to release both managed and unmanaged resources; <see langword="false"/> to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
      // An already disposed control only passes the call on to the base class.
      var isDisposed = this.IsDisposed;

      if (isDisposed)
      {
        base.Dispose(disposing);

        return;
      }

      if (disposing)
      {
        // Threads are stopped before images are released.
        StopRefreshThread();

        if (mRenderedImage != null)
        {
          mRenderedImage.Dispose();

          mRenderedImage = null;
        }

        // Setting the event to null detaches every subscriber.
        ControlValueChanged = null;

        var visibilitySet = mVisibility != null;

        if (visibilitySet)
        {
          mVisibility.ControlsVisibility -= OnVisibilityChanged;

          mVisibility.Dispose();

          mVisibility = null;
        }

        // No redraw is requested during disposal.
        ReleaseImage(false);
      }

      base.Dispose(disposing);
    }
  }
}
