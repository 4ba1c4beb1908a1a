/*
 * Combines a vertical Slider and a Raffstore into one fixed-size composite control, forwarding
 * appearance and image properties to the child that owns them. Incoming values arrive through
 * SetValue, which routes booleans and numbers to the children by comparing the event's connection
 * string with entries of an eight-item connection collection that GetConnectionProperties builds
 * in a fixed order. Outgoing values leave through the ControlValueChanged event: slider releases
 * send the value over entry 4, and presses on the raffstore send true and then false over entry 5,
 * 6 or 7. UpdateShowSetState derives the routing flags from which entries are connected, and it
 * runs again after every change to the connections.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard {
    using Convert = System.Convert;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using NORREFEN.SelraTor.Controls.ResourceManager;
    using NORREFEN.SelraTor.Data;
    using NORREFEN.SelraTor.ScreenDesigner.Controls;
    using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;
    using NORREFEN.SelraTor.ScreenDesigner.Controls.TypeEditor;
    using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
    using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
    using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
    using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;

    /// <summary>
    /// Composite control whose own painting settings are mostly pass-throughs: most properties read
    /// and write the slider or raffstore child, and fall back to empty or default values once
    /// Dispose has set those children to null.
    /// </summary>
    [Designer(typeof(ControlDesigner))]
    [Category("General")]
    [ToolboxBitmap(typeof(RaffstoreEx), "Raffstore.ico")]
    [Serializable]
    public class RaffstoreEx : BaseSkinControl, IControlInterface {

        #region Constants

        /// <summary>
        /// Fixed outer width. In InitializeComponent the slider sits at x 99 with width 26, so its
        /// right edge lands exactly on 125.
        /// </summary>
        private const Int32 SegmentWidth = 125;

        /// <summary>
        /// Fixed outer height, equal to the slider's height of 138, so the slider spans the full
        /// control vertically.
        /// </summary>
        private const Int32 SegmentHeight = 138;

        #endregion

        #region Events

        /// <summary>
        /// Raised with a connection string plus either a numeric value (from
        /// SendValueChanged(Double)) or a boolean press state (from the mouse handlers); nothing is
        /// raised when no handler is attached.
        /// </summary>
        [field: SuppressMessage("Microsoft.Naming", "CA1726: Use preferred terms", Justification = "Keep backwards compatibility")]
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public event EventHandler<SelraTorEventArgs> ControlValueChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Always returns null, so this control offers no drag-drop wizard.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public String DragDropWizard {
            get { return null; }
        }

        /// <summary>
        /// Gets or sets the drawing mode.
        /// </summary>
        [Category("Appearance")]
        [DefaultValueEx(typeof(SmoothingMode), "General.DrawingMode")]
        [ControlUserMode(ControlUserModes.Both)]
        [Description("Get or sets drawing mode.")]
        public override SmoothingMode DrawingMode {
            // The base value is the source of truth; the setter copies it to both children so all
            // three draw with the same smoothing.
            get { return base.DrawingMode; }
            set {
                // An unchanged value returns early, so the children are not touched again.
                if (base.DrawingMode == value) {
                    return;
                }

                base.DrawingMode = value;

                slider.DrawingMode = base.DrawingMode;
                raffstore.DrawingMode = base.DrawingMode;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to play an audio on click.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(typeof(Boolean), "True")]
        [ControlUserMode(ControlUserModes.Both)]
        [Description("Get or sets whether the sound will play on click.")]
        public override Boolean PlayAudioOnClick {
            // Reads false when the raffstore child is gone, for example after Dispose.
            get { return raffstore?.PlayAudioOnClick ?? false; }
            set {
                if (raffstore == null) {
                    return;
                }

                if (raffstore.PlayAudioOnClick == value) {
                    return;
                }

                raffstore.PlayAudioOnClick = value;
            }
        }

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the FontStyle.")]
        [ControlUserMode(ControlUserModes.Both)]
        [Browsable(false)]
        [DefaultValueEx(typeof(Font), "RaffstoreEx.FontNumber")]
        public override Font Font {
            // The font itself is held by the base control; InitializeComponent seeds it from the
            // skin's RaffstoreEx number font.
            get { return base.Font; }
            set {
                base.Font = value;
            }
        }

        /// <summary>
        /// Gets or sets the forecolor.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the color of the font style.")]
        [ControlUserMode(ControlUserModes.Default)]
        [DefaultValueEx(typeof(Color), "RaffstoreEx.ForeColor")]
        public override Color ForeColor {
            // Text colour lives on the raffstore only; the slider keeps its own colour.
            get { return raffstore?.ForeColor ?? Color.Empty; }
            set {
                if (raffstore == null || raffstore.ForeColor == value) {
                    return;
                }

                raffstore.ForeColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the outline forecolor.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the outline forecolor.")]
        [ControlUserMode(ControlUserModes.Default)]
        [DefaultValueEx(typeof(Color), "RaffstoreEx.ForeColorOutline")]
        public override Color ForeColorOutline {
            // Like ForeColor, the outline colour is stored on the raffstore child and reads
            // Color.Empty without it.
            get { return raffstore?.ForeColorOutline ?? Color.Empty; }
            set {
                if (raffstore == null || raffstore.ForeColorOutline == value) {
                    return;
                }

                raffstore.ForeColorOutline = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the glow effect will be used.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the glow effect of font style.")]
        [ControlUserMode(ControlUserModes.Default)]
        [DefaultValue(typeof(Boolean), "False")]
        public override Boolean ShowGlow {
            // The glow setting only affects the raffstore's text rendering.
            get { return raffstore?.ShowGlow ?? false; }
            set {
                if (raffstore == null) {
                    return;
                }

                if (raffstore.ShowGlow == value) {
                    return;
                }

                raffstore.ShowGlow= value;
            }
        }

        /// <summary>
        /// Gets or sets fill color 1.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets fill color 1.")]
        [ControlUserMode(ControlUserModes.Default)]
        [DefaultValueEx(typeof(Color), "RaffstoreEx.FillColor1")]
        public Color FillColor1 {
            // Gradient colours belong to the slider; this property and FillColor2 just forward to
            // it.
            get { return slider?.FillColor1 ?? Color.Empty; }
            set {
                if (slider == null) {
                    return;
                }

                if (slider.FillColor1 == value) {
                    return;
                }

                slider.FillColor1 = value;
            }
        }

        /// <summary>
        /// Gets or sets fill color 2.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets fill color 2.")]
        [ControlUserMode(ControlUserModes.Default)]
        [DefaultValueEx(typeof(Color), "RaffstoreEx.FillColor2")]
        public Color FillColor2 {
            get { return slider?.FillColor2 ?? Color.Empty; }
            set {
                if (slider == null) {
                    return;
                }

                if (slider.FillColor2 == value) {
                    return;
                }

                slider.FillColor2 = value;
            }
        }

        /// <summary>
        /// Gets or sets the background effect image.
        /// </summary>
        [Category("Images")]
        [Description("Get or sets the background effect image.")]
        [ControlUserMode(ControlUserModes.Default)]
        public Image BackgroundEffect {
            // The four image properties below all forward to the slider and have no effect while
            // it is null.
            get { return slider?.BackgroundEffect; }
            set {
                if (slider == null) {
                    return;
                }

                if (slider.BackgroundEffect == value) {
                    return;
                }

                slider.BackgroundEffect = value;
            }
        }

        /// <summary>
        /// Found by name by the Windows Forms designer to reset BackgroundEffect; unlike the
        /// property it calls the slider without a null check, so it relies on the child still
        /// existing.
        /// </summary>
        protected void ResetBackgroundEffect() {
            slider.ResetBackgroundEffect();
        }

        /// <summary>
        /// Tells the designer to write BackgroundEffect to the generated code only when an image is
        /// set.
        /// </summary>
        protected Boolean ShouldSerializeBackgroundEffect() {
            return BackgroundEffect != null;
        }

        /// <summary>
        /// Gets or sets the frame image.
        /// </summary>
        [Category("Images")]
        [Description("Get or sets the frame image.")]
        [ControlUserMode(ControlUserModes.Default)]
        public Image Frame {
            get { return slider?.Frame; }
            set {
                if (slider == null) {
                    return;
                }

                if (slider.Frame == value) {
                    return;
                }

                slider.Frame = value;
            }
        }

        /// <summary>
        /// Designer reset hook for Frame, delegated to the slider's own reset.
        /// </summary>
        protected void ResetFrame() {
            slider.ResetFrame();
        }

        /// <summary>
        /// Frame is serialized only when an image is present.
        /// </summary>
        protected Boolean ShouldSerializeFrame() {
            return Frame != null;
        }

        /// <summary>
        /// Gets or sets the tracker (the thumb you can grab and slide) image.
        /// </summary>
        [Category("Images")]
        [Description("Get or sets the slider button image.")]
        [ControlUserMode(ControlUserModes.Default)]
        public Image Tracker {
            get { return slider?.Tracker; }
            set {
                if (slider == null) {
                    return;
                }

                if (slider.Tracker == value) {
                    return;
                }

                slider.Tracker = value;
            }
        }

        /// <summary>
        /// Designer reset hook for Tracker, delegated to the slider.
        /// </summary>
        protected void ResetTracker() {
            slider.ResetTracker();
        }

        /// <summary>
        /// Tracker is serialized only when an image is present.
        /// </summary>
        protected Boolean ShouldSerializeTracker() {
            return Tracker != null;
        }

        /// <summary>
        /// Gets or sets the frame value (a transparent image layer).
        /// </summary>
        [Category("Images")]
        [Description("Get or sets the frame value image.")]
        [ControlUserMode(ControlUserModes.Default)]
        public Image FrameValue {
            get { return slider?.FrameValue; }
            set {
                if (slider == null) {
                    return;
                }

                if (slider.FrameValue == value) {
                    return;
                }

                slider.FrameValue = value;
            }
        }

        /// <summary>
        /// Designer reset hook for FrameValue, delegated to the slider.
        /// </summary>
        protected void ResetFrameValue() {
            slider.ResetFrameValue();
        }

        /// <summary>
        /// FrameValue is serialized only when an image is present.
        /// </summary>
        protected Boolean ShouldSerializeFrameValue() {
            return FrameValue != null;
        }

        /// <summary>
        /// Gets or sets the raffstore layers.
        /// </summary>
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DescriptiveCollectionEditor), typeof(UITypeEditor))]
        [ControlUserMode(ControlUserModes.Default)]
        [XmlIgnore]
        public LayerCollection Items {
            // The layer collection is owned by the raffstore; it is excluded from XML
            // serialization but kept visible to designer serialization so the collection editor's
            // edits persist.
            get { return raffstore?.Items; }
            set {
                if (raffstore == null) {
                    return;
                }

                // Unlike the other setters there is no equality check, so assigning the same
                // collection is passed through again.
                raffstore.Items = value;
            }
        }

        /// <summary>
        /// Restores the raffstore's default layers; the constructor calls it when the raffstore
        /// starts with none.
        /// </summary>
        public void ResetItems() {
            raffstore.ResetItems();
        }

        /// <summary>
        /// Gets or sets fill color angle.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets fill color angle.")]
        [ControlUserMode(ControlUserModes.PublicWebSite)]
        [Editor(typeof(ValueTrackBarRotationEditor), typeof(UITypeEditor))]
        [DefaultValueEx(typeof(Int32), "RaffstoreEx.FillColorGradientAngle")]
        public Int32 FillColorGradientAngle {
            // Angle of the slider's gradient between FillColor1 and FillColor2; reads 0 without a
            // slider.
            get { return slider?.FillColorGradientAngle ?? 0; }
            set {
                if (slider == null || slider.FillColorGradientAngle == value) {
                    return;
                }

                slider.FillColorGradientAngle = value;
            }
        }

        /// <summary>
        /// Gets the web string of all controls.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web string of all controls.")]
        [Browsable(false)]
        [SerializationAttribute(SerializationMode.NotAllowed)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NORREFENFormCtrls WebControls {
            // Builds a fresh export collection on every read from both children, raffstore first,
            // then slider.
            get {
                return XmlExport.CreateXMLControlsCollection(
                    new Control[] {
                        raffstore,
                        slider,
                    });
            }
        }

        #endregion

        /// <summary>
        /// Builds the children, seeds default layers, then gives the slider its default connection
        /// set, since InitializeComponent left it null.
        /// </summary>
        public RaffstoreEx() {
            InitializeComponent();

            if (raffstore.Items.Count == 0) {
                ResetItems();
            }

            // Reading the slider's GetConnectionProperties and assigning it back materializes the
            // slider's defaults so later code sees a populated collection.
            slider.ConnectionProperties = slider.GetConnectionProperties();
        }

        /// <summary>
        /// After a skin change both children take the skin's inactive background before the base
        /// handler runs; the base receives this control as sender rather than the original sender.
        /// </summary>
        protected override void OnSkinChangeFinished(Object sender, EventArgs e) {
            raffstore.InactiveBackground = DrawingSettings.RaffstoreEx.InactiveBackground;
            slider.InactiveBackground = DrawingSettings.RaffstoreEx.InactiveBackground;
            base.OnSkinChangeFinished(this, e);
        }

        /// <summary>
        /// Recomputes the routing flags once loaded, so connections deserialized before load take
        /// effect in SetValue and on the slider.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            UpdateShowSetState();
        }

        /// <summary>
        /// Any resize request is overridden with the fixed 125 by 138 size, because the children
        /// are laid out at absolute positions for that size.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);

            Size = new Size(SegmentWidth, SegmentHeight);
        }

        /// <summary>
        /// Propagates the background colour to both children so the composite looks like one
        /// surface.
        /// </summary>
        protected override void OnBackColorChanged (EventArgs e) {
            if (raffstore != null) {
                raffstore.BackColor = BackColor;
            }

            if (slider == null) {
                return;
            }

            slider.BackColor = BackColor;

            base.OnBackColorChanged(e);
        }

        /// <summary>
        /// Only stores the flag; its effect is in SetValue, where test mode feeds every numeric
        /// value to both children without checking connection strings.
        /// </summary>
        public void SetDesignAndTestMode(Boolean isTestMode) {
            if (mIsTestMode == isTestMode) {
                return;
            }

            mIsTestMode = isTestMode;
        }

        /// <summary>
        /// Entry point for incoming data. Booleans are routed by connection string to entry 3
        /// (enables or disables both children) or entry 2 (raffstore.SetState); numbers go to the
        /// children according to test mode and mShowSetConnection.
        /// </summary>
        public void SetValue(Object sender, SelraTorEventArgs e) {
            // Nothing is routed until the connection collection has been created and filled.
            if (mConnectionProperties == null || mConnectionProperties.Count == 0) {
                return;
            }

            if (!this.HasValue(e)) {
                return;
            }

            // A boolean may match both entries 2 and 3; each check runs independently, and the
            // method returns afterwards so booleans never reach the numeric path.
            if (e.Value is Boolean) {
                var isChecked = (Boolean) e.Value;

                if (String.Compare(mConnectionProperties[3].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0) {
                    raffstore.Enabled = slider.Enabled = isChecked;
                }

                if (String.Compare(mConnectionProperties[2].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0) {
                    raffstore.SetState(isChecked);
                }

                return;
            }

            // Only these five numeric types are accepted; anything else, such as Single or a
            // string, is ignored.
            if (!(e.Value is Double || e.Value is Int64 || e.Value is Int32 || e.Value is Int16 || e.Value is Byte)) {
                return;
            }

            // In test mode the value is applied regardless of which connection sent it, and the
            // raffstore gets the true flag.
            if (mIsTestMode) {
                var value = Convert.ToDouble(e.Value, CultureInfo.InvariantCulture);

                slider.SetValue(value);
                raffstore.SetValue(value, true);
                return;
            }

            // Without both entries 0 and 1 connected, a value on either one moves slider and
            // raffstore together. For example, 40 arriving on entry 1 sets both to 40.
            if (!mShowSetConnection) {
                if (String.Compare(mConnectionProperties[0].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0
                    || String.Compare(mConnectionProperties[1].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0) {
                    var value = Convert.ToDouble(e.Value, CultureInfo.InvariantCulture);

                    slider.SetValue(value);
                    raffstore.SetValue(value);
                }
            } else if (String.Compare(mConnectionProperties[0].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0) {
                var value = Convert.ToDouble(e.Value, CultureInfo.InvariantCulture);

                slider.SetActualValue(value);
                raffstore.SetValue(value);
            } else if (String.Compare(mConnectionProperties[1].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0) {
                var value = Convert.ToDouble(e.Value, CultureInfo.InvariantCulture);

                slider.SetDestinationValue(value);
            }
        }

        /// <summary>
        /// Zeroes both children; the raffstore is reset with the false flag, as opposed to test
        /// mode's true.
        /// </summary>
        public void Reset() {
            raffstore.SetValue(0, false);
            slider.SetValue(0);
        }

        /// <summary>
        /// Contains the raffstore connections properties.
        /// </summary>
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        public ConnectionPropertyCollection ConnectionProperties {
            // Reading goes through GetConnectionProperties, so a null or empty collection is
            // replaced by the default eight entries on first read.
            get { return GetConnectionProperties(); }
            set {
                // Assigning null is allowed; the next read rebuilds the defaults. The flags are
                // recomputed immediately so routing matches the new connections.
                mConnectionProperties = value;

                UpdateShowSetState();
            }
        }

        /// <summary>
        /// Creates the default entries only when none exist, and otherwise returns the stored
        /// collection unchanged. SetValue, SendValueChanged, the mouse handlers and
        /// UpdateShowSetState all address entries by position, so the order of the Add calls below
        /// defines their meaning.
        /// </summary>
        public ConnectionPropertyCollection GetConnectionProperties() {
            if (mConnectionProperties == null || mConnectionProperties.Count == 0) {
                mConnectionProperties = new ConnectionPropertyCollection();

                // The runtime type name prefixes each ControlElement, so a derived class labels
                // the entries with its own name.
                var selectedControl = this.GetType().Name;

                // Index 0: numeric input routed by SetValue to the slider and raffstore position.
                var connectionProperty = new ConnectionProperty {
                    Description = "Control Value",
                    ControlElement = selectedControl + ":Control Value",
                    ConnectionString = String.Empty,
                    IsInput = true
                };
                connectionProperty.SupportedDataTypes.Add(SelraTorDataType.Long);
                connectionProperty.SupportedDataTypes.Add(SelraTorDataType.Double);
                mConnectionProperties.Add(connectionProperty);

                // Index 1: numeric input treated as a destination when index 0 is also connected.
                connectionProperty = new ConnectionProperty {
                    Description = "Destination",
                    ControlElement = selectedControl + ":Destination",
                    ConnectionString = String.Empty,
                    IsInput = true
                };
                connectionProperty.SupportedDataTypes.Add(SelraTorDataType.Long);
                connectionProperty.SupportedDataTypes.Add(SelraTorDataType.Double);
                mConnectionProperties.Add(connectionProperty);

                // Index 2: boolean input passed to raffstore.SetState.
                connectionProperty = new ConnectionProperty {
                    Description = "Start",
                    ControlElement = selectedControl + ":Start",
                    ConnectionString = String.Empty,
                    IsInput = true
                };
                connectionProperty.SupportedDataTypes.Add(SelraTorDataType.Bool);
                mConnectionProperties.Add(connectionProperty);

                // Index 3: boolean input that enables or disables both children.
                connectionProperty = new ConnectionProperty {
                    Description = "Relaxing Time",
                    ControlElement = selectedControl + ":Relaxing Time",
                    ConnectionString = String.Empty,
                    IsInput = true
                };
                connectionProperty.SupportedDataTypes.Add(SelraTorDataType.Bool);
                mConnectionProperties.Add(connectionProperty);

                // Index 4: numeric output raised by SendValueChanged(Double) when the slider value
                // is committed; its connection also turns off the slider's local-value mode.
                connectionProperty = new ConnectionProperty {
                    Description = "Stop",
                    ControlElement = selectedControl + ":Stop",
                    ConnectionString = String.Empty,
                    IsInput = false
                };
                connectionProperty.SupportedDataTypes.Add(SelraTorDataType.Long);
                connectionProperty.SupportedDataTypes.Add(SelraTorDataType.Double);
                mConnectionProperties.Add(connectionProperty);

                // Index 5: boolean output sent on raffstore press and release when indices 6 and 7
                // are not both connected.
                connectionProperty = new ConnectionProperty {
                    Description = "Set raffstore towards slider",
                    ControlElement = selectedControl + ":Set raffstore towards slider",
                    ConnectionString = String.Empty,
                    IsInput = false
                };
                connectionProperty.SupportedDataTypes.Add(SelraTorDataType.Bool);
                mConnectionProperties.Add(connectionProperty);

                // Index 6: boolean output for presses in the upper half of the raffstore, used
                // only together with index 7.
                connectionProperty = new ConnectionProperty {
                    Description = "Set slider towards raffstore",
                    ControlElement = selectedControl + ":Set slider towards raffstore",
                    ConnectionString = String.Empty,
                    IsInput = false
                };
                connectionProperty.SupportedDataTypes.Add(SelraTorDataType.Bool);
                mConnectionProperties.Add(connectionProperty);

                // Index 7: boolean output for presses in the lower half of the raffstore.
                connectionProperty = new ConnectionProperty {
                    Description = "Set Value",
                    ControlElement = selectedControl + ":Set Value",
                    ConnectionString = String.Empty,
                    IsInput = false
                };
                connectionProperty.SupportedDataTypes.Add(SelraTorDataType.Bool);
                mConnectionProperties.Add(connectionProperty);
            }

            return mConnectionProperties;
        }

        /// <summary>
        /// After the connection strings are cleared the flags are recomputed, so mShowSetConnection
        /// drops to false and the slider returns to keeping its local value.
        /// </summary>
        public void ClearConnections() {
            ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
            UpdateShowSetState();
        }

        /// <summary>
        /// A drop without both a property and an item is ignored; otherwise the property takes its
        /// parameters from the dragged item and routing is recomputed.
        /// </summary>
        public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem) {
            if (property == null || dragDropItem == null) {
                return;
            }

            property.SetParameters(dragDropItem);
            UpdateShowSetState();
        }

        /// <summary>
        /// Fires repeatedly while the tracker is dragged (the slider is set to send on mouse move);
        /// the raffstore only previews the value and nothing is sent out.
        /// </summary>
        private void OnValueChanging(Object sender, Double e) {
            raffstore.ShowValue(e, true);
        }

        /// <summary>
        /// Fires when the slider value is committed: the raffstore shows it as final and the value
        /// is sent over entry 4.
        /// </summary>
        private void OnValueChanged(Object sender, Double e) {
            raffstore.ShowValue(e, false);
            SendValueChanged(e);
        }

        /// <summary>
        /// Picks which output a press drives. With entries 6 and 7 both connected the half of the
        /// raffstore decides, for example Y 59 on the 120-pixel raffstore is below 60 and selects
        /// entry 6. Otherwise entry 5 is used if connected.
        /// </summary>
        private void OnRaffstoreMouseDown(Object sender, MouseEventArgs e) {
            // The count check guards the positional reads of entries 5 to 7 below.
            if (ControlValueChanged == null || mConnectionProperties == null || mConnectionProperties.Count < 8) {
                return;
            }

            if (!String.IsNullOrWhiteSpace(mConnectionProperties[6].ConnectionString)
                && !String.IsNullOrWhiteSpace(mConnectionProperties[7].ConnectionString))
            {
                var location = e.Location;

                if (location.Y < raffstore.Height / 2)
                {
                    mModificationWithoutEventText = mConnectionProperties[6].ConnectionString;
                }
                else
                {
                    mModificationWithoutEventText = mConnectionProperties[7].ConnectionString;
                }
            }
            else if (!String.IsNullOrWhiteSpace(mConnectionProperties[5].ConnectionString))
            {
                mModificationWithoutEventText = mConnectionProperties[5].ConnectionString;
            }

            // If no entry applied, the stored string keeps its previous value, normally empty
            // after the last release, and SendValueChanged then sends nothing.
            SendValueChanged(mModificationWithoutEventText, true);
        }

        /// <summary>
        /// Sends false over the same connection chosen on press, then clears it so the next press
        /// starts fresh.
        /// </summary>
        private void OnRaffstoreMouseUp(Object sender, MouseEventArgs e)
        {
            if (ControlValueChanged == null || mConnectionProperties == null || mConnectionProperties.Count < 8)
            {
                return;
            }

            SendValueChanged(mModificationWithoutEventText, false);
            mModificationWithoutEventText = String.Empty;
        }

        /// <summary>
        /// The string passed in is a connection string, not a number; blank strings are dropped so
        /// unconnected presses raise nothing.
        /// </summary>
        private void SendValueChanged(String propertyNumber, Boolean setstate) {
            if (String.IsNullOrWhiteSpace(propertyNumber)) {
                return;
            }

            ControlValueChanged?.Invoke(this, new SelraTorEventArgs(propertyNumber, setstate));
        }

        /// <summary>
        /// Sends the committed slider value over entry 4, shaped to that entry's current data type.
        /// </summary>
        private void SendValueChanged(Double value) {
            if (ControlValueChanged == null) {
                return;
            }

            if (mConnectionProperties == null || mConnectionProperties.Count < 5
                || String.IsNullOrWhiteSpace(mConnectionProperties[4].ConnectionString)) {
                return;
            }

            // Only "Double" and "Int64" are sent; any other data type raises nothing. The Int64
            // cast truncates toward zero, so 42.7 is sent as 42.
            var valueType = mConnectionProperties[4].CurrentDataType.ToString();
            if (valueType == "Double") {
                ControlValueChanged(
                    this,
                    new SelraTorEventArgs(mConnectionProperties[4].ConnectionString, value));
            } else if (valueType == "Int64") {
                ControlValueChanged(
                    this,
                    new SelraTorEventArgs(mConnectionProperties[4].ConnectionString, (Int64)value));
            }
        }

        /// <summary>
        /// Recomputes both flags from scratch, so defaults apply when the collection is missing or
        /// too short.
        /// </summary>
        private void UpdateShowSetState() {
            mShowSetConnection = false;
            _keepLocalValue = true;

            if (mConnectionProperties != null && mConnectionProperties.Count > 1) {
                // True only when both entries 0 and 1 have non-blank connection strings, which
                // makes SetValue treat them as actual value and destination.
                mShowSetConnection = !String.IsNullOrWhiteSpace(mConnectionProperties[0].ConnectionString)
                    && !String.IsNullOrWhiteSpace(mConnectionProperties[1].ConnectionString);
            }

            if (mConnectionProperties != null && mConnectionProperties.Count > 4) {
                // The slider keeps its own value unless entry 4 is connected.
                _keepLocalValue = String.IsNullOrWhiteSpace(mConnectionProperties[4].ConnectionString);
            }

            slider.SetKeepLocalValue(_keepLocalValue);
        }

        /// <summary>
        /// The IsDisposed check makes a second call do nothing. Handlers are detached before each
        /// child is disposed, and the fields are then set to null, which the forwarding properties
        /// check for.
        /// </summary>
        protected override void Dispose(Boolean disposing) {
            if (!IsDisposed) {
                if (disposing) {
                    if (raffstore != null) {
                        raffstore.MouseDown -= OnRaffstoreMouseDown;
                        raffstore.MouseUp -= OnRaffstoreMouseUp;

                        raffstore.Dispose ();
                        raffstore = null;
                    }

                    if (slider != null) {
                        slider.ValueChanged -= OnValueChanged;
                        slider.ValueChanging -= OnValueChanging;

                        slider.Dispose ();
                        slider = null;
                    }

                    // Dropping all subscribers stops any further event from reaching external
                    // listeners.
                    ControlValueChanged = null;
                }

                base.Dispose (disposing);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.slider = new NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Slider();
            this.raffstore = new NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Raffstore();
            this.SuspendLayout();
            // 
            // Slider
            // 
            this.slider.Location = new System.Drawing.Point(99, 0);
            this.slider.Name = "Slider";
            this.slider.Size = new System.Drawing.Size(26, 138);
            this.slider.TabIndex = 1;
            this.slider.DimensionMode = NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums.DimensionModes.Custom;
            this.slider.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.slider.LeftToRight = true;
            this.slider.SendEventOnMouseMove = true;
            this.slider.BackgroundImageLayout = ImageLayout.None;
            this.slider.ConnectionProperties = null;
            this.slider.ValueChanging += OnValueChanging;
            this.slider.ValueChanged += OnValueChanged;

            // 
            // Raffstore
            // 
            this.raffstore.Location = new System.Drawing.Point(4, 9);
            this.raffstore.Name = "Raffstore";
            this.raffstore.Size = new System.Drawing.Size(84, 120);
            this.raffstore.TabIndex = 2;
            this.raffstore.Items = null;
            this.raffstore.BackgroundImageLayout = ImageLayout.None;
            this.raffstore.ConnectionProperties = null;
            this.raffstore.DestinationScreen = String.Empty;
            this.raffstore.MouseDown += OnRaffstoreMouseDown;
            this.raffstore.MouseUp += OnRaffstoreMouseUp;

            // 
            // RaffstoreEx
            // 
            this.Controls.Add(this.slider);
            this.Controls.Add(this.raffstore);
            this.Font = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.RaffstoreEx.FontNumber;
            this.ForeColor = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.RaffstoreEx.ForeColor;
            this.BackgroundImageLayout = ImageLayout.None;
            this.Name = "RaffstoreEx";
            this.Size = new System.Drawing.Size(SegmentWidth, SegmentHeight);
            this.ResumeLayout(false);
        }

        #endregion

        #region Declarations

        /// <summary>
        /// Right-hand vertical slider; owns the fill colours, images and gradient angle exposed by
        /// this control.
        /// </summary>
        private Slider slider;
        /// <summary>
        /// Left-hand raffstore display; owns the text colours, glow, click sound and layer items.
        /// </summary>
        private Raffstore raffstore;
        #endregion

        #region Fields

        /// <summary>
        /// True while entry 4 is unconnected; pushed to the slider by UpdateShowSetState.
        /// </summary>
        [NonSerialized] internal Boolean _keepLocalValue;
        /// <summary>
        /// Connection string chosen on mouse down and reused on mouse up so press and release go to
        /// the same output.
        /// </summary>
        [NonSerialized] private String mModificationWithoutEventText;
        /// <summary>
        /// Set by UpdateShowSetState when both entries 0 and 1 are connected; switches SetValue to
        /// separate actual and destination handling.
        /// </summary>
        [NonSerialized] private Boolean mShowSetConnection;
        /// <summary>
        /// Set only through SetDesignAndTestMode.
        /// </summary>
        [NonSerialized] private Boolean mIsTestMode;
        /// <summary>
        /// Unlike the fields above it is not marked NonSerialized, so the connection entries travel
        /// with the serialized control.
        /// </summary>
        private ConnectionPropertyCollection mConnectionProperties;

        #endregion
    }
}
