/*
 * Draws a round dial control that turns the angle of a mouse drag around its centre into a number
 * between Minimum and Maximum, while a press in the centre raises its own event instead. Painting
 * layers three cached bitmaps: a ring image, a control image holding the centre picture with the
 * ring drawn over it, and a tracker image rotated to the current angle. Property setters and input
 * handlers set dirty flags, and OnPaint uses them to decide which bitmaps to rebuild. A drag
 * raises ValueChanging on each change and ValueChanged on release, after which a background thread
 * fades the tracker out and asks the UI thread to repaint through BeginInvoke.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard {
    using NORREFEN.SelraTor.Controls.ResourceManager;
    using NORREFEN.SelraTor.ScreenDesigner.Controls;
    using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;
    using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Threading;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// The serializable state is the scale range, value, drawing mode, ring type, mode colour,
    /// audio flag and active mode; cached images, drag flags, the fade thread and the derived
    /// angles are marked NonSerialized. mScaleAngle is the sweep of the scale in degrees, so 340
    /// leaves a 20 degree gap at the bottom.
    /// </summary>
    [Category("General"),
    Designer(typeof(ControlDesigner)),
    ToolboxBitmap(typeof(Slider), "Slider.ico")]
    [Serializable]
    public class ColorRing : UserControl, IDisposable {
        // Fields
        [NonSerialized]
        private int mScaleAngle = 340;
        /// <summary>
        /// mMinimum and mMaximum bound mValue through ClampValue, and the Maximum and Minimum
        /// setters both require Maximum to be greater than Minimum.
        /// </summary>
        private float mMaximum = 100f;
        private SmoothingMode mDrawingMode = SmoothingMode.AntiAlias;
        private ColorRingType mColorRingType = ColorRingType.RGB;
        /// <summary>
        /// Besides the clamped range, mValue can hold -1, which marks the off position below the
        /// scale for ring types other than Brightness.
        /// </summary>
        private double mValue = 100.0;
        /// <summary>
        /// Filled behind the centre picture only while mActiveMode is set, and skipped when it
        /// equals Color.Empty.
        /// </summary>
        private Color mModeColor = Color.FromArgb(0xff, 0xac, 0x1b);
        private bool mPlayAudioOnClick = true;
        [NonSerialized]
        private int mGapAngle;
        [NonSerialized]
        private int mStartAngle;
        [NonSerialized]
        private Image mControlImage;
        [NonSerialized]
        private Image mRingImage;
        [NonSerialized]
        private Image mTrackerImage;
        [NonSerialized]
        private bool mPressed;
        [NonSerialized]
        private bool mControlChanged;
        [NonSerialized]
        private bool mRingChanged;
        [NonSerialized]
        private bool mTrackerChanged;
        [NonSerialized]
        private Thread mFadingThread;
        [NonSerialized]
        private float mTrackerOpacity;
        [NonSerialized]
        private bool mTracking;
        [NonSerialized]
        private double mTrackerAngle;
        private float mMinimum;
        private bool mActiveMode;
        /// <summary>
        /// Shared by every instance and drawn with its base at the ring's top edge before being
        /// rotated into place.
        /// </summary>
        private static Image rgbTracker = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Tracker;

        // Events
        public event EventHandler<bool> PressedStateChanged;

        /// <summary>
        /// Raised with true when a drag on the ring starts and with false when it ends on mouse up.
        /// </summary>
        public event EventHandler<bool> TrackerStateChanged;

        /// <summary>
        /// Raised once per drag on mouse up with the final value, whether or not the last point
        /// changed it.
        /// </summary>
        public event EventHandler<double> ValueChanged;

        /// <summary>
        /// Raised during a drag only for moves that change the value.
        /// </summary>
        public event EventHandler<double> ValueChanging;

        // Methods
        public ColorRing() {
            // InitializeSize runs between the style calls and sets a 124 by 124 size; OnResize
            // then snaps it to the size of the ring artwork.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.InitializeSize();
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.StandardDoubleClick, true);
            this.SetStyle(ControlStyles.Selectable, true);
            // The gap and start angle must be derived here because the fields are not serialized
            // and depend only on mScaleAngle.
            this.mGapAngle = 360 - this.mScaleAngle;
            this.mStartAngle = this.mGapAngle / 2;
        }

        /// <summary>
        /// Drops the ring and control layers so the next paint rebuilds both from the current
        /// settings; the tracker layer is kept.
        /// </summary>
        internal void ResetImages() {
            if (this.mRingImage != null) {
                this.mRingImage.Dispose();
                this.mRingImage = null;
            }
            if (this.mControlImage != null) {
                this.mControlImage.Dispose();
                this.mControlImage = null;
            }
            this.Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e) {
            if (this.DesignMode) {
                return;
            }
            base.OnEnabledChanged(e);
            // All three layers are flagged because each Draw method swaps in a disabled-looking
            // copy of its bitmap when Enabled is false.
            this.mControlChanged = true;
            this.mRingChanged = true;
            this.mTrackerChanged = true;
            this.Invalidate();
        }

        /// <summary>
        /// Layers are drawn bottom to top: the control image, which already contains the ring, then
        /// the tracker.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            if (this.Width <= 0 || this.Height <= 0) {
                return;
            }
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = this.mDrawingMode;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            // The ring must be rebuilt before the control image, because DrawControlImage copies
            // mRingImage into the control layer.
            if (this.mRingImage == null || this.mRingChanged) {
                this.DrawRingImage();
            }
            if (this.mControlImage == null || this.mControlChanged) {
                this.DrawControlImage();
            }
            if (this.mControlImage != null) {
                graphics.DrawImage(this.mControlImage, 0, 0, this.mControlImage.Width, this.mControlImage.Height);
            }
            if (this.mTrackerImage == null || this.mTrackerChanged) {
                this.DrawTracker();
                // The tracker flag is cleared here, but the control and ring flags only at the
                // end, after both layers have been rebuilt.
                this.mTrackerChanged = false;
            }
            if (this.mTrackerImage != null) {
                graphics.DrawImage(this.mTrackerImage, 0, 0, this.mTrackerImage.Width, this.mTrackerImage.Height);
            }
            this.mControlChanged = false;
            this.mRingChanged = false;
        }

        /// <summary>
        /// Builds the layer that holds the centre picture, chosen by ring type and active mode,
        /// with the ring image drawn over it.
        /// </summary>
        private void DrawControlImage() {
            if (this.Width <= 0 || this.Height <= 0) {
                return;
            }
            if (this.mControlImage != null) {
                this.mControlImage.Dispose();
            }
            this.mControlImage = new Bitmap(this.Width, this.Height, PixelFormat.Format32bppPArgb);
            using (Graphics graphics = Graphics.FromImage(this.mControlImage)) {
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.SmoothingMode = this.mDrawingMode;
                Image image = null;
                // RGB and RGBW share the same pictures; for any other ring type no centre picture
                // is drawn and the layer holds only the ring.
                if (this.mColorRingType == ColorRingType.RGB || this.mColorRingType == ColorRingType.RGBW) {
                    if (this.mActiveMode) {
                        image = DrawingSettings.GeneralImages.RGBControllerRandomActive;
                    }
                    else {
                        image = DrawingSettings.GeneralImages.RGBControllerRandom;
                    }
                }
                else if (this.mColorRingType == ColorRingType.Brightness) {
                    if (this.mActiveMode) {
                        image = DrawingSettings.GeneralImages.RGBControllerOnActive;
                    }
                    else {
                        image = DrawingSettings.GeneralImages.RGBControllerOn;
                    }
                }
                if (image != null) {
                    // Centres the picture in the client area; for a 124 pixel control and a 70
                    // pixel picture, the offset is (124 - 70) / 2 = 27.
                    int imageLeft = (this.Width - image.Width) / 2;
                    int imageTop = (this.Height - image.Height) / 2;
                    // In active mode the mode colour fills an ellipse of the picture's bounds
                    // behind it, so it shows through the picture's transparent areas.
                    if (this.mActiveMode && this.mModeColor != Color.Empty) {
                        using (SolidBrush brush = new SolidBrush(this.mModeColor)) {
                            graphics.FillEllipse(brush, new Rectangle(imageLeft, imageTop, image.Width, image.Height));
                        }
                    }
                    graphics.DrawImage(image, imageLeft, imageTop, image.Width, image.Height);
                    image.Dispose();
                    image = null;
                }
                if (this.mRingImage != null) {
                    graphics.DrawImage(this.mRingImage, 0, 0, this.mRingImage.Width, this.mRingImage.Height);
                }
            }
            if (!this.Enabled) {
                this.mControlImage = Drawing.GetImageDisabled(this.mControlImage);
            }
        }

        /// <summary>
        /// Renders the ring artwork for the current ring type centred in the client area onto a
        /// bitmap the size of the control.
        /// </summary>
        private void DrawRingImage() {
            if (this.Width <= 0 || this.Height <= 0) {
                return;
            }
            if (this.mRingImage != null) {
                this.mRingImage.Dispose();
            }
            this.mRingImage = new Bitmap(this.Width, this.Height, PixelFormat.Format32bppPArgb);
            using (Graphics graphics = Graphics.FromImage(this.mRingImage)) {
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.SmoothingMode = this.mDrawingMode;
                Image image = null;
                if (this.mColorRingType == ColorRingType.RGB || this.mColorRingType == ColorRingType.RGBW) {
                    image = DrawingSettings.GeneralImages.RGBControllerRGBW;
                }
                else if (this.mColorRingType == ColorRingType.Brightness) {
                    image = DrawingSettings.GeneralImages.RGBControllerBrightness;
                }
                if (image != null) {
                    Drawing.DrawImage(graphics, image, this.ClientRectangle, ContentAlignment.MiddleCenter);
                    image.Dispose();
                    image = null;
                }
            }
        }

        /// <summary>
        /// With no tracker art, zero opacity or a NaN angle, the layer is disposed and left null,
        /// so OnPaint draws no tracker.
        /// </summary>
        private void DrawTracker() {
            if (rgbTracker == null || this.mTrackerOpacity == 0f || double.IsNaN(this.mTrackerAngle)) {
                if (this.mTrackerImage != null) {
                    this.mTrackerImage.Dispose();
                }
                this.mTrackerImage = null;
                return;
            }
            if (this.mTrackerImage != null) {
                this.mTrackerImage.Dispose();
            }
            this.mTrackerImage = new Bitmap(this.Width, this.Height, PixelFormat.Format32bppPArgb);
            using (Graphics graphics = Graphics.FromImage(this.mTrackerImage)) {
                graphics.SmoothingMode = this.mDrawingMode;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                int centerX = this.Width / 2;
                int centerY = this.Height / 2;
                // Moving the origin to the centre lets the rotation turn the tracker around the
                // middle of the dial.
                graphics.TranslateTransform((float)centerX, (float)centerY);
                // The fade can leave opacity slightly below zero, which passes the zero check
                // above; this test then leaves the layer blank.
                if (this.mTrackerOpacity > 0f) {
                    // The tracker art points up, which is 180 degrees in the angle scheme, so
                    // subtracting 180 makes an angle of 180 draw it unrotated at the top.
                    graphics.RotateTransform(((float)this.mTrackerAngle) - 180f);
                    using (Image image = Drawing.SetImageOpacity(rgbTracker, this.mTrackerOpacity)) {
                        // Draws the art centred horizontally with its top one pixel below the
                        // control's top edge.
                        graphics.DrawImage(image, -image.Width / 2, -centerY + 1, image.Width, image.Height);
                    }
                    graphics.ResetTransform();
                }
            }
            if (!this.Enabled) {
                this.mTrackerImage = Drawing.GetImageDisabled(this.mTrackerImage);
            }
        }

        /// <summary>
        /// A left press inside the 35 pixel centre circle is a click that toggles mode; a press
        /// anywhere else starts a drag on the ring.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            if (e.Button != MouseButtons.Left || this.mPressed) {
                return;
            }
            this.mPressed = true;
            this.mTracking = false;
            if (IsInCircle(this.ClientRectangle, e.Location, 35)) {
                EventHandler<bool> eventHandler = this.PressedStateChanged;
                if (eventHandler != null) {
                    // Passes the toggled mode, but mActiveMode itself is left unchanged; handlers
                    // can apply it through ActiveMode.
                    eventHandler(this, !this.mActiveMode);
                }
                if (this.mPlayAudioOnClick) {
                    Sound.PlaySound();
                }
                // mTracking stays false, so the move and up handlers change no value for a centre
                // click.
                return;
            }
            // A running fade is stopped so it does not lower the opacity that is reset to fully
            // visible below.
            if (this.mFadingThread != null) {
                this.mFadingThread.Abort();
                this.mFadingThread = null;
            }
            EventHandler<bool> trackerStateChanged = this.TrackerStateChanged;
            if (trackerStateChanged != null) {
                trackerStateChanged(this, true);
            }
            this.mTrackerOpacity = 1f;
            this.mTracking = true;
            // The first point of the drag already sets the value, but ValueChanging is not raised
            // for it.
            if (this.SetValueFromPoint(e.Location)) {
                this.mTrackerChanged = true;
                this.Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            if (!this.mPressed || !this.mTracking) {
                return;
            }
            if (this.SetValueFromPoint(e.Location)) {
                EventHandler<double> valueChanging = this.ValueChanging;
                if (valueChanging != null) {
                    valueChanging(this, this.mValue);
                }
                this.mTrackerChanged = true;
                // Refresh paints at once instead of waiting, so the tracker follows the pointer
                // during the drag.
                this.Refresh();
            }
        }

        /// <summary>
        /// Only the left button release that matches a press ends it; the final point is applied
        /// before ValueChanged fires.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            if (e.Button != MouseButtons.Left || !this.mPressed) {
                return;
            }
            this.mPressed = false;
            if (this.mTracking) {
                if (this.SetValueFromPoint(e.Location)) {
                    this.mTrackerChanged = true;
                    this.Invalidate();
                }
                EventHandler<double> valueChanged = this.ValueChanged;
                if (valueChanged != null) {
                    valueChanged(this, this.mValue);
                }
                EventHandler<bool> trackerStateChanged = this.TrackerStateChanged;
                if (trackerStateChanged != null) {
                    trackerStateChanged(this, false);
                }
                if (this.mFadingThread == null) {
                    this.mFadingThread = new Thread(new ParameterizedThreadStart(this.FadeTracker));
                    this.mFadingThread.Name = "Color Ring Fading Thread - " + this.Name;
                    // The 400 tick delay keeps the tracker fully visible for about 20 seconds
                    // before it fades.
                    this.mFadingThread.Start(400);
                }
            }
            this.mTracking = false;
        }

        /// <summary>
        /// Counts down the given number of 50 ms ticks, then lowers opacity by 0.05 per tick until
        /// it is no longer positive. With 400, about 401 ticks pass before fading starts, and about
        /// 20 more ticks fade it out; with 0, fading starts after the first tick.
        /// </summary>
        private void FadeTracker(object e) {
            try {
                if (!(e is int)) {
                    return;
                }
                int num = (int)e;
                while (this.mTrackerOpacity > 0f) {
                    num--;
                    Thread.Sleep(50);
                    if (num < 0) {
                        this.mTrackerOpacity -= 0.05f;
                        if (this.IsHandleCreated) {
                            // Repaints go through BeginInvoke because this runs on the background
                            // thread and the control can only be painted on its UI thread.
                            this.BeginInvoke(new Action(this.RefreshTracker));
                        }
                    }
                }
            }
            finally {
                // Clearing the field in finally lets later releases and setters start a new fade
                // even if this one ended early.
                this.mFadingThread = null;
            }
        }

        /// <summary>
        /// Marshals itself onto the UI thread when needed, then flags the tracker layer and paints
        /// at once.
        /// </summary>
        private void RefreshTracker() {
            if (this.InvokeRequired) {
                this.BeginInvoke(new Action(this.RefreshTracker));
                return;
            }
            this.mTrackerChanged = true;
            this.Refresh();
        }

        protected override void OnResize(EventArgs e) {
            this.mControlChanged = true;
            this.mTrackerChanged = true;
            // The control's size is pinned to the ring artwork's size, so any other size set by
            // the designer or layout is replaced.
            this.Size = new Size(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.RGBControllerRGBW.Width, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.RGBControllerRGBW.Height);
            base.OnResize(e);
        }

        /// <summary>
        /// Limits a value to the range from Minimum to Maximum. A NaN passes through unchanged,
        /// because both comparisons are false.
        /// </summary>
        private double ClampValue(double e) {
            if (e < this.mMinimum) {
                e = this.mMinimum;
            }
            if (e > this.mMaximum) {
                e = this.mMaximum;
            }
            return e;
        }

        /// <summary>
        /// Turns a point into an angle using the arctangent of the slope from the centre, then maps
        /// the angle onto the value range. Returns true only if mValue changed; mTrackerAngle is
        /// updated either way.
        /// </summary>
        private bool SetValueFromPoint(Point e) {
            if (this.Width <= 0 || this.Height <= 0) {
                return false;
            }
            double mValue = this.mValue;
            // The centre uses integer division, so a 124 pixel control has its centre at 62.
            PointF ef = new PointF((float)(this.Width / 2), (float)(this.Height / 2));
            if (e.X > ef.X) {
                // For points right of the centre the arctangent lies between -90 and 90 degrees,
                // and adding 270 gives 180 to 360. For example, a point straight right gives 0, so
                // 270.
                this.mTrackerAngle = ((double)(e.Y - ef.Y)) / ((double)(e.X - ef.X));
                this.mTrackerAngle = Math.Atan(this.mTrackerAngle);
                // 57.29577951308232 is 180 divided by pi, which converts radians to degrees.
                this.mTrackerAngle = 270d + (this.mTrackerAngle * 57.29577951308232);
            }
            else {
                // Points left of or straight above or below the centre map to 0 to 180. Straight
                // below gives a negative over zero, so -90 and then 0; the exact centre gives 0/0,
                // which makes the angle NaN.
                this.mTrackerAngle = ((double)(ef.Y - e.Y)) / ((double)(ef.X - e.X));
                this.mTrackerAngle = Math.Atan(this.mTrackerAngle);
                this.mTrackerAngle = 90d + (this.mTrackerAngle * 57.29577951308232);
            }
            bool offPosition = false;
            if (this.mColorRingType != ColorRingType.Brightness) {
                // With a start angle of 10, angles under 5 or over 355 snap to the off position,
                // value -1. Angles from 5 to 10 and from 350 to 355 clamp to the scale ends
                // instead.
                int offRange = this.mStartAngle / 2;
                if (this.mTrackerAngle < offRange || this.mTrackerAngle > this.mScaleAngle + this.mStartAngle + offRange) {
                    offPosition = true;
                    this.mTrackerAngle = 0d;
                    this.mValue = -1d;
                }
            }
            if (!offPosition) {
                if (this.mTrackerAngle < this.mStartAngle) {
                    this.mTrackerAngle = this.mStartAngle;
                    this.mValue = this.mMinimum;
                }
                else if (this.mTrackerAngle > this.mScaleAngle + this.mStartAngle) {
                    this.mTrackerAngle = this.mScaleAngle + this.mStartAngle;
                    this.mValue = this.mMaximum;
                }
                else {
                    // Linear map from angle to value: with a range of 0 to 100, an angle of 180
                    // gives 100 / 340 * (180 - 10) + 0 = 50.
                    this.mValue = this.ClampValue((this.mMaximum - this.mMinimum) / this.mScaleAngle * (this.mTrackerAngle - this.mStartAngle) + this.mMinimum);
                }
            }
            return mValue != this.mValue;
        }

        /// <summary>
        /// Inverse of the map in SetValueFromPoint: a value of 50 on a range of 0 to 100 gives 340
        /// / 100 * 50 + 10 = 180. Values outside the range, including -1, map to 360, so the
        /// tracker is drawn at the bottom in the gap.
        /// </summary>
        private void SetTrackerAngle(double e) {
            if ((e > this.mMaximum) || (e < this.mMinimum)) {
                this.mTrackerAngle = 360.0;
            }
            else {
                this.mTrackerAngle = (this.mScaleAngle / (this.mMaximum - this.mMinimum)) * (e - this.mMinimum) + this.mStartAngle;
            }
        }

        /// <summary>
        /// Measures from the centre of bounds' width and height, ignoring its X and Y. For 124 by
        /// 124 bounds, point (80, 90) is offset (18, 28), and 324 + 784 = 1108 is at most 35 * 35 =
        /// 1225, so it is inside. A point at (0, 0) is always reported outside.
        /// </summary>
        private static bool IsInCircle(Rectangle bounds, Point location, int radius) {
            if (radius < 0 || location == Point.Empty) {
                return false;
            }
            Point fromCenter = new Point(location.X - (bounds.Width / 2), location.Y - (bounds.Height / 2));
            return ((fromCenter.X * fromCenter.X) + (fromCenter.Y * fromCenter.Y)) <= (radius * radius);
        }

        /// <summary>
        /// Restarts the fade with no delay, so the tracker starts fading after the first 50 ms
        /// tick.
        /// </summary>
        public void HideTracker() {
            if (this.mFadingThread != null) {
                this.mFadingThread.Abort();
                this.mFadingThread = null;
            }
            this.mFadingThread = new Thread(new ParameterizedThreadStart(this.FadeTracker));
            this.mFadingThread.Name = "Color Ring Fading Thread - " + this.Name;
            this.mFadingThread.Start(0);
            this.mTrackerChanged = true;
            this.Invalidate();
        }

        /// <summary>
        /// Sets the value without raising events. -1 is kept as the off position except for
        /// Brightness rings, where it is clamped; the control repaints only while the tracker is
        /// visible.
        /// </summary>
        internal void SetValue(double value) {
            if (value == -1.0 && this.mColorRingType != ColorRingType.Brightness) {
                this.mValue = value;
            }
            else {
                this.mValue = this.ClampValue(value);
            }
            this.SetTrackerAngle(this.mValue);
            if (this.ShowTracker) {
                this.mTrackerChanged = true;
                this.Invalidate();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (this.mControlImage != null) {
                    this.mControlImage.Dispose();
                    this.mControlImage = null;
                }
                if (this.mRingImage != null) {
                    this.mRingImage.Dispose();
                    this.mRingImage = null;
                }
                if (this.mTrackerImage != null) {
                    this.mTrackerImage.Dispose();
                    this.mTrackerImage = null;
                }
                if (this.mFadingThread != null) {
                    this.mFadingThread.Abort();
                    this.mFadingThread = null;
                }
                // Clearing the event fields releases the references this control holds to its
                // subscribers.
                this.ValueChanged = null;
                this.ValueChanging = null;
                this.PressedStateChanged = null;
                this.TrackerStateChanged = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeSize() {
            this.Size = new Size(124, 0x7c);
        }

        // Properties
        [DefaultValue(typeof(SmoothingMode), "AntiAlias"), Description("Get or sets drawing mode."), Category("Appearance"), ControlUserMode(ControlUserModes.Default)]
        public SmoothingMode DrawingMode {
            get {
                return this.mDrawingMode;
            }
            set {
                if (this.mDrawingMode != value) {
                    this.mControlChanged = true;
                    this.mRingChanged = true;
                    this.mTrackerChanged = true;
                    this.Invalidate();
                }
                // Invalid is stored as Default so that OnPaint and the Draw methods never assign
                // Invalid to a Graphics, which does not accept it.
                this.mDrawingMode = (value == SmoothingMode.Invalid) ? SmoothingMode.Default : value;
            }
        }

        [DefaultValue(typeof(ColorRingType), "RGB"), Category("Appearance"), ControlUserMode(ControlUserModes.Default), Description("Get or sets the color ring type.")]
        public ColorRingType ColorRingType {
            get {
                return this.mColorRingType;
            }
            set {
                // Switching ring type changes both the ring and the centre artwork, so both layers
                // are rebuilt.
                if (this.mColorRingType != value) {
                    this.mColorRingType = value;
                    this.mControlChanged = true;
                    this.mRingChanged = true;
                    this.Invalidate();
                }
            }
        }

        [Category("Appearance"), ControlUserMode(ControlUserModes.Default), DefaultValue(typeof(bool), "False"), Description("Get or sets the mode of color ring.")]
        public bool ActiveMode {
            get {
                return this.mActiveMode;
            }
            set {
                // Only the centre picture and the mode colour fill depend on active mode, so only
                // the control layer is rebuilt.
                bool changed = !(this.mActiveMode == value);
                this.mActiveMode = value;
                if (!changed) {
                    return;
                }
                this.mControlChanged = true;
                this.Invalidate();
            }
        }

        [ControlUserMode(ControlUserModes.Default), Description("Get or sets the maximum value of scale."), DefaultValue(typeof(float), "100"), Category("Data")]
        public float Maximum {
            get {
                return this.mMaximum;
            }
            set {
                // The new maximum must stay above Minimum, or the setter throws and leaves every
                // field unchanged; on success the value moves to the new maximum.
                if (this.mMaximum != value) {
                    if (value <= this.mMinimum) {
                        throw new ArgumentException("Value assigned is greater than or equal to the minimum property.");
                    }
                    this.mMaximum = value;
                    this.mValue = this.mMaximum;
                    this.mControlChanged = true;
                    this.mTrackerChanged = true;
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(typeof(float), "0"), ControlUserMode(ControlUserModes.Default), Category("Data"), Description("Get or sets the minimum value of scale.")]
        public float Minimum {
            get {
                return this.mMinimum;
            }
            set {
                // The new minimum must stay below Maximum, or the setter throws and leaves every
                // field unchanged.
                if (this.mMinimum != value) {
                    if (this.mMaximum <= value) {
                        throw new ArgumentException("Value assigned is less than or equal to the maximum property.");
                    }
                    this.mMinimum = value;
                    this.mValue = this.mMaximum;
                    this.mControlChanged = true;
                    this.mTrackerChanged = true;
                    this.Invalidate();
                }
            }
        }

        [ControlUserMode(ControlUserModes.Default), Description("Get or sets whether the sound will play on click."), DefaultValue(typeof(bool), "True"), Category("Behavior")]
        public bool PlayAudioOnClick {
            get {
                return this.mPlayAudioOnClick;
            }
            set {
                if (this.mPlayAudioOnClick != value) {
                    this.mPlayAudioOnClick = value;
                }
            }
        }

        /// <summary>
        /// Builds the ring layer on first access if no paint has created it yet, so callers in the
        /// assembly can read it before the control is shown.
        /// </summary>
        internal Image RingImage {
            get {
                if (this.mRingImage == null) {
                    this.DrawRingImage();
                }
                return this.mRingImage;
            }
        }

        /// <summary>
        /// True while opacity is above zero, including while the tracker is fading.
        /// </summary>
        internal bool ShowTracker {
            get {
                return (this.mTrackerOpacity > 0f);
            }
            set {
                // Setting false leaves the opacity as it is. Either way, a fade with the 400 tick
                // delay starts unless one is already running.
                if (value) {
                    this.mTrackerOpacity = 1f;
                }
                if (this.mFadingThread == null) {
                    this.mFadingThread = new Thread(new ParameterizedThreadStart(this.FadeTracker));
                    this.mFadingThread.Name = "Color Ring Fading Thread - " + this.Name;
                    this.mFadingThread.Start(400);
                }
                this.mTrackerChanged = true;
                this.Invalidate();
            }
        }

        internal Color ModeColor {
            // Repaints at once only in active mode, because the colour is drawn only then;
            // otherwise the flag waits for the next paint.
            set {
                if (this.mModeColor != value) {
                    this.mModeColor = value;
                    this.mControlChanged = true;
                    if (this.mActiveMode) {
                        this.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike SetValue, this setter keeps -1 for every ring type. It returns early when the
        /// value is unchanged, so no fade is restarted.
        /// </summary>
        public double Value {
            get {
                return this.mValue;
            }
            set {
                if (this.mValue == value) {
                    return;
                }
                if (value == -1.0) {
                    this.mValue = -1.0;
                }
                else {
                    this.mValue = this.ClampValue(value);
                }
                this.SetTrackerAngle(this.mValue);
                // Before the handle exists, the tracker is neither shown nor given a fade thread,
                // since BeginInvoke needs a handle. Afterwards, any running fade is stopped and a
                // new 400 tick fade starts.
                if (this.IsHandleCreated) {
                    this.mTrackerOpacity = 1f;
                    if (this.mFadingThread != null) {
                        this.mFadingThread.Abort();
                        this.mFadingThread = null;
                    }
                    this.mFadingThread = new Thread(new ParameterizedThreadStart(this.FadeTracker));
                    this.mFadingThread.Name = "Color Ring Fading Thread - " + this.Name;
                    this.mFadingThread.Start(400);
                }
                this.mTrackerChanged = true;
                this.Invalidate();
            }
        }
    }
}
