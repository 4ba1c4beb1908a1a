/*
 * A serializable pairing of a numeric value with a color, exposed to the property grid under Data
 * and turned into designer code through ColorSegmentTypeConverter.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using NORREFEN.SelraTor.Controls.ResourceManager;

    [Serializable()]
    [DesignTimeVisible(true)]
    [TypeConverter(typeof(ColorSegmentTypeConverter))]
    public class ColorSegment {
        private Double mValue = (0);

        /// <summary>
        /// New segments take their starting color from DrawingSettings.General.Active1 unless a
        /// constructor supplies one.
        /// </summary>
        private Color mColor = DrawingSettings.General.Active1;

        [Category("Data")]
        public Double Value {
            get {
                return mValue;
            }
            set {
                mValue = value;
            }
        }

        [Category("Data")]
        public Color Color {
            get {
                return mColor;
            }
            set {
                mColor = value;
            }
        }

        public ColorSegment() {
        }

        public ColorSegment(Double value) {
            mValue = value;
        }

        public ColorSegment(Double value, Color color)
            : this(value) {
            mColor = color;
        }

        public override String ToString() {
            // The invariant culture keeps the text the same on every locale, e.g. a value of 2.5
            // shows as "ColorSegment: 2.5", never "2,5".
            return GetType().Name + ": " + mValue.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds a separate segment with the same value and color.
        /// </summary>
        public ColorSegment Clone() {
            return new ColorSegment(mValue, mColor);
        }

    }
}
