using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;
using NORREFEN.SelraTor.ScreenDesigner.Controls.TypeEditor;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    /// Temperature
    /// </summary>
    [ToolboxBitmap(typeof(TemperatureEx), "Temperature.ico")]
    [Designer(typeof(ControlDesigner))]
    [Category("General")]
    [Serializable]
    public partial class TemperatureEx : BaseSkinControl, IControlInterface, IDisposable
    {
        /// <summary>
        /// Wait time in milliseconds, 2000 ms.
        /// </summary>
        private const Int32 SelectModeWaitTime = 2000;
        /// <summary>
        /// Wait time in milliseconds, 1000 ms.
        /// </summary>
        private const Int32 EngineResultWaitTime = 1000;

        private const Int32 SegmentWidth = 180;
        private const Int32 SegmentHeight = 130;

        private const Int32 BracketHeight = 125;

        /// <summary>
        /// The degree sign is the unit suffix appended to the displayed value.
        /// </summary>
        internal const String TemperatureUnit = "°"; // "\u00B0";

        #region Private static fields

        /// <summary>
        /// Static, so this is shared by every TemperatureEx instance in the process, not kept per
        /// control.
        /// </summary>
        private static Boolean CreatePopupTemperature;

        #endregion

        #region Private fields

        /// <summary>
        /// The cached images are excluded from binary serialization and are not restored after
        /// deserialization.
        /// </summary>
        [field: NonSerialized]
        private Image segmentImage;
        [field: NonSerialized]
        private Image backgroundImage;
        [field: NonSerialized]
        private Image heaterModeImage;
        [field: NonSerialized]
        private Image timeSwitchImage;
        [field: NonSerialized]
        private Image arrowsImage;

        [field: NonSerialized]
        private Double currentTemperature;
        [field: NonSerialized]
        private Double targetTemperature;

        [NonSerialized]
        private Boolean timeSwitchActive;
        [NonSerialized]
        private Boolean arrowUpPressed;
        [NonSerialized]
        private Boolean arrowDownPressed;

        [NonSerialized]
        private Thread updateEngineThread;
        [NonSerialized]
        private Thread selectModeThread;
        [NonSerialized]
        private Thread resetStateThread;
        [NonSerialized]
        private Boolean isSelectingMode;
        [NonSerialized]
        private Int32 selectedHeaterMode;
        [NonSerialized]
        private Int32 activeHeaterMode;
        [NonSerialized]
        private Boolean inTestMode;
        [NonSerialized]
        private Int32 testUpdateCounter;
        [NonSerialized]
        private Boolean isMousePressed;

        /// <summary>
        /// The image is serializable here but carries XmlIgnore on its property, so it is left out
        /// of XML output.
        /// </summary>
        private Image mImage;
        private String mCaption;
        private Single mMinimum;
        private Boolean mShowTimeSwitch;
        [NonSerialized]
        private Boolean hasValue;
        private ConnectionPropertyCollection mConnectionProperties;

        #endregion

        /// <summary>
        /// Raised for value changes of the control. Subscribers may be absent, so the event can be
        /// null.
        /// </summary>
        public event EventHandler<SelraTorEventArgs> ControlValueChanged;

        /// <summary>
        /// Gets or sets the value location.
        /// </summary>
        /// <value>The value location.</value>
        [Description("Get or sets the value location.")]
        [ControlUserMode(ControlUserModes.DesignVisualMode)]
        [Category("Region")]
        [DefaultValue(typeof(Point), "50, 10")]
        public Point ValueLocation
        {
            get => mValueLocation;
            set
            {
                if (mValueLocation == value) return;
                mValueLocation = value;
                redrawBackground = true;
                // Refresh repaints immediately, whereas the sibling setters only invalidate and
                // wait for the next paint cycle.
                Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the color of the font style.
        /// </summary>
        /// <value>The fore color value.</value>
        [Description("Get or sets the color of the font style.")]
        [ControlUserMode(ControlUserModes.DesignVisualMode)]
        [Category("Region")]
        [DefaultValueEx(typeof(Color), "TemperatureEx.ForeColorValue")]
        public Color ForeColorValue
        {
            get => cForeColorValue;
            set
            {
                if (cForeColorValue == value) return;
                cForeColorValue = value;
                redrawBackground = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the outline forecolor.
        /// </summary>
        /// <value>The fore color outline value.</value>
        [Description("Get or sets the outline forecolor.")]
        [ControlUserMode(ControlUserModes.DesignVisualMode)]
        [Category("Region")]
        [DefaultValueEx(typeof(Color), "TemperatureEx.ForeColorOutlineValue")]
        public Color ForeColorOutlineValue
        {
            get => cForeColorOutlineValue;
            set
            {
                Boolean flag = cForeColorOutlineValue == value;
                if (flag)
                    return;
                cForeColorOutlineValue = value;
                redrawBackground = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the visibility of value.
        /// </summary>
        /// <value><c>true</c> if [show value]; otherwise, <c>false</c>.</value>
        [Description("Get or sets the visibility of value.")]
        [ControlUserMode(ControlUserModes.DesignVisualMode)]
        [Category("Region")]
        [DefaultValue(typeof(Boolean), "True")]
        public Boolean ShowValue
        {
            get => mShowValue;
            set
            {
                Boolean flag = mShowValue == value;
                if (flag)
                    return;
                mShowValue = value;
                redrawBackground = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Sets the image.
        /// </summary>
        /// <value>
        /// The image.
        /// </value>
        [Description("Get or sets the region image.")]
        [ControlUserMode(ControlUserModes.DesignVisualMode)]
        [XmlIgnore]
        [Category("Region")]
        public Image Image
        {
            get => mImage;
            set
            {
                if (mImage == value) return;
                // The previous image is disposed before the new one is stored. An image assigned
                // here must not be used elsewhere after it is replaced or reset.
                Boolean flag = mImage != null;
                if (flag)
                {
                    mImage.Dispose();
                    mImage = null;
                }
                mImage = value;
                // The flag follows whether an image is present, unlike the other setters, which
                // always set it to true.
                redrawBackground = mImage != null;
                // The change is pushed through OnResize rather than Invalidate, so the control's
                // size-dependent handling runs again for the new image.
                OnResize(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Resets the image.
        /// </summary>
        protected void ResetImage()
        {
            // Setting null goes through the Image setter, so the current image is disposed.
            Image = null;
        }

        /// <summary>
        /// Serialize the image.
        /// </summary>
        /// <returns>True if image should serialised, otherwise false.</returns>
        protected Boolean ShouldSerializeImage()
        {
            // Designer serialization pattern: the image is written only when one is set.
            return Image != null;
        }

        /// <summary>
        /// Gets or sets the transparency key color of the region.
        /// </summary>
        /// <value>
        /// The transparency key color.
        /// </value>
        [Category("Region")]
        [Description("Get or sets color of region.")]
        [ControlUserMode(ControlUserModes.DesignVisualMode)]
        [DefaultValueEx(typeof(Color), "General.Replace")]
        [XmlIgnore]
        public Color TransparencyKey
        {
            get => mTransparencyKey;
            set
            {
                Boolean flag = mTransparencyKey == value;
                if (flag) return;
                mTransparencyKey = value;
                // Unlike the other Region properties, this does not set redrawBackground. It relies
                // on OnResize alone to apply the new key.
                OnResize(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the color alpha value.
        /// </summary>
        /// <value>The color alpha.</value>
        [Category("Region")]
        [Editor(typeof(ValueTrackBarAlphaEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [ControlUserMode(ControlUserModes.DesignVisualMode)]
        [DefaultValue(typeof(Byte), "140")]
        public Byte ColorAlpha
        {
            get => byColorAlpha;
            set
            {
                Boolean flag = byColorAlpha == value;
                if (flag)
                    return;
                byColorAlpha = value;
                redrawBackground = true;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the color segments.
        /// </summary>
        /// <value>The color segments.</value>
        [Editor(typeof(DescriptiveCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Region")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ControlUserMode(ControlUserModes.DesignVisualMode)]
        public ColorSegmentCollection ColorSegments
        {
            get => mColorSegments;
            set
            {
                // Check identity before anything else. Assigning the collection to itself would
                // otherwise clear mColorSegments and then copy from that now-empty collection,
                // losing every segment.
                Boolean flag = (Object)mColorSegments == (Object)value;
                // Captured before the clear. A null value leaves the control with an empty segment
                // collection, never a null one.
                Boolean hasNewSegments = value != null;
                if (flag)
                    return;
                mColorSegments.Clear();
                if (hasNewSegments)
                {
                    // The segment objects are added one by one into the existing collection rather
                    // than replacing it, so mColorSegments keeps its identity for anyone holding a
                    // reference to it.
                    foreach (ColorSegment colorSegment in value)
                        mColorSegments.Add(colorSegment);
                }
                // sortedColorSegments is cleared whenever the segments are replaced, so nothing it
                // holds outlives the segment set it came from.
                sortedColorSegments.Clear();
                Invalidate();
            }
        }

        /// <summary>
        /// Resets the color segments.
        /// </summary>
        public void ResetColorSegments()
        {
            ColorSegments = CreateColorSegments();
        }

        /// <summary>
        /// Create the color segments.
        /// </summary>
        public static ColorSegmentCollection CreateColorSegments()
        {
            // The default thresholds rise from 5 to 35 degrees. Each threshold is paired with a
            // colour running from blue through green and yellow to red.
            return new ColorSegmentCollection
            {
                new ColorSegment(5, Color.FromArgb(11, 123, 160)),
                new ColorSegment(10, Color.FromArgb(9, 142, 175)),
                new ColorSegment(15, Color.FromArgb(12, 139, TemperatureEx.SegmentHeight)),
                new ColorSegment(18, Color.FromArgb(0, 144, 93)),
                new ColorSegment(20, Color.FromArgb(115, 173, 61)),
                new ColorSegment(22, Color.FromArgb(186, 204, 44)),
                new ColorSegment(24, Color.FromArgb(246, 206, 10)),
                new ColorSegment(28, Color.FromArgb(245, 152, 56)),
                new ColorSegment(32, Color.FromArgb(240, 104, 54)),
                new ColorSegment(35, Color.FromArgb(202, 57, 40))
            };
        }

        /// <summary>
        /// Gets the drag drop wizard.
        /// </summary>
        /// <value>The drag drop wizard.</value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public String DragDropWizard => null;

        /// <summary>
        /// Gets or sets drawing mode.
        /// </summary>
        /// <value>
        /// The drawing mode.
        /// </value>
        [Description("Get or sets drawing mode.")]
        [ControlUserMode(ControlUserModes.DesignMode)]
        [Category("Appearance")]
        [DefaultValueEx(typeof(SmoothingMode), "General.DrawingMode")]
        public override SmoothingMode DrawingMode
        {
            get => base.DrawingMode;
            set
            {
                if (base.DrawingMode == value)
                    return;
                base.DrawingMode = value;
                // Every redraw flag is raised so all cached drawing is redone in the new smoothing
                // mode. No repaint is requested here, so the change shows on the next paint.
                redrawMode = true;
                redrawArrows = true;
                redrawSegment = true;
                redrawBackground = true;
                redrawTimeSwitch = true;
            }
        }

        /// <summary>
        /// Gets or sets the enabled mode of popup.
        /// </summary>
        /// <value><c>true</c> if the popup is enabled; otherwise, <c>false</c>.</value>
        [Description("Get or sets the enabled mode of popup.")]
        [ControlUserMode(ControlUserModes.DesignIntelligenceMode)]
        [DefaultValue(typeof(Boolean), "true")]
        [Category("Popup")]
        public Boolean EnabledPopup
        {
            get => mEnabledPopup;
            set
            {
                if (mEnabledPopup == value)
                    return;
                // This only stores the flag. It takes no effect until a popup is about to be
                // shown.
                mEnabledPopup = value;
            }
        }

        /// <summary>
        /// Gets or sets the caption of the temperature popup form.
        /// </summary>
        /// <value>The caption.</value>
        [Description("Get or sets the caption of the temperature popup form.")]
        [ControlUserMode(ControlUserModes.DesignMode)]
        [DefaultValue("")]
        [Category("Popup")]
        public String PopupCaption
        {
            get => mCaption;
            set
            {
                // Ordinal comparison. Two nulls count as equal, but null and an empty string do
                // not, so switching between them is stored.
                Boolean flag = String.Compare(mCaption, value, StringComparison.Ordinal) == 0;
                if (flag)
                    return;
                mCaption = value;
            }
        }
    }
}
