/*
 * Orders strings, or the keys of DictionaryEntry values, so that digit runs compare by numeric
 * value and other runs compare as text, as when "a9" must come before "a10". Instances come only
 * from the shared Default, and the generic comparer in this namespace forwards its calls to it.
 */
using System;

using System.Collections;

namespace NORREFEN.SelraTor.Data.Comparer
{
    /// <summary>
    /// Compares strings and dictionary entry keys alphanumerically
    /// </summary> 
    public class AlphaNumericComparer : IComparer
    {
        public static AlphaNumericComparer Default { get; } = new AlphaNumericComparer();
        #region Constructor
        private AlphaNumericComparer()
        {
        }
        #endregion
        #region Methods

        /// <summary>
        /// Vergleicht zwei Objekte alphanumerisch. Ziffernfolgen werden als long,
        /// alle anderen Abschnitte als Text verglichen.
        /// </summary>
        public int Compare(object x, object y)
        {
            // A null on either side counts as equal instead of throwing.
            if (x == null || y == null)
            {
                return 0;
            }
            string s = x.ToString();
            string s2 = y.ToString();
            // For hashtable entries only the key decides the order, not the value.
            if (x is DictionaryEntry)
            {
                s = ((DictionaryEntry)x).Key.ToString();
            }
            if (y is DictionaryEntry)
            {
                s2 = ((DictionaryEntry)y).Key.ToString();
            }
            // An empty text on either side also counts as equal.
            if (string.IsNullOrEmpty(s) || string.IsNullOrEmpty(s2))
            {
                return 0;
            }

            int length = s.Length;
            int length2 = s2.Length;
            int position = 0;
            int position2 = 0;
            // Each pass cuts the next run of digits or non-digits from each string and compares
            // the two runs; for "a10" against "a9", the runs "a" and "a" tie, then 10 beats 9, so
            // the result is positive.
            while (position < length && position2 < length2)
            {
                char c = s[position];
                char c2 = s2[position2];
                // Sized to the whole string so that any single run fits.
                char[] charArray = new char[length];
                int count = 0;
                char[] charArray2 = new char[length2];
                int count2 = 0;

                do
                {
                    charArray[count++] = c;
                    position++;
                    if (position < length)
                    {
                        c = s[position];
                    }
                    else
                    {
                        break;
                    }
                } while (char.IsDigit(c) == char.IsDigit(charArray[0]));

                do
                {
                    charArray2[count2++] = c2;
                    position2++;
                    if (position2 < length2)
                    {
                        c2 = s2[position2];
                    }
                    else
                    {
                        break;
                    }
                } while (char.IsDigit(c2) == char.IsDigit(charArray2[0]));

                int iResult;
                // Two digit runs compare as numbers, so leading zeros carry no weight.
                if (char.IsDigit(charArray[0]) && char.IsDigit(charArray2[0]))
                {
                    long number;
                    long number2;
                    long.TryParse(new string(charArray), out number);
                    long.TryParse(new string(charArray2), out number2);
                    iResult = number.CompareTo(number2);
                }
                else
                {
                    // Otherwise the runs compare as culture-sensitive text through
                    // string.CompareTo.
                    iResult = new string(charArray).CompareTo(new string(charArray2));
                }
                if (iResult != 0)
                {
                    return iResult;
                }
            }
            // Every compared run tied, so the longer string sorts last; "a01" against "a1" ties on
            // the value 1 and returns 3 - 2 = 1.
            return length - length2;
        }

        #endregion
    }
}
