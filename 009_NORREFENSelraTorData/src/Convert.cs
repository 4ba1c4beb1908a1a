/*
 * Provides static helpers that convert numbers to and from hex, grouped decimal and binary text,
 * images to and from byte arrays and Base64, colors to and from hue, saturation and lightness, and
 * strings to MD5 hex digests. The methods share no state, and most overloads feed a single worker:
 * the double and decimal binary overloads cast to ulong, the double hex overload casts to int,
 * Base64ToImage decodes into BytesToImage, and ImageToBase64 encodes the result of ImageToBytes.
 * The image helpers catch failures and return null or an empty array, while FromHex lets a parse
 * exception reach the caller. HSLToColor reverses ColorToHSL and accepts the same ranges.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Security.Cryptography;



namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Declared static so ToMD5Hash can be a string extension method; because the class shares its
    /// name with System.Convert, the framework methods inside are called by their full name.
    /// </summary>
    public static class Convert
    {
        #region Public Methods

        public static string ToHex(double value)
        {
            // The cast truncates toward zero, so 10.9 becomes 10 and then "0A".
            return ToHex((int)value);
        }

        public static string ToHex(int value)
        {
            // X2 gives at least two uppercase digits: 10 gives "0A" and 300 gives "12C", while a
            // negative value prints its 32-bit two's complement, such as "FFFFFFFF" for -1.
            return value.ToString("X2", CultureInfo.CurrentCulture);
        }

        public static string ToHex(byte[] value)
        {
            string returnValue;


            if (value == null || value.Length == 0)
            {
                return string.Empty;
            }

            returnValue = string.Empty;

            // Produces hyphen-separated pairs, so {10, 255} becomes "0A-FF", unlike the
            // unseparated text of the int overload.
            returnValue = BitConverter.ToString(value);

            return returnValue;
        }

        public static double FromHex(string hexText)
        {
            double returnValue;
            bool hasHexPrefix;
            bool isHexTextEmpty = string.IsNullOrWhiteSpace(hexText);



            returnValue = 0;

            if (!isHexTextEmpty)
            {
                // The prefix match ignores case, so "0X1f" and "0x1F" are both stripped.
                hasHexPrefix = hexText.Length > 2 && hexText.StartsWith("0x", StringComparison.OrdinalIgnoreCase);

                if (hasHexPrefix)
                {
                    hexText = hexText.Substring(2);
                }

                // The digits are parsed as an unsigned 64-bit value and widened to double, so
                // "0x1F" becomes "1F" and returns 31. A non-hex character makes ulong.Parse throw,
                // and nothing here catches it.
                returnValue = ulong.Parse(hexText, NumberStyles.HexNumber);
            }

            return returnValue;
        }

        public static string ToDecimal(decimal value, int decimalPlaces)
        {
            // N rounds to the given number of places and inserts the current culture's group
            // separator, so 1234.567 with 2 places gives "1,234.57" under en-US.
            return value.ToString("N" + decimalPlaces, CultureInfo.CurrentCulture);
        }

        public static string ToDecimal(float value, int decimalPlaces)
        {
            return value.ToString("N" + decimalPlaces, CultureInfo.CurrentCulture);
        }

        public static string ToDecimal(int value, int decimalPlaces)
        {
            // Integers are padded with zero decimals, so 1234 with 2 places gives "1,234.00" under
            // en-US.
            return value.ToString("N" + decimalPlaces, CultureInfo.CurrentCulture);
        }

        public static string ToDecimal(double value, int decimalPlaces)
        {
            return value.ToString("N" + decimalPlaces, CultureInfo.CurrentCulture);
        }

        public static string ToBinary(decimal value)
        {
            // The cast drops any fraction, so 6.9 is written as "110".
            return ToBinary((ulong)value);
        }

        public static string ToBinary(double value)
        {
            return ToBinary((ulong)value);
        }

        public static string ToBinary(ulong value)
        {
            // Zero needs this early return because the loop below would not run and would leave an
            // empty string.
            if (value == 0)
            {
                return "0";
            }

            var binaryText = string.Empty;
            // Remainders come out least significant bit first: for 6 the loop appends 0, 1 and 1
            // to give "011", and the reversal below turns that into "110".
            while (value != 0)
            {
                var rest = value % 2;
                binaryText += rest;
                value = value / 2;
            }

            var binaryCharaters = binaryText.ToCharArray();
            Array.Reverse(binaryCharaters);
            var returnValue = new string(binaryCharaters);

            return returnValue;
        }

        public static ulong FromBinary(string binaryText)
        {
            // Holds the place value of the digit at the current index and doubles as the scan
            // moves left from the last character.
            ulong currentValue = 1;
            ulong calculatedValue = 0;
            var numberIndex = binaryText.Length - 1;
            while (numberIndex >= 0)
            {
                // Only '1' adds its place value, and every other character counts as zero. For
                // "110", index 2 adds nothing, index 1 adds 2 and index 0 adds 4, giving 6. An
                // empty string returns 0.
                var isMaskValue = binaryText[numberIndex] == '1';
                if (isMaskValue)
                {
                    calculatedValue += currentValue;
                }

                currentValue = currentValue * 2;
                numberIndex = numberIndex - 1;
            }

            var returnValue = calculatedValue;
            return returnValue;
        }

        public static Image BytesToImage(byte[] bytes)
        {
            Image returnValue;
            MemoryStream memoryStream;



            returnValue = null;

            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }

            try
            {
                // The stream is left open, since the image reads from it for its whole lifetime.
                memoryStream = new MemoryStream(bytes, 0, bytes.Length);
                memoryStream.Write(bytes, 0, bytes.Length);
                // Write leaves the position at the end, so it is reset here for decoding to start
                // at the first byte.
                memoryStream.Position = 0;

                // The second argument enables embedded color management. Any decoding error, such
                // as bytes that are not an image, is caught below and returned as null.
                returnValue = Image.FromStream(memoryStream, true);
            }
            catch
            {
                return null;
            }

            return returnValue;
        }

        public static Image Base64ToImage(string base64String)
        {
            Image returnValue;
            bool isValueStringEmpty = string.IsNullOrWhiteSpace(base64String);



            returnValue = null;

            if (!isValueStringEmpty)
            {
                try
                {
                    // Malformed Base64 makes FromBase64String throw FormatException, which is
                    // caught here, while bytes that decode but are not an image already come back
                    // as null from BytesToImage.
                    returnValue = BytesToImage(System.Convert.FromBase64String(base64String));
                }
                catch
                {
                    returnValue = null;
                }
            }

            return returnValue;
        }

        public static byte[] ImageToBytes(Image original)
        {
            // PNG is the default output format.
            return ImageToBytes(original, false);
        }

        public static byte[] ImageToBytes(Image original, bool useRawFormat)
        {
            byte[] returnValue;
            Bitmap copiedImage;
            MemoryStream memoryStream;



            returnValue = new byte[0];

            if (original == null)
            {
                return returnValue;
            }

            try
            {
                // The image is drawn into a new Bitmap, and that copy is what gets saved; the copy
                // and the stream are both disposed once the bytes are taken.
                using (copiedImage = new Bitmap(original))
                {
                    using (memoryStream = new MemoryStream())
                    {
                        // With useRawFormat the encoder follows the format the original was loaded
                        // in, otherwise PNG. A failed save gives an empty array rather than null.
                        copiedImage.Save(memoryStream, useRawFormat ? original.RawFormat : ImageFormat.Png);
                        returnValue = memoryStream.ToArray();
                    }
                }
            }
            catch
            {
                returnValue = new byte[0];
            }

            return returnValue;
        }

        public static string ImageToBase64(Image original)
        {
            try
            {
                // ImageToBytes returns an empty array for a null image or a failed save, and that
                // array encodes to an empty string.
                return System.Convert.ToBase64String(ImageToBytes(original));
            }
            catch
            {
                return string.Empty;
            }
        }

        public static void ColorToHSL(Color color, out double hue, out double saturation, out double brightness)
        {
            // GetHue returns degrees from 0 to 360, and GetSaturation and GetBrightness return
            // values from 0 to 1, the same ranges HSLToColor accepts.
            hue = color.GetHue();
            saturation = color.GetSaturation();
            brightness = color.GetBrightness();
        }

        public static Color HSLToColor(byte alpha, double hue, double saturation, double brightness)
        {
            Color returnValue;
            bool hueIsOutOfRange;
            double upperBrightness, lowerBrightness, middleBrightness;
            int segment;
            int upperValue, middleValue, lowerValue;
            bool isEvenNumberOfSegment;



            returnValue = Color.Empty;

            // Despite its name, this flag covers all three inputs, and any of them out of range
            // returns Color.Empty.
            hueIsOutOfRange = hue < 0d || saturation < 0d || brightness < 0d || hue > 360d || saturation > 1d || brightness > 1d;

            if (hueIsOutOfRange)
            {
                return returnValue;
            }

            // Zero saturation gives a grey with every channel at brightness times 255.
            // Convert.ToInt32 rounds ties to even, so 0.5 gives 127.5, which becomes 128.
            if (saturation == 0d)
            {
                returnValue = Color.FromArgb(alpha, System.Convert.ToInt32(brightness * 255d), System.Convert.ToInt32(brightness * 255d), System.Convert.ToInt32(brightness * 255d));
                return returnValue;
            }

            // These are the largest and smallest channel levels, and in both branches their mean
            // equals the brightness.
            if (brightness > 0.5d)
            {
                upperBrightness = brightness - brightness * saturation + saturation;
                lowerBrightness = brightness + brightness * saturation - saturation;
            }
            else
            {
                upperBrightness = brightness + brightness * saturation;
                lowerBrightness = brightness - brightness * saturation;
            }

            // Each sector spans 60 degrees and runs from 0 to 5; a hue of 360 gives sector 6,
            // which falls to the default case just as 0 does.
            segment = (int)Math.Floor(hue / 60d);

            // Hues from 300 upward are shifted below zero so that, in sector 5, the scaled hue
            // lies between -1 and 0 like the other odd sectors.
            if (hue >= 300d)
            {
                hue -= 360d;
            }

            hue = hue / 60d;

            // Subtracts 0, 2, 2, 4, 4 and 0 for sectors 0 to 5. This leaves the position inside
            // the sector between 0 and 1 for even sectors and between -1 and 0 for odd ones.
            hue -= 2d * Math.Floor(((segment + 1f) % 6f) / 2f);
            isEvenNumberOfSegment = segment % 2 == 0;

            // In even sectors the middle level rises from lower to upper, and in odd sectors it
            // falls from upper to lower. For example, hue 90, saturation 1 and brightness 0.5 give
            // upper 1, lower 0, sector 1 and scaled hue 1.5 - 2 = -0.5, so the middle level is
            // 0.5.
            if (isEvenNumberOfSegment)
            {
                middleBrightness = hue * (upperBrightness - lowerBrightness) + lowerBrightness;
            }
            else
            {
                middleBrightness = lowerBrightness - hue * (upperBrightness - lowerBrightness);
            }

            upperValue = System.Convert.ToInt32(upperBrightness * 255d);
            middleValue = System.Convert.ToInt32(middleBrightness * 255d);
            lowerValue = System.Convert.ToInt32(lowerBrightness * 255d);

            // The sector decides which of red, green and blue take the upper, middle and lower
            // values; the example above, in sector 1, gives red 128, green 255 and blue 0.
            switch (segment)
            {
                case 1:
                    returnValue = Color.FromArgb(alpha, middleValue, upperValue, lowerValue);
                    break;
                case 2:
                    returnValue = Color.FromArgb(alpha, lowerValue, upperValue, middleValue);
                    break;
                case 3:
                    returnValue = Color.FromArgb(alpha, lowerValue, middleValue, upperValue);
                    break;
                case 4:
                    returnValue = Color.FromArgb(alpha, middleValue, lowerValue, upperValue);
                    break;
                case 5:
                    returnValue = Color.FromArgb(alpha, upperValue, lowerValue, middleValue);
                    break;
                default:
                    returnValue = Color.FromArgb(alpha, upperValue, middleValue, lowerValue);
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Null or whitespace-only text returns an empty string rather than a hash.
        /// </summary>
        public static string ToMD5Hash(this string orginal)
        {
            string returnValue;
            bool isOriginalEmpty;



            returnValue = string.Empty;

            isOriginalEmpty = string.IsNullOrWhiteSpace(orginal);

            if (isOriginalEmpty)
            {
                return returnValue;
            }

            using (MD5 md5 = new MD5CryptoServiceProvider())
            {
                // Encoding.Default depends on the runtime and the system code page, so the same
                // text can hash differently where that encoding differs.
                var checkSum = md5.ComputeHash(Encoding.Default.GetBytes(orginal));

                var md5Checksum = string.Empty;
                foreach (byte chByte in checkSum)
                {
                    long chLong = chByte;
                    var h = chLong.ToString("X").ToUpper();
                    // Each byte is padded to two uppercase digits, such as "0A" for 10, so the
                    // 16-byte digest always becomes 32 characters.
                    if (h.Length == 1)
                    {
                        h = "0" + h;
                    }

                    md5Checksum = md5Checksum + h;
                }

                returnValue = md5Checksum;
            }

            return returnValue;
        }
        #endregion
    }
}
