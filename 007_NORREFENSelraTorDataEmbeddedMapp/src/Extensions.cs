using System;
using System.Data.SqlTypes;
using System.Text;
using System.Globalization;
using System.Timers;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator
{
  /// <summary>
  /// Implements extensions to native classes, used to make the embedded access library
  /// easier to work with. Specifically targeted towards resizing embedded homologues to struct entities.
  /// </summary>
  public static class Extensions
  {
    /// <summary>
    /// Gets the bytes from the contents of a text-based string. The justification is assumed to be left
    /// justified. If the string is longer than the maximum length of characters, the content is
    /// truncated.
    /// </summary>
    /// <param name="text">The text to be used.</param>
    /// <param name="targetEncoding">The target encoding that is to be used to translate the input.</param>
    /// <param name="maxLength">Maximum length of the underlying field, defined by embeddedMetaData.EmbeddedColumnCharacterWidth.</param>
    /// <param name="nullTerminated">if set to <c>true</c> [string should be null terminated].</param>
    /// <param name="padWithNull">if set to <c>true</c> [string is padded out using nulls to maximum field length].</param>
    /// <exception cref="ArgumentNullException">Thrown when the text is null.</exception>
    /// <returns>Array of bytes that represent the input text, null terminated, and truncated to
    /// the maximum length.</returns>
    public static byte[] GetBytes(this String text, Encoding targetEncoding, int maxLength, bool nullTerminated,
                                  bool padWithNull)
    {
      if (text == null)
      {
        throw new ArgumentNullException(@"text");
      }

      // An empty string returns no bytes unless padding is requested. In that case the empty
      // string is padded to maxLength.
      if (string.Compare(text, string.Empty, StringComparison.OrdinalIgnoreCase) == 0 && !padWithNull)
      {
        return new byte[0];
      }

      string textToEncode = text;

      // Without a terminator, up to maxLength characters are kept. With one, a character is
      // reserved, so "abcdef" with maxLength 4 keeps "abc".
      if (!nullTerminated && text.Length > maxLength)
      {
        textToEncode = text.Substring(0, maxLength);
      }
      else if (nullTerminated && text.Length >= maxLength)
      {
        // With maxLength 0 and a terminator, Substring gets a length of -1 and throws.
        textToEncode = text.Substring(0, maxLength - 1);
      }

      if (nullTerminated)
      {
        // A NUL character is added after truncation, which reserved a character for it.
        textToEncode += "\0";
      }
      if (padWithNull)
      {
        // Padding counts characters, not bytes. A multi-byte encoding can produce more than
        // maxLength bytes.
        textToEncode = textToEncode.PadRight(maxLength, '\0');
      }
      // The byte count depends on the encoding. UTF-16 doubles it, so this length is not
      // guaranteed to match the column width.
      byte[] bytes = targetEncoding.GetBytes(textToEncode);

      return bytes;
    }

    /// <summary>
    /// Parses a string of hexadecimal characters into a sequence of arbtirary bytes and returns that
    /// sequence as a byte[].
    /// </summary>
    /// <param name="text">The text to be parsed.</param>
    /// <param name="maxLength">The maximum length of the output.</param>
    /// <param name="padWithZero">if set to <c>true</c> the output is padded with leading zeros to the maximum length.</param>
    /// <exception cref="ArgumentException">Indicates that the input is null or of odd length.</exception>
    /// <returns>A byte[] which contents were represented by the input parameter, or null if the input
    /// contained characters that were not hexadecimal.</returns>
    public static byte[] ParseBytes(this String text, int maxLength, bool padWithZero)
    {
      int length;
      // Null is reported as ArgumentException, not ArgumentNullException.
      if (text == null)
      {
        throw new ArgumentException(@"text");
      }

      if (text.Length%2 != 0)
      {
        throw new ArgumentException(@"The input is null or not even");
      }

      // Two hex digits make one byte, so "0A1B" gives 2 bytes. Input longer than maxLength bytes
      // keeps only the leading bytes.
      length = text.Length/2;
      length = Math.Min(length, maxLength);
      byte[] bytes;
      int counter;

      if (padWithZero)
      {
        bytes = new byte[maxLength];
        // Zero padding goes at the front: "0A1B" with maxLength 4 gives 00 00 0A 1B.
        counter = maxLength - length;
      }
      else
      {
        bytes = new byte[length];
        counter = 0;
      }

      for (int i = 0; i < text.Length && counter < bytes.Length; i += 2)
      {
        byte thisByte;

        // AllowHexSpecifier accepts digits without a "0x" prefix. Any non-hex pair makes the whole
        // result null instead of throwing.
        if (!Byte.TryParse(text.Substring(i, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out thisByte))
        {
          return null;
        }

        bytes[counter++] = thisByte;
      }

      return bytes;
    }
  }
}
