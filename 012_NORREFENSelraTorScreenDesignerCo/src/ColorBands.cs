/*
 * A Windows Forms control that draws a vertical stack of _colorFreq image bands, each inside a
 * frame; a left click selects a band, and a tracker marker can be placed on the selected band.
 * Drawing is cached: setters and events set the DrawBackground and _drawMask flags and invalidate,
 * and OnPaint then rebuilds one bitmap the size of the control through UpdateBackground.
 * UpdateBackground first rebuilds the frame mask and the active frame, then draws the band images,
 * the mask, the active frame and the tracker on top of each other. The frame source images are
 * made in ResetBackground from a resource recoloured with _borderColor and _activeColor.
 * ResetBackground must run before any sizing or hit testing, because those read
 * _imageColorBand.Height. OnResize fixes the control's height from the band count and the frame
 * height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

using NORREFEN.SelraTor.ScreenDesigner.Controls;


namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public class ColorBands: System.Windows.Forms.UserControl
    {
        // Prime fields
        [NonSerialized]
        private int _colorFreq = 4;

        /// <summary>
        /// Dirty flag meaning the frame mask and the active frame must be rebuilt. OnPaint clears
        /// it only after a background bitmap has actually been drawn.
        /// </summary>
        [NonSerialized]
        private bool _drawMask = true;

        /// <summary>
        /// -1 means no selection. The setter accepts any value, but UpdateBackground draws the
        /// active frame and the tracker only for values from 0 to _colorFreq - 1.
        /// </summary>
        private int _activeColorBand = -1;
        private SmoothingMode _drawingMode = SmoothingMode.AntiAlias;
        private bool _playAudioOnClick = true;
        /// <summary>
        /// -1 hides the tracker. Only values from 0 to 100 inclusive are drawn, as a percentage of
        /// the active frame's inner width.
        /// </summary>
        private double _trackerPosition = -1;
        /// <summary>
        /// Fill colour for a band slot whose image is null.
        /// </summary>
        [NonSerialized]
        private Color _emptyColor = Color.FromArgb(20, 20, 20);

        // The Events
        public event EventHandler<Events.SelectedIndexChangedEventArgs> SelectedColorBandChanged;

        /// <summary>
        /// Gets or sets the active color band index. Returns -1 if there is no active band.
        /// </summary>
        public int SelectedColorBandIndex
        {
            get { return _activeColorBand; }
            // A change made here does not raise SelectedColorBandChanged; only OnMouseDown raises
            // it.
            set
            {
                if (_activeColorBand != value)
                {
                    _activeColorBand = value;
                    DrawBackground = true;
                    _drawMask = true;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Set by most state changes. OnPaint then regenerates _bmpControlBackground instead of
        /// reusing the cached bitmap.
        /// </summary>
        [NonSerialized]
        private bool DrawBackground = true;
        /// <summary>
        /// Static, so all instances share one tracker image, and Dispose does not touch it.
        /// </summary>
        private static Image _bmpTracker = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.RGBControllerBandTracker;

        /// <summary>
        /// LeftMargin applies on both sides. Band i starts at y = TopMargin + i * (frame height +
        /// GapVertical).
        /// </summary>
        public const int LeftMargin = 5;
        public const int TopMargin = 5;
        public const int GapVertical = 15;


        /// <summary>
        /// Get or sets drawing mode.
        /// </summary>
        [Category("Appearance"), Description("Get or sets drawing mode."), DefaultValue(typeof(SmoothingMode), "AntiAlias")]
        [NORREFEN.SelraTor.ScreenDesigner.Controls.ControlUserMode(NORREFEN.SelraTor.ScreenDesigner.Controls.ControlUserModes.Advanced)]
        public SmoothingMode DrawingMode
        {
            get { return _drawingMode; }
            set
            {
                // Despite its name, oldValue is true when the value is unchanged. The flags are
                // set either way, but the control is invalidated only on a real change.
                bool oldValue = _drawingMode == value;

                // Invalid is mapped to Default, because assigning SmoothingMode.Invalid to a
                // Graphics object throws.
                _drawingMode = value == SmoothingMode.Invalid ? SmoothingMode.Default : value;
                DrawBackground = true;
                _drawMask = true;

                if (!oldValue)
                    this.Invalidate();
            }
        }



        /// <summary>
        /// Get or sets whether the sound will play on click.
        /// </summary>
        [Category("Behavior"), Description("Get or sets whether the sound will play on click."), DefaultValue(typeof(bool), "True")]
        [NORREFEN.SelraTor.ScreenDesigner.Controls.ControlUserMode(NORREFEN.SelraTor.ScreenDesigner.Controls.ControlUserModes.Advanced)]
        public bool PlayAudioOnClick
        {
            get { return _playAudioOnClick; }
            set
            {
                // The value is written only when it differs, which ends up the same as a plain
                // assignment. Nothing is redrawn, because the flag only affects OnMouseDown.
                bool oldValue = _playAudioOnClick == value;

                if (!oldValue)
                    _playAudioOnClick = value;
            }
        }

        /// <summary>
        /// Get or sets the actual tracker position in percent.
        /// </summary>
        [Category("Behavior"), Description("Get or sets the actual tracker position in percent."), DefaultValue(typeof(bool), "True")]
        [NORREFEN.SelraTor.ScreenDesigner.Controls.ControlUserMode(NORREFEN.SelraTor.ScreenDesigner.Controls.ControlUserModes.Advanced)]
        public double TrackerPosition
        {
            get { return _trackerPosition; }
            set
            {
                // Exact double comparison, so assigning the same value skips the repaint.
                if (_trackerPosition == value)
                    return;

                _trackerPosition = value;
                // Only DrawBackground is set: the tracker is drawn onto the rebuilt background,
                // and the mask does not depend on it.
                DrawBackground = true;

                this.Invalidate();
            }
        }

        /// <summary>
        /// Creates an empty color band array.
        /// </summary>
        public ColorBands()
        {
            // Double buffering together with user and WM_PAINT-only painting lets OnPaint blit the
            // cached bitmap without flicker. ResizeRedraw repaints on every size change, and
            // Selectable lets the control take focus.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.StandardDoubleClick, true);
            this.SetStyle(ControlStyles.Selectable, true);

            // Reset
            ResetBackground();

            // No color bands attached yet :/
            _colorBandImages = new Image[this._colorFreq];
        }

        /// <summary>
        /// _imageColorBand is the frame recoloured with the border colour, used for the unselected
        /// bands; _activeFrame is the same frame recoloured with the active colour. ResetBackground
        /// replaces both.
        /// </summary>
        Image _imageColorBand, _activeFrame;

        [NonSerialized]
        private Image[] _colorBandImages;
        [NonSerialized]
        private Image _bmpControlBackground;
        [NonSerialized]
        private Image _colorBandsMask;

        internal Image ColorBandsMask
        {
            get
            {
                // Built lazily with index -1, which draws a border frame around every band.
                if (_colorBandsMask == null)
                    UpdateColorBandSelection(-1);

                return _colorBandsMask;
            }
        }

        /// <summary>
        /// Gets the active color band frame.
        /// </summary>
        internal Image ColorBandActiveFrame
        {
            get
            {
                if (_colorBandActiveFrame == null)
                    CreateActiveFrame();

                return _colorBandActiveFrame;
            }
        }


        /// <summary>
        /// Gets the mask element size.
        /// </summary>
        internal Size MaskElementSize
        {
            get
            {
                // Inner width of a band frame; for example, a control 200 wide gives 190.
                return new Size(this.Width - (LeftMargin * 2), _imageColorBand.Height);
            }
        }

        /// <summary>
        /// Resets the background color object if needed.
        /// </summary>
        internal void ResetBackground()
        {
            bool update = _imageColorBand != null;

            // The old recoloured image is disposed before it is replaced, so repeated resets do
            // not keep stale bitmaps alive.
            if (update)
            {
                _imageColorBand.Dispose();
                _imageColorBand = null;
            }

            _imageColorBand = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.RGBControllerFrame, NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.Replace, _borderColor, true);

            if (_activeFrame != null)
            {
                _activeFrame.Dispose();
                _activeFrame = null;
            }

            _activeFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetColorSubstitution(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.RGBControllerFrame, NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.Replace, _activeColor, true);

            // The derived images are dropped so the next paint rebuilds them from the new source
            // images.
            if (_colorBandsMask != null)
            {
                _colorBandsMask.Dispose();
                _colorBandsMask = null;
            }

            if (_colorBandActiveFrame != null)
            {
                _colorBandActiveFrame.Dispose();
                _colorBandActiveFrame = null;
            }

            _drawMask = true;
            DrawBackground = true;
            this.Invalidate();
        }



        /// <summary>
        /// Processes enabled state changes.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // In design mode the base handler, and with it the EnabledChanged event, is skipped,
            // but the control still repaints. UpdateBackground reads Enabled to decide whether to
            // grey the cache.
            if (!this.DesignMode)
                base.OnEnabledChanged(e);

            this._drawMask = true;
            this.DrawBackground = true;
            this.Invalidate();
        }

        [NonSerialized]
        Image _colorBandActiveFrame;

        /// <summary>
        /// Gets or sets the empty color.
        /// </summary>
        internal Color EmptyColor
        {
            get { return _emptyColor; }
            set
            {
                if (_emptyColor != value)
                {
                    _emptyColor = value;
                    this.DrawBackground = true;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// These colours are read only in ResetBackground, so a new value shows only after
        /// ResetBackground runs again.
        /// </summary>
        internal Color _activeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.RGBController.Active; // Gets or sets the active color frame
        internal Color _borderColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.RGBController.BorderColor; // Border color frame


        /// <summary>
        /// Paints the background.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Draw the bar
            if (this.Width > 0 &&
                this.Height > 0)
            {
                Graphics gCtrl = e.Graphics;
                gCtrl.SmoothingMode = _drawingMode;

                // A full rebuild happens when either flag is dirty or no cached bitmap exists yet.
                if (DrawBackground ||
                    _drawMask ||
                    _bmpControlBackground == null)
                    UpdateBackground();

                // UpdateBackground leaves this null only when the size is zero, which the outer
                // check already excludes.
                if (_bmpControlBackground != null)
                {
                    gCtrl.DrawImage(_bmpControlBackground, 0, 0, _bmpControlBackground.Width, _bmpControlBackground.Height);
                    _drawMask = false;
                }

                // Cleared even if no bitmap was drawn, so the next paint reuses the cache unless a
                // flag is set again.
                DrawBackground = false;
            }
        }

        private void UpdateBackground()
        {
            if (this.Width <= 0 ||
                this.Height <= 0)
                return;

            // The previous cache is disposed before a new bitmap the size of the control replaces
            // it.
            if (_bmpControlBackground != null)
                _bmpControlBackground.Dispose();

            _bmpControlBackground = new Bitmap(this.Width, this.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            using (Graphics gObj = Graphics.FromImage(_bmpControlBackground))
            {
                gObj.SmoothingMode = _drawingMode;
                gObj.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                gObj.InterpolationMode = InterpolationMode.NearestNeighbor;

                // Passing the current selection leaves the selected band without a border frame,
                // so the active frame drawn later is not overlaid by it.
                if (_drawMask ||
                    _colorBandsMask == null)
                    UpdateColorBandSelection(_activeColorBand);

                if (_drawMask ||
                    _colorBandActiveFrame == null)
                    CreateActiveFrame();

                int barWdh = this.Width - (LeftMargin * 2);

                using (SolidBrush brsEmpty = new SolidBrush(_emptyColor))
                    for (int i = 0; i < _colorFreq; i++)
                    {
                        // Band images are inset by 2 px on every side inside their frame. With a
                        // frame height of 30, band 1 is drawn at y = 5 + 1 * 45 + 2 = 52, and is
                        // 26 px high.
                        Image colorbandimg = GetColorBand(i);

                        if (colorbandimg != null)
                            gObj.DrawImage(colorbandimg, LeftMargin + 2, TopMargin + (i * (_imageColorBand.Height + GapVertical)) + 2, barWdh - 4, _imageColorBand.Height - 4);
                        else
                            gObj.FillRectangle(brsEmpty, LeftMargin + 2, TopMargin + (i * (_imageColorBand.Height + GapVertical)) + 2, barWdh - 4, _imageColorBand.Height - 4);
                    }

                // The mask is drawn after the bands, so the frames cover the 2 px border of each
                // band image.
                if (_colorBandsMask != null)
                    gObj.DrawImage(_colorBandsMask, 0, 0, _colorBandsMask.Width, _colorBandsMask.Height);

                if (_activeColorBand >= 0 && _activeColorBand < _colorFreq)
                {
                    if (_colorBandActiveFrame != null)
                        gObj.DrawImage(_colorBandActiveFrame, LeftMargin, TopMargin + (_activeColorBand * (_colorBandActiveFrame.Height + GapVertical)), _colorBandActiveFrame.Width, _colorBandActiveFrame.Height);

                    // The tracker is centred on LeftMargin + 3 + (frameWidth - 6) * pos / 100. For
                    // example, a frame 190 wide at 50 % puts its centre at 5 + 3 + 92 = 100.
                    // Vertically it is centred on the active frame.
                    if (_trackerPosition >= 0 &&
                        _trackerPosition <= 100)
                        gObj.DrawImage(_bmpTracker, LeftMargin + 3f - _bmpTracker.Width / 2f + ((_colorBandActiveFrame.Width - 6f) * (float)_trackerPosition / 100f),
                            TopMargin + (_activeColorBand * (_colorBandActiveFrame.Height + GapVertical)) + _colorBandActiveFrame.Height / 2f - _bmpTracker.Height / 2f,
                        _bmpTracker.Width, _bmpTracker.Height);
                }
            }

            // The disabled look is baked into the cached bitmap, so OnPaint only needs to blit it.
            if (!this.Enabled)
                _bmpControlBackground = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.GetImageDisabled(_bmpControlBackground);
        }

        /// <summary>
        /// Draws the active color band frame.
        /// </summary>
        private void CreateActiveFrame()
        {
            // The frame is stretched horizontally only: the 10 px left and right caps are copied
            // unscaled, and the single pixel column at x = 11 is stretched across the middle. A
            // control 200 wide gives a frame 190 wide with a middle 170 wide.
            if (_colorBandActiveFrame != null)
            {
                _colorBandActiveFrame.Dispose();
                _colorBandActiveFrame = null;
            }

            // If there is no source image the result stays null; UpdateBackground checks for null
            // before drawing the frame.
            if (_activeFrame == null)
                return;

            _colorBandActiveFrame = new Bitmap(this.Width - LeftMargin - LeftMargin, _imageColorBand.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            using (Graphics gObj = Graphics.FromImage(_colorBandActiveFrame))
                using (Image carbFitted = new Bitmap(_colorBandActiveFrame.Width - 20, _activeFrame.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
                {
                    gObj.SmoothingMode = _drawingMode;
                    gObj.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                    // Resize the source image
                    using (Graphics gObjResize = Graphics.FromImage(carbFitted))
                    {
                        gObjResize.InterpolationMode = InterpolationMode.NearestNeighbor;
                        // The source rectangle is one column wide, and nearest-neighbour
                        // interpolation repeats that column without blending in its neighbours.
                        gObjResize.DrawImage(_activeFrame, new Rectangle(0, 0, carbFitted.Width, carbFitted.Height), new Rectangle(11, 0, 1, _activeFrame.Height), GraphicsUnit.Pixel);
                    }

                    gObj.DrawImage(_activeFrame, new Rectangle(0, 0, 10, _activeFrame.Height), new Rectangle(0, 0, 10, _activeFrame.Height), GraphicsUnit.Pixel);
                    gObj.DrawImage(_activeFrame, new Rectangle(_colorBandActiveFrame.Width - 10, 0, 10, _activeFrame.Height), new Rectangle(_activeFrame.Width - 10, 0, 10, _activeFrame.Height), GraphicsUnit.Pixel);
                    gObj.DrawImage(carbFitted, 10, 0, _colorBandActiveFrame.Width - 20, carbFitted.Height);
                }
        }



        /// <summary>
        /// Updates the color band image.
        /// </summary>
        /// <param name="index"></param>
        private void UpdateColorBandSelection(int index)
        {
            // Builds a transparent overlay the size of the control holding the border frame of
            // every band except index, using the same cap-and-stretch scheme as CreateActiveFrame.
            if (_colorBandsMask != null)
            {
                _colorBandsMask.Dispose();
                _colorBandsMask = null;
            }

            if (_imageColorBand == null)
                return;

            _colorBandsMask = new Bitmap(this.Width, this.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            using (Graphics gObj = Graphics.FromImage(_colorBandsMask))
            {

                gObj.SmoothingMode = _drawingMode;
                gObj.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                // Resize the source image
                using (Image carbFitted = new Bitmap(this.Width - (LeftMargin * 2) - 20, _imageColorBand.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
                {
                    using (Graphics gObjResize = Graphics.FromImage(carbFitted))
                    {
                        gObjResize.InterpolationMode = InterpolationMode.NearestNeighbor;
                        gObjResize.DrawImage(_imageColorBand, new Rectangle(0, 0, carbFitted.Width, carbFitted.Height), new Rectangle(11, 0, 1, _imageColorBand.Height), GraphicsUnit.Pixel);
                    }

                    // Equals the control width minus both margins, the same width as the active
                    // frame.
                    int barWdh = carbFitted.Width + 20;

                    for (int i = 0; i < _colorFreq; i++)
                    {
                        // The selected band is left unframed here; an index outside the band range
                        // skips nothing, so every band gets a frame.
                        if (i == index)
                            continue;

                        // The x value GapVertical (15) equals LeftMargin plus the 10 px left cap,
                        // so the stretched middle begins right after the cap.
                        gObj.DrawImage(carbFitted, GapVertical, TopMargin + (i * (_imageColorBand.Height + GapVertical)), barWdh - 20, carbFitted.Height);

                        // Left cap at LeftMargin and right cap at LeftMargin + barWdh - 10, each
                        // copied 1:1 from the edges of the source frame.
                        gObj.DrawImage(_imageColorBand, new Rectangle(LeftMargin, TopMargin + (i * (_imageColorBand.Height + GapVertical)), 10, _imageColorBand.Height), new Rectangle(0, 0, 10, _imageColorBand.Height), GraphicsUnit.Pixel);
                        gObj.DrawImage(_imageColorBand, new Rectangle(LeftMargin + barWdh - 10, TopMargin + (i * (_imageColorBand.Height + GapVertical)), 10, _imageColorBand.Height), new Rectangle(_imageColorBand.Width - 10, 0, 10, _imageColorBand.Height), GraphicsUnit.Pixel);
                    }
                }
            }
        }
        /// <summary>
        /// Gets the selected color band.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Image GetColorBand(int index)
        {
            // A null array or an index out of range gives null. UpdateBackground treats null as an
            // empty band, and OnMouseDown treats it as a band that cannot be selected.
            if (_colorBandImages == null ||
                index < 0 ||
                index >= _colorBandImages.Length)
                return null;

            return _colorBandImages[index];
        }
        /// <summary>
        /// Set a new color band.
        /// </summary>
        /// <param name="index">The sets index.</param>
        /// <returns>True if success.</returns>
        public bool SetColorBand(int index, Image colorBand)
        {
            // Returns false without any change when the index is outside the array.
            if (_colorBandImages == null ||
                index < 0 ||
                index >= _colorBandImages.Length)
                return false;

            // The image is stored as given. Dispose later disposes every stored image, so the
            // control takes ownership of it.
            _colorBandImages[index] = colorBand;
            // Only DrawBackground is set, because the frame mask does not depend on the band
            // images.
            this.DrawBackground = true;

            this.Invalidate();

            return true;
        }

        /// <summary>
        /// Clears all color bands.
        /// </summary>
        public void ClearBands()
        {
            if (_colorBandImages == null)
                return;

            // A fresh array of the same length empties every slot. The selection index is kept, so
            // a selected band now shows the empty fill inside the active frame.
            _colorBandImages = new Image[_colorBandImages.Length];

            this.DrawBackground = true;
            this.Invalidate();
        }

        /// <summary>
        /// Processes on size updates.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // Height is forced to 2 * TopMargin + n * H + (n - 1) * GapVertical; with H = 30 and 4
            // bands that is 10 + 120 + 45 = 175. Width is at least 40. Setting Size here re-enters
            // OnResize, but the second time the size already matches, so it settles.
            if (this.Width < 40)
                this.Size = new Size(40, (TopMargin * 2) + (_imageColorBand.Height * _colorFreq) + (GapVertical * (_colorFreq - 1)));
            else
                this.Size = new Size(this.Width, (TopMargin * 2) + (_imageColorBand.Height * _colorFreq) + (GapVertical * (_colorFreq - 1)));

            // The mask and the active frame depend on the width, so both are rebuilt. ResizeRedraw
            // supplies the repaint.
            _drawMask = true;
            DrawBackground = true;

            base.OnResize(e);
        }

        /// <summary>
        /// Processes on mouse state changes.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                int oldSelection = _activeColorBand;
                int idx = GetActiveColorsetIndex(e.Location);

                // The click is ignored outside any band, on the band that is already selected, or
                // on a band with no image.
                if (idx < 0 ||
                    idx == _activeColorBand ||
                    GetColorBand(idx) == null)
                    return;

                // Sets the field directly, with the same redraw steps as the
                // SelectedColorBandIndex setter, and then raises the event, which the setter does
                // not do.
                _activeColorBand = idx;
                DrawBackground = true;
                _drawMask = true;
                this.Invalidate();

                // Handlers receive the old and the new index after the repaint has been requested.
                if (SelectedColorBandChanged != null)
                    SelectedColorBandChanged(this, new Events.SelectedIndexChangedEventArgs(oldSelection, idx));

                bool oldSound = _playAudioOnClick;

                if (oldSound)
                    NORREFEN.SelraTor.ScreenDesigner.Controls.Sound.PlaySound();
            }
        }



        /// <summary>
        /// Gets the color band which is currently focused. Use -1 to unfocus all bands.
        /// </summary>
        /// <param name="e"></param>
        private int GetActiveColorsetIndex(Point e)
        {
            // The hit area for band i starts 7 px above its frame and is H + GapVertical high.
            // With H = 30, band 0 covers y from -2 to 42 and band 1 starts at 43, because
            // Rectangle.Contains excludes the bottom edge. The first match wins. The point (0,0)
            // counts as empty and returns -1.
            Rectangle rc = new Rectangle();
            int index = -1;

            if (!e.IsEmpty)
                for (int i = 0; i < _colorFreq; i++)
                {
                    rc = new Rectangle(LeftMargin, TopMargin + (i * (_imageColorBand.Height + GapVertical)) - 7, this.Width - 10, _imageColorBand.Height + GapVertical);

                    if (rc.Contains(e))
                    {
                        index = i;
                        break;
                    }
                }

            return index;
        }


        /// <summary>
        /// Frees all used resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the recoloured source images, the cached bitmaps and every image given to
            // SetColorBand, then nulls the fields so later calls see them as absent.
            if (disposing)
            {
                // Free background components
                if (_imageColorBand != null)
                    _imageColorBand.Dispose();
                _imageColorBand = null;

                if (_activeFrame != null)
                    _activeFrame.Dispose();
                _activeFrame = null;

                if (_colorBandsMask != null)
                    _colorBandsMask.Dispose();
                _colorBandsMask = null;

                if (_bmpControlBackground != null)
                    _bmpControlBackground.Dispose();
                _bmpControlBackground = null;

                if (_colorBandActiveFrame != null)
                    _colorBandActiveFrame.Dispose();
                _colorBandActiveFrame = null;


                if (_colorBandImages != null)
                    for (int i = 0; i < _colorBandImages.Length; i++)
                    {
                        if (_colorBandImages[i] != null)
                            _colorBandImages[i].Dispose();

                        _colorBandImages[i] = null;
                    }

                _colorBandImages = null;

                // Free event delagates
                SelectedColorBandChanged = null;
            }

            base.Dispose(disposing);
        }
    }
}
