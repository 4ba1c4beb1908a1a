/*
 * Headline draws a caption with an outline and a horizontal rule into a bitmap 80 pixels high and
 * paints that bitmap, optionally navigating to another screen when clicked. On each paint, OnPaint
 * calls the instance CreateImage, which disposes the previous bitmap and passes the current
 * caption, colours, line style, glow flag, width and font to the static CreateImage. The static
 * overload draws the text in the top band of the bitmap and then draws the rule at y = 49 from
 * just after the measured caption to the right edge. WebImage builds the bitmap lazily, while
 * OnSkinChangeFinished and Dispose release it, and OnResize keeps the height fixed.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    #region USING DIRECTIVES
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using NORREFEN.SelraTor.Controls.ResourceManager;
    using NORREFEN.SelraTor.Data;
    using NORREFEN.SelraTor.ScreenDesigner.Controls;
    using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;
    using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
    using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
    using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
    #endregion

    /// <summary>
    /// Represent a headline.
    /// </summary>
    [Serializable]
    [ToolboxBitmap(typeof(Headline), "Headline.ico")]
    [Designer(typeof(ControlDesigner))]
    [Converter]
    [Category("Data")]
    public class Headline : BaseSkinControl, IControlInterface
    {
        #region CONSTANTS
        /// <summary>
        /// Fixed height in pixels, used for the generated bitmap, the initial size and the height
        /// forced in OnResize.
        /// </summary>
        public const int HeadlineHeight = 80;
        /// <summary>
        /// Left inset of the caption's layout rectangle; it is also the starting point when
        /// computing where the rule begins.
        /// </summary>
        private const int OffsetFontX = 15;
        /// <summary>
        /// Gap in pixels between the end of the measured caption and the start of the rule.
        /// </summary>
        private const int OffsetLineX = 5;
        #endregion

        #region DEFAULTS
        /// <summary>
        /// While this is empty or whitespace, OnClick performs no navigation.
        /// </summary>
        private string mDestinationScreen = string.Empty;
        private string mCaption = "Caption";
        /// <summary>
        /// The initial line style comes from the skin-wide Headline drawing settings.
        /// </summary>
        private LineStyle mLineStyle = DrawingSettings.Headline.LineStyle;
        #endregion
       
        #region EVENTS
        public event EventHandler<SelraTorEventArgs> ControlValueChanged;
        #endregion

        #region FIELDS
        /// <summary>
        /// Cached rendering of the headline, kept out of serialization and rebuilt on demand by
        /// WebImage or OnPaint.
        /// </summary>
        [NonSerialized]
        private Image webImage;
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Instantiate.
        /// </summary>
        public Headline()
        {
            // Sets the 300 x 80 starting size and the skin's default font, fore colour and outline
            // colour.
            this.InitializeComponent();
        }
        #endregion

        #region PROPERTIES
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DragDropWizard
        {
            // Always returns null.
            get { return null; }
        }

        /// <summary>
        /// The setter trims a non-empty value, so " Main " is stored as "Main", while null stays
        /// null; no repaint is requested because the destination does not affect drawing.
        /// </summary>
        [Editor(typeof(DestinationScreenEditor), typeof(UITypeEditor))]
        [ControlUserMode(ControlUserModes.Advanced)]
        [Description("Get or sets the screen destination.")]
        [Category("Destination Screen")]
        public string DestinationScreen
        {
            get { return mDestinationScreen; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                    value = value.Trim();

                if (string.Compare(mDestinationScreen, value, StringComparison.Ordinal) != 0)
                    mDestinationScreen = value;
            }
        }

        [Description("Get or sets the caption.")]
        [Category("Appearance")]
        [DefaultValue(typeof(string), "Caption")]
        [ControlUserMode(ControlUserModes.Basic)]
        public string Caption
        {
            get { return mCaption; }
            set
            {
                // Ordinal comparison, so a change of letter case alone still counts as a new
                // caption and triggers a repaint.
                if (string.Compare(mCaption, value, StringComparison.Ordinal) != 0)
                {
                    mCaption = value;
                    // The repaint reaches OnPaint, which rebuilds the bitmap with the new caption.
                    Invalidate();
                }
            }
        }

        [Category("Appearance")]
        [DefaultValueEx(typeof(Font), "Headline.Font")]
        [Description("Get or sets the FontStyle.")]
        [ControlUserMode(ControlUserModes.Basic)]
        public override Font Font
        {
            // Passes straight through to the base property; the attributes above only supply the
            // designer default and user mode.
            get { return base.Font; }
            set { base.Font = value; }
        }

        [Description("Get or sets the color of the font style.")]
        [ControlUserMode(ControlUserModes.Expert)]
        [Category("Appearance")]
        [DefaultValueEx(typeof(Color), "Headline.ForeColor")]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        [Category("Appearance")]
        [DefaultValueEx(typeof(Color), "Headline.ForeColorOutline")]
        [ControlUserMode(ControlUserModes.Expert)]
        [Description("Get or sets the outline forecolor.")]
        public override Color ForeColorOutline
        {
            get { return base.ForeColorOutline; }
            set { base.ForeColorOutline = value; }
        }

        [Category("Appearance")]
        [Description("Get or sets the style of headline.")]
        [DefaultValueEx(typeof(LineStyle), "Headline.LineStyle")]
        [ControlUserMode(ControlUserModes.Expert)]
        public LineStyle LineStyle
        {
            get { return mLineStyle; }
            set
            {
                // The repaint is skipped when the same style is assigned again.
                if (mLineStyle != value)
                {
                    mLineStyle = value;
                    Invalidate();
                }
            }
        }

        [Converter("ImageDefault")]
        [Category("Appearance")]
        [Description("Gets the web image.")]
        [Serialization(SerializationMode.Default)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public Image WebImage
        {
            // Builds the bitmap only when none is cached; otherwise it returns the cached one as
            // last produced by OnPaint, and it returns null while Width is zero or negative.
            get
            {
                // Create if not available.
                if (this.webImage == null)
                    this.CreateImage();

                return this.webImage;
            }
        }

        [Browsable(false)]
        public ConnectionPropertyCollection ConnectionProperties
        {
            // Delegates to GetConnectionProperties, which returns null here, and the setter
            // discards the assigned value.
            get { return GetConnectionProperties(); }
            set { }
        }
        #endregion

        #region METHODS
        public void SetDesignAndTestMode(bool isTestMode)
        {
        }

        public void SetValue(object sender, SelraTorEventArgs e)
        {
        }

        public void Reset()
        {
        }

        public ConnectionPropertyCollection GetConnectionProperties()
        {
            return null;
        }

        public void ClearConnections()
        {
        }

        public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
        {
        }

        /// <summary>
        /// This method re-creates the designed control (invalid).
        /// </summary>
        protected override void OnSkinChangeFinished(object sender, EventArgs e)
        {
            // Dispose outline if available.
            if (this.webImage != null)
            {
                // Dropping the cached bitmap makes the next paint or WebImage read render afresh
                // instead of reusing one drawn before the skin change.
                this.webImage.Dispose();
                this.webImage = null;
            }

            // Continue processing of base.
            base.OnSkinChangeFinished(sender, e);
        }

        /// <summary>
        /// This method creates the outline image.
        /// </summary>
        private void CreateImage()
        {
            // Dispose if available.
            if (this.webImage != null)
            {
                // Releases the old bitmap's GDI resources before it is replaced, because this
                // method runs on every paint.
                this.webImage.Dispose();
                this.webImage = null;
            }

            // Create.
            this.webImage = Headline.CreateImage(Caption, this.ForeColor, this.ForeColorOutline, LineStyle, ShowGlow, Width, this.Font);
        }

        /// <summary>
        /// This method creates the headline image.
        /// </summary>
        internal static Image CreateImage(string caption, Color foreColor, Color foreColorOutline, LineStyle style, bool showGlow, int width)
        {
            // Overload for callers without a control instance; it renders with the skin's default
            // headline font.
            return Headline.CreateImage(caption, foreColor, foreColorOutline, style, showGlow, width, DrawingSettings.Headline.Font);
        }

        /// <summary>
        /// This method creates the headline image using the given font.
        /// </summary>
        private static Image CreateImage(string caption, Color foreColor, Color foreColorOutline, LineStyle style, bool showGlow, int width, Font font)
        {
            // Validate width.
            if (width <= 0)
                return null;

            // Create Image;
            Image image = new Bitmap(width, HeadlineHeight, PixelFormat.Format32bppPArgb);
            // The Graphics object is disposed here, but the bitmap itself is returned and the
            // caller becomes responsible for disposing it.
            using (Graphics g = Graphics.FromImage(image))
            {
                // Smoothing mode comes from the global drawing settings, and antialiased text with
                // high-quality pixel offsets keeps the outlined caption smooth.
                g.SmoothingMode = DrawingSettings.General.DrawingMode;
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                // Draw  text.
                Drawing.DrawStringOutline(
                    g,
                    caption,
                    font,
                    foreColor,
                    foreColorOutline,
                    ContentAlignment.BottomLeft,
                    new RectangleF(Headline.OffsetFontX, 0, width - Headline.OffsetFontX, 58),
                    showGlow);

                // Calculate offset line X if caption is set.
                SizeF offsetFont = new SizeF(Headline.OffsetFontX, 0);
                // For a non-blank caption the rule starts after the measured text; for example, a
                // caption 120 pixels wide gives a start of 15 + 120 + 5 = 140, and at width 300
                // the rule spans x = 140 to 300 at y = 49. A blank caption makes the rule span the
                // full width from x = 0.
                if (!string.IsNullOrWhiteSpace(caption))
                    offsetFont = Drawing.GetAutoSize(caption, font);

                // Draw line.
                PointF begin = !string.IsNullOrWhiteSpace(caption) ? new PointF(Headline.OffsetFontX + offsetFont.Width + Headline.OffsetLineX, 49) : new PointF(0, 49);
                // The pen or line settings come from the skin's Headline.Line, while the dash
                // pattern comes from the style argument.
                Drawing.DrawLine(g, DrawingSettings.Headline.Line, style, begin, new PointF(width, 49));
            }

            // When called from the instance CreateImage, the returned bitmap is stored in webImage
            // and is disposed by that class on rebuild, on skin change or on Dispose.
            return image;
        }

        /// <summary>
        /// This method scales the headline.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // Continue processsing of base.
            base.OnResize(e);

            // Set fixed height.
            Height = Headline.HeadlineHeight;
        }

        /// <summary>
        /// Fired when control is clicked.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // Continue processing of underlaying control.
            base.OnClick(e);

            // Navigate.
            if (!string.IsNullOrWhiteSpace(mDestinationScreen))
            {
                // Require required screen viewer.
                IScreenViewer screenViewer = ScreenViewer;
                // Navigation is skipped without error when no screen viewer is available; the
                // click sound below plays regardless of navigation.
                if (screenViewer != null)
                    screenViewer.SetScreenDestination(mDestinationScreen);
            }

            // Play audio.
            if (PlayAudioOnClick)
                Sound.PlaySound();
        }

        /// <summary>
        /// This method clears any attached resources (such as events).
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Guard.
            if (IsDisposed)
                return;

            // Cleanup event handlers.
            if (disposing)
            {
                // Dropping all subscribers releases their references to this control.
                ControlValueChanged = null;

                // Frees the cached bitmap's unmanaged memory.
                if (webImage != null)
                {
                    webImage.Dispose();
                    webImage = null;
                }
            }

            // Continue processing of base.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes all the components.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            // Set neutral defaults.
            Name = "Headline";
            Size = new Size(300, Headline.HeadlineHeight);

            // Set defaults.
            Font = DrawingSettings.Headline.Font;
            ForeColor = DrawingSettings.Headline.ForeColor;
            ForeColorOutline = DrawingSettings.Headline.ForeColorOutline;

            ResumeLayout(false);
        }

        /// <summary>
        /// This method draws the headline.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Skip drawing while the skin is changing.
            if (SkinChanging)
                return;

            // Draw combined control & text image.
            Graphics g = e.Graphics;
            // These settings apply to drawing the finished bitmap onto the control surface.
            g.SmoothingMode = DrawingMode;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // Create titlebar image if required.
            this.CreateImage();

            // Only draw if possible.
            bool draw = this.webImage != null;
            // Because the bitmap is rebuilt just above on every paint, changes to font, colours or
            // width show on the next repaint; a null result, when Width is zero or negative,
            // leaves the control unpainted, and a disabled control gets the disabled rendering
            // instead.
            if (!draw)
                return;

            // Draw image.
            if (this.Enabled)
                g.DrawImage(this.webImage, Point.Empty);
            else
                Drawing.DrawImageDisabled(g, this.webImage, Point.Empty);
        }
        #endregion
    }
}
