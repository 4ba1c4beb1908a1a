using System.Drawing;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>Colour calculations used by the drawing helpers.</summary>
    public static class ColorHelper
    {
        /// <summary>The colour with each channel inverted; alpha is kept.</summary>
        public static Color GetInvertColor(Color color)
        {
            return Color.FromArgb(color.A, 255 - color.R, 255 - color.G, 255 - color.B);
        }

        /// <summary>Black on light colours and white on dark ones (perceived brightness).</summary>
        public static Color GetContrastColor(Color color)
        {
            var brightness = (0.299 * color.R + 0.587 * color.G + 0.114 * color.B) / 255;
            return brightness > 0.5 ? Color.Black : Color.White;
        }
    }
}
