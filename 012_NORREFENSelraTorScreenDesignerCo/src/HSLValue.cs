using System;
using System.Globalization;

using NORREFEN.SelraTor.Data;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    /// The type and attributes of a HSL value.
    /// </summary>
    public class HSLValue
    {
        private const string Separator = ";";

        #region Public Properties
        /// <summary>
        /// An HSL value for the Hue component. This is a value from 0 to 360, or -1 for undefined.
        /// </summary>
        public int Hue { get; set; }

        /// <summary>
        /// An HSL value for the Lightness component. This is a value from 0 to 1.
        /// </summary>
        public double Brightness { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for an HSL value with defined hue and brightness components.
        /// </summary>
        /// <param name="hue">The hue component.</param>
        /// <param name="brightness">The brightness component.</param>
        public HSLValue( int hue, double brightness )
        {
            Hue = hue;
            Brightness = brightness;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Parses an input value to return the corresponding instance of the type, or NULL, if the value cannot be converted into an instance.
        /// </summary>
        /// <param name="value">The input value.</param>
        /// <returns>The representation of the value as an instance of the type.</returns>
        public static HSLValue Parse( string value )
        {
            HSLValue result = null;
            if (!string.IsNullOrEmpty( value ))
            {
                var itms = value.Split( new[] { ";" }, StringSplitOptions.None );
                // Exactly two parts are required; text without the separator or with extra parts,
                // such as "1;2;3", yields null.
                var frmt = itms.Length == 2;
                double hue;
                // The hue is read as a double and then truncated to an int, so "12.7;0.5" gives
                // hue 12 rather than failing.
                if (frmt && double.TryParse( itms[ 0 ], NumberStyles.Any, CultureInfo.InvariantCulture, out hue ))
                {
                    double brgt;
                    if (double.TryParse( itms[ 1 ], NumberStyles.Any, CultureInfo.InvariantCulture, out brgt ))
                        result = new HSLValue( ( int )hue, brgt );
                }
            }

            // Null is returned for null, empty, badly shaped or unparsable text, never an
            // exception.
            return result;
        }

        public static System.Drawing.Color HSLToColor( HSLValue value )
        {
            // A null value gives Color.Empty rather than black.
            if (value == null)
                return System.Drawing.Color.Empty;

            double hue, brightness;
            int v;
            // Hue -1 means no hue, so the result is a grey taken from brightness alone; 0.5 gives
            // 127 because the cast truncates.
            if (value.Hue == -1)
            {
                v = ( int )( value.Brightness * 255 );
                if (v < 0)
                    v = 0;
                if (v > 255)
                    v = 255;
                return System.Drawing.Color.FromArgb( v, v, v );
            }

            // Both values are clamped before conversion, hue to 0..360 and brightness to 0..1,
            // while saturation is fixed at 1 and alpha at 255.
            hue = value.Hue;
            if (hue < 0)
                hue = 0;
            if (hue > 360)
                hue = 360;

            brightness = value.Brightness;
            if (brightness < 0)
                brightness = 0;
            if (brightness > 1)
                brightness = 1;
            return SelraTor.Data.Convert.HSLToColor( 255, hue, 1, brightness );
        }
        #endregion

        #region Public Methods (Overrides)
        /// <summary>
        /// Returns a formatted string format of the value.
        /// </summary>
        /// <returns>The formatted string.</returns>
        public override string ToString()
        {
            // The invariant culture and the ";" separator match what Parse expects, so the text
            // reads back into the same value.
            return Hue.ToString( CultureInfo.InvariantCulture ) + ";" + Brightness.ToString( CultureInfo.InvariantCulture );
        }
        #endregion
    }
}
