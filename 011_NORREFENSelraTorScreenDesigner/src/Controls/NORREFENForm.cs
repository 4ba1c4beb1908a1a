using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    /// Represents NORREFEN standard form.
    /// </summary>
    [Serializable]
    public class NORREFENForm : BaseSkinControl
    {
        #region  ! PRIVATE CONSTANTS  !
        private const int GridSize            = 6;
        #endregion

        #region  ! PRIVATE MEMBERS   !

        [NonSerialized] private Image _overlayImage;
        [NonSerialized] private bool _shouldInvalidateOverlay = true;
        private bool _gridVisible;
        private string _screenId;
        #endregion

        #region  ! OVERRIDES   !

        /// <summary>
        /// Gets or sets the background image displayed in the control.
        /// </summary>
		[ControlUserMode(ControlUserModes.Expert), Browsable(true), DefaultValue(typeof(Image), null)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }
        /// <summary>
        /// Forced the serialization behavior for the BackgroundImage property, this is necessary for animated gif files.
        /// </summary>
        protected virtual void ResetBackgroundImage()
        {
            this.BackgroundImage = null;
        }

        /// <summary>
        /// Specifies whether the Backgroundimage implementation has changed from the original value and needs to be serialized.
        /// </summary>
        /// <returns>True - if implementation of the BackgroundImage changed and needs to be serialized; otherwise - false.</returns>
        protected virtual bool ShouldSerializeBackgroundImage()
        {
            // Only a non-null image is written by the designer serializer, matching
            // ResetBackgroundImage which clears it to null.
            return this.BackgroundImage != null;
        }

        /// <summary>
        ///		Gets or sets the layout style for the background image.
        /// </summary>
		[Browsable(true), DefaultValue(typeof(ImageLayout), "None"), ControlUserMode(ControlUserModes.Expert)]
        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set
            {
                base.BackgroundImageLayout = value;
            }
        }
        /// <summary>
        /// Gets or sets the value that indicates tha grid is visible on the screen.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public bool GridVisible
        {
            get
            {
                return _gridVisible;
            }
            set
            {
                // Setting the same value does nothing, which avoids needless overlay rebuilds and
                // repaints.
                if(_gridVisible == value) return;

                _gridVisible = value;
                _shouldInvalidateOverlay = true;
                Invalidate();
            }
        }
        #endregion

        #region  ! PUBLIC INTERFACE OVERRIDES   !

        /// <summary>
        /// Gets or sets the unique id of screen.
        /// </summary>
        [XmlIgnore, Category("Screen"), Description("Gets or set the unique id of screen."), ControlUserMode(ControlUserModes.Beginner)]
        public string ScreenId
        {
            get { return _screenId; }
            // The value is trimmed and passed through CleanFileName only when it differs ordinally
            // from the current one; null becomes an empty string.
            set { _screenId = string.Compare(_screenId, value, StringComparison.Ordinal) != 0 ? ((value != null) ? value.Trim().CleanFileName() : string.Empty) : _screenId; }
        }

        /// <summary>
        /// Get or sets the screen device class.
        /// </summary>
        [XmlIgnore, Category("Screen"), Description("Get or sets the screen device class."), ControlUserMode(ControlUserModes.Beginner)]
        [DefaultValue(Devices.Desktop), Editor(typeof(FlagEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Devices IntendedDevices { get; set; }

        #endregion

        #region  ! NORREFEN STANDARD PROPERTIES   !

        /// <summary>
        /// Get or sets the screen navigation caption.
        /// </summary>
        [XmlIgnore, Category("Screen"), Description("Get or sets the screen navigation caption."), ControlUserMode(ControlUserModes.Beginner)]
        public string ScreenCaption { get; set; } = String.Empty;

        /// <summary>
        /// Get or sets the screen reference picture.
        /// </summary>
        [XmlIgnore, Category("Screen"), Description("Get or sets the screen reference picture."), ControlUserMode(ControlUserModes.Beginner)]
        public Image ScreenImage { get; set; } = null;

        /// <summary>
        /// Get or sets the screen visibility in naviagation.
        /// </summary>
        [XmlIgnore, Category("Screen"), Description("Get or sets the screen visibility in navigation."), ControlUserMode(ControlUserModes.Beginner), DefaultValue(typeof(bool), "True")]
        public bool ShowInNavigation { get; set; } = true;
        #endregion

        #region  ! CONSTRUCTOR   !
        /// <summary>
        /// Initializes new instance of <see cref="NORREFENForm"/> class.
        /// </summary>
        public NORREFENForm()
        {
            InitializeComponent();
        }
        #endregion

        #region ! OVERWRITES !
        /// <summary>
        /// Raises the <see cref="Control.Paint"/> event.
        /// </summary>
        /// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data. </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The grid is a design-time aid only, and nothing is drawn while the skin is changing.
            if (!DesignMode || SkinChanging) return;

            try
            {
                if (_shouldInvalidateOverlay) RenderOverlay();

                var hasOverlay = _overlayImage != null;
                if (hasOverlay)
                {
				    // Render the overlay.
                    e.Graphics.DrawImage(_overlayImage, 0, 0, _overlayImage.Width, _overlayImage.Height);
                }
            }
            finally
            {
                // The flag is cleared even when rendering throws, so a failing render is not
                // retried on every paint until something marks the overlay stale again.
                _shouldInvalidateOverlay = false;
            }
        }

        private void RenderOverlay()
        {
            // A zero-sized control cannot back a bitmap; the old overlay is kept and the flag is
            // cleared anyway by the caller.
            if(this.Width <= 0 || this.Height <= 0) return;
            
            _overlayImage?.Dispose();
            _overlayImage = null;

            // Hiding the grid leaves the overlay null, and OnPaint then draws nothing.
            if (!_gridVisible) return;

            _overlayImage = new Bitmap(this.Width, this.Height, PixelFormat.Format32bppPArgb);

            using (var g = Graphics.FromImage(_overlayImage))
            {
                // The grid uses the inverted back color at alpha 90, so it stays visible on any
                // background and must be rebuilt when BackColor changes.
                using (var pen = new Pen(Color.FromArgb(90, BackColor.GetInvertColor()), 1))
                {
                    // One loop runs to the larger side and draws vertical and horizontal lines
                    // together; with a 600x300 control, x runs 0, 6 ... 594, and horizontal lines
                    // stop once x reaches 300.
                    for (var x = 0; x < ((Width > Height) ? Width : Height); x += GridSize)
                    {
                        if (x < Width)
                        {
                            g.DrawLine(pen, x, this.ClientRectangle.Top, x, this.ClientRectangle.Bottom);
                        }
                        if (x < Height)
                        {
                            g.DrawLine(pen, this.ClientRectangle.Left, x, this.ClientRectangle.Right, x);
                        }
                    }
                }
            }
        }
        
        protected override void OnResize(EventArgs e)
        {
            // The overlay bitmap is sized to the control, so any resize makes it stale.
            _shouldInvalidateOverlay = true;
            base.OnResize(e);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            _shouldInvalidateOverlay = true;
            base.OnBackColorChanged(e);

            // The overlay depends on BackColor, so a repaint is requested to show the new grid
            // color.
            this.Invalidate();
        }
        /// <summary>
        /// Forces the control to invalidate its client area and immediately redraw itself and any child controls.
        /// </summary>
        public override void Refresh()
        {
            // Unlike the base implementation this only invalidates and does not redraw
            // synchronously.
            _shouldInvalidateOverlay = true;
            this.Invalidate();
        }
        
        #region Finknervkram
        protected override void Dispose(bool disposing)
        {
            // The IsDisposed check keeps a second Dispose call from touching the overlay again.
            if (disposing && !this.IsDisposed)
            {
                // The _overlayImage is never used elsewhere NORREFENForm class and should be deleted
                // when NORREFENForm is removed from the designer.
                if (_overlayImage != null)
                {
                    _overlayImage.Dispose();
                    _overlayImage = null;
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #endregion

        #region ! COMPONENT DESIGNER GENERATED CODE !

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            //
            // NORREFENForm
            //
            this.SuspendLayout();
            this.AllowDrop = true;
            this.Name = "DataForm";
            this.Size = new System.Drawing.Size(577, 342);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
