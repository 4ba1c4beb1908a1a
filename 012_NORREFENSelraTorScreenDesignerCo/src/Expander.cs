/*
 * Provides a designer-aware expander container that styles its header and toggle buttons from the
 * shared drawing settings and lets runtime data drive it through four connection properties.
 * Incoming values arrive through IControlInterface.SetValue, which matches the connection string
 * against the connectors held at positions 0 to 3 of the connection collection and then sets
 * Enabled, Expanded, HeaderState or HeaderBlink. HeaderState selects a colour from static arrays
 * indexed by the enum value. HeaderBlink runs a 500 ms timer whose on/off phase decides whether
 * OnPaintHeaderBackground paints that colour at all. Skin changes reapply fonts, colours and
 * images, and Dispose switches blinking off so the timer is released.
 */
using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    #region Designers

    #region Categories

    // Expander container for the screen designer, hidden from the toolbox and marked serializable;
    // the blink timer field is excluded from serialization.
    [Category("Container")]

    #endregion

    #region Default Values
    #endregion

    #region Descriptions
    #endregion

    #region Editors
    #endregion

    #region Display Names
    #endregion

    #region Tool Box Bitmaps

    [ToolboxBitmapAttribute(typeof(Expander), "Expander.ico")]

    #endregion

    #region Tool Box Names
    #endregion

    #region Tool Box Visible

    [ToolboxVisibleAttribute(false)]

    #endregion

    #region HelpLink

    #endregion

    [Serializable]
    public class Expander : System.Windows.Forms.Expander, IControlInterface
    {
        #region Constructor

        /// <summary>
        /// Builds the shared header colours and source icons once per type. The three colour arrays
        /// are indexed by the integer value of NotificationState, so entry 0 (Color.Empty) goes
        /// with whichever state casts to 0. Reduce reuses the collapse icon and Extend reuses the
        /// expand icon.
        /// </summary>
        static Expander()
        {
            // Gradient start colours, one per header state; the paint code only reads an index
            // after the setter has accepted the value with Enum.IsDefined.
            HeaderStateColors1 = new Color[] { Color.Empty, Color.FromArgb(181, 227, 26), Color.FromArgb(255, 179, 79), Color.FromArgb(255, 29, 86) };
            HeaderStateColors2 = new Color[] { Color.Empty, Color.FromArgb(194, 219, 13), Color.FromArgb(246, 143, 15), Color.FromArgb(246, 15, 99) };
            HeaderStateColorsShine = new Color[] { Color.Empty, Color.FromArgb(205, 227, 134), Color.FromArgb(255, 221, 150), Color.FromArgb(255, 150, 175) };
            ResourceFrame = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Radial_Frame_35x35;
            ResourceCollapse = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Collapse_35x35;
            ResourceExpand = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Expand_35x35;
            ResourceReduce = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Collapse_35x35;
            ResourceExtend = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Expand_35x35;
        }

        /// <summary>
        /// Takes the font and colours from the general drawing settings and fixes the header at 80
        /// pixels. CalculateToggleButtonRectangle places the toggle button from this header size.
        /// </summary>
        public Expander()
        {
            this.Font = DrawingSettings.General.FontRegular;
            this.ForeColor = DrawingSettings.General.ForeColor;
            this.ForeColorOutline = DrawingSettings.General.ForeColorOutline;
            this.HeaderHeight = 80;
        }

        #endregion

        #region Wizard Pages


        #endregion

        #region Overrides

        #region Properties

        /// <summary>
        /// Always returns false, so no focus rectangle is drawn on the control regardless of how it
        /// received focus.
        /// </summary>
        [DefaultValue(false)]
        override protected bool ShowFocusCues
        {
            get
            {
                return false;
            }
        }


        #region Behavior Values

        /// <summary>
        /// Passes straight through to the base class; the override only adds the ControlUserMode
        /// attribute so users may customise the value.
        /// </summary>
        [ControlUserMode(ControlUserModes.Customizable)]
        public override System.Boolean AutoCollapse
        {
            get
            {
                return base.AutoCollapse;
            }
            set
            {
                base.AutoCollapse = value;
            }
        }

        [ControlUserMode(ControlUserModes.Customizable)]
        public override ExpansionModes ExpansionMode
        {
            get
            {
                return base.ExpansionMode;
            }
            set
            {
                base.ExpansionMode = value;
            }
        }

        //Invisible to designer, only exposes for serialization!
        [Browsable(false)]
        public override System.Boolean Expanded
        {
            get
            {
                return base.Expanded;
            }
            set
            {
                base.Expanded = value;
            }
        }

        #endregion

        #region Images

        #region CollapseImage Default Button

        [ControlUserMode(ControlUserModes.Resource)]
        public override Image CollapseImage
        {
            get
            {
                return base.CollapseImage;
            }
            set
            {
                base.CollapseImage = value;
            }
        }

        //Default image! 
        public override Image DefaultCollapseImage
        {
            get
            {
                // Built anew on every read: the radial frame is merged with the collapse icon,
                // recoloured with the Inactive colour. The Active variant below differs only in
                // using Active1.
                return Drawing.GetMergedImage(ResourceFrame, ResourceCollapse, DrawingSettings.General.Replace, DrawingSettings.General.Inactive, Point.Empty, true);
            }
        }

        #endregion

        #region CollapseImage Active Button

        [ControlUserMode(ControlUserModes.Resource)]
        public override Image CollapseActiveImage
        {
            get
            {
                return base.CollapseActiveImage;
            }
            set
            {
                base.CollapseActiveImage = value;
            }
        }

        //Default image! 
        public override Image DefaultCollapseActiveImage
        {
            get
            {
                return Drawing.GetMergedImage(ResourceFrame, ResourceCollapse, DrawingSettings.General.Replace, DrawingSettings.General.Active1, Point.Empty, true);
            }
        }

        #endregion

        #region ExpandImage Default Button

        [ControlUserMode(ControlUserModes.Resource)]
        public override Image ExpandImage
        {
            get
            {
                return base.ExpandImage;
            }
            set
            {
                base.ExpandImage = value;
            }
        }

        //Default image! 
        public override Image DefaultExpandImage
        {
            get
            {
                return Drawing.GetMergedImage(ResourceFrame, ResourceExpand, DrawingSettings.General.Replace, DrawingSettings.General.Inactive, Point.Empty, true);
            }
        }

        #endregion

        #region ExpandImage Active Button

        [ControlUserMode(ControlUserModes.Resource)]
        public override Image ExpandActiveImage
        {
            get
            {
                return base.ExpandActiveImage;
            }
            set
            {
                base.ExpandActiveImage = value;
            }
        }

        //Default image! 
        public override Image DefaultExpandActiveImage
        {
            get
            {
                return Drawing.GetMergedImage(ResourceFrame, ResourceExpand, DrawingSettings.General.Replace, DrawingSettings.General.Active1, Point.Empty, true);
            }
        }

        #endregion

        #region ReduceImage Default Button

        [ControlUserMode(ControlUserModes.Resource)]
        public override Image ReduceImage
        {
            get
            {
                return base.ReduceImage;
            }
            set
            {
                base.ReduceImage = value;
            }
        }

        //Default image!
        public override Image DefaultReduceImage
        {
            get
            {
                // Reduce defaults draw the collapse icon, because ResourceReduce was loaded from
                // the same resource as ResourceCollapse in the static constructor.
                return Drawing.GetMergedImage(ResourceFrame, ResourceReduce, DrawingSettings.General.Replace, DrawingSettings.General.Inactive, Point.Empty, true);
            }
        }

        #endregion

        #region ReduceImage Active Button

        [ControlUserMode(ControlUserModes.Resource)]
        public override Image ReduceActiveImage
        {
            get
            {
                return base.ReduceActiveImage;
            }
            set
            {
                base.ReduceActiveImage = value;
            }
        }

        //Default image!
        public override Image DefaultReduceActiveImage
        {
            get
            {
                return Drawing.GetMergedImage(ResourceFrame, ResourceReduce, DrawingSettings.General.Replace, DrawingSettings.General.Active1, Point.Empty, true);
            }
        }

        #endregion

        #region ExtendImage Default Button

        [ControlUserMode(ControlUserModes.Resource)]
        public override Image ExtendImage
        {
            get
            {
                return base.ExtendImage;
            }
            set
            {
                base.ExtendImage = value;
            }
        }

        //Default image! 
        public override Image DefaultExtendImage
        {
            get
            {
                // Extend defaults draw the expand icon, because ResourceExtend was loaded from the
                // same resource as ResourceExpand.
                return Drawing.GetMergedImage(ResourceFrame, ResourceExtend, DrawingSettings.General.Replace, DrawingSettings.General.Inactive, Point.Empty, true);
            }
        }

        #endregion

        #region ExtendImage Active Button

        [ControlUserMode(ControlUserModes.Resource)]
        public override Image ExtendActiveImage
        {
            get
            {
                return base.ExtendActiveImage;
            }
            set
            {
                base.ExtendActiveImage = value;
            }
        }

        //Default image! 
        public override Image DefaultExtendActiveImage
        {
            get
            {
                return Drawing.GetMergedImage(ResourceFrame, ResourceExtend, DrawingSettings.General.Replace, DrawingSettings.General.Active1, Point.Empty, true);
            }
        }

        #endregion

        #endregion

        #region Header
        
        /// <summary>
        /// Runtime-only state, neither shown nor serialized; it is normally set through the
        /// HeaderState connector in SetValue.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NotificationState HeaderState
        {
            get { return mHeaderState; }
            set
            {
                // Equal values return before Invalidate, and a value outside the enum is ignored
                // silently. This protects the colour-array lookups in OnPaintHeaderBackground from
                // an out-of-range index.
                if (mHeaderState == value) return;
                var isDefined = Enum.IsDefined(typeof(NotificationState), value);
                if (!isDefined) return;
                mHeaderState = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Runtime-only flag that controls the blink timer; also hidden from the designer and from
        /// serialization.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HeaderBlink
        {
            get { return mHeaderBlink; }
            set
            {
                // An unchanged value returns early, so setting true twice does not create a second
                // timer or attach a second Tick handler.
                if (mHeaderBlink == value) return;
                mHeaderBlink = value;
                Invalidate();
                bool blink = mHeaderBlink;
                if (blink == false)
                {
                    // Turning blinking off resets the phase to false and releases the timer
                    // completely. Unsubscribing before Dispose keeps a late tick from touching
                    // this control.
                    mBlinkState = false;
                    if (mBlinkTimer != null)
                    {
                        mBlinkTimer.Enabled = false;
                        mBlinkTimer.Tick -= OnBlinkTimerTick;
                        mBlinkTimer.Dispose();
                        mBlinkTimer = null;
                    }
                }
                else
                {
                    // The timer is created lazily and reused. Each 500 ms tick flips mBlinkState,
                    // so the coloured header shows for 500 ms and then stays hidden for 500 ms.
                    if (mBlinkTimer == null)
                    {
                        mBlinkTimer = new Timer();
                        mBlinkTimer.Interval = 500;
                        mBlinkTimer.Tick += OnBlinkTimerTick;
                    }
                    mBlinkTimer.Enabled = true;
                }
            }
        }
        
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Does nothing; this control holds no value that needs resetting.
        /// </summary>
        void IControlInterface.Reset()
        {
            
        }

        /// <summary>
        /// Does nothing when the collection was set to null through ConnectionProperties.
        /// </summary>
        void IControlInterface.ClearConnections()
        {
            if (mConnectionProperties == null)
            {
                return;
            }

            mConnectionProperties.ClearConnections();
        }

        void IControlInterface.SetConnectionParameters(ConnectionProperty property, DragDropItem parameter)
        {
            if (null != property && null != parameter)
            {
                property.SetParameters(parameter);
            }
        }

        void IControlInterface.SetDesignAndTestMode(bool isTestMode)
        {
            IsTestMode = isTestMode;
        }

        /// <summary>
        /// Routes a runtime value to one property according to its connection string, compared
        /// without regard to case. Null values and every call made in test mode are ignored. A
        /// value of the wrong type for its connector is dropped without effect, and a string that
        /// matches no connector changes nothing.
        /// </summary>
        void IControlInterface.SetValue(
            object sender,
            SelraTorEventArgs args)
        {
            if (args?.Value == null || IsTestMode)
            {
                return;
            }

            object newValue = args.Value;
            if (string.Compare(ConnectorOutputEnabled.ConnectionString, args.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                if (newValue is bool)
                {
                    bool isEnabled = (bool) newValue;
                    Enabled = isEnabled;
                }
                return;
            }

            if (string.Compare(ConnectorOutputExpanded.ConnectionString, args.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                if (newValue is bool)
                {
                    bool isExpanded = (bool)newValue;
                    Expanded = isExpanded;
                }
                return;
            }

            if (string.Compare(ConnectorOutputHeaderState.ConnectionString, args.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // The header state arrives as a long and is cast to the enum. For example, 2
                // becomes (NotificationState)2; if that value is not defined, the HeaderState
                // setter discards it.
                if (newValue is long)
                {
                    NotificationState headerState = (NotificationState) (long) newValue;
                    HeaderState = headerState;
                }
                return;
            }

            if (string.Compare(ConnectorOutputHeaderBlink.ConnectionString, args.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                if (newValue is bool)
                {
                    bool headerBlink = (bool)newValue;
                    HeaderBlink = headerBlink;
                }
            }
        }

        /// <summary>
        /// Serialized as content, although it is hidden from the property grid. Reading it through
        /// the getter fills an empty collection with the four default connectors.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Data")]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        public ConnectionPropertyCollection ConnectionProperties
        {
            get { return GetConnectionProperties(); }
            set { mConnectionProperties = value; }
        }

        /// <summary>
        /// The accessors store no handlers, so subscribers are never called; this control reports
        /// no value changes.
        /// </summary>
        event EventHandler<SelraTorEventArgs> IControlInterface.ControlValueChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// No drag-and-drop wizard is offered for this control.
        /// </summary>
        string IControlInterface.DragDropWizard => null;

        #endregion

        #region Events

        /// <summary>Takes the fonts, colours and button images again from the current skin.</summary>
        private void ReAssignStyles()
        {
            this.Font = DrawingSettings.General.FontRegular;
            this.ForeColor = DrawingSettings.General.ForeColor;
            this.ForeColorOutline = DrawingSettings.General.ForeColorOutline;
            // Only the default collapse, expand, reduce and extend images are reset here; the
            // Active variants are not touched by this method.
            ResetCollapseImage();
            ResetExpandImage();
            ResetReduceImage();
            ResetExtendImage();
        }

        protected override void OnSkinChangeFinished(object sender, EventArgs e)
        {
            // Styles are reapplied before the base handler runs, so anything the base class does
            // on skin change already sees the new font, colours and images.
            ReAssignStyles();
            base.OnSkinChangeFinished(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns at once, so the timer teardown and base disposal run
            // only once.
            if (IsDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Goes through the property setter so that the blink timer is stopped,
                // unsubscribed and disposed before the control itself goes away.
                HeaderBlink = false;
            }

            base.Dispose(disposing);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The click sound plays before base.OnMouseUp runs, and only when the left button was
            // recorded as pressed and audio on click is enabled.
            if (IsLeftMouseButtonDown && PlayAudioOnClick)
            {
                Sound.PlaySound();
            }

            base.OnMouseUp(e);
        }

        private void OnBlinkTimerTick(object sender, EventArgs e)
        {
            // Each tick toggles the phase and forces a repaint; OnPaintHeaderBackground reads the
            // phase to decide whether to draw.
            mBlinkState = !mBlinkState;
            Invalidate();
        }

        protected override void OnPaintHeaderBackground(PaintEventArgs e)
        {
            // The header is painted only while blinking is on, the current phase is on, and a
            // state other than None is set. In every other case nothing is drawn here, and the
            // base header background is not painted either.
            if (!mHeaderBlink || mBlinkState == false || mHeaderState == NotificationState.None)
            {
                return;
            }

            var graphics = e.Graphics;
            // The caller's smoothing mode is saved here and put back at the end, so other painting
            // keeps its own setting.
            var smoothingMode = graphics.SmoothingMode;
            graphics.SmoothingMode = DrawingSettings.General.DrawingMode;
            using (var gp = new GraphicsPath())
            {
                var R = HeaderRectangle;
                gp.AddRectangle(R);
                // Vertical gradient from the first to the second colour of the current state,
                // filling the whole header rectangle; a one-pixel outline in the shine colour
                // follows.
                using (var br = new LinearGradientBrush(gp.GetBounds(),
                                               HeaderStateColors1[(int)mHeaderState],
                                               HeaderStateColors2[(int)mHeaderState],
                                               LinearGradientMode.Vertical))
                {
                    graphics.FillPath(br, gp);
                }
                using (var borderPath = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    borderPath.AddRectangle(R);
                    using (var pn = new Pen(HeaderStateColorsShine[(int)mHeaderState]))
                    {
                        graphics.DrawPath(pn, borderPath);
                    }
                }
            }
            graphics.SmoothingMode = smoothingMode;
        }

        /// <summary>
        /// Renders the caption as a Header1 headline image sized to the header width and draws it
        /// at the control's origin. When the control is disabled, the image is drawn in its
        /// disabled form instead. The smoothing mode is restored afterwards.
        /// </summary>
        protected override void OnPaintHeaderText(PaintEventArgs e)
        {
            var s = e.Graphics;
            System.Drawing.Drawing2D.SmoothingMode SmoothMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            SmoothMode = s.SmoothingMode;
            s.SmoothingMode = DrawingSettings.General.DrawingMode;
            Rectangle R = HeaderRectangle;

            // CreateImage may return null, for example when there is nothing to render, in which
            // case nothing is drawn.
            using (Image img = Headline.CreateImage(Caption, this.ForeColor, this.ForeColorOutline, LineStyle.Header1, false, R.Width))
            {
                if (img != null)
                {
                    if (Enabled)
                    {
                        e.Graphics.DrawImage(img, 0, 0);
                    }
                    else
                    {
                        Drawing.DrawImageDisabled(e.Graphics, img, Point.Empty);
                    }
                    img.Dispose();
                }
            }

            s.SmoothingMode = SmoothMode;
        }

        /// <summary>
        /// Anchors the toggle button to the bottom-right of the header and then moves it 10 pixels
        /// left and 20 pixels up. For example, with a header 300 wide and 80 high and a 35x35
        /// image: x = 300 - 35 = 265 and y = 80 - 35 = 45, which the offset turns into (255, 25,
        /// 35, 35). A null image gives Rectangle.Empty.
        /// </summary>
        public override Rectangle CalculateToggleButtonRectangle(Image image)
        {
            Rectangle Result = HeaderRectangle;

            if (image != null)
            {
                Result =
                    new Rectangle(Result.Right - image.Width, Result.Height - image.Height, // Top left corner.
                                  image.Width, image.Height); // Size.
                Result.Offset(-10, -20);
            }
            else
            {
                Result = Rectangle.Empty;
            }
            return Result;
        }

        #endregion

        #region Design

        /// <summary>
        /// Connector at position 0 of the collection, for the Boolean that drives Enabled. If that
        /// position is missing, a fresh unconnected default is returned; GetConnectionProperties
        /// stores it when it builds the collection.
        /// </summary>
        private ConnectionProperty ConnectorOutputEnabled
        {
            get
            {
                // ElementAtOrDefault returns null both when the collection is null and when it has
                // fewer than one element, so both cases fall through to the default.
                var property = mConnectionProperties?.ElementAtOrDefault(0);
                if (property == null)
                {
                    property = new ConnectionProperty();
                    property.ControlElement = "";
                    property.Description = "";
                    property.IsInput = false;
                    property.SupportedDataTypes.Add(SelraTorDataType.Boolean);
                }
                return property;
            }
        }

        /// <summary>
        /// Connector at position 1, for the Boolean that drives Expanded. SetValue compares its
        /// connection string, so the collection order must stay Enabled, Expanded, HeaderState,
        /// HeaderBlink.
        /// </summary>
        private ConnectionProperty ConnectorOutputExpanded
        {
            get
            {
                var property = mConnectionProperties?.ElementAtOrDefault(1);
                if (property == null)
                {
                    property = new ConnectionProperty();
                    property.ControlElement = "";
                    property.Description = "";
                    property.IsInput = false;
                    property.SupportedDataTypes.Add(SelraTorDataType.Boolean);
                }
                return property;
            }
        }

        /// <summary>
        /// Connector at position 2, the only one that declares the Integer data type; SetValue
        /// expects its value as a long.
        /// </summary>
        private ConnectionProperty ConnectorOutputHeaderState
        {
            get
            {
                var property = mConnectionProperties?.ElementAtOrDefault(2);
                if (property == null)
                {
                    property = new ConnectionProperty();
                    property.ControlElement = "";
                    property.Description = "";
                    property.IsInput = false;
                    property.SupportedDataTypes.Add(SelraTorDataType.Integer);
                }
                return property;
            }
        }

        /// <summary>
        /// Connector at position 3, for the Boolean that turns header blinking on and off.
        /// </summary>
        private ConnectionProperty ConnectorOutputHeaderBlink
        {
            get
            {
                var property = mConnectionProperties?.ElementAtOrDefault(3);
                if (property == null)
                {
                    property = new ConnectionProperty();
                    property.ControlElement = "";
                    property.Description = "";
                    property.IsInput = false;
                    property.SupportedDataTypes.Add(SelraTorDataType.Boolean);
                }
                return property;
            }
        }

        /// <summary>
        /// Builds the collection lazily when it is null or empty. While it is empty, each connector
        /// getter finds no element and returns its default, so the new collection holds four
        /// defaults in index order. A collection that is not empty is returned unchanged, even if
        /// it has fewer than four entries.
        /// </summary>
        public ConnectionPropertyCollection GetConnectionProperties()
        {
            if (null == mConnectionProperties || mConnectionProperties.Count == 0)
            {
                mConnectionProperties = new ConnectionPropertyCollection
                {
                    ConnectorOutputEnabled, 
                    ConnectorOutputExpanded, 
                    ConnectorOutputHeaderState,
                    ConnectorOutputHeaderBlink
                };
            }

            return mConnectionProperties;
        }

        #endregion

        #endregion

        #region Attributes

        /// <summary>
        /// Gradient start colours per header state, indexed by (int)NotificationState and shared by
        /// all instances.
        /// </summary>
        private static readonly Color[] HeaderStateColors1;
        private static readonly Color[] HeaderStateColors2;
        private static readonly Color[] HeaderStateColorsShine;
        private static readonly Image ResourceFrame;
        private static readonly Image ResourceCollapse;
        private static readonly Image ResourceExpand;
        private static readonly Image ResourceReduce;
        private static readonly Image ResourceExtend;

        /// <summary>
        /// Starts at None, so nothing is painted behind the header until a defined state is set.
        /// </summary>
        private NotificationState mHeaderState = NotificationState.None;
        /// <summary>
        /// Exists only while blinking is on; the HeaderBlink setter creates and destroys it.
        /// </summary>
        [NonSerialized]
        private Timer mBlinkTimer = null;
        /// <summary>
        /// Current blink phase; the header colour is drawn only while this is true.
        /// </summary>
        private bool mBlinkState;
        private bool mHeaderBlink = false;
        /// <summary>
        /// Starts empty rather than null, so the first call to GetConnectionProperties fills it
        /// with the four default connectors.
        /// </summary>
        private ConnectionPropertyCollection mConnectionProperties = new ConnectionPropertyCollection();
        /// <summary>
        /// Set through SetDesignAndTestMode; while true, SetValue ignores all incoming values.
        /// </summary>
        private bool IsTestMode;
        #endregion
    }
    #endregion
}
