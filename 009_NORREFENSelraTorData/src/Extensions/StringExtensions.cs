using System;

namespace NORREFEN.SelraTor.Data.Extensions
{
    /// <summary>
    /// String helpers of the data model.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Compares two strings ordinally, ignoring case.
        /// </summary>
        public static int CompareOrdinalIgnoreCase(this string value, string other) =>
            string.Compare(value, other, StringComparison.OrdinalIgnoreCase);
    }
}
