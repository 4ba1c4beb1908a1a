/*
 * Mixes two colors by a weight from 0 to 1. At exactly 0 or 1 it returns the back or blend color
 * unchanged. Between those, each RGB channel is weighted, and the result is always opaque.
 */
using System;
namespace NORREFEN.Common.Drawing {
    public static class ColorOperations {
        public static System.Drawing.Color Blend(System.Drawing.Color backColor, System.Drawing.Color blendColor, double amount) {
            byte red, green, blue;
            System.Drawing.Color result;

            if (amount < 0)
                throw new ArgumentOutOfRangeException("Alpha Blend value cannot be negative");
            else if (amount == 0)
                result = backColor;
            else if (amount > 1)
                throw new ArgumentOutOfRangeException("Alpha Blend value cannot be greater than one");
            else if (amount == 1)
                result = blendColor;
            else
            {
                // With amount 0.25, a blend R of 200 and a back R of 100 give 200*0.25 + 100*0.75
                // = 125; the byte cast drops any fraction.
                red = (byte)(blendColor.R * amount + backColor.R * (1 - amount));
                green = (byte)(blendColor.G * amount + backColor.G * (1 - amount));
                blue = (byte)(blendColor.B * amount + backColor.B * (1 - amount));

                result = System.Drawing.Color.FromArgb(red, green, blue);
            }

            return result;
        }
    }
}
