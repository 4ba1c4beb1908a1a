/*
 * Shows one picture out of a list of layers, chosen by a numeric value, in an off or an on
 * variant, optionally with a fading number drawn on top. Incoming values arrive through SetValue
 * or the internal setters, are mapped by AssignValueToLayerIndex onto mImageIndex (a sorted copy
 * of mItems), and end in InvalidateForce, which flags a redraw and repaints. OnPaint rebuilds the
 * index when its count no longer matches mItems, and RedrawImage composes the current layer into
 * mImage. AddImageForValue renders layer pictures lazily through RotateImage or RotateValueImage,
 * which share a static cache keyed by GetImageHashCode. Mouse presses are reported on the last
 * connection property and can switch to a destination screen, and ShowValue runs a background
 * thread that fades the number in or out.
 */
using System;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using NORREFEN.SelraTor.Controls.ResourceManager;
    using NORREFEN.SelraTor.Data;
    using NORREFEN.SelraTor.ScreenDesigner.Controls;
    using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;
    using NORREFEN.SelraTor.ScreenDesigner.Controls.TypeEditor;
    using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
    using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
    using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
    using NORREFEN.SelraTor.ScreenDesigner.Interfaces;

    /// <summary>
    /// Custom control that shows different images on a certain state.
    /// </summary>
    [Serializable]
    [Designer(typeof(ControlDesigner))]
    [ToolboxBitmap(typeof(MultiView), "MultiView.ico")]
    [Category("General")]
    public class MultiView : BaseSkinControl, IControlInterface
    {

        /// <summary>
        /// Cache of the created images
        /// </summary>
        [NonSerialized]
        private static readonly System.Collections.Generic.Dictionary<long, System.Drawing.Image> CachedImageDictionary = new System.Collections.Generic.Dictionary<long, System.Drawing.Image>();

        #region Private members

        /// <summary>
        /// Items collection
        /// </summary>
        private readonly LayerCollection mItems = new LayerCollection();

        /// <summary>
        /// Destination screen
        /// </summary>
        private string mDestinationScreen = string.Empty;

        /// <summary>
        /// Raised when something changed of this control
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler<SelraTorEventArgs> mValueHandler;

        /// <summary>
        /// Selected layer index
        /// </summary>
        [NonSerialized]
        private int mLayerIndex;

        /// <summary>
        /// Current state (on or off)
        /// </summary>
        [NonSerialized]
        private bool mState;

        /// <summary>
        /// Flag if mouse is down
        /// </summary>
        [NonSerialized]
        private bool mIsDown;

        /// <summary>
        /// Flag if the value is being reset
        /// </summary>
        [NonSerialized]
        private bool mIsResetting;

        /// <summary>
        /// Value property
        /// </summary>
        [NonSerialized]
        private double mValue;

        /// <summary>
        /// Actual image
        /// </summary>
        [NonSerialized]
        private Image mImage;

        /// <summary>
        /// Actual disabled image
        /// </summary>
        [NonSerialized]
        private Image mDisabledImage;

        /// <summary>
        /// With this collection the index image is determdined
        /// </summary>
        [NonSerialized]
        private readonly LayerCollection mImageIndex;

        /// <summary>
        /// flag if the value must be painted on the image
        /// </summary>
        [NonSerialized]
        private bool mShowValue;

        /// <summary>
        /// The animation value
        /// </summary>
        [NonSerialized]
        private byte mAnimation;

        /// <summary>
        /// The animation thread
        /// </summary>
        [NonSerialized]
        private Thread mThreadAnimation;

        /// <summary>
        /// Flag to identify image(s) must be redrawn
        /// </summary>
        [NonSerialized]
        private bool mIsRedrawNeeded;

        /// <summary>
        /// Flag if in test mode
        /// </summary>
        [NonSerialized]
        private bool mIsTestMode;

        /// <summary>
        /// Rotation angle (in degrees)
        /// </summary>
        private int mRotationAngle;

        /// <summary>
        /// Inactive change background
        /// </summary>
        private Color cInactiveBackground = DrawingSettings.MultiView.InactiveBackground;

        /// <summary>
        /// Connection property
        /// </summary>
        protected ConnectionPropertyCollection mConnectionProperties;

        /// <summary>
        /// Dimension mode
        /// </summary>
        private DimensionModes mDimensionMode = DimensionModes.Normal;

        #endregion Private members

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiView"/> class.
        /// </summary>
        public MultiView()
        {
            // InitializeComponent runs before mImageIndex is created, and setting Size in it
            // raises OnResize, which reaches OnCollectionChanged while the index is still null;
            // that handler checks for null for this reason, so the order of these two steps and
            // that check belong together.
            this.InitializeComponent();

            #region Internal members

            // The index holds the layers of mItems in the order GetSortedList returns them and
            // carries the rendered ImageOn and ImageOff pictures; most code treats a count
            // different from mItems as stale and rebuilds it through UpdateImageIndex.
            this.mImageIndex = new LayerCollection();
            #endregion Internal members

            #region Event handling
            // Any change to the layer list clears the index and repaints; Dispose removes this
            // handler again before clearing mItems.
            this.mItems.CollectionChanged += this.OnCollectionChanged;
            #endregion Event handling
        }

        #region Event structure

        /// <summary>
        /// Raised when something changed of this control
        /// </summary>
        public event EventHandler<SelraTorEventArgs> ControlValueChanged
        {
            add
            {
                EventHandler<SelraTorEventArgs> mOriginal;
                // The current delegate is read, a combined one is built, and CompareExchange
                // stores it only if the field still holds what was read; if another thread changed
                // it meanwhile, the loop retries with the newer value, so concurrent subscriptions
                // are not lost and no lock is taken.
                EventHandler<SelraTorEventArgs> mResult = this.mValueHandler;
                do
                {
                    mOriginal = mResult;
                    EventHandler<SelraTorEventArgs> mValue = (EventHandler<SelraTorEventArgs>)Delegate.Combine(mOriginal, value);
                    mResult = System.Threading.Interlocked.CompareExchange(ref this.mValueHandler, mValue, mOriginal);
                }
                while (mResult != mOriginal);
            }
            remove
            {
                EventHandler<SelraTorEventArgs> mOriginal;
                // Same retry loop as the add accessor, using Delegate.Remove; removing a handler
                // that was never added leaves the delegate unchanged, so the exchange succeeds and
                // the loop ends after one pass.
                EventHandler<SelraTorEventArgs> mResult = this.mValueHandler;
                do
                {
                    mOriginal = mResult;
                    EventHandler<SelraTorEventArgs> mValue = (EventHandler<SelraTorEventArgs>)Delegate.Remove(mOriginal, value);
                    mResult = System.Threading.Interlocked.CompareExchange(ref this.mValueHandler, mValue, mOriginal);
                }
                while (mResult != mOriginal);
            }
        }
        #endregion Event structure

        #region Properties

        #region DragDropWizard property
        /// <summary>
        /// Gets drag drop wizard
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DragDropWizard => null;
        #endregion DragDropWizard property

        #region Value property
        /// <summary>
        /// Get the current value
        /// </summary>
        [Description("Get the current value.")]
        public double Value => this.mValue;
        #endregion Value property

        #region SelectedLayerIndex property
        /// <summary>
        /// Get or sets the current selected layer index
        /// </summary>
        [Description("Get or sets the current selected Layer index.")]
        public int SelectedLayerIndex
        {
            get
            {
                return this.mLayerIndex;
            }
            set
            {
                // Out-of-range values are clamped rather than rejected: with 5 layers, -3 becomes
                // 0 and 9 becomes 4. When there are no layers only the lower bound applies, so any
                // non-negative value is kept as is.
                if (value < 0)
                {
                    value = 0;
                }

                if (this.mItems.Count > 0 && value > this.mItems.Count - 1)
                {
                    value = this.mItems.Count - 1;
                }

                // Repaints only when the index really changes.
                if (this.mLayerIndex != value)
                {
                    this.mLayerIndex = value;
                    this.InvalidateForce();
                }
            }
        }
        #endregion SelectedLayerIndex property

        #region RotationAngle property
        /// <summary>
        /// Get or sets the rotation angle
        /// </summary>
        [Category("Appearance")]
        [Editor(typeof(ValueTrackBarRotationEditor), typeof(UITypeEditor))]
        [DefaultValue(typeof(int), "0")]
        [ControlUserMode(ControlUserModes.Designer)]
        public int RotationAngle
        {
            get
            {
                return this.mRotationAngle;
            }
            set
            {
                if (this.mRotationAngle != value)
                {
                    this.mRotationAngle = value;
                    // A different angle changes every rendered layer picture, so the index is
                    // cleared to have the pictures rebuilt with the new angle on the next paint.
                    this.mImageIndex.Clear();
                    this.InvalidateForce();
                }
            }
        }
        #endregion RotationAngle property

        #region DrawingMode property

        /// <summary>
        /// Get or sets drawing mode
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets drawing mode.")]
        [DefaultValueExAttribute(typeof(SmoothingMode), "General.DrawingMode")]
        [ControlUserMode(ControlUserModes.All)]
        public override SmoothingMode DrawingMode
        {
            get
            {
                return base.DrawingMode;
            }

            set
            {
                // A new smoothing mode only marks the composed image stale; no repaint is forced
                // here, so the change shows at the next paint.
                if (base.DrawingMode != value)
                {
                    this.mIsRedrawNeeded = true;
                }

                base.DrawingMode = value;
            }
        }

        #endregion DrawingMode property

        #region Items property
        /// <summary>
        /// Get the collection hold the images
        /// </summary>
        [Editor(typeof(DescriptiveCollectionEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [XmlIgnore]
        [Category("Data")]
        [ControlUserMode(ControlUserModes.All)]
        public virtual LayerCollection Items
        {
            get
            {
                return this.mItems;
            }

            set
            {
                // When the same collection instance is assigned, copying is skipped, since
                // clearing mItems first would empty the very source being copied.
                if (this.mItems != value)
                {
                    this.mItems.Clear();
                    // A null value leaves the control with no layers.
                    if (value != null)
                    {
                        foreach (var mLayer in value)
                        {
                            this.mItems.Add(mLayer);
                        }
                    }
                }

                // These run even when the same instance was assigned, so every assignment to Items
                // drops the index and requests an ordinary, non-forced repaint.
                this.mImageIndex.Clear();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Reset the Items
        /// </summary>
        public virtual void ResetItems()
        {
            // Goes through the Items setter, which clears mItems and copies nothing, leaving an
            // empty layer list.
            this.Items = new LayerCollection();
        }

        #endregion Items property

        #region DestinationScreen Property
        /// <summary>
        /// Get or sets the screen destination
        /// </summary>
        [Editor(typeof(DestinationScreenEditor), typeof(UITypeEditor))]
        [Category("Destination Screen")]
        [Description("Get or sets the screen destination.")]
        [ControlUserMode(ControlUserModes.All)]
        public string DestinationScreen
        {
            get
            {
                return this.mDestinationScreen;
            }

            set
            {
                Boolean mDestinationScreenWasEqual;

                // Surrounding blanks are trimmed, so '  Main  ' is stored as 'Main'; null is kept
                // as null.
                if (value != null)
                {
                    value = value.Trim();
                }

                // Ordinal, case-sensitive comparison; string.Compare accepts null on either side,
                // so switching between null and a text compares without throwing.
                mDestinationScreenWasEqual = string.Compare(this.mDestinationScreen, value, StringComparison.Ordinal) == 0;

                if (!mDestinationScreenWasEqual)
                {
                    this.mDestinationScreen = value;
                }
            }
        }
        #endregion DestinationScreen Property

        #region Font property
        /// <summary>
        /// Gets or sets the font
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the FontStyle.")]
        [DefaultValueExAttribute(typeof(Font), "MultiView.FontNumber")]
        [ControlUserMode(ControlUserModes.All)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }

            set
            {
                // Passes the value straight to the base; unlike ForeColor, no forced redraw
                // follows.
                base.Font = value;
            }
        }
        #endregion Font property

        #region ForeColor property

        /// <summary>
        /// Gets or sets the forecolor
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the color of the font style.")]
        [DefaultValueExAttribute(typeof(Color), "MultiView.ForeColor")]
        [ControlUserModeAttribute(ControlUserModes.Attached)]
        [Browsable(false)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // A new fore color forces an immediate repaint, which redraws the number text in
                // RedrawImage with that color.
                var mForeColorWasEqual = base.ForeColor == value;
                if (!mForeColorWasEqual)
                {
                    base.ForeColor = value;
                    this.InvalidateForce();
                }
            }
        }
        #endregion ForeColor property

        #region ForeColorOutline property
        /// <summary>
        /// Gets or sets the ForeColorOutline
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the outline forecolor.")]
        [DefaultValueExAttribute(typeof(Color), "MultiView.ForeColorOutline")]
        [ControlUserModeAttribute(ControlUserModes.Attached)]
        [Browsable(false)]
        public override Color ForeColorOutline
        {
            get
            {
                return base.ForeColorOutline;
            }
            set
            {
                // Unlike ForeColor, an outline change only flags the image as stale and waits for
                // the next paint.
                if (base.ForeColorOutline != value)
                {
                    this.mIsRedrawNeeded = true;
                    base.ForeColorOutline = value;
                }
            }
        }
        #endregion ForeColorOutline property

        #region Use skin

        /// <summary>
        /// Gets or sets a value indicating whether use skin color
        /// </summary>
        [Category("Override Skin")]
        [DefaultValue(typeof(bool), "True")]
        [ControlUserMode(ControlUserModes.Attached)]
        public override bool UseSkin
        {
            get
            {
                return base.UseSkin;
            }

            set
            {
                var mUseSkinWasEqual = base.UseSkin == value;
                if (!mUseSkinWasEqual)
                {
                    base.UseSkin = value;
                    // AddImageForValue uses UseSkin to decide whether layer pictures are
                    // recoloured in Normal mode, so the index with its rendered pictures is
                    // dropped and the control repaints.
                    this.mImageIndex.Clear();
                    this.InvalidateForce();
                }
            }
        }

        #endregion Use skin

        #region InactiveBackground property
        /// <summary>
        /// Get or sets the background of the image
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the item background image color.")]
        [DefaultValueExAttribute(typeof(Color), "MultiView.InactiveBackground")]
        [ControlUserModeAttribute(ControlUserModes.Attached)]
        [Browsable(false)]
        public Color InactiveBackground
        {
            get
            {
                return this.cInactiveBackground;
            }
            set
            {
                var mInactiveBackgroundWasEqual = this.cInactiveBackground == value;
                if (!mInactiveBackgroundWasEqual)
                {
                    this.cInactiveBackground = value;
                    // This color is passed as the background color for both the off and the on
                    // pictures in AddImageForValue, so changing it drops the rendered index and
                    // repaints.
                    this.mImageIndex.Clear();
                    this.InvalidateForce();
                }
            }
        }
        #endregion InactiveBackground property

        #region ShowGlow Property
        /// <summary>
        /// Get or sets show glow effect around font
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the glow effect of font style.")]
        [DefaultValue(typeof(bool), "False")]
        [ControlUserMode(ControlUserModes.Attached)]
        public override bool ShowGlow
        {
            get
            {
                return base.ShowGlow;
            }

            set
            {
                // Glow only affects the number text; the change is picked up on the next paint,
                // without a forced repaint.
                if (base.ShowGlow != value)
                {
                    this.mIsRedrawNeeded = true;
                    base.ShowGlow = value;
                }
            }
        }
        #endregion ShowGlow Property

        #region Dimension Mode
        /// <summary>
        /// Gets or sets the control size.
        /// </summary>
        [Category("Layout")]
        [Description("Get or sets the Control size.")]
        [DefaultValueAttribute(typeof(DimensionModes), "Normal")]
        [TypeConverter(typeof(DimensionModesEnumConverter))]
        [ControlUserMode(ControlUserModes.All)]
        public DimensionModes DimensionMode
        {
            get
            {
                return this.mDimensionMode;
            }
            set
            {
                if (value != DimensionModes.Normal)
                {
                    // Only Normal is accepted; any other value throws with a message explaining
                    // how the size is meant to be changed, so this setter cannot switch the
                    // control to Custom.
                    throw new ArgumentException("To enable sizing the control you have to change the property DimensionMode to: Custom." + Environment.NewLine + "This can be done by selecting the proper radio button in the 'Layout' area of the designer window." + Environment.NewLine + "In the 'Normal' mode the control has a fixed and predefined size.");
                }

                var mDimensionModeWasEqual = this.mDimensionMode == value;
                if (!mDimensionModeWasEqual)
                {
                    this.mDimensionMode = value;
                    this.mImageIndex.Clear();
                    this.InvalidateForce();
                }
            }
        }
        #endregion Dimension Mode

        #region WebItems Property
        /// <summary>
        /// Gets the web images of layer elements
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web images of layer elements.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Web)]
        public LayerCollection WebItems
        {
            get
            {
                if (this.mItems.Count != this.mImageIndex.Count)
                {
                    // The index is rebuilt when stale, and then every entry has its pictures
                    // rendered, not only the shown one, so the returned collection carries ImageOn
                    // and ImageOff for all layers.
                    this.UpdateImageIndex();
                }

                for (var mIndex = 0; mIndex < this.mImageIndex.Count; mIndex++)
                {
                    this.AddImageForValue(mIndex);
                }

                // Returns the internal index itself, not a copy; changes made by the caller affect
                // what the control paints.
                return this.mImageIndex;
            }
        }
        #endregion WebItems Property

        #endregion Properties

        #region Methods

        #region SetDesignAndTestMode Method
        /// <summary>
        /// Set the mode
        /// </summary>
        /// <param name="isTestMode">flag is for test mode</param>
        public void SetDesignAndTestMode(bool isTestMode)
        {
            if (this.mIsTestMode != isTestMode)
            {
                // Test mode is only stored here; it makes SetValue select layers without matching
                // connection strings and makes both mouse handlers ignore clicks.
                this.mIsTestMode = isTestMode;
            }
        }
        #endregion SetDesignAndTestMode Method

        #region SetValue method (interface)
        /// <summary>
        /// Sets the value. A number changes the shown layer, a boolean value sets the state or the enabled flag.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">parameter (of holding boolean or numeric value)</param>
        public virtual void SetValue(object sender, SelraTorEventArgs e)
        {
            // Nothing happens without a value accepted by ConnectionPropertyExtension.HasValue or
            // when there are no layers to show.
            if (!ConnectionPropertyExtension.HasValue(this, e) || this.mItems.Count == 0)
            {
                return;
            }

            if (this.mIsTestMode)
            {
                // In test mode every numeric value selects a layer directly and the on state is
                // forced to true, regardless of which connection string it came on.
                this.mState = true;
                // Only these boxed numeric types count; a float, a decimal or a string leaves the
                // layer unchanged.
                if (e.Value is double || e.Value is int || e.Value is long || e.Value is short || e.Value is byte)
                {
                    var mValue = System.Convert.ToDouble(e.Value, CultureInfo.InvariantCulture);
                    var mActualLayerIndex = this.AssignValueToLayerIndex(mValue);
                    if (this.mLayerIndex != mActualLayerIndex)
                    {
                        this.mLayerIndex = mActualLayerIndex;
                        this.InvalidateForce();
                    }
                }
            }
            else if (this.mConnectionProperties == null || this.mConnectionProperties.Count == 0)
            {
                // Outside test mode, a missing or empty connection list ends the call here.
                return;
            }

            // mPropertyIndex counts every entry in list order, inputs and skipped entries
            // included, because it is increased in the finally block even after continue. With the
            // default list from GetConnectionProperties, index 0 is SetValue, 1 is SetValueOn, 2
            // is Enabled and 3 is the Click input, which the IsInput test skips.
            var mPropertyIndex = 0;
            foreach (var mProperty in this.mConnectionProperties)
            {
                try
                {
                    // Only output entries whose connection string equals the event's, ignoring
                    // case, are applied; several entries bound to the same string are each applied
                    // in turn.
                    if (mProperty.IsInput || string.Compare(mProperty.ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        continue;
                    }

                    // The meaning of an entry comes only from its position, so the order in which
                    // GetConnectionProperties adds entries must stay as it is.
                    switch (mPropertyIndex)
                    {
                        case 0:
                            {
                                // Value selects the layer
                                if (e.Value is double || e.Value is int || e.Value is long || e.Value is short || e.Value is byte)
                                {
                                    // The value is converted with the invariant culture and mapped
                                    // to a layer; the repaint happens only if the layer actually
                                    // changes.
                                    var mValue = System.Convert.ToDouble(e.Value, CultureInfo.InvariantCulture);
                                    var mActualLayerIndex = this.AssignValueToLayerIndex(mValue);
                                    if (this.mLayerIndex != mActualLayerIndex)
                                    {
                                        this.mLayerIndex = mActualLayerIndex;
                                        this.InvalidateForce();
                                    }
                                }

                                break;
                            }

                        case 1:
                            {
                                // Value sets the state
                                if (e.Value is bool)
                                {
                                    // A boolean on the second entry switches between the off and
                                    // the on picture and always forces a repaint, even when the
                                    // state is unchanged.
                                    this.mState = (bool)e.Value;
                                    this.InvalidateForce();
                                }

                                break;
                            }

                        case 2:
                            {
                                // Value enables the control
                                if (e.Value is bool)
                                {
                                    // Goes through Enabled, so OnEnabledChanged repaints and
                                    // RedrawImage swaps in the picture from
                                    // Drawing.GetImageDisabled while disabled.
                                    this.Enabled = (bool)e.Value;
                                }

                                break;
                            }
                    }
                }
                finally
                {
                    // Increased in finally so that continue still advances the position.
                    mPropertyIndex++;
                }
            }
        }

        /// <summary>
        /// Assigns the value to layer index.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Layer index</returns>
        private int AssignValueToLayerIndex(double value)
        {
            if (this.mItems.Count != this.mImageIndex.Count)
            {
                // A stale index is rebuilt first; if initialisation has not finished or the
                // control has no size, UpdateImageIndex leaves it empty and the method returns 0.
                this.UpdateImageIndex();
            }

            if (this.mImageIndex.Count == 0)
            {
                return 0;
            }

            // Find the correct image for given value
            for (var mIndex = 0; mIndex < this.mImageIndex.Count; mIndex++)
            {
                // The first entry whose Value is at least the given value wins. With entries
                // valued 10, 20 and 30 in that order, 5 gives 0, 15 gives 1 and 20 gives 1; a
                // value above all of them, such as 35, falls through to the last index, 2.
                if (this.mImageIndex[mIndex].Value >= value)
                {
                    return mIndex;
                }
            }

            // Take the last index
            return this.mImageIndex.Count - 1;
        }
        #endregion SetValue method (interface)

        #region Reset method
        /// <summary>
        /// Reset the value
        /// </summary>
        public virtual void Reset()
        {
            // The flag makes OnMouseDown and OnMouseUp ignore clicks while the reset runs; it is
            // cleared again at the end.
            this.mIsResetting = true;

            // Make sure the images are in the collection
            Boolean mValueWasInCollection;

            // mValueWasInCollection is true when the counts differ, that is when the index is
            // stale and must be rebuilt before its first entry is read.
            mValueWasInCollection = !(this.mItems.Count == this.mImageIndex.Count);
            if (mValueWasInCollection)
            {
                this.UpdateImageIndex();
            }

            if (this.mImageIndex.Count > 0)
            {
                // The value falls back to the first index entry, or to 0 with no layers;
                // AssignValueToLayerIndex then yields index 0 in both cases, because the first
                // entry's Value is at least itself.
                this.mValue = this.mImageIndex[0].Value;
            }
            else
            {
                this.mValue = 0d;
            }

            this.mLayerIndex = this.AssignValueToLayerIndex(this.mValue);
            // The number overlay and the on state are switched off; the fade level mAnimation is
            // left as it is.
            this.mShowValue = false;
            this.mState = false;
            this.InvalidateForce();

            this.mIsResetting = false;
        }
        #endregion Reset method

        #region ConnectionProperties Methods

        /// <summary>
        /// Gets or sets the Properties 
        /// </summary>
        /// <value>The Properties.</value>
        [Category("Data")]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ConnectionPropertyCollection ConnectionProperties
        {
            get
            {
                // Reading the property fills an empty collection with the default entries, so the
                // getter can change the stored list.
                return this.GetConnectionProperties();
            }

            set
            {
                // The collection is stored as given; a null or empty one is replaced with the
                // defaults on the next read.
                this.mConnectionProperties = value;
            }
        }

        /// <summary>
        /// Get the actual Connection Properties for the Control 
        /// </summary>
        /// <returns>The connection properties</returns>
        public virtual ConnectionPropertyCollection GetConnectionProperties()
        {
            // Defaults are added only when the list is empty; a list with any entries is returned
            // untouched.
            if (this.mConnectionProperties == null)
            {
                this.mConnectionProperties = new ConnectionPropertyCollection();
            }

            if (this.mConnectionProperties.Count == 0)
            {
                {
                    var mConnPropSetValue = new ConnectionProperty();
                    // Each entry is named after the runtime type, so a subclass gets entries under
                    // its own type name. This first entry, at position 0, selects the layer in
                    // SetValue.
                    mConnPropSetValue.ControlElement = this.GetType().Name + ".ConnectionProperties.SetValue";

                    mConnPropSetValue.IsInput = false;
                    mConnPropSetValue.SupportedDataTypes.Add(SelraTorDataType.Number);
                    mConnPropSetValue.SupportedDataTypes.Add(SelraTorDataType.Text);
                    mConnPropSetValue.ConnectionString = string.Empty;
                    mConnPropSetValue.Description = "Sets the value that selects the shown layer.";
                    this.mConnectionProperties.Add(mConnPropSetValue);
                }

                {
                    var mConnPropSetValue = new ConnectionProperty();
                    // Position 1: a boolean that switches the shown layer between its off and on
                    // picture.
                    mConnPropSetValue.ControlElement = this.GetType().Name + ".ConnectionProperties.SetValueOn";

                    mConnPropSetValue.IsInput = false;
                    mConnPropSetValue.SupportedDataTypes.Add(SelraTorDataType.Boolean);
                    mConnPropSetValue.ConnectionString = string.Empty;
                    mConnPropSetValue.Description = "Sets the on state of the shown layer.";
                    this.mConnectionProperties.Add(mConnPropSetValue);
                }

                {
                    var mConnPropEnabled = new ConnectionProperty();
                    // Position 2: a boolean that sets Enabled.
                    mConnPropEnabled.ControlElement = this.GetType().Name + ".ConnectionProperties.Enabled";

                    mConnPropEnabled.IsInput = false;
                    mConnPropEnabled.SupportedDataTypes.Add(SelraTorDataType.Boolean);
                    mConnPropEnabled.ConnectionString = string.Empty;
                    mConnPropEnabled.Description = "Enables or disables the control.";
                    this.mConnectionProperties.Add(mConnPropEnabled);
                }

                {
                    var mConnPropClick = new ConnectionProperty();
                    // The only input entry and the last one added; the mouse handlers read the
                    // last entry of the list and send true on press and false on release through
                    // its connection string.
                    mConnPropClick.ControlElement = this.GetType().Name + ".ConnectionProperties.Click";

                    mConnPropClick.IsInput = true;
                    mConnPropClick.SupportedDataTypes.Add(SelraTorDataType.Boolean);
                    mConnPropClick.ConnectionString = string.Empty;
                    mConnPropClick.Description = "Signals a click on the control.";
                    this.mConnectionProperties.Add(mConnPropClick);
                }
            }

            return this.mConnectionProperties;
        }

        /// <summary>
        /// Clears the connections.
        /// </summary>
        public virtual void ClearConnections()
        {
            // Hands the current list to the collection's static helper; the list may still be null
            // if ConnectionProperties was never read.
            ConnectionPropertyCollection.ClearConnections(this.mConnectionProperties);
        }

        /// <summary>
        /// Sets the connection parameters.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="parameter">The parameter.</param>
        public virtual void SetConnectionParameters(ConnectionProperty property, DragDropItem parameter)
        {
            // Does nothing when either argument is null.
            if (property != null && parameter != null)
            {
                property.SetParameters(parameter);
            }
        }

        #endregion ConnectionProperties Methods

        #region Internal Methods

        /// <summary>
        /// Set the state
        /// </summary>
        /// <param name="value">The value that selects the layer</param>
        protected internal void SetValue(double value)
        {
            // Going through SelectedLayerIndex clamps the result and repaints only if the layer
            // changes.
            this.SelectedLayerIndex = this.AssignValueToLayerIndex(value);
        }

        /// <summary>
        /// Set the state
        /// </summary>
        /// <param name="state">Boolean state</param>
        protected internal void SetState(bool state)
        {
            // Repaints only on an actual change of state.
            var mStateWasEqual = this.mState == state;
            if (!mStateWasEqual)
            {
                this.mState = state;
                this.InvalidateForce();
            }
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="state">if set to <c>true</c> [state].</param>
        protected internal void SetValue(double value, bool state)
        {
            int mIndex;
            Boolean mIndexWasEqual;

            mIndex = this.AssignValueToLayerIndex(value);
            // Repaints when either the layer or the state differs; both fields are written
            // directly, without the clamping of SelectedLayerIndex, since AssignValueToLayerIndex
            // already returns an index inside the list or 0.
            mIndexWasEqual = mIndex == this.mLayerIndex && state == this.mState;
            if (!mIndexWasEqual)
            {
                this.mLayerIndex = mIndex;
                this.mState = state;
                this.InvalidateForce();
            }
        }

        /// <summary>
        /// Show the Value of the control
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="showValue">if set to <c>true</c> [show value].</param>
        internal void ShowValue(double value, bool showValue)
        {
            // The value and flag are stored before deciding, and the repaint below always runs, so
            // a new number appears at once at the current fade level.
            this.mShowValue = showValue;
            this.mValue = value;

            Boolean mMustAnimate;

            // A fade thread starts only if none is running and the fade level is not yet at its
            // target: 255 when showing, 0 when hiding. Showing with mAnimation at 0 starts a fade
            // in; hiding with it already at 0 starts nothing. A running thread rereads mShowValue
            // on each step, so it follows a change of direction without a new thread.
            mMustAnimate = this.mThreadAnimation != null ? false : (this.mShowValue ? this.mAnimation < 255 : this.mAnimation > 0);
            if (mMustAnimate)
            {
                // HideAnimation clears mThreadAnimation when it ends, which lets a later call
                // start a new thread.
                this.mThreadAnimation = new Thread(this.HideAnimation) { Name = "HideThread" + this.Name };
                this.mThreadAnimation.Start();
            }

            this.InvalidateForce();
        }

        #endregion Internal Methods

        #region Dispose using overloaded method
        /// <summary>
        /// Releases the resources of the control
        /// </summary>
        /// <param name="disposing">True if run in managed mode</param>
        protected override void Dispose(bool disposing)
        {
            // Cleanup runs once and only for managed disposal; base.Dispose is called in every
            // case.
            if (!this.IsDisposed && disposing)
            {
                if (this.mThreadAnimation != null)
                {
                    // The fade thread is aborted so it no longer calls InvalidateForce on this
                    // control; the catch and finally blocks in HideAnimation handle the abort.
                    this.mThreadAnimation.Abort();
                    this.mThreadAnimation = null;
                }

                if (this.mImage != null)
                {
                    this.mImage.Dispose();
                    this.mImage = null;
                }

                if (this.mDisabledImage != null)
                {
                    this.mDisabledImage.Dispose();
                    this.mDisabledImage = null;
                }

                // The handler is removed before Clear, so clearing the layers does not reach
                // OnCollectionChanged during disposal.
                this.mItems.CollectionChanged -= this.OnCollectionChanged;
                this.mItems.Clear();

                this.mImageIndex.Clear();
                // Dropping the delegate releases every ControlValueChanged subscriber.
                this.mValueHandler = null;
            }

            base.Dispose(disposing);
        }
        #endregion Dispose using overloaded method

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            // Layout
            this.Name = "MultiView";
            this.Size = new System.Drawing.Size(180, 80);
            this.BackgroundImageLayout = ImageLayout.None;
            this.Font = DrawingSettings.MultiView.FontNumber;
            this.ForeColor = DrawingSettings.MultiView.ForeColor;
            this.ForeColorOutline = DrawingSettings.MultiView.ForeColorOutline;
            this.ResumeLayout(false);
        }

        #endregion Methods

        #region Overloaded methods

        /// <summary>
        /// Raises the skin change finished event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnSkinChangeFinished(object sender, EventArgs e)
        {
            // The base is called with this control as sender, not the incoming one. Skin colors
            // feed into the rendered layer pictures, so the index is dropped and the composed
            // image is marked stale; no repaint is requested here.
            base.OnSkinChangeFinished(this, e);
            this.mImageIndex.Clear();
            this.mIsRedrawNeeded = true;
        }

        /// <summary>
        /// Raises the resize event
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Rendered pictures are sized to the control and the cache key includes the size, so a
            // resize is treated like a change of the layer list: the index is cleared and the
            // control repaints. OnCollectionChanged never reads the null arguments.
            this.OnCollectionChanged(null, null);
        }

        #region OnMouseDown method
        /// <summary>
        /// Raises the <see cref="E:MouseDown"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A second press while mIsDown is set, a non-left button, test mode or a running reset
            // is ignored; the base handler, and with it the MouseDown event, is then skipped too.
            if (this.mIsTestMode || e.Button != MouseButtons.Left || this.mIsResetting || this.mIsDown)
            {
                return;
            }

            base.OnMouseDown(e);

            var mPlaySound = false;
            // mIsDown pairs this press with its release; OnMouseUp acts only while it is set.
            this.mIsDown = true;

            // A click is reported only when the last connection entry, Click in the default list,
            // has a non-blank connection string; the value true marks the press.
            var mIsConnection = this.mConnectionProperties != null && this.mConnectionProperties.Count > 0 && !string.IsNullOrWhiteSpace(this.mConnectionProperties[this.mConnectionProperties.Count - 1].ConnectionString);
            if (mIsConnection)
            {
                mPlaySound = true;
                if (this.mValueHandler != null)
                {
                    this.mValueHandler(this, new SelraTorEventArgs(this.mConnectionProperties[this.mConnectionProperties.Count - 1].ConnectionString, true));
                }
            }

            // A destination screen only decides here whether the click sound plays; the switch to
            // the screen happens on release.
            if (!string.IsNullOrWhiteSpace(this.mDestinationScreen) && this.ScreenViewer != null)
            {
                mPlaySound = true;
            }

            // The sound plays at most once per press, for a connection, a destination or both, and
            // only when PlayAudioOnClick is set.
            if (mPlaySound && this.PlayAudioOnClick)
            {
                Sound.PlaySound();
            }
        }
        #endregion OnMouseDown method

        #region OnMouseUp method
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseUp" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs" /> that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Unlike OnMouseDown, the base handler runs before the checks, so MouseUp is raised
            // for every button and mode.
            base.OnMouseUp(e);

            // A release without a matching accepted press is ignored.
            if (e.Button != MouseButtons.Left || this.mIsTestMode || this.mIsResetting || !this.mIsDown)
            {
                return;
            }

            var mIsConnection = this.mConnectionProperties != null && this.mConnectionProperties.Count > 0 && !string.IsNullOrWhiteSpace(this.mConnectionProperties[this.mConnectionProperties.Count - 1].ConnectionString);
            if (mIsConnection && this.mValueHandler != null)
            {
                // The release sends false on the same connection string that received true on
                // press.
                this.mValueHandler(this, new SelraTorEventArgs(this.mConnectionProperties[this.mConnectionProperties.Count - 1].ConnectionString, false));
            }

            if (!string.IsNullOrWhiteSpace(this.mDestinationScreen))
            {
                var mScreenViewer = this.ScreenViewer;
                if (mScreenViewer != null)
                {
                    // Navigation is handed to the screen viewer only on release, after the false
                    // value has been sent.
                    mScreenViewer.SetScreenDestination(this.mDestinationScreen);
                }
            }

            // Cleared last, so a new press is accepted only after the release has been fully
            // handled.
            this.mIsDown = false;
        }
        #endregion OnMouseUp method

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.EnabledChanged" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // While designing or before initialisation finishes, the base handler is not called,
            // so EnabledChanged subscribers are not notified and no repaint happens.
            var mIsSkipped = this.DesignMode || !this.InitializeFinished;
            if (mIsSkipped)
            {
                return;
            }

            base.OnEnabledChanged(e);
            // A forced repaint lets RedrawImage swap in the disabled picture, or draw the normal
            // one again.
            this.InvalidateForce();
        }

        #region InvalidateForce method
        /// <summary>
        /// Forces the invalidate.
        /// </summary>
        private void InvalidateForce()
        {
            // Calls from other threads, such as the fade thread, are queued onto the UI thread
            // with BeginInvoke and return at once; on the UI thread the image is marked stale and
            // Refresh repaints synchronously.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(this.InvalidateForce));
            }
            else
            {
                this.mIsRedrawNeeded = true;
                this.Refresh();
            }
        }
        #endregion InvalidateForce method

        #region OnPaint method
        /// <summary>
        /// Overrides the OnPaint method
        /// </summary>
        /// <param name="e">The <see cref="PaintEventArgs"/> instance containing the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Boolean mControlWasEmpty;

            // Painting is skipped for a zero-sized control or before initialisation finishes.
            mControlWasEmpty = this.Width <= 0 || this.Height <= 0 || !this.InitializeFinished;
            if (mControlWasEmpty)
            {
                return;
            }

            // A stale index is rebuilt before drawing; UpdateImageIndex leaves it empty if the
            // size is zero or there are no layers.
            if (this.mItems.Count != this.mImageIndex.Count)
            {
                this.UpdateImageIndex();
            }

            var mGraphics = e.Graphics;

            // Set default properties
            mGraphics.SmoothingMode = this.DrawingMode;
            mGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            mGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // With no layers, the text MultiView is drawn as a placeholder instead of a picture.
            if (this.mImageIndex.Count == 0)
            {
                // No layers, show the name of the control
                Drawing.DrawStringOutline(mGraphics, "MultiView", DrawingSettings.General.FontRegular, DrawingSettings.General.ForeColor, DrawingSettings.General.ForeColorOutline, ContentAlignment.MiddleCenter, this.ClientRectangle, false);
                return;
            }

            Boolean mImageWasChanged;

            // The composed image is rebuilt when flagged or missing; otherwise the existing mImage
            // is drawn again, so repeated paints do not recompose it.
            mImageWasChanged = this.mIsRedrawNeeded ? true : this.mImage == null;
            if (mImageWasChanged)
            {
                this.RedrawImage();
            }

            if (this.mImage != null)
            {
                // The image is drawn at its own size from the top-left corner.
                mGraphics.DrawImage(this.mImage, 0, 0, this.mImage.Width, this.mImage.Height);
            }

            // The flag is reset after drawing, so property changes that only set it wait for the
            // next repaint.
            this.mIsRedrawNeeded = false;
        }
        #endregion OnPaint method

        #region OnCollectionChanged method
        /// <summary>
        /// Raises the OnCollectionChanged event
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The instance containing the event data</param>
        private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The index is null only while the constructor is still in InitializeComponent, where
            // setting Size leads here through OnResize.
            var mIsContainer = this.mImageIndex == null;
            if (mIsContainer)
            {
                return;
            }

            // Clear index images, to be force updated
            this.mImageIndex.Clear();
            // Clearing makes the count check in OnPaint, WebItems, Reset and
            // AssignValueToLayerIndex rebuild the index on next use.
            this.InvalidateForce();
        }
        #endregion OnCollectionChanged method

        #region UpdateImageIndex method
        /// <summary>
        /// Fills the index collection with the sorted layers.
        /// </summary>
        private void UpdateImageIndex()
        {
            // Before initialisation finishes the index is left untouched, so callers keep seeing
            // the count mismatch and try again on a later call.
            if (!this.InitializeFinished)
            {
                return;
            }

            this.mImageIndex.Clear();

            // With no layers or no size the index stays empty, and every caller treats an empty
            // index as nothing to show.
            if (this.mItems.Count == 0 || this.Width <= 0 || this.Height <= 0)
            {
                return;
            }

            // The index takes the sorted list; AddImageForValue later fills in the rendered
            // pictures of these entries.
            this.mImageIndex.AddRange(this.mItems.GetSortedList());
        }
        #endregion UpdateImageIndex method

        #region RedrawImage method
        /// <summary>
        /// Redraws the actual image.
        /// </summary>
        private void RedrawImage()
        {
            Graphics mGraphics;
            Rectangle mClientRectangle;
            Int32 mValue;

            // A zero-sized control keeps its previous mImage.
            if (this.Width == 0 || this.Height == 0)
            {
                return;
            }

            // The previous composed image is disposed before a new one replaces it.
            if (this.mImage != null)
            {
                this.mImage.Dispose();
            }

            // Draw new image
            this.mImage = new Bitmap(this.Width, this.Height, PixelFormat.Format32bppPArgb);

            // With no valid layer the new bitmap stays blank, and OnPaint draws it as it is.
            if (this.mImageIndex.Count == 0 || this.mLayerIndex < 0 || this.mLayerIndex > this.mImageIndex.Count - 1)
            {
                // No images so can't draw
                return;
            }

            // Only the layer actually shown gets its pictures rendered here; while a value is
            // shown that is layer 0, whose off picture serves as the backdrop for the number.
            this.AddImageForValue(this.mShowValue ? 0 : this.mLayerIndex);

            mGraphics = Graphics.FromImage(this.mImage);
            try
            {
                mGraphics.SmoothingMode = this.DrawingMode;
                mGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                mGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                // Get the image
                Image mActualImage = null;
                // Priority: the value overlay first, then the on state, then the off picture of
                // the selected layer.
                if (this.mShowValue)
                {
                    mActualImage = this.mImageIndex[0].ImageOff;
                }
                else if (this.mState)
                {
                    mActualImage = this.mImageIndex[this.mLayerIndex].ImageOn;
                }
                else
                {
                    mActualImage = this.mImageIndex[this.mLayerIndex].ImageOff;
                }

                // A layer without a picture for this state leaves the area empty.
                if (mActualImage != null)
                {
                    Drawing.DrawImage(mGraphics, mActualImage, this.ClientRectangle, ContentAlignment.MiddleCenter);
                }

                // If value, then draw the number
                if (this.mShowValue || this.mAnimation > 0)
                {
                    mClientRectangle = this.ClientRectangle;
                    // The text rectangle is widened by 10 pixels on each side, so a 180 pixel wide
                    // control gets 200 pixels for the number.
                    mClientRectangle.Inflate(10, 0);

                    // The value is truncated toward zero, so 12.7 is shown as 12 and -3.9 as -3;
                    // the current culture formats it.
                    mValue = (int)this.mValue;
                    // Both colors keep their RGB and have their alpha scaled by the fade level:
                    // with an alpha of 255 and mAnimation at 128, 255 * 128 / 255 gives 128. The
                    // number is drawn while mAnimation is above zero even after mShowValue is
                    // cleared, which is what lets it fade out.
                    Drawing.DrawStringOutline(mGraphics, mValue.ToString(CultureInfo.CurrentCulture), this.Font, Color.FromArgb((byte)(this.ForeColor.A * this.mAnimation / 255), this.ForeColor), Color.FromArgb((byte)(this.ForeColorOutline.A * this.mAnimation / 255), this.ForeColorOutline), ContentAlignment.MiddleCenter, mClientRectangle, this.ShowGlow);
                }
            }
            finally
            {
                if (mGraphics != null)
                {
                    mGraphics.Dispose();
                }
            }

            // If control is disabled then the image must be disabled
            if (!this.Enabled)
            {
                // When disabled, the composed image is replaced with the result of
                // Drawing.GetImageDisabled.
                this.mImage = Drawing.GetImageDisabled(this.mImage);
            }
        }
        #endregion RedrawImage method

        #region RotateImage method
        /// <summary>
        /// Rotates the image.
        /// </summary>
        /// <param name="image">The layer image.</param>
        /// <param name="background">The background.</param>
        /// <param name="imageColor">The color of the layer image.</param>
        /// <param name="backgroundColor">The color of the background.</param>
        /// <param name="rotationAngle">The rotation angle.</param>
        /// <returns>The rotated image</returns>
        private Image RotateImage(Image image, Image background, Color? imageColor, Color? backgroundColor, int rotationAngle)
        {
            Int64 mHashCode;

            if (this.Width <= 0 || this.Height <= 0)
            {
                // Returns null for a zero-sized control; the caller stores that as the layer
                // picture.
                return null;
            }

            // The key covers both pictures, both colors, the angle, the size and the Custom flag;
            // a hit returns the cached instance, so every control and layer with the same key
            // shares one Image object.
            mHashCode = GetImageHashCode(image, background, imageColor, backgroundColor, rotationAngle, this.Size, this.mDimensionMode == DimensionModes.Custom);
            if (CachedImageDictionary.ContainsKey(mHashCode))
            {
                return CachedImageDictionary[mHashCode];
            }

            // The working bitmap is control-sized and disposed in the outer finally; only its
            // clone goes into the cache.
            var mImage = new Bitmap(this.Width, this.Height, PixelFormat.Format32bppPArgb);
            try
            {
                var mGraphics = Graphics.FromImage(mImage);
                try
                {
                    mGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                    // Nearest-neighbour interpolation keeps the layer pixels unblended when they
                    // are scaled.
                    mGraphics.InterpolationMode = InterpolationMode.NearestNeighbor;

                    var mCenter = PointF.Empty;
                    // For any angle other than 0 and 360 the origin is moved to the control's
                    // center and rotated, and mCenter records that offset for DrawLayerImage;
                    // otherwise mCenter stays empty, which DrawLayerImage takes as the signal to
                    // draw without a transform.
                    if (rotationAngle != 0 && rotationAngle != 360)
                    {
                        mCenter.X = this.Width / 2f;
                        mCenter.Y = this.Height / 2f;
                        mGraphics.TranslateTransform(mCenter.X, mCenter.Y);
                        mGraphics.RotateTransform(rotationAngle);
                    }

                    // The background is painted first and the layer picture on top; a null color
                    // becomes Color.Empty, which means no recolouring.
                    this.DrawLayerImage(mGraphics, background, mCenter, backgroundColor.HasValue ? backgroundColor.Value : Color.Empty);
                    this.DrawLayerImage(mGraphics, image, mCenter, imageColor.HasValue ? imageColor.Value : Color.Empty);
                }
                finally
                {
                    if (mGraphics != null)
                    {
                        ((IDisposable)mGraphics).Dispose();
                    }
                }

                // The clone outlives the working bitmap disposed below and stays in the static
                // cache; nothing in this class removes cache entries.
                CachedImageDictionary[mHashCode] = mImage.Clone() as Image;

                return CachedImageDictionary[mHashCode];
            }
            finally
            {
                if (mImage != null)
                {
                    ((IDisposable)mImage).Dispose();
                }
            }
        }
        #endregion RotateImage method

        #region RotateValueImage method
        /// <summary>
        /// Rotates the stretched image.
        /// </summary>
        /// <param name="image">The layer image.</param>
        /// <param name="background">The background.</param>
        /// <param name="imageColor">The color of the layer image.</param>
        /// <param name="backgroundColor">The color of the background.</param>
        /// <param name="rotationAngle">The rotation angle.</param>
        /// <returns>The rotate value image.</returns>
        private Image RotateValueImage(Image image, Image background, Color? imageColor, Color? backgroundColor, int rotationAngle)
        {
            Int64 mHashCode;

            if (this.Width <= 0 || this.Height <= 0)
            {
                return null;
            }

            // Check if image exists
            mHashCode = GetImageHashCode(image, background, imageColor, backgroundColor, rotationAngle, this.Size, this.mDimensionMode == DimensionModes.Custom);
            // Works like RotateImage and uses the same key and cache, but paints with
            // DrawStretchedLayerImage, which spreads the layer across the control width.
            if (CachedImageDictionary.ContainsKey(mHashCode))
            {
                return CachedImageDictionary[mHashCode];
            }

            var mImage = new Bitmap(this.Width, this.Height, PixelFormat.Format32bppPArgb);
            try
            {
                var mGraphics = Graphics.FromImage(mImage);
                try
                {
                    mGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                    mGraphics.InterpolationMode = InterpolationMode.NearestNeighbor;

                    var mCenter = PointF.Empty;
                    // Same rotation about the control center as in RotateImage, with the same
                    // empty-center rule for 0 and 360.
                    if (rotationAngle != 0 && rotationAngle != 360)
                    {
                        mCenter.X = this.Width / 2f;
                        mCenter.Y = this.Height / 2f;
                        mGraphics.TranslateTransform(mCenter.X, mCenter.Y);
                        mGraphics.RotateTransform(rotationAngle);
                    }

                    this.DrawStretchedLayerImage(mGraphics, background, mCenter, backgroundColor.HasValue ? backgroundColor.Value : Color.Empty);
                    this.DrawStretchedLayerImage(mGraphics, image, mCenter, imageColor.HasValue ? imageColor.Value : Color.Empty);

                    // Here the clone is stored before the drawing surface is released; the cached
                    // and returned result is still that clone.
                    CachedImageDictionary[mHashCode] = mImage.Clone() as Image;
                }
                finally
                {
                    if (mGraphics != null)
                    {
                        ((IDisposable)mGraphics).Dispose();
                    }
                }

                return CachedImageDictionary[mHashCode];
            }
            finally
            {
                if (mImage != null)
                {
                    ((IDisposable)mImage).Dispose();
                }
            }
        }
        #endregion RotateValueImage method

        #region DrawLayerImage method
        /// <summary>
        /// Draws a layer image centered in the control.
        /// </summary>
        /// <param name="graphics">The graphics to draw on.</param>
        /// <param name="image">The image.</param>
        /// <param name="center">The center of the rotation.</param>
        /// <param name="color">The color to substitute, empty for none.</param>
        private void DrawLayerImage(Graphics graphics, Image image, PointF center, Color color)
        {
            // Nothing is drawn for a missing graphics or image, or for a zero-sized control.
            if (graphics == null || image == null || this.Width <= 0 || this.Height <= 0)
            {
                return;
            }

            Image mLayerImage = null;
            try
            {
                // Without a color a copy is used, so the finally block can always dispose
                // mLayerImage without disposing the caller's image; with a color,
                // Drawing.GetColorSubstitution produces the recoloured picture.
                if (color.IsEmpty)
                {
                    mLayerImage = image.Clone() as Image;
                }
                else
                {
                    mLayerImage = Drawing.GetColorSubstitution(image, DrawingSettings.General.Replace, color, true);
                }

                // A non-empty center means the graphics is translated and rotated about the
                // control center, so positions are given relative to that origin.
                if (!center.IsEmpty)
                {
                    // Integer offsets center the picture: a 100 by 40 picture in a 180 by 80
                    // control gives offsets 40 and 20, and with center (90, 40) the rectangle
                    // starts at (-50, -20), symmetric about the rotated origin.
                    var mOffsetX = this.Width / 2 - mLayerImage.Width / 2;
                    var mOffsetY = this.Height / 2 - mLayerImage.Height / 2;

                    var mTextureBrush = new TextureBrush(mLayerImage);
                    try
                    {
                        mTextureBrush.WrapMode = WrapMode.Tile;
                        var mRectangleF = new RectangleF(-center.X + mOffsetX, -center.Y + mOffsetY, mLayerImage.Width, mLayerImage.Height);
                        // The brush is shifted to the rectangle's corner so the tiled texture
                        // starts at the picture's own top-left pixel instead of the world origin.
                        mTextureBrush.TranslateTransform(mRectangleF.X, mRectangleF.Y);
                        graphics.FillRectangle(mTextureBrush, mRectangleF);
                    }
                    finally
                    {
                        if (mTextureBrush != null)
                        {
                            ((IDisposable)mTextureBrush).Dispose();
                        }
                    }
                }
                else
                {
                    // Without rotation the picture is drawn centered in the client area by
                    // Drawing.DrawImage.
                    Drawing.DrawImage(graphics, mLayerImage, new Rectangle(0, 0, this.Width, this.Height), ContentAlignment.MiddleCenter);
                }
            }
            finally
            {
                if (mLayerImage != null)
                {
                    mLayerImage.Dispose();
                    mLayerImage = null;
                }
            }
        }
        #endregion DrawLayerImage method

        #region DrawStretchedLayerImage method
        /// <summary>
        /// Draws a layer image stretched over the width of the control.
        /// </summary>
        /// <param name="graphics">The graphics to draw on.</param>
        /// <param name="image">The image.</param>
        /// <param name="center">The center of the rotation.</param>
        /// <param name="color">The color to substitute, empty for none.</param>
        private void DrawStretchedLayerImage(Graphics graphics, Image image, PointF center, Color color)
        {
            if (graphics == null || image == null || this.Width <= 0 || this.Height <= 0)
            {
                return;
            }

            Image mLayerImage;
            // Same copy-or-recolour choice as DrawLayerImage; the resulting picture is disposed at
            // the end of this method.
            if (color.IsEmpty)
            {
                mLayerImage = image.Clone() as Image;
            }
            else
            {
                mLayerImage = Drawing.GetColorSubstitution(image, DrawingSettings.General.Replace, color, true);
            }

            var mMargin = 0;
            // Each end takes half the picture width, but together the ends are limited to three
            // fifths of the control width. For a 180 pixel control that limit is 108: a 150 pixel
            // picture keeps ends of 75, while a 300 pixel picture gets ends of 54. Integer
            // division applies, so a 151 pixel picture also gives 75.
            float mEndWidth = mLayerImage.Width / 2;
            if (this.Width / 5 * 3 - 2 * mMargin < mEndWidth)
            {
                mEndWidth = (this.Width / 5 * 3 - 2 * mMargin) / 2f;
            }

            // Left and right end of the image
            var mTextureBrush = new TextureBrush(mLayerImage);
            try
            {
                mTextureBrush.WrapMode = WrapMode.Tile;

                // The left end is one pixel wider than mEndWidth to overlap the middle strip; with
                // the brush origin at the rectangle's left edge it shows the left part of the
                // picture, vertically centered.
                var mRectangleF = new RectangleF(-center.X + mMargin, -center.Y + this.Height / 2 - mLayerImage.Height / 2, mEndWidth + 1f, mLayerImage.Height);
                mTextureBrush.TranslateTransform(mRectangleF.X, mRectangleF.Y);
                graphics.FillRectangle(mTextureBrush, mRectangleF);
                // The transform is reset before being moved for the right end, since
                // TranslateTransform adds to the current one.
                mTextureBrush.ResetTransform();

                mRectangleF = new RectangleF(-center.X + this.Width - mMargin - mEndWidth, -center.Y + this.Height / 2 - mLayerImage.Height / 2, mEndWidth, mLayerImage.Height);
                // The brush origin sits at the rectangle's right edge; with tiling, the pixels
                // left of it come from the picture's right end, so the right cap shows the last
                // mEndWidth pixels of the picture.
                mTextureBrush.TranslateTransform(mRectangleF.X + mEndWidth, mRectangleF.Y);
                graphics.FillRectangle(mTextureBrush, mRectangleF);
            }
            finally
            {
                if (mTextureBrush != null)
                {
                    ((IDisposable)mTextureBrush).Dispose();
                }
            }

            // Middle part of the image
            var mRotateImage = new Bitmap(1, mLayerImage.Height, PixelFormat.Format32bppPArgb);
            try
            {
                var mRotateGraphics = Graphics.FromImage(mRotateImage);
                try
                {
                    // A one pixel wide column is taken from the picture's horizontal middle by
                    // drawing the picture shifted left by half its width onto a one pixel wide
                    // bitmap.
                    mRotateGraphics.DrawImage(mLayerImage, -(mLayerImage.Width / 2), 0, mLayerImage.Width, mLayerImage.Height);
                    // The interpolation mode is set after the only DrawImage on this surface, so
                    // it does not affect that copy.
                    mRotateGraphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

                    var mValueTextureBrush = new TextureBrush(mRotateImage, WrapMode.Tile);
                    try
                    {
                        // The column is tiled across the gap between the ends, one pixel wider for
                        // overlap: 180 - 2 * 75 + 1 gives 31 pixels, or 73 with ends of 54.
                        var mMiddleRectangleF = new RectangleF(-center.X + mMargin + mEndWidth, -center.Y + this.Height / 2 - mRotateImage.Height / 2, this.Width - mEndWidth * 2f - 2 * mMargin + 1f, mRotateImage.Height);
                        mValueTextureBrush.TranslateTransform(mMiddleRectangleF.X, mMiddleRectangleF.Y);
                        graphics.FillRectangle(mValueTextureBrush, mMiddleRectangleF);
                    }
                    finally
                    {
                        if (mValueTextureBrush != null)
                        {
                            ((IDisposable)mValueTextureBrush).Dispose();
                        }
                    }
                }
                finally
                {
                    if (mRotateGraphics != null)
                    {
                        ((IDisposable)mRotateGraphics).Dispose();
                    }
                }
            }
            finally
            {
                if (mRotateImage != null)
                {
                    ((IDisposable)mRotateImage).Dispose();
                }
            }

            // Disposes the copy or recoloured picture created above.
            mLayerImage.Dispose();
            mLayerImage = null;
        }
        #endregion DrawStretchedLayerImage method

        #region GetImageHashCode method
        /// <summary>
        /// Gets the hash code that belongs to an image
        /// </summary>
        /// <param name="image">Image to get the hashcode of.</param>
        /// <param name="background">Image to get the hashcode of.</param>
        /// <param name="imageColor">Color of the image</param>
        /// <param name="backgroundColor">Color of the background</param>
        /// <param name="rotationAngle">Rotation angle</param>
        /// <param name="size">Size of the control</param>
        /// <param name="dimensionModeCustom">Flag if the dimension mode is custom</param>
        /// <returns>Unqiue hashcode</returns>
        private static long GetImageHashCode(Image image, Image background, Color? imageColor, Color? backgroundColor, int rotationAngle, Size size, Boolean dimensionModeCustom)
        {
            Int64 mHashCode;

            // The colors and the angle are combined with XOR; a null Color? contributes 0.
            mHashCode = imageColor.GetHashCode() ^ backgroundColor.GetHashCode() ^ rotationAngle.GetHashCode();
            if (image != null)
            {
                // Each picture is serialised with ImageToBase64 and the hash of that string is
                // added; the left shifts move earlier parts up, so the image and the background
                // land at different bit positions, and the background hash is doubled as well.
                mHashCode = mHashCode + NORREFEN.SelraTor.Data.Convert.ImageToBase64(image).GetHashCode();
                mHashCode <<= 8;
            }

            if (background != null)
            {
                mHashCode = mHashCode + 2 * NORREFEN.SelraTor.Data.Convert.ImageToBase64(background).GetHashCode();
                mHashCode <<= 6;
            }

            // The size is mixed in with width and height scaled by 2 and 3, so a 180 by 80 control
            // hashes as a 360 by 240 size.
            mHashCode = mHashCode ^ new Size(size.Width * 2, size.Height * 3).GetHashCode();

            // The Custom flag (hash 1 for true, 0 for false) is mixed in only for non-square
            // sizes, after an extra 8-bit shift when the control is taller than wide; for a square
            // control the flag does not affect the key.
            if (size.Width < size.Height)
            {
                mHashCode <<= 8;
                mHashCode = mHashCode ^ dimensionModeCustom.GetHashCode();
            }
            else if (size.Width != size.Height)
            {
                mHashCode = mHashCode ^ dimensionModeCustom.GetHashCode();
            }

            return mHashCode;
        }
        #endregion GetImageHashCode method

        #region AddImageForValue method
        /// <summary>
        /// Creates the images of the layer at the given index.
        /// </summary>
        /// <param name="index">The index.</param>
        private void AddImageForValue(int index)
        {
            // Nothing is rendered for an out-of-range index or an empty list.
            if (this.mItems.Count == 0 || index < 0 || this.mImageIndex.Count == 0 || index > this.mImageIndex.Count - 1)
            {
                return;
            }

            var mIndexLayer = this.mImageIndex[index];
            if (mIndexLayer == null)
            {
                return;
            }

            // Find the correct layer for given index
            var mLayer = this.mItems.FirstOrDefault(x => x.Value == mIndexLayer.Value);
            // The source layer is found in mItems by equal Value; when several layers share a
            // Value, the first one in mItems supplies the pictures for every index entry with that
            // Value.
            if (mLayer == null)
            {
                return;
            }

            // Pictures are rendered once per index entry; when both already exist the call
            // returns, so clearing the index is what leads to a rerender after settings change.
            if (mIndexLayer.ImageOn != null && mIndexLayer.ImageOff != null)
            {
                return;
            }

            Color? mInactiveBackColor = null;
            Color? mInactiveForeColor = null;

            Color? mBackColor = null;
            Color? mForeColor = null;

            // In Custom mode skin colors depend only on the layer's flags and pictures are
            // stretched; in Normal mode the control's UseSkin must be set as well, and pictures
            // are drawn centered.
            if (this.mDimensionMode == DimensionModes.Custom)
            {
                if (mLayer.UseInactiveSkinColor)
                {
                    var mOverrideInactiveSkinColor = mLayer.OverrideInactiveSkinColor;
                    // The layer's own override color wins, else the DrawingSettings default; the
                    // layer picture gets this color and the background picture gets
                    // InactiveBackground.
                    mInactiveBackColor = new Color?(mOverrideInactiveSkinColor.HasValue ? mOverrideInactiveSkinColor.GetValueOrDefault() : DrawingSettings.MultiView.Inactive);
                    mInactiveForeColor = new Color?(this.cInactiveBackground);
                }

                mIndexLayer.ImageOff = this.RotateValueImage(mLayer.ImageOff, mLayer.ImageBackground, mInactiveBackColor, mInactiveForeColor, this.mRotationAngle);

                if (mLayer.UseActiveSkinColor)
                {
                    var mOverrideActiveSkinColor = mLayer.OverrideActiveSkinColor;
                    mBackColor = new Color?(mOverrideActiveSkinColor.HasValue ? mOverrideActiveSkinColor.GetValueOrDefault() : DrawingSettings.MultiView.Active);
                    // The on picture uses the active color in the same way, and also
                    // InactiveBackground for its background picture.
                    mForeColor = new Color?(this.cInactiveBackground);
                }

                mIndexLayer.ImageOn = this.RotateValueImage(mLayer.ImageOn, mLayer.ImageBackground, mBackColor, mForeColor, this.mRotationAngle);
            }
            else
            {
                if (mLayer.UseInactiveSkinColor && this.UseSkin)
                {
                    var mOverrideInactiveSkinColor = mLayer.OverrideInactiveSkinColor;
                    mInactiveBackColor = new Color?(mOverrideInactiveSkinColor.HasValue ? mOverrideInactiveSkinColor.GetValueOrDefault() : DrawingSettings.MultiView.Inactive);
                    mInactiveForeColor = new Color?(this.cInactiveBackground);
                }

                // Without skin colouring both colors stay null, so the pictures keep their own
                // colors.
                mIndexLayer.ImageOff = this.RotateImage(mLayer.ImageOff, mLayer.ImageBackground, mInactiveBackColor, mInactiveForeColor, this.mRotationAngle);

                if (mLayer.UseActiveSkinColor && this.UseSkin)
                {
                    var mOverrideActiveSkinColor = mLayer.OverrideActiveSkinColor;
                    mBackColor = new Color?(mOverrideActiveSkinColor.HasValue ? mOverrideActiveSkinColor.GetValueOrDefault() : DrawingSettings.MultiView.Active);
                    mForeColor = new Color?(this.cInactiveBackground);
                }

                mIndexLayer.ImageOn = this.RotateImage(mLayer.ImageOn, mLayer.ImageBackground, mBackColor, mForeColor, this.mRotationAngle);
            }
        }
        #endregion AddImageForValue method

        #region HideAnimation method
        /// <summary>
        /// Fades the shown value in or out.
        /// </summary>
        private void HideAnimation()
        {
            try
            {
                try
                {
                    // The wait lets a quick change of mShowValue settle before fading; if the
                    // value was hidden again and the number is already fully faded out, nothing
                    // runs.
                    Thread.Sleep(250);

                    if (!this.mShowValue && this.mAnimation == 0)
                    {
                        return;
                    }

                    // Each step moves mAnimation by 5 toward 255 when showing or 0 when hiding,
                    // clamps it, repaints and sleeps 4 ms; a full fade from 0 to 255 takes 51
                    // steps. The loop condition rereads mShowValue, so a ShowValue call during the
                    // fade reverses it.
                    while (this.mShowValue ? this.mAnimation < 255 : this.mAnimation > 0)
                    {
                        // Working in an int avoids byte wrap-around: 253 + 5 would become 2 as a
                        // byte, while here it is clamped to 255.
                        Int32 mAnimation = this.mAnimation;
                        if (this.mShowValue)
                        {
                            mAnimation += 5;
                        }
                        else
                        {
                            mAnimation -= 5;
                        }

                        if (mAnimation > 255)
                        {
                            mAnimation = 255;
                        }
                        else if (mAnimation < 0)
                        {
                            mAnimation = 0;
                        }

                        this.mAnimation = (byte)mAnimation;
                        // Called from this background thread, InvalidateForce queues the repaint
                        // onto the UI thread.
                        this.InvalidateForce();

                        Thread.Sleep(4);
                    }
                }
                catch
                {
                    // Do nothing
                }
            }
            finally
            {
                // Cleared on every exit path, so ShowValue can start a new fade thread.
                this.mThreadAnimation = null;
            }
        }
        #endregion HideAnimation method

        #endregion Overloaded methods

    }
}
