/*
 * Turns raw FTP LIST output into entries holding the modification time, a directory flag, the size
 * and the name, for either Unix-style or MS-DOS-style listings. Parse picks a regex and a matching
 * converter by style, runs the regex over the whole text and yields an entry for each match the
 * converter accepts. Matches whose date or size fail to parse are skipped silently. Both patterns
 * need each line to end in "\r\n", so a line without that terminator yields no entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace NORREFEN.Common.Net {
    public static class FtpDirectoryListing {
        /// <summary>
        /// Because this is an iterator, an unknown style throws only when enumeration starts, not
        /// when Parse is called.
        /// </summary>
        public static IEnumerable<FtpDirectoryListingEntry> Parse(string listing, FtpDirectoryListingStyle style) {
            Regex regex;
            Func<Match, FtpDirectoryListingEntry> parseMatch;
            switch (style) {
                case FtpDirectoryListingStyle.Unix:
                    regex = unixRegex;
                    parseMatch = unixMatch;
                    break;
                case FtpDirectoryListingStyle.Windows:
                    regex = msdosRegex;
                    parseMatch = msdosMatch;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(style));
            }

            foreach (Match match in regex.Matches(listing)) {
                var entry = parseMatch(match);
                if (entry != null) {
                    yield return entry;
                }
            }
        }

        private static FtpDirectoryListingEntry msdosMatch(Match x) {
            DateTime modified;
            // The double space in the format mirrors the regex's \s{2}, e.g. "03-15-21  02:30PM"
            // gives 15 March 2021 14:30.
            if (!DateTime.TryParseExact(
                x.Groups[1].Value,
                "MM-dd-yy  hh:mmtt",
                inv,
                DateTimeStyles.None,
                out modified
            )) {
                return null;
            }
            string sizeString = x.Groups[2].Value;
            // A "<DIR>" size column marks a directory and leaves size at 0.
            bool isDirectory = string.Compare(sizeString, "<DIR>", StringComparison.Ordinal) == 0;
            long size = 0;
            if (!isDirectory && !long.TryParse(sizeString, out size)) {
                return null;
            }
            string name = x.Groups[3].Value;
            return new FtpDirectoryListingEntry(modified, isDirectory, size, name);
        }

        private static FtpDirectoryListingEntry unixMatch(Match x) {
            // The regex allows only '-' or 'd' here, so any other entry type never reaches this
            // method.
            bool isDirectory = string.Compare(x.Groups[1].Value, "d", StringComparison.Ordinal) == 0;
            long size;
            if (!long.TryParse(x.Groups[2].Value, out size)) {
                return null;
            }
            var monthString = x.Groups[3].Value;
            int day;
            if (!int.TryParse(x.Groups[4].Value, out day)) {
                return null;
            }
            // Padding keeps "dd" parsing exact, e.g. day "5" becomes "05".
            var dayString = day.ToString("00");
            var yearOrTime = x.Groups[5].Value;
            // A time in this column means the year is omitted, so the current year is assumed; a
            // year means the time is taken as midnight.
            bool time = yearOrTime.Contains(":");
            string dateString;
            if (time) {
                dateString = string.Format("{0}. {1} {2} {3}", dayString, monthString, DateTime.Now.Year, yearOrTime);
            } else {
                dateString = string.Format("{0}. {1} {2} {3}", dayString, monthString, yearOrTime, "00:00");
            }

            DateTime modified;
            if (!DateTime.TryParseExact(
                dateString,
                "dd. MMM yyyy HH:mm",
                inv,
                DateTimeStyles.None,
                out modified
            )) {
                return null;
            }
            // E.g. "Dec 20 10:00" read in January lands in the future for the current year, so it
            // is moved back a year.
            if (time && modified > DateTime.Now) {
                modified = modified.AddYears(-1);
            }
            string name = x.Groups[6].Value;
            return new
                FtpDirectoryListingEntry(
                    modified,
                    isDirectory,
                    size,
                    name
                );
        }

        /// <summary>
        /// A fixed culture lets month names and AM/PM parse whatever the machine culture is.
        /// </summary>
        private static readonly IFormatProvider inv = CultureInfo.GetCultureInfo("en-US");

        /// <summary>
        /// Groups: 1 date-time, 2 "&lt;DIR&gt;" or size, 3 name; the lookbehind rejects names
        /// ending in a dot, such as "." and "..".
        /// </summary>
        private static readonly Regex msdosRegex = new Regex(
            @"(\d{2}-\d{2}-\d{2}\s{2}\d{2}:\d{2}(?>AM|PM))\s+(<DIR>|\d+)\s+(.+)(?<!\.{2}|\.{1})\r\n"
        );

        /// <summary>
        /// Groups: 1 type, 2 size after link count, owner and group, 3 month, 4 day, 5 year or
        /// time, 6 name.
        /// </summary>
        private static readonly Regex unixRegex = new Regex(
            @"([-d])[-rwx]{8}[-rwxtT]\s+(?>\d+)\s+(?>\S+)\s+(?>\S+)\s+(\d+)\s([A-Z][a-z]{2})\s{1,2}(\d{1,2})\s{1,2}(\d{4}|\d{2}:\d{2})\s(.+)\r\n"
        );
    }

    public sealed class FtpDirectoryListingEntry {
        public DateTime Modified { get; }

        public bool IsDirectory { get; }

        public long Size { get; }

        public string Name { get; }


        public FtpDirectoryListingEntry(
            DateTime modified,
            bool isDirectory,
            long size,
            string name
        ) {
            Modified = modified;
            IsDirectory = isDirectory;
            Size = size;
            Name = name;
        }
    }
}
