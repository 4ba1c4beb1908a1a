/*
 * Converts, checks and bounds text values by a SelraTorDataType. The canonical True and False
 * strings are set once in the static constructor, then serve as the canonical Boolean output and
 * as comparison keys. Bool checks feed GetFormattedValue and ValidateDataType. ValidateLimits runs
 * ValidateMinimum and then ValidateMaximum. Each of those two first throws ArgumentException for a
 * bad data type or limit, then parses the trimmed value with the invariant culture and compares
 * it, or its length for String and Object, against the limit.
 */
using System;
using System.Globalization;
using System.Linq;

namespace NORREFEN.SelraTor.Data
{
    public static class StringTool
    {
        public static readonly string True;
        public static readonly string False;

        /// <summary>
        /// Runs once, before first use of the class, so True and False are fixed before any method
        /// compares against them; being readonly, they cannot be reassigned after this.
        /// </summary>
        static StringTool()
        {
            True = MBS.Framework.Visual.Protector.AppCode.Autoprotect.bq<string>(3759553580u);
            False = MBS.Framework.Visual.Protector.AppCode.Autoprotect.bt<string>(1586014544u);
        }

        public static bool IsBool(string value)
        {
            // Null, empty and whitespace-only input is never a bool here, so no comparison runs on
            // null.
            if (string.IsNullOrWhiteSpace(value))
                return false;
            value = value.Trim();
            // Accepts four spellings ignoring case: True, False and two further Autoprotect
            // strings; whitespace around the value was removed above.
            if (string.Compare(value, True, StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(value, MBS.Framework.Visual.Protector.AppCode.Autoprotect.bs<string>(4274043310u), StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(value, MBS.Framework.Visual.Protector.AppCode.Autoprotect.bs<string>(2755769406u), StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(value, False, StringComparison.OrdinalIgnoreCase) == 0)
                return true;
            return false;
        }

        public static bool IsDate(string value)
        {
            DateTime date;
            if (string.IsNullOrWhiteSpace(value))
                return false;
            // The plain TryParse overloads here and in IsDouble and IsInteger use the current
            // culture, while GetValueAsObject and the limit checks parse with the invariant
            // culture.
            return DateTime.TryParse(value, out date);
        }

        public static bool IsDouble(string value)
        {
            double number;
            if (string.IsNullOrWhiteSpace(value))
                return false;
            return double.TryParse(value, out number);
        }

        public static bool IsInteger(string value)
        {
            long number;
            if (string.IsNullOrWhiteSpace(value))
                return false;
            // Uses long rather than int, so "3000000000" counts as an integer but
            // "9223372036854775808" does not.
            return long.TryParse(value, out number);
        }

        public static string GetStandardBool(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return string.Empty;
            value = value.Trim();
            // Input matching True or one other Autoprotect string, ignoring case, comes back as
            // the exact True string; matching False or another string comes back as False;
            // anything else yields empty, which GetFormattedValue treats as failure.
            if (string.Compare(value, True, StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(value, MBS.Framework.Visual.Protector.AppCode.Autoprotect.bs<string>(2755769406u), StringComparison.OrdinalIgnoreCase) == 0)
                return True;
            if (string.Compare(value, False, StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(value, MBS.Framework.Visual.Protector.AppCode.Autoprotect.bq<string>(2980579128u), StringComparison.OrdinalIgnoreCase) == 0)
                return False;
            return string.Empty;
        }

        public static string GetDefaultValueAsString(SelraTorDataType dataType)
        {
            switch (dataType)
            {
                case SelraTorDataType.Boolean:
                    // Boolean, Long and Double each get a default string from Autoprotect; String,
                    // Object, None and any other value fall to the empty string.
                    return MBS.Framework.Visual.Protector.AppCode.Autoprotect.bu<string>(4274171527u);
                case SelraTorDataType.Long:
                    return MBS.Framework.Visual.Protector.AppCode.Autoprotect.bs<string>(4274043310u);
                case SelraTorDataType.Double:
                    return MBS.Framework.Visual.Protector.AppCode.Autoprotect.bs<string>(549294276u);
                default:
                    return string.Empty;  //Empty string;
            }
        }

        /// <summary>
        /// Returns boxed false, 0L or 0d, so callers must unbox to the exact type: casting the
        /// boxed 0L straight to int throws InvalidCastException.
        /// </summary>
        public static object GetDefaultValueAsObject(SelraTorDataType dataType)
        {
            switch (dataType)
            {
                case SelraTorDataType.Boolean:
                    return false;
                case SelraTorDataType.Long:
                    return 0L;
                case SelraTorDataType.Double:
                    return 0d;
                default:
                    return string.Empty;
            }
        }

        public static object GetValueAsObject(SelraTorDataType dataType, string value)
        {
            switch (dataType)
            {
                case SelraTorDataType.Boolean:
                    if (string.IsNullOrEmpty(value))
                        return false;
                    // bool.TryParse accepts only "True" or "False" in any case, with surrounding
                    // whitespace; any other text, including "1", yields false instead of throwing.
                    return (!bool.TryParse(value, out bool boolValue) ? false
                                                                      : boolValue);
                case SelraTorDataType.Long:
                    if (string.IsNullOrEmpty(value))
                        return 0L;
                    // NumberStyles.Any with the invariant culture allows signs, thousands
                    // separators, currency symbols and surrounding whitespace, so "1,234" gives
                    // 1234L; text that fails to parse becomes 0L.
                    return (!long.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out long longValue) ? 0L
                                                                                                                      : longValue);
                case SelraTorDataType.Double:
                    if (string.IsNullOrEmpty(value))
                        return 0d;
                    // Same rules for double, so "1e3" gives 1000d; a failed parse gives 0d.
                    return (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out double doubleValue) ? 0d
                                                                                                                            : doubleValue);
                case SelraTorDataType.String:
                    if (string.IsNullOrEmpty(value))
                        return string.Empty;
                    // The string is returned as given, without trimming.
                    return value;
                // Object and unknown types both produce null, unlike GetDefaultValueAsObject,
                // which gives an empty string for them.
                case SelraTorDataType.Object:
                    return null;
                default:  //Unknown
                    return null;
            }
        }

        public static double GetDefaultMaximum(SelraTorDataType dataType)
        {
            switch (dataType)
            {
                case SelraTorDataType.Boolean:
                    // Boolean limits span 0 to 1; Long and Double default to the signed 16-bit
                    // range, and the long literals convert implicitly to double.
                    return 1.0;
                case SelraTorDataType.Long:
                    return 32767L;  //16 bit int
                case SelraTorDataType.Double:
                    return 32767.0;
                default:  //Unknown
                    return 32767.0;
            }
        }

        public static double GetDefaultMinimum(SelraTorDataType dataType)
        {
            switch (dataType)
            {
                case SelraTorDataType.Boolean:
                    return 0.0;
                case SelraTorDataType.Long:
                    return -32768L;  //16 bit int
                case SelraTorDataType.Double:
                    return -32768.0;
                default:  //Unknown
                    // Unknown types get a minimum of 0 against the default maximum of 32767.
                    return 0.0;  //None
            }
        }

        public static string GetFormattedValue(SelraTorDataType dataType, string value)
        {
            //Trim it
            value = value?.Trim();
            //Validate it
            switch(dataType)
            {
                case SelraTorDataType.Boolean:
                    // Booleans are normalised rather than just checked: " TRUE " trimmed and
                    // matched becomes the exact True string.
                    string boolValue = GetStandardBool(value);
                    if (!string.IsNullOrEmpty(boolValue))  //Valid conversion
                        //Report it
                        return boolValue;
                    //Else
                    throw new InvalidCastException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.br<string>(887440210u));
                // None skips all checks, so even null comes back as an empty string.
                case SelraTorDataType.None:
                    //No validation
                    break;
                default:
                    // For Long and Double this throws InvalidCastException on bad text; String,
                    // Object and other types pass unchanged. A null Long value fails IsInteger and
                    // throws, for example.
                    ValidateDataType(dataType, value);
                    break;
            }
            //Return it
            return (value == null ? string.Empty
                                  : value);
        }

        public static double GetDataTypeMinimum(SelraTorDataType dataType)
        {
            switch (dataType)
            {
                // Textual types report 0 here as the smallest allowed length.
                case SelraTorDataType.Boolean:
                case SelraTorDataType.String:
                case SelraTorDataType.Object:
                    return 0d;
                case SelraTorDataType.Double:
                    return double.MinValue;
                case SelraTorDataType.Long:
                    // This literal is exactly -2^63, so it matches long.MinValue.
                    return -9223372036854775808d;  //64-bit long
                default:  //Unknown
                    return 0d;  //None
            }
        }

        public static double GetDataTypeMaximum(SelraTorDataType dataType)
        {
            switch (dataType)
            {
                case SelraTorDataType.String:
                case SelraTorDataType.Object:
                    // For String and Object the bound acts as a length limit.
                    return 2147483647d;  //System.Int32.MaxValue
                case SelraTorDataType.Boolean:
                    return 1d;
                case SelraTorDataType.Long:
                    // This literal rounds to 2^63 as a double, since double cannot hold 2^63 - 1
                    // exactly.
                    return 9223372036854775807d;  //64-bit long
                case SelraTorDataType.Double:
                    return double.MaxValue;
                default:  //Unknown
                    // Unknown types get 0 for both minimum and maximum.
                    return 0d;  //None
            }
        }

        public static void ValidateDataType(SelraTorDataType dataType, string value)
        {
            switch (dataType)
            {
                case SelraTorDataType.Boolean:
                    // Booleans are checked with IsBool, which accepts more spellings than
                    // GetStandardBool maps.
                    if (IsBool(value))
                        return;  //Nothing wrong...
                    // The thrown InvalidCastException carries no message; callers only learn that
                    // the value did not fit the type.
                    throw new InvalidCastException();
                case SelraTorDataType.Long:
                    bool valueIsInteger = IsInteger(value);
                    if (!valueIsInteger)
                        throw new InvalidCastException();
                    break;
                // String, Object and None fall through the switch, so any text, including null,
                // passes for them.
                case SelraTorDataType.Double:
                    bool valueIsNotDouble = !IsDouble(value);
                    if (valueIsNotDouble)
                        throw new InvalidCastException();
                    break;
            }
        }

        /// <summary>
        /// ValidateMaximum runs only when the minimum check passes, so a value below the minimum
        /// returns false without the maximum being checked; ArgumentException or parse exceptions
        /// from either call are not caught here.
        /// </summary>
        public static bool ValidateLimits(SelraTorDataType dataType, string value, 
                                                             double minimum, 
                                                             double maximum)
        {
            //Validate limits
            if (ValidateMinimum(dataType, value, minimum))
                if (ValidateMaximum(dataType, value, maximum))
                    //Report it
                    return true;
                //Else invalid
                else
                    return false;
            //Else invalid
            return false;
        }

        /// <summary>
        /// The order matters: limit arguments are checked first, then the value. The Trim call
        /// further down treats a null String or Object value as empty.
        /// </summary>
        public static bool ValidateMinimum(SelraTorDataType dataType, string value, double minimum)
        {
            //Check if no data-type
            if (dataType == SelraTorDataType.None)
                throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.bq<string>(874708612u));
            //Else check if infinite
            if (double.IsInfinity(minimum))
                throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.bq<string>(1381607612u));
            //Else check if NaN
            if (double.IsNaN(minimum))
                throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.bu<string>(2904724498u));
            //Else check the limit for the data-type
            if (dataType == SelraTorDataType.String || dataType == SelraTorDataType.Object)
            {
                // For String and Object, a positive minimum with a null or empty value throws
                // instead of returning false; with minimum 0 an empty value goes on and passes at
                // the length check.
                if (minimum > 0d && string.IsNullOrEmpty(value))
                    throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.bt<string>(3778374940u));
                // Checks that the limit is whole by formatting it: 3.0 formats as "3" and passes,
                // 2.5 as "2.5" fails, and 1e20 formats as "1E+20", which long parsing rejects, so
                // it also throws.
                if (!IsInteger(minimum.ToString(CultureInfo.InvariantCulture)))  //Format a whole number
                    throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.bs<string>(1481974565u));
                // Runs after the whole-number check, so -1 passes that check as "-1" and is
                // rejected here.
                if (minimum < 0d)
                    throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.br<string>(1061357646u));
            }
            else if (dataType == SelraTorDataType.Boolean)
            {
                // A Boolean minimum other than exactly 0 is an argument error, not a false result.
                if (minimum != 0d)
                    throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.bt<string>(2396860850u));
            }
            else if (dataType == SelraTorDataType.Long)
            {
                // Math.Floor leaves whole numbers unchanged, so 4.0 passes and 4.5 throws; the
                // limit's range is not checked.
                if (minimum != Math.Floor(minimum))  //Must be a whole number
                    throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.bs<string>(2099017541u));
            }
            //Non-textual values must not be empty
            if (dataType != SelraTorDataType.String && dataType != SelraTorDataType.Object &&
                string.IsNullOrWhiteSpace(value))
                throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.bq<string>(1238732784u));
            //Else check trimmed value
            value = (value ?? string.Empty).Trim();
            // The value is trimmed before the switch, so " 42 " compares as 42.
            switch(dataType)
            {
                // The canonical True or False text passes without any numeric comparison.
                case SelraTorDataType.Boolean:
                    if (string.Compare(False, value, StringComparison.OrdinalIgnoreCase) == 0 ||
                        string.Compare(True, value, StringComparison.OrdinalIgnoreCase) == 0)
                        return true;
                    // Numeric yes/no text satisfies the minimum when it is at least 0.
                    return long.Parse(value, NumberStyles.Any, CultureInfo.InvariantCulture) >= minimum;
                case SelraTorDataType.Long:
                    // long.Parse throws FormatException for text such as "abc" and
                    // OverflowException for values outside long, rather than returning false;
                    // "-40000" with minimum -32768 gives false.
                    return long.Parse(value, NumberStyles.Any, CultureInfo.InvariantCulture) >= minimum;
                case SelraTorDataType.Double:
                    // Double text is compared directly, so "0.5" with minimum 0 gives true.
                    return double.Parse(value, NumberStyles.Any, CultureInfo.InvariantCulture) >= minimum;
                case SelraTorDataType.String:
                case SelraTorDataType.Object:
                    // The length is counted after trimming: " abc " with minimum 3 gives 3 >= 3,
                    // so true.
                    return value.Length >= minimum;
                default:
                    // Only a data type outside the cases above reaches this, since None already
                    // threw.
                    return false;
            }
        }

        public static bool ValidateMaximum(SelraTorDataType dataType, string value, double maximum)
        {
            //Check if no data-type
            if (dataType == SelraTorDataType.None)
                throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.bq<string>(874708612u));
            //Else check if infinite
            if (double.IsInfinity(maximum))
                throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.bt<string>(114189714u));
            //Else check if NaN
            if (double.IsNaN(maximum))
                throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.bu<string>(805541759u));
            //Else check the limit for the data-type
            if (dataType == SelraTorDataType.String || dataType == SelraTorDataType.Object)
            {
                // Same whole-number test as ValidateMinimum: 10.0 passes and 10.5 throws. Unlike
                // the minimum check, an empty String or Object value is not rejected here.
                if (!IsInteger(maximum.ToString(CultureInfo.InvariantCulture)))  //Format a whole number
                    throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.br<string>(3222069181u));
                if (maximum < 0d)
                    throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.bt<string>(3267682131u));
            }
            else if (dataType == SelraTorDataType.Boolean)
            {
                // Booleans accept only a maximum of exactly 1.
                if (maximum != 1d)
                    throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.br<string>(575521829u));
            }
            else if (dataType == SelraTorDataType.Long)
            {
                // A whole number such as 32767.0 passes; 32767.5 throws.
                if (maximum != Math.Floor(maximum))  //Must be a whole number
                    throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.bq<string>(2856330252u));
            }
            //Non-textual values must not be empty
            if (dataType != SelraTorDataType.String && dataType != SelraTorDataType.Object &&
                string.IsNullOrWhiteSpace(value))
                throw new ArgumentException(MBS.Framework.Visual.Protector.AppCode.Autoprotect.bt<string>(2366803707u));
            //Else check trimmed value
            value = (value ?? string.Empty).Trim();
            // The value is trimmed first, so comparisons ignore surrounding whitespace.
            switch(dataType)
            {
                case SelraTorDataType.Boolean:
                    if (string.Compare(False, value, StringComparison.OrdinalIgnoreCase) == 0 ||
                        string.Compare(True, value, StringComparison.OrdinalIgnoreCase) == 0)
                        return true;
                    // Numeric yes/no text satisfies the maximum when it is at most 1. Text that
                    // is neither canonical nor numeric throws FormatException.
                    return long.Parse(value, NumberStyles.Any, CultureInfo.InvariantCulture) <= maximum;
                case SelraTorDataType.Long:
                    // "40000" with maximum 32767 returns false; text that is not an integer throws
                    // instead.
                    return long.Parse(value, NumberStyles.Any, CultureInfo.InvariantCulture) <= maximum;
                case SelraTorDataType.Double:
                    // "1e3" parses as 1000 under NumberStyles.Any, so a maximum of 999 returns
                    // false.
                    return double.Parse(value, NumberStyles.Any, CultureInfo.InvariantCulture) <= maximum;
                case SelraTorDataType.String:
                case SelraTorDataType.Object:
                    // "abcd" with maximum 3 gives 4 <= 3, so false; a null value was turned into
                    // empty above and passes any maximum of 0 or more.
                    return value.Length <= maximum;
                default:
                    // Only data types not handled above reach this and return false.
                    return false;
            }
        }
    }
}
