/*
 * Shows a grid of color preset slots and lets the user select a stored color or ask for one to be
 * stored. Colors live in an HSLValue array with one entry per slot, which SetPresetColor and
 * SetPresetColors fill. Painting composes a cached bitmap from three layers: the filled slots, a
 * frame mask built from a recolored frame resource, and highlight frames for the selected slot and
 * the blinking slot. That bitmap is rebuilt only when m_emittedFrame or m_isSizeChanged is set. A
 * left click on a filled slot selects it and raises SelectedPresetColorChanged. A click on an
 * empty or already selected slot, or a press held for a second, raises PresetColorAdded and makes
 * that slot blink, driven by worker threads that hand repaints back to the UI thread.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;

using NORREFEN.SelraTor.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;
using DrawingSettings = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Events;

    public class ColorPresets : UserControl
    {
        #region Members

        #region Visual Elements

        /// <summary>
        /// Layout constants in pixels. Slot column c starts at x = LeftMargin + c * (PresetWidth +
        /// GapHorizontal), so with these values column 2 starts at 5 + 2 * 43 = 91.
        /// </summary>
        public const int LeftMargin = 5;
        public const int TopMargin = 5;
        public const int GapHorizontal = 12;
        public const int GapVertical = 15;
        /// <summary>
        /// The colored fill of a slot is inset by these offsets inside its frame, so the fill for
        /// column 2 starts at x = 93.
        /// </summary>
        public const int FrameOffsetX = 2;
        public const int FrameOffsetY = 2;
        public const int PresetWidth = 31;
        /// <summary>
        /// These two colors are read only by ReinitializeFrame, so a new value takes effect only
        /// after that method is called again.
        /// </summary>
        internal Color ActiveUserColor = DrawingSettings.RGBController.Active;
        internal Color FrameUserColor = DrawingSettings.RGBController.BorderColor;
        /// <summary>
        /// Height of the frame resource. It is the height of every row, and together with
        /// GapVertical it sets the vertical step between rows.
        /// </summary>
        private int FrameSourceHeight = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.RGBControllerFrame.Height;
        /// <summary>
        /// Copy of the frame resource recolored with FrameUserColor. It is the source for the mask
        /// of all slot frames.
        /// </summary>
        private Image m_imageFrame;
        /// <summary>
        /// Copy of the frame resource recolored with ActiveUserColor. It is the source for the
        /// highlight frame of a single slot.
        /// </summary>
        private Image m_imageFrameActive;
        /// <summary>
        /// Frame outlines for every slot, drawn into one control-sized bitmap and rebuilt by
        /// InitializeFrame when the size changes.
        /// </summary>
        [NonSerialized]
        private Image m_imageFrameMask;
        /// <summary>
        /// A single PresetWidth-wide highlight frame, drawn over the selected slot and over the
        /// blinking slot.
        /// </summary>
        [NonSerialized]
        private Image m_imageFrameActiveElement;
        /// <summary>
        /// Cached result of DrawOver. OnPaint only copies it to the screen unless a flag asks for a
        /// rebuild.
        /// </summary>
        [NonSerialized]
        private Image m_imageClient;
        /// <summary>
        /// Builds the mask on first access, so callers never need to call InitializeFrame first.
        /// </summary>
        internal Image FrameMask
        {
            get
            {
                if (m_imageFrameMask == null)
                    InitializeFrame();

                return m_imageFrameMask;
            }
        }
        /// <summary>
        /// The mask is also checked here because InitializeFrame rebuilds both images together.
        /// </summary>
        internal Image FrameActiveElement
        {
            get
            {
                if (m_imageFrameMask == null || m_imageFrameActiveElement == null)
                    InitializeFrame();

                return m_imageFrameActiveElement;
            }
        }
        /// <summary>
        /// Matches the fill rectangle DrawOver paints in each slot: 27 pixels wide and 4 pixels
        /// shorter than the frame.
        /// </summary>
        internal Size MaskElementSize
        {
            get { return new Size(PresetWidth - 4, FrameSourceHeight - 4); }
        }
        /// <summary>
        /// Fill color for slots that hold no color. Changing it forces DrawOver to repaint the
        /// cached image.
        /// </summary>
        internal Color EmptyColor
        {
            get { return this.m_emptyColor; }
            set
            {
                if (this.m_emptyColor == value)
                    return;

                this.m_emptyColor = value;
                this.m_emittedFrame = true;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Location of the pending left press. OnMouseUp treats an empty point as no press pending,
        /// and clears it so a press is handled once.
        /// </summary>
        [NonSerialized]
        private Point m_dragMouseDownPoint;
        /// <summary>
        /// This is set by the delayed drag thread just before it replays a mouse up. While it is
        /// true, a click on a filled slot stores the color there instead of selecting it.
        /// </summary>
        [NonSerialized]
        private bool m_presetColorAddedHandled;
        /// <summary>
        /// Toggled by ThreadLoop. While true, the blinking slot shows its highlight frame.
        /// </summary>
        [NonSerialized]
        private bool m_blinker;
        /// <summary>
        /// Blink thread. DrawOver starts it, and ThreadLoop clears this reference when the blink
        /// ends.
        /// </summary>
        [NonSerialized]
        private Thread m_renderingThread;
        #endregion

        #region Control Internal

        /// <summary>
        /// Index of the slot that is blinking after a store, or -1 when none is. While it is 0 or
        /// more, DrawOver starts the blink thread.
        /// </summary>
        [NonSerialized]
        private int m_presetRenderLock = -1;
        /// <summary>
        /// Set whenever the cached client image is stale. OnPaint rebuilds the image and then
        /// clears the flag.
        /// </summary>
        [NonSerialized]
        private bool m_emittedFrame = true;
        /// <summary>
        /// Like m_emittedFrame, but also makes DrawOver rebuild the frame mask, which depends on
        /// the control size.
        /// </summary>
        [NonSerialized]
        private bool m_isSizeChanged = true;
        #endregion

        #region Behavior

        /// <summary>
        /// The grid starts as 4 by 4, so 16 slots.
        /// </summary>
        private int m_rows = 4;
        private int m_columns = 4;
        /// <summary>
        /// -1 means no slot is selected.
        /// </summary>
        private int m_selectedPresetColorIndex = -1;
        private SmoothingMode m_drawingMode = SmoothingMode.AntiAlias;
        private bool m_playAudioOnClick = true;
        [NonSerialized]
        private Color m_emptyColor = Color.FromArgb(20, 20, 20);
        /// <summary>
        /// One entry per slot in row-major order, where index = row * m_columns + column. A null
        /// entry is an empty slot.
        /// </summary>
        [NonSerialized]
        private HSLValue[] m_colorPresets;

        #region Input Handling
        /// <summary>
        /// Hold-detection thread started by OnMouseDown and aborted by OnMouseUp.
        /// </summary>
        [NonSerialized]
        private Thread m_dragThread;
        #endregion

        #region Events

        /// <summary>
        /// Raised only by a mouse selection. Setting SelectedPresetColorIndex in code does not
        /// raise it.
        /// </summary>
        public event EventHandler<SelectedIndexChangedEventArgs> SelectedPresetColorChanged;
        /// <summary>
        /// Raised with the clicked slot index when a click or a held press asks for a color to be
        /// stored there.
        /// </summary>
        public event EventHandler<AddPresetColorEventArgs> PresetColorAdded;
        #endregion
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the rows of the current grid.
        /// </summary>
        public int Rows
        {
            get { return m_rows; }
            set
            {
                if (m_rows == value)
                    return;

                // Row counts below 1 are rejected before any state changes, so a failed set leaves
                // the grid intact.
                if (value < 1)
                    throw new ArgumentException("Grid may not contain less than 1 row.");

                m_rows = value;
                // The array is replaced, so every stored color is discarded when the row count
                // changes.
                m_colorPresets = new HSLValue[m_rows * m_columns];
                // OnResize recomputes Width and Height from the new grid.
                OnResize(new EventArgs());
                m_isSizeChanged = true;
                m_emittedFrame = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the columns of the current grid.
        /// </summary>
        public int Columns
        {
            get { return m_columns; }
            set
            {
                if(m_columns == value)
                    return;

                if (value < 1)
                    throw new ArgumentException("Grid may not contain less than 1 column.");

                m_columns = value;
                // As with Rows, all stored colors are lost when the column count changes.
                m_colorPresets = new HSLValue[m_rows*m_columns];
                m_emittedFrame = true;
                m_isSizeChanged = true;
                OnResize(new EventArgs());
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the index of the currently selected color preset.
        /// </summary>
        public int SelectedPresetColorIndex
        {
            get { return m_selectedPresetColorIndex; }
            set
            {
                if (m_selectedPresetColorIndex == value)
                    return;

                // The selection changes silently, without raising SelectedPresetColorChanged, and
                // only the highlight is redrawn.
                m_selectedPresetColorIndex = value;
                m_emittedFrame = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Get or sets whether the sound will play on click.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or sets whether the sound will play on click.")]
        [DefaultValue(typeof(bool), "True")]
        [ControlUserModeAttribute(ControlUserModes.User)]
        public bool PlayAudioOnClick
        {
            get { return m_playAudioOnClick; }
            set
            {
                if (m_playAudioOnClick == value)
                    return;

                m_playAudioOnClick = value;
            }
        }

        /// <summary>
        /// Get or sets drawing mode.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets drawing mode.")]
        [DefaultValue(typeof(SmoothingMode), "AntiAlias")]
        [ControlUserModeAttribute(ControlUserModes.User)]
        public SmoothingMode DrawingMode
        {
            get { return m_drawingMode; }
            set
            {
                if (m_drawingMode == value)
                    return;

                // SmoothingMode.Invalid is mapped to Default because assigning Invalid to
                // Graphics.SmoothingMode throws.
                m_drawingMode = value == SmoothingMode.Invalid ? SmoothingMode.Default : value;
                m_isSizeChanged = true;
                m_emittedFrame = true;
                Invalidate();
            }
        }
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiates a new instance of the ColorPresets class.
        /// </summary>
        public ColorPresets()
        {
            // UserPaint routes drawing through OnPaint, and the double-buffering styles keep the
            // repaints during blinking free of flicker.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.StandardDoubleClick, true);

            // Must run before any paint, because InitializeFrame reads m_imageFrameActive, which
            // is created here.
            ReinitializeFrame();
            SetupColorPresets();
        }
        #endregion

        #region Design
        /// <summary>
        /// Recolors the frame resource into both frame images and forces a full rebuild, including
        /// the mask, on the next paint.
        /// </summary>
        internal void ReinitializeFrame()
        {
            if (m_imageFrame != null)
            {
                m_imageFrame.Dispose();
                m_imageFrame = null;
            }

            m_imageFrame = Drawing.GetColorSubstitution(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.RGBControllerFrame, DrawingSettings.General.Replace, FrameUserColor, true);

            if (m_imageFrameActive != null)
            {
                m_imageFrameActive.Dispose();
                m_imageFrameActive = null;
            }

            m_imageFrameActive = Drawing.GetColorSubstitution(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.RGBControllerFrame, DrawingSettings.General.Replace, ActiveUserColor, true);
            m_emittedFrame = true;
            m_isSizeChanged = true;
            Invalidate();
        }
        #endregion

        #region Initialization
        private void SetupColorPresets()
        {
            m_colorPresets = new HSLValue[m_rows * m_columns];
        }

        /// <summary>
        /// In design mode this returns before calling the base method, so the EnabledChanged event
        /// is not raised there.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            if (DesignMode)
                return;

            base.OnEnabledChanged(e);
            m_emittedFrame = true;
            m_isSizeChanged = true;
            Invalidate();
        }
        #endregion

        #region Rendering
        /// <summary>
        /// Forces a repaint on the UI thread.
        /// </summary>
        private void UpdateControl()
        {
            // ThreadLoop calls into the control from a worker thread. Invalidate is marshalled to
            // the UI thread through BeginInvoke.
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action(UpdateControl));
                return;
            }

            Invalidate();
        }

        /// <summary>
        /// Copies the cached client image to the screen, rebuilding it first only when a flag is
        /// set or no image exists yet.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // A control with zero width or height cannot back a Bitmap, so painting is skipped.
            if (this.Width <= 0 || this.Height <= 0)
                return;

            var graphics = e.Graphics;
            graphics.SmoothingMode = m_drawingMode;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            if (m_emittedFrame || m_isSizeChanged || m_imageClient == null)
                DrawOver();

            if (m_imageClient != null)
                graphics.DrawImage(m_imageClient, 0, 0, m_imageClient.Width, m_imageClient.Height);

            // Both flags are cleared only after the rebuild, so a change made during DrawOver is
            // still drawn.
            m_isSizeChanged = false;
            m_emittedFrame = false;
        }

        /// <summary>
        /// Renders the color presets, the frame and the highlighted presets.
        /// </summary>
        private void DrawOver()
        {
            // DrawOver creates a new bitmap on each call, so the old one is released first.
            if (m_imageClient != null)
                m_imageClient.Dispose();

            // A store click in OnMouseUp sets m_presetRenderLock and invalidates, so this paint
            // starts the blink thread. The null check keeps a second thread from starting while
            // one runs.
            if (m_presetRenderLock >= 0 && m_renderingThread == null)
            {
                m_renderingThread = new Thread(ThreadLoop);
                m_renderingThread.Name = "ColorPresets.RenderingThread." + Name;
                m_renderingThread.Start();
            }

            // Drops the thread reference after a blink has ended, so a later store can start a
            // fresh thread.
            if (m_presetRenderLock == -1 && m_renderingThread != null)
                m_renderingThread = null;

            // Layers are drawn in order: slot fills first, then the frame mask over them, then the
            // highlight frames.
            m_imageClient = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            using (Graphics graphics = Graphics.FromImage(m_imageClient))
            {
                graphics.SmoothingMode = m_drawingMode;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                int i = 0;
                int j = 0;
                // Walks the slots in row-major order. For example, with 4 columns, index 5 is row
                // 1 and column 1, at x = 5 + 43 + 2 = 50.
                for (int index = 0; index < m_colorPresets.Length; index++)
                {
                    Color color = Color.Empty;
                    if (m_colorPresets[index] != null)
                        color = HSLValue.HSLToColor(m_colorPresets[index]);

                    // Slots with no stored color, or whose color converts to Color.Empty, are
                    // filled with m_emptyColor.
                    if (color.IsEmpty)
                        color = m_emptyColor;

                    using (SolidBrush brush = new SolidBrush(color))
                        graphics.FillRectangle(brush, new Rectangle(LeftMargin + i + FrameOffsetX, TopMargin + j * (FrameSourceHeight + GapVertical) + FrameOffsetY, PresetWidth - 4, FrameSourceHeight - 4));

                    i += PresetWidth + GapHorizontal;

                    // After the last column, the x offset resets and the row advances.
                    if ((index + 1) % m_columns == 0)
                    {
                        i = 0;
                        j++;
                    }
                }

                // The mask is rebuilt only when the size changed or the mask is missing. A simple
                // color change reuses it.
                if (m_isSizeChanged || m_imageFrameMask == null)
                    InitializeFrame();

                if (m_imageFrameMask != null)
                    graphics.DrawImage(m_imageFrameMask, 0, 0, m_imageFrameMask.Width, m_imageFrameMask.Height);

                i = 0;
                j = 0;
                for (int index = 0; index < m_colorPresets.Length; index++)
                {
                    // The selected slot gets a steady highlight unless it is the blinking slot.
                    // The blinking slot is highlighted only in the m_blinker phases, so it
                    // flashes.
                    if (m_imageFrameActiveElement != null
                        && ((m_selectedPresetColorIndex == index && m_selectedPresetColorIndex != m_presetRenderLock)
                            || (m_presetRenderLock == index && m_blinker)))
                        graphics.DrawImage(m_imageFrameActiveElement, LeftMargin + i, TopMargin + j * (FrameSourceHeight + GapVertical), m_imageFrameActiveElement.Width, m_imageFrameActiveElement.Height);

                    i += PresetWidth + GapHorizontal;

                    if ((index + 1) % m_columns == 0)
                    {
                        i = 0;
                        j++;
                    }
                }
            }

            // A disabled control shows the result of Drawing.GetImageDisabled in place of the
            // composed image.
            if (!Enabled)
                m_imageClient = Drawing.GetImageDisabled(m_imageClient);
        }

        /// <summary>
        /// Builds the frame mask by stitching each slot's frame together: the left 10 pixels of the
        /// source, a middle 11 pixels stretched from the single source column at x = 11, and the
        /// right 10 pixels of the source. That gives 10 + 11 + 10 = 31 = PresetWidth.
        /// </summary>
        private void InitializeFrame()
        {
            if (m_imageFrameMask != null)
            {
                m_imageFrameMask.Dispose();
                m_imageFrameMask = null;
            }

            // Without the recolored frame, no mask is made, and DrawOver skips drawing it.
            if (m_imageFrame == null)
                return;

            m_imageFrameMask = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            using (Graphics graphics = Graphics.FromImage(m_imageFrameMask))
            {
                graphics.SmoothingMode = m_drawingMode;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                if (m_columns > 0)
                {
                    // The middle column is copied into a 10-pixel strip with nearest-neighbor
                    // interpolation, so stretching repeats the source pixels without blending
                    // them.
                    using (Bitmap frameCenterElement = new Bitmap(10, m_imageFrame.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
                    {
                        using (Graphics frameGraphics = Graphics.FromImage(frameCenterElement))
                        {
                            frameGraphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                            frameGraphics.DrawImage(m_imageFrame, new Rectangle(0, 0, frameCenterElement.Width, frameCenterElement.Height), new Rectangle(11, 0, 1, m_imageFrame.Height), GraphicsUnit.Pixel);
                        }

                        int presetX = 0;
                        int presetY = 0;
                        for (int index = 0; index < m_colorPresets.Length; index++)
                        {
                            graphics.DrawImage(m_imageFrame,
                                new RectangleF(LeftMargin + presetX, TopMargin + presetY * (FrameSourceHeight + GapVertical), 10, m_imageFrame.Height),
                                new Rectangle(0, 0, 10, m_imageFrame.Height), GraphicsUnit.Pixel);

                            graphics.DrawImage(frameCenterElement, LeftMargin + presetX + 10, TopMargin + presetY * (FrameSourceHeight + GapVertical), 11, frameCenterElement.Height);

                            // The right cap starts at PresetWidth - 10 = 21 pixels into the slot,
                            // so it meets the stretched middle.
                            graphics.DrawImage(m_imageFrame,
                                new RectangleF(LeftMargin + presetX + PresetWidth - 10, TopMargin + presetY * (FrameSourceHeight + GapVertical), 10, m_imageFrame.Height),
                                new Rectangle(m_imageFrame.Width - 10, 0, 10, m_imageFrame.Height), GraphicsUnit.Pixel);

                            presetX += PresetWidth + GapHorizontal;

                            if ((index + 1) % m_columns == 0)
                            {
                                presetX = 0;
                                presetY++;
                            }
                        }
                    }
                }
            }

            // The highlight frame is built the same way, at offsets 0, 10 and 21, from the
            // active-colored frame, with its size fixed to a single slot.
            if (m_imageFrameActiveElement != null)
                m_imageFrameActiveElement.Dispose();

            m_imageFrameActiveElement = new Bitmap(PresetWidth, FrameSourceHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            using (Graphics graphics = Graphics.FromImage(m_imageFrameActiveElement))
            using (Bitmap frameHandle = new Bitmap(10, m_imageFrameActive.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
            {
                using (Graphics g = Graphics.FromImage(frameHandle))
                {
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    g.DrawImage(m_imageFrameActive, new Rectangle(0, 0, frameHandle.Width, frameHandle.Height), new Rectangle(11, 0, 1, m_imageFrame.Height), GraphicsUnit.Pixel);
                }

                graphics.DrawImage(m_imageFrameActive, new RectangleF(0, 0, 10, m_imageFrameActive.Height), new Rectangle(0, 0, 10, m_imageFrameActive.Height), GraphicsUnit.Pixel);

                graphics.DrawImage(frameHandle, 10, 0, 11, frameHandle.Height);

                graphics.DrawImage(m_imageFrameActive, new RectangleF(21, 0, 10, m_imageFrameActive.Height), new Rectangle(m_imageFrameActive.Width - 10, 0, 10, m_imageFrameActive.Height), GraphicsUnit.Pixel);
            }
        }
        #endregion    

        #region Input Handling

        /// <summary>
        /// Lets the most recently added preset blink for a second.
        /// </summary>
        private void ThreadLoop()
        {
            // Toggles m_blinker every 100 ms for about one second, which is roughly ten phases,
            // and requests a repaint after each toggle.
            DateTime dateStart = DateTime.Now, dateEnd;

            while (true)
            {
                dateEnd = DateTime.Now;

                if (dateEnd.Subtract(dateStart).TotalMilliseconds >= 1000)
                    break;

                m_blinker = !m_blinker;
                m_emittedFrame = true;
                UpdateControl();
                Thread.Sleep(100);
            }

            // Resetting the lock ends the blink and keeps DrawOver from restarting the thread. The
            // final repaint then shows the regular highlight.
            m_presetRenderLock = -1;
            m_emittedFrame = true;
            UpdateControl();
            m_renderingThread = null;
        }
        /// <summary>
        /// Pins the control to the size of the grid. For 4 columns the width is 10 + 4 * 31 + 3 *
        /// 12 = 170. The height is 7 plus one frame height per row plus 15 per gap between rows.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Width = 10 + m_columns * PresetWidth + (m_columns - 1) * GapHorizontal;
            Height = 7 + m_rows * FrameSourceHeight + (m_rows - 1) * GapVertical;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only a left press starts anything, and a second press is ignored while one is still
            // pending.
            if (e.Button != MouseButtons.Left || m_dragMouseDownPoint != Point.Empty)
                return;

            m_dragMouseDownPoint = e.Location;
            m_presetColorAddedHandled = false;
            // If the button is still held after one second, this thread replays the mouse up
            // on the UI thread and marks the click as a store. OnMouseUp aborts the thread on a normal
            // release.
            m_dragThread = new Thread(ThreadLoopDrag) { Name = "RGBController.DragThread." + Name };
            m_dragThread.Start();
        }

        /// <summary>
        /// Worker for holding the button: after one second it marks the press as a store request.
        /// </summary>
        private void ThreadLoopDrag()
        {
            // OnMouseUp is replayed on the UI thread, not on this worker thread. The events it
            // raises are raised on the UI thread too.
            Thread.Sleep(1000);

            // The replayed mouse up clears m_dragMouseDownPoint, so the real release that follows
            // finds no pending press and returns without acting.
            BeginInvoke(new Action(() =>
            {
                m_presetColorAddedHandled = true;
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1,
                    m_dragMouseDownPoint.X,
                    m_dragMouseDownPoint.Y,
                    0));
            }));
        }
        /// <summary>
        /// Decides what a click does: select a filled slot, or raise PresetColorAdded and start the
        /// blink.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            var is_empty_mouse_down = m_dragMouseDownPoint.IsEmpty;
            if (e.Button != MouseButtons.Left || is_empty_mouse_down)
                return;

            // Clearing the point first means this press cannot be handled again, for example by a
            // replay after a real release.
            m_dragMouseDownPoint = Point.Empty;

            var selected_index_old = m_selectedPresetColorIndex;
            // A release outside every slot returns here, before the try block. The drag thread is
            // then not aborted, and its later replay finds no pending press.
            var selected_index_new = RetrievePresetFromMouseClick(e.Location);
            var has_invalid_index = selected_index_new < 0;
            if (has_invalid_index)
                return;

            try
            {
                if (m_playAudioOnClick)
                    Sound.PlaySound();

                // Selection needs a normal click on a different slot that holds a color. For
                // example, with slot 2 selected, clicking a filled slot 4 selects 4, while
                // clicking slot 2 again or an empty slot falls through to the store path.
                if (!m_presetColorAddedHandled && m_selectedPresetColorIndex != selected_index_new && GetPresetColor(selected_index_new) != null)
                {
                    m_selectedPresetColorIndex = selected_index_new;
                    m_emittedFrame = true;
                    Invalidate();

                    var selected_changed_handler = SelectedPresetColorChanged;
                    if (selected_changed_handler != null)
                        selected_changed_handler(this, new SelectedIndexChangedEventArgs(selected_index_old, selected_index_new));

                    return;
                }

                // Listeners receive only the slot index. Whatever they do with it, the blink below
                // starts regardless.
                var preset_added_handler = PresetColorAdded;
                if (preset_added_handler != null)
                    preset_added_handler(this, new AddPresetColorEventArgs(selected_index_new));

                // The next paint sees this index and starts the blink thread in DrawOver.
                m_presetRenderLock = selected_index_new;
                m_emittedFrame = true;
                Invalidate();
            }
            finally
            {
                // Runs on both the selection return and the store path, ending the hold timer so a
                // normal release is not replayed as a store.
                if (m_dragThread != null)
                {
                    m_dragThread.Abort();
                    m_dragThread = null;
                }
            }
        }

        /// <summary>
        /// Returns the index of the preset element at a given location on the client area.
        /// </summary>
        private int RetrievePresetFromMouseClick(Point location)
        {
            int index = -1;

            // An empty location also clears the pending press and reports no slot.
            if (location.IsEmpty)
            {
                m_dragMouseDownPoint = Point.Empty;
                return index;
            }

            Rectangle location_bounds;
            int X = 0, Y = 0;

            for (int x = 0; x < m_rows * m_columns; x++)
            {
                // Each slot's hit area extends half a gap on every side, so the gaps are split
                // between neighbors. For example, column 0 covers x from -1 to 41 and column 1
                // covers x from 42 to 84, so a click at x = 50 hits column 1.
                location_bounds = new Rectangle(LeftMargin + X - GapHorizontal / 2, TopMargin + Y * (FrameSourceHeight + GapVertical) - GapVertical / 2, PresetWidth + GapHorizontal, FrameSourceHeight + GapVertical);

                if (location_bounds.Contains(location))
                    return x;

                X += PresetWidth + GapHorizontal;

                if ((x + 1) % m_columns == 0)
                {
                    X = 0;
                    Y++;
                }
            }
            return index;
        }
        #endregion

        #region Color Presets

        /// <summary>
        /// Sets the preset color of a given index.
        /// </summary>
        /// <param name="index">The preset index to set.</param>
        /// <param name="color">The color to set.</param>
        /// <returns>A boolean value indicating success or failure.</returns>
        public bool SetPresetColor(int index, HSLValue color)
        {
            // An out-of-range index returns false and changes nothing. Passing null empties the
            // slot.
            if (index >= 0 && m_colorPresets != null && m_colorPresets.Length > index)
            {
                m_colorPresets[index] = color;

                m_emittedFrame = true;
                Invalidate();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the preset colors of a given index and following.
        /// </summary>
        /// <param name="startIndex">The preset index to set.</param>
        /// <param name="colors">The colors to set.</param>
        /// <returns>A boolean value indicating success or failure.</returns>
        public bool SetPresetColors(int startIndex, HSLValue[] colors)
        {
            // All or nothing: the whole range must fit. With 16 slots, a start of 14 with 3 colors
            // gives 17 > 16, so false is returned and nothing is written. An empty array also
            // returns false.
            if (startIndex >= 0 && colors != null && m_colorPresets != null && colors.Length != 0 && startIndex + colors.Length <= m_colorPresets.Length)
            {
                for (var i = startIndex; i < startIndex + colors.Length; i++)
                    m_colorPresets[i] = colors[i - startIndex];

                m_emittedFrame = true;
                Invalidate();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the preset color stored under the given index.
        /// </summary>
        /// <param name="index">The index of the preset color.</param>
        /// <returns>The preset color under the given index.</returns>
        public HSLValue GetPresetColor(int index)
        {
            HSLValue color = null;

            if (index >= 0 && m_colorPresets != null && index < m_colorPresets.Length)
            {
                color = m_colorPresets[index];

                // A stored color with Hue 0 and Brightness 0 counts as empty. Such a slot cannot
                // be selected, and a click on it goes to the store path.
                if (color != null && (color.Brightness == 0d && color.Hue == 0))
                    color = null;

                return color;
            }

            return null;
        }

        /// <summary>
        /// Clears all preset colors.
        /// </summary>
        public void ClearPresets()
        {
            // Replaces the array with empty slots of the current grid size. The selected index is
            // left as it was.
            if (m_colorPresets == null)
                return;

            m_colorPresets = new HSLValue[m_rows * m_columns];
            m_emittedFrame = true;
            Invalidate();
        }

        /// <summary>
        /// Returns all preset colors.
        /// </summary>
        /// <returns>A HSLValue array of all preset colors.</returns>
        public HSLValue[] GetPresetColors()
        {
            // Returns the live array, not a copy. Writes through it change the presets but do not
            // trigger a repaint.
            return m_colorPresets;
        }
        #endregion

        #region Dispose Logic

        /// <summary>
        /// Releases all borrowed resources.
        /// </summary>
        /// <param name="disposing">Indicates whether the object should be disposed or just finalized (called by the GC).</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the cached bitmaps, stops both worker threads and drops all event
            // subscribers, then nulls the fields.
            if (disposing)
            {
                if (m_imageFrame != null)
                    m_imageFrame.Dispose();

                if (m_imageFrameActive != null)
                    m_imageFrameActive.Dispose();

                if (m_imageClient != null)
                    m_imageClient.Dispose();

                if (m_imageFrameMask != null)
                    m_imageFrameMask.Dispose();

                if (m_imageFrameActiveElement != null)
                    m_imageFrameActiveElement.Dispose();

                if (m_renderingThread != null)
                    m_renderingThread.Abort();

                if (m_dragThread != null)
                    m_dragThread.Abort();

                // Clearing the events removes every subscriber, so no handler is called after
                // disposal.
                SelectedPresetColorChanged = null;
                PresetColorAdded = null;

                m_imageFrame = null;
                m_imageFrameActive = null;
                m_imageClient = null;
                m_imageFrameMask = null;
                m_imageFrameActiveElement = null;
                m_renderingThread = null;
                m_dragThread = null;
            }

            base.Dispose(disposing);
        }
        #endregion

    }
}
