/*
 * A fixed-size spin control that draws a captioned bracket, two arrow buttons and a number, and
 * exchanges that number with an engine connection. The number is always clamped between Minimum
 * and Maximum. Incoming values arrive through SetValue, where a percentage is scaled into the
 * range and stored in both mValue and mTempValue. Arrow clicks change only mValue and restart a
 * two-second wait; after that wait RaiseValueChangedEvent sends the value, and one second later a
 * second thread copies mTempValue back over mValue. Painting stacks three cached bitmaps (caption
 * bracket, arrows, number), and each is rebuilt only when its Requires flag is set. Worker threads
 * share these fields with the UI thread and reach the UI only through SetValue_SafeThread, which
 * marshals Invalidate onto the control's thread.
 */
using Convert = System.Convert;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.SelraTor.Controls;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;

using ResourceManager = NORREFEN.SelraTor.Controls.ResourceManager;
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
	///  Defines a control like a combination of a text box and buttons.
	/// </summary>
    [Serializable]
    [Category("General")]
    [ToolboxBitmap(typeof (NumericUpDown),"NumericUpDown.ico")]
    [Designer(typeof (ControlDesigner))]
    public class NumericUpDown : BaseSkinControl, IControlInterface
    {
        #region Members

        /// <summary>
        /// Milliseconds Event_ChangeValue sleeps after an arrow click before the value is sent;
        /// every click restarts this wait through BeginAction.
        /// </summary>
        private const int ChangeValueWaitTime = 2000;
        /// <summary>
        /// Milliseconds Event_EngineValueChanged sleeps after a send before mValue is overwritten
        /// with the last received value in mTempValue.
        /// </summary>
        private const int EngineResultWaitTime = 1000;
        /// <summary>
        /// Fixed width in pixels. OnResize and InitializeComponent force the control to
        /// SegmentWidth by SegmentHeight, and WebSegmentWidth exposes this width.
        /// </summary>
        private const int SegmentWidth = 180;
        private const int SegmentHeight = 130;
        /// <summary>
        /// Height of the rectangle Draw_View passes to the bracket drawing, five pixels less than
        /// the control height.
        /// </summary>
        private const int BracketHeight = 125;

        /// <summary>
        /// Dirty flag for mPaintImg, the caption and bracket layer. Setters that affect that layer
        /// set it, and OnPaint clears it after drawing.
        /// </summary>
        [field: NonSerialized]
        private bool RequiresNewPaintImg = true;

        /// <summary>
        /// Dirty flag for mTempPaintImg, the arrow layer. It is set when an arrow's pressed state
        /// or the skin changes.
        /// </summary>
        [field: NonSerialized]
        private bool RequiresNewTempPaintImg = true;

        /// <summary>
        /// Dirty flag for mTempPaintNumber, the number layer. OnPaint clears it right after
        /// Draw_Number, and worker threads set it before they request a repaint.
        /// </summary>
        [field: NonSerialized]
        private bool RequiresNewTempPaintNumber = true;

        /// <summary>
        /// The cached layer bitmaps belong to this control. Each Draw method disposes the old
        /// bitmap before it creates a new one of the control's size, and Dispose releases all
        /// three.
        /// </summary>
        [field: NonSerialized]
        private Image mPaintImg;

        [field: NonSerialized]
        private Image mTempPaintImg;

        [field: NonSerialized]
        private Image mTempPaintNumber;

        /// <summary>
        /// Value being edited with the arrow buttons; it always passes through ValidateNewValue. It
        /// is shown only while mChangeValue is true, and it is sent to the engine when it differs
        /// from mTempValue.
        /// </summary>
        [field: NonSerialized]
        private double mValue;

        /// <summary>
        /// Last value received through SetValue, or set by Reset. It is shown whenever no edit is
        /// pending, and Event_ChangeValue compares mValue against it to decide whether anything
        /// must be sent.
        /// </summary>
        [field: NonSerialized]
        private double mTempValue;

        /// <summary>
        /// True from an arrow press until Event_ChangeValue finishes. Draw_Number uses it to choose
        /// between mValue in the active colors and mTempValue in the normal colors.
        /// </summary>
        [field: NonSerialized]
        private bool mChangeValue;

        /// <summary>
        /// Arrow highlight states read by Draw_TempView. OnMouseDown sets one and clears the other,
        /// and Event_ClickEventThread clears both 200 ms after release.
        /// </summary>
        [field: NonSerialized]
        private bool mArrowUpPressed;

        [field: NonSerialized]
        private bool mArrowDownPressed;

        /// <summary>
        /// Thread started on mouse release to remove the arrow highlight. A new press aborts it, so
        /// it cannot clear the highlight of the next press early.
        /// </summary>
        [field: NonSerialized]
        private Thread mClickEvent;

        /// <summary>
        /// A thread to wait after last change value and alle changes to engine server.
        /// </summary>
        [field: NonSerialized]
        private Thread mChangeValueThread;

        /// <summary>
        /// Used only for interal engine compare thread.
        /// </summary>
        [field: NonSerialized]
        private Thread mEngineValueChanged;

        /// <summary>
        /// Set when a left press hits an arrow and cleared on left release. While it is set,
        /// further left presses are ignored; while it is clear, releases are ignored.
        /// </summary>
        [field: NonSerialized]
        private bool mMButtonPressed;

        /// <summary>
        /// Lower bound of the range. The Minimum and Maximum setters keep it strictly below
        /// mMaximum.
        /// </summary>
        private float mMinimum;
        private byte mDecimalPlaces;
        /// <summary>
        /// When true, SetValue takes incoming numbers as values directly instead of scaling them as
        /// percentages, and it skips the connection string check.
        /// </summary>
        private bool mIsTestMode;

        /// <summary>
        /// Value changed counter.
        /// </summary>
        [field: NonSerialized]
        private int mChangeValueCounter;

        /// <summary>
        /// When null or empty, GetConnectionProperties fills it with two entries. SetValue matches
        /// incoming events against the first entry, and RaiseValueChangedEvent sends through the
        /// last one.
        /// </summary>
        private ConnectionPropertyCollection mConnectionProperties;

        /// <summary>
        /// Occurs when [value changed].
        /// </summary>
        private EventHandler<SelraTorEventArgs> mControlValueChanged;

        /// <summary>
        /// Occurs when [value changed].
        /// </summary>
        private EventHandler<double> mValueChanged;

        /// <summary>
        /// The caption string.
        /// </summary>
        private string mCaption = "Caption";

        /// <summary>
        /// The color of line in bottom and top.
        /// </summary>
        private Color cLineColor = ResourceManager.DrawingSettings.NumericUpDown.Line;

        /// <summary>
        /// Upper bound of the range; the defaults give a range from 0 to 50.
        /// </summary>
        private float mMaximum = 50f;
        /// <summary>
        /// Step added or subtracted per arrow click. The setter ignores values of zero or below.
        /// </summary>
        private float mIncrement = 1f;

        #endregion

        #region Events

        /// <summary>
        /// This event is raised always if the control value changes.
        /// </summary>
        public event EventHandler<SelraTorEventArgs> ControlValueChanged
        {
            // Adds the handler with a compare-and-swap loop instead of a lock. It combines the
            // delegate it read and swaps the result in only if the field still holds that
            // delegate; if another thread changed the field in between, it retries with the newer
            // value.
            add
            {
                EventHandler<SelraTorEventArgs> controlValueChanged;
                EventHandler<SelraTorEventArgs> origin = mControlValueChanged;
                do
                {
                    controlValueChanged = origin;
                    origin = System.Threading.Interlocked.CompareExchange(ref mControlValueChanged,(EventHandler<SelraTorEventArgs>)Delegate.Combine(controlValueChanged,value), origin);
                } while(origin!=controlValueChanged);
            }

            // Same compare-and-swap loop as add, using Delegate.Remove. Removing a handler that is
            // not subscribed leaves the list unchanged.
            remove
            {
                EventHandler<SelraTorEventArgs> controlValueChanged;
                EventHandler<SelraTorEventArgs> origin = mControlValueChanged;
                do
                {
                    controlValueChanged = origin;
                    origin = System.Threading.Interlocked.CompareExchange(ref mControlValueChanged,(EventHandler<SelraTorEventArgs>)Delegate.Remove(controlValueChanged, value), origin);
                } while(origin!=controlValueChanged);
            }
        }

        /// <summary>
        /// Occurs when the value of the ValueChanged changes. This event can not be raised by an engine.
        /// </summary>
        public event EventHandler<double> ValueChanged
        {
            // Same lock-free pattern as ControlValueChanged. This event is raised from OnMouseUp
            // on the UI thread with the current mValue, without the two-second wait.
            add
            {
                EventHandler<double> valueChanged;
                EventHandler<double> origin = mValueChanged;
                do
                {
                    valueChanged = origin;
                    origin = System.Threading.Interlocked.CompareExchange(ref mValueChanged,(EventHandler<double>)Delegate.Combine(valueChanged,value), origin);
                } while(origin!=valueChanged);
            }

            remove
            {
                EventHandler<double> valueChanged;
                EventHandler<double> origin = mValueChanged;
                do
                {
                    valueChanged = origin;
                    origin = System.Threading.Interlocked.CompareExchange(ref mValueChanged,(EventHandler<double>)Delegate.Remove(valueChanged, value), origin);
                } while(origin!=valueChanged);
            }
        }

        /// <summary>
        /// Gets the drag drop wizard.
        /// </summary>
        /// <value>The drag drop wizard.</value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DragDropWizard => null;

        [Category("Appearance")]
        [Description("Get or sets drawing mode.")]
        [DefaultValueEx(typeof(SmoothingMode), "General.DrawingMode")]
        [ControlUserMode(ControlUserModes.AllUsers)]
        public override SmoothingMode DrawingMode
        {
            get { return base.DrawingMode; }
            set
            {
                // Smoothing applies to all three layers, so a change marks every cached bitmap for
                // rebuild. An equal value returns early and keeps the caches.
                if (base.DrawingMode == value)
                    return;

                RequiresNewPaintImg = true;
                RequiresNewTempPaintImg = true;
                RequiresNewTempPaintNumber = true;

                base.DrawingMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        [DefaultValue("Caption")]
        [ControlUserMode(ControlUserModes.AllUsers)]
        [Description("Get or sets the caption.")]
        [Category("Appearance")]
        public string Caption
        {
            get { return mCaption; }
            set
            {
                // The comparison is ordinal, so a change only in letter case still rebuilds the
                // caption layer.
                if (String.Compare(mCaption, value, StringComparison.Ordinal) == 0)
                    return;

                mCaption = value;

                RequiresNewPaintImg = true;

                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        /// <value>The font.</value>
        [Description("Get or sets the font of caption.")]
        [Category("Appearance")]
        [DefaultValueEx(typeof (Font), "NumericUpDown.Font")]
        [ControlUserMode(ControlUserModes.AllUsers)]
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                // An equal font returns early. Otherwise all three layers are marked and rebuilt
                // on the next paint.
                if (Font == value)
                    return;

                RequiresNewPaintImg = true;
                RequiresNewTempPaintImg = true;

                base.Font = value;

                RequiresNewTempPaintNumber = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the color of the forecolor.
        /// </summary>
        /// <value>The color of the forecolor.</value>
        [Description("Get or sets the color of the font style.")]
        [Category("Appearance")]
        [DefaultValueEx(typeof (Color), "NumericUpDown.ForeColor")]
        [ControlUserMode(ControlUserModes.Admin)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                // ForeColor colors the caption in Draw_View and the number while no edit is active
                // in Draw_Number, so both layers are marked.
                if (base.ForeColor == value)
                    return;

                RequiresNewPaintImg = true;

                base.ForeColor = value;

                RequiresNewTempPaintNumber = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the color of the foreok outline.
        /// </summary>
        /// <value>The color of the foreok outline.</value>
        [DefaultValueEx(typeof (Color), "NumericUpDown.ForeColorOutline")]
        [Category("Appearance")]
        [Description("Get or sets the outline forecolor.")]
        [ControlUserModeAttribute(ControlUserModes.Admin)]
        public override Color ForeColorOutline
        {
            get { return base.ForeColorOutline; }
            set
            {
                // The outline color is used by the caption and by the number while no edit is
                // active. This setter marks both layers but calls no Invalidate, so the change
                // appears at the next repaint triggered elsewhere.
                if (base.ForeColorOutline == value)
                    return;

                RequiresNewPaintImg = true;
                RequiresNewTempPaintNumber = true;

                base.ForeColorOutline = value;
            }
        }

        /// <summary>
        /// Gets or sets the color of the line.
        /// </summary>
        /// <value>The color of the line.</value>
        [Category("Appearance")]
        [DefaultValueEx(typeof (Color), "NumericUpDown.Line")]
        [ControlUserModeAttribute(ControlUserModes.Admin)]
        [Description("Get or sets the color of line.")]
        public Color LineColor
        {
            get { return cLineColor; }
            set
            {
                // The line color reaches Drawing.DrawBracket only through Draw_View, so only the
                // caption layer is marked.
                if (cLineColor == value)
                    return;

                RequiresNewPaintImg = true;
                Invalidate();
                cLineColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum allowed value.
        /// </summary>
        /// <value>The value to which the value property will be interpolated if the user specifies the highest possible value.</value>
        [Category("Data")]
        [Description("Get or sets the maximum of temperature.")]
        [DefaultValue(typeof(float), "50.0")]
        [ControlUserMode(ControlUserModes.AllUsers)]
        public float Maximum
        {
            get { return mMaximum; }
            set
            {
                if (mMaximum == value)
                    return;

                // Equal bounds are refused as well. With Minimum 0, setting Maximum to 0 throws an
                // ArgumentException and keeps the old maximum.
                if (value <= mMinimum)
                    throw new ArgumentException("The maximum value has to be greater then the minimum value.");

                if( base.InitializeFinished )
                    mTempValue = mMaximum;

                // mValue and mTempValue are not clamped to the new range here. Clamping happens
                // only when a value next passes through ValidateNewValue.
                mMaximum = value;

                RequiresNewTempPaintNumber = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the minimum allowed value.
        /// </summary>
        /// <value>The value to which the value property will be interpolated if the user specifies the lowest possible value.</value>
        [ControlUserMode(ControlUserModes.AllUsers)]
        [Category("Data")]
        [Description("Get or sets the minimum of temperature.")]
        [DefaultValue(typeof(float), "0.0")]
        public float Minimum
        {
            get { return mMinimum; }
            set
            {
                if (mMinimum == value)
                    return;

                // Mirror of the Maximum check: a minimum equal to or above the maximum throws, so
                // these setters never let the range become empty.
                if (mMaximum <= value)
                    throw new ArgumentException("The minimum value has to be a lower then the maximum value.");

                if (base.InitializeFinished)
                    mTempValue = mMaximum;

                mMinimum = value;

                RequiresNewTempPaintNumber = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the decimal places.
        /// </summary>
        /// <value>The decimal places.</value>
        [Description("Get or sets decimal places.")]
        [DefaultValue(typeof(byte), "0")]
        [ControlUserMode(ControlUserModes.AllUsers)]
        [Category("Data")]
        public byte DecimalPlaces
        {
            get { return mDecimalPlaces; }
            set
            {
                if (mDecimalPlaces == value)
                    return;

                // Only 0 or 1 decimal places are accepted. Draw_Number chooses a different number
                // rectangle when the value is 1.
                if (value > 1)
                    throw new ArgumentException("The decimal places may not be greater than one.");
                
                mDecimalPlaces = value;

                RequiresNewTempPaintNumber = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the increment.
        /// </summary>
        /// <value>The value by which the value property changes when the user clicks one the arrow buttons.</value>
        [Category("Data")]
        [Description("Get or sets the offset by click.")]
        [DefaultValue(typeof(float), "1")]
        [ControlUserMode(ControlUserModes.AllUsers)]
        public float Increment
        {
            get { return mIncrement; }
            set
            {
                if (mIncrement == value)
                    return;

                // Zero or negative steps are dropped without an exception, so each arrow moves the
                // value only in its own direction.
                if (value <= 0)
                    return;
                
                mIncrement = value;
            }
        }

        /// <summary>
        /// Gets or sets a glow effect for the control.
        /// </summary>
        /// <value><c>true</c> if font style [show glow]; otherwise, <c>false</c>.</value>
        [DefaultValue(typeof(bool), "False")]
        [ControlUserMode(ControlUserModes.Admin)]
        [Category("Appearance")]
        [Description("Get or sets the glow effect of font style.")]
        public override bool ShowGlow
        {
            get { return base.ShowGlow; }
            set
            {
                if (base.ShowGlow == value)
                    return;

                // The glow belongs to the number rendering, so only the number layer is marked. No
                // Invalidate is called here.
                base.ShowGlow = value;

                RequiresNewTempPaintNumber = true;
            }
        }

        #region Web Stuff

        /// <summary>
        /// Gets the web segment width.
        /// </summary>
        /// <value>The width of the web segment.</value>
        [Category("Appearance")]
        [Description("Gets the web segment width.")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.NoSerialization)]
        public int WebSegmentWidth => SegmentWidth;

        /// <summary>
        /// Gets the web image.
        /// </summary>
        /// <value>The web image.</value>
        [Category("Appearance")]
        [Description("Gets the web image")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.NoSerialization)]
        public Image WebImage
        {
            get
            {
                // Lets callers get the caption layer before the control has painted. A missing
                // image is built on demand, but an existing image is returned as it is, even while
                // RequiresNewPaintImg is set.
                if (mPaintImg == null)
                    Draw_View();

                return mPaintImg;
            }
        }

        /// <summary>
        /// Gets the web arrow up image.
        /// </summary>
        /// <value>The web arrow up image.</value>
        [Category("Appearance")]
        [Description("Gets the web arrow up image.")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.NoSerialization)]
        public Image WebArrowUp
        {
            get
            {
                // Takes the arrow image from the drawing settings and recolors it, replacing the
                // General.Replace color with the inactive color. The source is disposed in
                // finally, and the caller disposes the returned image, which is why Draw_TempView
                // wraps it in using.
                Image imgArrowUp = ResourceManager.DrawingSettings.GeneralImages.ArrowUp;
                try
                {
                    return Drawing.GetColorSubstitution(imgArrowUp, ResourceManager.DrawingSettings.General.Replace,
                        ResourceManager.DrawingSettings.TemperatureEx.Inactive, false);
                }
                finally
                {
                    imgArrowUp?.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets the web arrow up active image.
        /// </summary>
        /// <value>The web arrow up active image.</value>
        [Category("Appearance")]
        [Description("Gets the web arrow up active image.")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.NoSerialization)]
        public Image WebArrowUpActive
        {
            get
            {
                // Same as WebArrowUp but with the active color; it is drawn while mArrowUpPressed
                // is set.
                Image imgArrowUp = ResourceManager.DrawingSettings.GeneralImages.ArrowUp;
                try
                {
                    return Drawing.GetColorSubstitution(imgArrowUp, ResourceManager.DrawingSettings.General.Replace,
                              ResourceManager.DrawingSettings.TemperatureEx.Active, false);
                }
                finally
                {
                    imgArrowUp?.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets the web arrow down image.
        /// </summary>
        /// <value>The web arrow down image.</value>
        [Category("Appearance")]
        [Description("Gets the web arrow down image.")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.NoSerialization)]
        public Image WebArrowDown
        {
            get
            {
                // Down-arrow counterpart of WebArrowUp with the same ownership: the source is
                // disposed here, and the recolored image is disposed by the caller.
                Image imgArrowDown = ResourceManager.DrawingSettings.GeneralImages.ArrowDown;
                try
                {
                    return Drawing.GetColorSubstitution(imgArrowDown, ResourceManager.DrawingSettings.General.Replace,
                        ResourceManager.DrawingSettings.TemperatureEx.Inactive, false);
                }
                finally
                {
                    imgArrowDown?.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets the web arrow down active image.
        /// </summary>
        /// <value>The web arrow down active image.</value>
        [Category("Appearance")]
        [Description("Gets the web arrow down active image.")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.NoSerialization)]
        public Image WebArrowDownActive
        {
            get
            {
                // Active-color down arrow, drawn while mArrowDownPressed is set.
                Image imgArrowDown = ResourceManager.DrawingSettings.GeneralImages.ArrowDown;
                try
                {
                    return Drawing.GetColorSubstitution(imgArrowDown, ResourceManager.DrawingSettings.General.Replace,
                        ResourceManager.DrawingSettings.TemperatureEx.Active, false);
                }
                finally
                {
                    imgArrowDown?.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets the web font of value.
        /// </summary>
        /// <value>The web font.</value>
        [Category("Appearance")]
        [Description("Gets the web font of temperature unit.")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.NoSerialization)]
        public Font WebFontValue => ResourceManager.DrawingSettings.NumericUpDown.FontNumber;

        /// <summary>
        /// Gets the web arrow up location.
        /// </summary>
        /// <value>The web arrow up location.</value>
        [Category("Appearance")]
        [Description("Gets the web arrow up location.")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.NoSerialization)]
        public Point WebArrowUpLocation => new Point(110, 30);

        /// <summary>
        /// Gets the web arrow down location.
        /// </summary>
        /// <value>The web arrow down location.</value>
        [Category("Appearance")]
        [Description("Gets the web arrow down location.")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.NoSerialization)]
        public Point WebArrowDownLocation => new Point(110, 32 + NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowUp.Height);

        /// <summary>
        /// Gets the color of the web color.
        /// </summary>
        /// <value>The color of the web color.</value>
        [Category("Appearance")]
        [Description("Gets the web color of active mode.")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.NoSerialization)]
        public Color WebColorActive => ResourceManager.DrawingSettings.NumericUpDown.ForeColorActive;

        /// <summary>
        /// Gets the color of the web forecolor outline.
        /// </summary>
        /// <value>The color of the web forecolor outline.</value>
        [Category("Appearance")]
        [Description("Gets the web outline color of active mode.")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.NoSerialization)]
        public Color WebColorOutlineActive => ResourceManager.DrawingSettings.NumericUpDown.ForeColorOutlineActive;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public NumericUpDown()
        {
            // InitializeComponent assigns the name, colors, font and the fixed SegmentWidth by
            // SegmentHeight size through the normal property setters.
            InitializeComponent();
        }

        #endregion

        #region Overrides (Skin)

        /// <summary>
        /// Raises the skin changed event.
        /// </summary>
        protected override void OnSkinChangeFinished(object sender, EventArgs e)
        {
            // A skin change can alter colors and arrow images. The caption layer is disposed at
            // once, and the layers are marked for rebuild before the base class finishes the
            // change.
            if (mPaintImg != null)
            {
                mPaintImg.Dispose();
                mPaintImg = null;
                RequiresNewTempPaintImg = true;
            }
            RequiresNewPaintImg = true;
            RequiresNewTempPaintNumber = true;

            base.OnSkinChangeFinished(sender, e);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the design and test mode for controls without active engine connection.
        /// </summary>
        /// <param name="isTestMode">Set this to <c>true</c> if the form is in test mode (without database connection).</param>
        public void SetDesignAndTestMode(bool isTestMode)
        {
            // Toggling test mode changes how SetValue interprets incoming values. The caption
            // layer is also marked and repainted.
            if (mIsTestMode == isTestMode)
                return;

            mIsTestMode = isTestMode;
            RequiresNewPaintImg = true;
            Invalidate();
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelraTorEventArgs" /> instance containing the event data.</param>
        public void SetValue(object sender, SelraTorEventArgs e)
        {
            // Events that carry no value for this control are dropped before any mode check.
            if (!ConnectionPropertyExtension.HasValue(this, e))
                return;

            // In test mode the number is used as it is, with no scaling and no connection string
            // check. With a range of 0 to 50, a test value of 60 is shown as 50.
            if (mIsTestMode)
            {
                // Only these boxed numeric types are accepted. Anything else, such as a string or
                // a decimal, is ignored without error.
                if (e.Value is double || e.Value is float || e.Value is int || e.Value is short || e.Value is long ||
                    e.Value is byte)
                {
                    double dTestValue = Convert.ToDouble(e.Value, CultureInfo.InvariantCulture);

                    // An unchanged value skips the redraw. A new value sets both fields, so any
                    // pending edit display is replaced.
                    if (mTempValue != dTestValue)
                    {
                        mTempValue = mValue = ValidateNewValue(dTestValue);
                        RequiresNewTempPaintNumber = true;
                        Invalidate();
                    }
                }

                return;
            }

            // Outside test mode nothing is applied until at least one connection property exists.
            if (mConnectionProperties == null || mConnectionProperties.Count == 0)
                return;

            // Only events for the first connection property are applied, and the connection string
            // comparison ignores case.
            if (string.Compare(mConnectionProperties[0].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) != 0)
                return;

            if (e.Value is double || e.Value is float || e.Value is int || e.Value is short || e.Value is long || 
                e.Value is byte)
            {
                // Incoming values are percentages of the range. With Minimum 10, Maximum 50 and 25
                // received, the value is (50 - 10) * 25 / 100 + 10 = 20.
                double dValue = (mMaximum - mMinimum) * Convert.ToDouble(e.Value, CultureInfo.InvariantCulture) / 100 + mMinimum;

                // A repeat of the current value only increments mChangeValueCounter and does not
                // redraw.
                if (mTempValue == dValue)
                {
                    mChangeValueCounter++;
                }
                else
                {
                    // This also overwrites mValue. An arrow edit still waiting in
                    // Event_ChangeValue then compares equal to mTempValue and is not sent.
                    mTempValue = mValue = ValidateNewValue(dValue);
                    RequiresNewTempPaintNumber = true;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Validates the new value.
        /// </summary>
        /// <param name="value">The value.</param>
        internal double ValidateNewValue(double value)
        {
            // Clamps the value into the range from Minimum to Maximum. With 0 to 50, 55 becomes 50
            // and -3 becomes 0. NaN fails both comparisons and is returned unchanged.
            if (value > mMaximum)
                value = mMaximum;
            else if (value < mMinimum)
                value = mMinimum;

            return value;
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            // Sets both the edited and the received value to Minimum and rebuilds every layer. No
            // event is raised.
            mValue = mTempValue = mMinimum;
            RequiresNewPaintImg = true;
            RequiresNewTempPaintImg = true;
            RequiresNewTempPaintNumber = true;
            Invalidate();
        }

        #region Engine Methods

        /// <summary>
        /// Gets or sets the drag drop connection information element
        /// </summary>
        [Browsable(false)]
        [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(UITypeEditor))]
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ConnectionPropertyCollection ConnectionProperties
        {
            // The getter never returns null, because GetConnectionProperties first fills a null or
            // empty collection with the two default entries.
            get { return GetConnectionProperties(); }
            set { mConnectionProperties = value; }
        }

        /// <summary>
        /// Gets the connection properties.
        /// </summary>
        public ConnectionPropertyCollection GetConnectionProperties()
        {
            // if property is null or no property was found, create a new one
            if (mConnectionProperties == null || mConnectionProperties.Count == 0)
            {
                ConnectionProperty oProperty;

                // The first entry, with IsInput false, is the one SetValue matches incoming events
                // against.
                mConnectionProperties = new ConnectionPropertyCollection();
                oProperty = new ConnectionProperty();
                oProperty.ConnectionString = string.Empty;
                oProperty.IsInput = false;
                oProperty.ControlElement = this.GetType().Name + ".NumericUpDown.ConnectionString";
                oProperty.SupportedDataTypes.Add(SelraTorDataType.Integer);
                oProperty.SupportedDataTypes.Add(SelraTorDataType.Float);
                oProperty.Description = "Enter a valid value, its a number between the minimum and maximum!";
                mConnectionProperties.Add(oProperty);

                // The second entry, with IsInput true, is the last entry by default, so
                // RaiseValueChangedEvent sends through it.
                oProperty = new ConnectionProperty();
                oProperty.ControlElement = this.GetType().Name + ".NumericUpDown.ConnectionTestEvent";
                oProperty.SupportedDataTypes.Add(SelraTorDataType.Integer);
                oProperty.SupportedDataTypes.Add(SelraTorDataType.Float);
                oProperty.ConnectionString = string.Empty;
                oProperty.IsInput = true;
                oProperty.Description = "Enter a valid integer value, that will lock the engine connection.";
                mConnectionProperties.Add(oProperty);
            }

            // A non-empty collection assigned from outside is returned unchanged, whatever entries
            // it holds.
            return mConnectionProperties;
        }

        /// <summary>
        /// Resets the connection properties.
        /// </summary>
        public void ClearConnections()
        {
            // Passes the field itself to the collection's static helper, so a collection that was
            // never created is passed as null.
            ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
        }

        /// <summary>
        /// Sets the connection parameters.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="dragDropItem">The drag drop item.</param>
        public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
        {
            // Null arguments are ignored instead of causing an exception.
            if (property != null && dragDropItem != null)
            {
                property.SetParameters(dragDropItem);
            }
        }

        #endregion

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseDown" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs" /> that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only a left press counts, and only when no earlier press is still being handled;
            // mMButtonPressed stays set until OnMouseUp.
            if (e.Button != MouseButtons.Left || mMButtonPressed)
                return;

            // Hit box of the up arrow: its top-left corner is at WebArrowUpLocation (110, 30), and
            // its size comes from the up arrow icon resource.
            var rect = new Rectangle(WebArrowUpLocation.X, WebArrowUpLocation.Y, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowUp.Width, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowUp.Height);

            // plus
            if (rect.Contains(e.Location))
            {
                // Marks an edit in progress, so Draw_Number shows mValue in the active colors.
                mChangeValue = true;
                mArrowUpPressed = true;
                mArrowDownPressed = false;

                // Aborts the pending release thread, so it cannot clear the highlight this press
                // is about to set.
                if (mClickEvent != null)
                {
                    mClickEvent.Abort();
                    mClickEvent = null;
                }

                // Steps from the edited value and clamps it. With Maximum 50, Increment 1 and
                // mValue 49.5, the result 50.5 becomes 50.
                mValue = ValidateNewValue(mValue + mIncrement);
                mMButtonPressed = true;

                RequiresNewTempPaintImg = true;
                RequiresNewTempPaintNumber = true;
                Invalidate();
                // Restarts the two-second wait; the value is not sent yet.
                BeginAction();
            }
            else
            {
                // The down arrow hit box sits below the up arrow, offset by the up icon's height
                // plus two pixels.
                rect = new Rectangle(WebArrowDownLocation.X, WebArrowDownLocation.Y, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowDown.Width, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowDown.Height);

                // minus
                if (rect.Contains(e.Location))
                {
                    mChangeValue = true;
                    mArrowUpPressed = false;
                    mArrowDownPressed = true;

                    if (mClickEvent != null)
                    {
                        mClickEvent.Abort();
                        mClickEvent = null;
                    }

                    // Mirror of the up step, clamped at Minimum. With Minimum 0 and Increment 1,
                    // mValue 0.4 becomes 0.
                    mValue = ValidateNewValue(mValue - mIncrement);
                    mMButtonPressed = true;

                    RequiresNewTempPaintImg = true;
                    RequiresNewTempPaintNumber = true;
                    Invalidate();
                    BeginAction();
                }
            }

            // mMButtonPressed can be true here only if this press hit an arrow, because an earlier
            // unreleased press returns at the top. Clicks elsewhere play no sound.
            if (mMButtonPressed && PlayAudioOnClick)
                Sound.PlaySound();
        }

        /// <summary>
        /// Begins the action.
        /// </summary>
        private void BeginAction()
        {
            // A new click cancels a pending reversion to mTempValue left over from an earlier
            // send.
            if (mEngineValueChanged != null)
            {
                mEngineValueChanged.Abort();
                mEngineValueChanged = null;
            }

            // event wait for 2 seconds after last change
            if (mChangeValueThread != null)
                mChangeValueThread.Abort();

            // Each click starts a fresh thread in place of the aborted one, so the wait counts
            // from the last click. Clicks at 0 s and 1.5 s lead to one send at about 3.5 s.
            mChangeValueThread = new Thread(Event_ChangeValue);
            mChangeValueThread.Name = "NumericUpDown_Event_ChangeValue: " + Name;
            mChangeValueThread.Start();
        }

        /// <summary>
        /// Event_s the change value.
        /// </summary>
        private void Event_ChangeValue()
        {
            // wait alle events for time
            Thread.Sleep(ChangeValueWaitTime);

            // Runs on a worker thread. Nothing is sent if the edit ended at the last received
            // value, for example one click up followed by one click down.
            if (mTempValue != mValue)
            {
                // send a message to event bus thread
                RaiseValueChangedEvent(this.mValue);

                // After a send, the engine thread waits one second and then copies mTempValue into
                // mValue, so the shown value follows what the engine reports through SetValue.
                if (mEngineValueChanged != null)
                    mEngineValueChanged.Abort();

                mEngineValueChanged = new Thread(Event_EngineValueChanged);
                mEngineValueChanged.Name = "NumericUpDown_Thread-EngineValueChanged: " + Name;
                mEngineValueChanged.Start();
            }

            // From here Draw_Number shows mTempValue again. The edited value is not shown until
            // the engine echoes it through SetValue.
            mChangeValue = false;
            RequiresNewTempPaintNumber = true;
            // The repaint must run on the UI thread, which SetValue_SafeThread arranges.
            SetValue_SafeThread();
        }

        /// <summary>
        /// Event_s the engine value changed.
        /// </summary>
        private void Event_EngineValueChanged()
        {
            // Runs on a worker thread. A SetValue call during this second updates mTempValue, and
            // that value then becomes mValue.
            Thread.Sleep(EngineResultWaitTime);

            // Drops any local edit value in favor of the last received one.
            mValue = mTempValue;
            mChangeValue = false;
            RequiresNewTempPaintNumber = true;
            SetValue_SafeThread();
        }

        /// <summary>
        /// Sends the value by property.
        /// </summary>
        /// <param name="e">The e.</param>
        private void RaiseValueChangedEvent(double e)
        {
            // With no subscribers there is nothing to send.
            if (mControlValueChanged == null)
                return;

            // The last connection property is the send target. If its connection string is null,
            // empty or white space, nothing is sent.
            if (mConnectionProperties == null || mConnectionProperties.Count == 0 ||
                    string.IsNullOrWhiteSpace(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString))
                return;

            // The last connection property is the one used for sending. Data types other than
            // Float, Integer and Long send nothing.
            switch (mConnectionProperties[mConnectionProperties.Count - 1].CurrentDataType.ToString())
            {
                // Float sends the double unchanged.
                case "Float":
                    mControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString, e));
                    break;
                // Integer casts to int, which truncates toward zero: 12.7 is sent as 12 and -2.5
                // as -2.
                case "Integer":
                    mControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString, (int)e));
                    break;
                // Long truncates the same way into a 64-bit integer.
                case "Long":
                    mControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString, (long)e));
                    break;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseUp" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs" /> that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Ignores releases that do not end a press handled by OnMouseDown, such as a press
            // outside both arrows.
            if (e.Button != MouseButtons.Left || !mMButtonPressed)
                return;

            // Cleared first, so the next press is accepted even if a ValueChanged handler throws.
            mMButtonPressed = false;

            // raise the "ValueChanged" event
            if (mValueChanged != null)
                mValueChanged(this, mValue);

            // The highlight stays for 200 ms after release before the worker thread clears it. A
            // press within that time aborts the thread.
            mClickEvent = new Thread(Event_ClickEventThread);
            mClickEvent.Name = "NumericUpDown_ClickEvent: " + Name;
            mClickEvent.Start();
        }

        /// <summary>
        /// Event_s the click event thread.
        /// </summary>
        private void Event_ClickEventThread()
        {
            // Runs on a worker thread and repaints through SetValue_SafeThread.
            Thread.Sleep(200);

            mArrowDownPressed = false;
            mArrowUpPressed = false;
            RequiresNewTempPaintImg = true;
            SetValue_SafeThread();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.EnabledChanged" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // Only in design mode does an enable change mark all layers. At run time, the grayed
            // or normal versions appear when a layer is next rebuilt for another reason.
            if (DesignMode)
            {
                RequiresNewPaintImg = true;
                RequiresNewTempPaintImg = true;
                RequiresNewTempPaintNumber = true;
                Invalidate();
            }

            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Resize" /> event.
        /// </summary>
        /// <param name="e">An <see cref="System.EventArgs" /> that contains the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            // set the design mode to the webwidget size
            Size = new Size(SegmentWidth, SegmentHeight);

            // Any resize request has already been forced back to 180 by 130 before the base
            // handler runs.
            base.OnResize(e);
        }

        /// <summary>
        /// Sets the value safe thread.
        /// </summary>
        private void SetValue_SafeThread()
        {
            // A worker thread queues this same method on the UI thread with BeginInvoke and
            // returns at once. On the UI thread the method just invalidates.
            if (this.InvokeRequired)
                BeginInvoke(new Action(SetValue_SafeThread));
            else
                Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Control.Paint" /> event.
        /// </summary>
        /// <param name="pe">A <see cref="PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Painting is skipped while a skin change is in progress; OnSkinChangeFinished marks
            // the layers for rebuild afterwards.
            if (SkinChanging)
                return;
            
            // Painting stops for a zero-size control, because a Bitmap of zero width or height
            // cannot be created.
            if (Width <= 0 || Height <= 0)
                return;
            
            var g = pe.Graphics;
            g.SmoothingMode = DrawingMode;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // The layers are drawn in order caption, arrows, number, each at the top-left corner
            // and at its own size.
            if (mPaintImg == null || RequiresNewPaintImg)
                Draw_View();

            if (mPaintImg != null)
                g.DrawImage(mPaintImg, 0, 0, mPaintImg.Width, mPaintImg.Height);

            if (mTempPaintImg == null || RequiresNewTempPaintImg)
                Draw_TempView();

            if (mTempPaintImg != null)
                g.DrawImage(mTempPaintImg, 0, 0, mTempPaintImg.Width, mTempPaintImg.Height);

            if (mTempPaintNumber == null || RequiresNewTempPaintNumber)
            {
                Draw_Number();
                RequiresNewTempPaintNumber = false;
            }

            if (mTempPaintNumber != null)
                g.DrawImage(mTempPaintNumber, 0, 0, mTempPaintNumber.Width, mTempPaintNumber.Height);

            RequiresNewPaintImg = false;
            RequiresNewTempPaintImg = false;
        }

        /// <summary>
        /// Draws the temp view.
        /// </summary>
        private void Draw_TempView()
        {
            // The previous arrow layer is disposed before it is replaced.
            if (mTempPaintImg != null)
                mTempPaintImg.Dispose();

            // The new premultiplied-alpha bitmap starts fully transparent, so it can be drawn over
            // the caption layer.
            mTempPaintImg = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            var g = Graphics.FromImage(mTempPaintImg);
            try
            {
                g.SmoothingMode = DrawingMode;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                // The pressed arrow gets the active color. Each temporary arrow image is disposed
                // right after it is drawn.
                if (mArrowUpPressed)
                    using (var arrowUpActive = WebArrowUpActive) g.DrawImage(arrowUpActive, WebArrowUpLocation.X, WebArrowUpLocation.Y);
                else
                    using (var arrowUp = WebArrowUp) g.DrawImage(arrowUp, WebArrowUpLocation.X, WebArrowUpLocation.Y);

                if (mArrowDownPressed)
                    using (var arrowDownActive = WebArrowDownActive) g.DrawImage(arrowDownActive, WebArrowDownLocation.X, WebArrowDownLocation.Y);
                else
                    using (var arrowDown = WebArrowDown) g.DrawImage(arrowDown, WebArrowDownLocation.X, WebArrowDownLocation.Y);
            }
            finally
            {
                g?.Dispose();
            }


            // When the control is disabled, the layer is replaced by the grayed copy that
            // Drawing.GetImageDisabled returns.
            if (Enabled == false)
                mTempPaintImg = Drawing.GetImageDisabled(mTempPaintImg);
        }

        /// <summary>
        /// Draws the view.
        /// </summary>
        private void Draw_View()
        {
            // A disabled control shows its caption layer grayed.
            bool bShowAdminMode = Enabled == false;

            if (mPaintImg != null)
                mPaintImg.Dispose();

            mPaintImg = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            var g = Graphics.FromImage(mPaintImg);

            try
            {
                g.SmoothingMode = DrawingMode;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                // The bracket and caption fill the top SegmentWidth by BracketHeight area of the
                // control.
                Drawing.DrawBracket(g, mCaption, Font, ForeColor, ForeColorOutline, new Rectangle(0, 0,
                    SegmentWidth, BracketHeight), cLineColor, 81, false);
            }
            finally
            {
                g?.Dispose();
            }

            if (bShowAdminMode)
                mPaintImg = Drawing.GetImageDisabled(mPaintImg);
        }

        /// <summary>
        /// Draws the temp number.
        /// </summary>
        private void Draw_Number()
        {
            if (mTempPaintNumber != null)
                mTempPaintNumber.Dispose();

            mTempPaintNumber = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            var g = Graphics.FromImage(mTempPaintNumber);

            try
            {
                g.SmoothingMode = DrawingMode;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                var penOutLine = ForeColorOutline;
                var penForeColor = ForeColor;

                // During an edit the number uses the active fore and outline colors.
                if (mChangeValue)
                {
                    penForeColor = WebColorActive;
                    penOutLine = WebColorOutlineActive;
                }

                double dValue;
                // During an edit the clamped mValue is shown; otherwise the last received
                // mTempValue is shown.
                if (mChangeValue)
                    dValue = ValidateNewValue(mValue);
                else
                    dValue = mTempValue;

                // Whole numbers use a 150-pixel-wide box that starts left of the control at x =
                // -29. One decimal place uses a 98-pixel box starting at x = 5, with the top and
                // height of Drawing.NumberRectangle.
                var bgRect = new RectangleF(-29, 36, 150, 50);
                if (mDecimalPlaces > 0)
                    bgRect = new RectangleF(5, Drawing.NumberRectangle.Top, 98, Drawing.NumberRectangle.Height);

                Drawing.DrawNumberWithSubscriptDecimalPlaces(g, dValue, mDecimalPlaces, string.Empty, WebFontValue, 
                            penForeColor, penOutLine, bgRect, ShowGlow);

            }
            finally
            {
                g.Dispose();
            }

            // Applies the same gray conversion as the other layers when the control is disabled.
            if (Enabled == false)
                mTempPaintNumber = Drawing.GetImageDisabled(mTempPaintNumber);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to releases only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // A second call returns early once the control reports itself disposed.
            if (IsDisposed)
                return;

            if (disposing)
            {
                // The three cached layers are released and set to null, so no paint can reuse a
                // disposed bitmap.
                if (mTempPaintNumber != null)
                {
                    mTempPaintNumber.Dispose();
                    mTempPaintNumber = null;
                }

                if (mPaintImg != null)
                {
                    mPaintImg.Dispose();
                    mPaintImg = null;
                }

                if (mTempPaintImg != null)
                {
                    mTempPaintImg.Dispose();
                    mTempPaintImg = null;
                }

                // Aborts the worker threads for a pending send or reversion, so they do not call
                // back into a disposed control.
                if (mEngineValueChanged != null)
                {
                    mEngineValueChanged.Abort();
                    mEngineValueChanged = null;
                }

                if (mChangeValueThread != null)
                {
                    mChangeValueThread.Abort();
                    mChangeValueThread = null;
                }

                // Clearing the handler lists releases the references to all subscribers.
                mControlValueChanged = null;
                mValueChanged = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            Name = this.GetType().Namespace + this.GetType().Name;

            ForeColor = ResourceManager.DrawingSettings.NumericUpDown.ForeColor;
            ForeColorOutline = ResourceManager.DrawingSettings.NumericUpDown.ForeColorOutline;
            Font = ResourceManager.DrawingSettings.NumericUpDown.Font;
            Size = new Size(SegmentWidth, SegmentHeight);

            ResumeLayout(false);
        }

        #endregion
    }
}
