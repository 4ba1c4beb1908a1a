/*
 * Tests that FtpDirectoryListing.Parse turns Unix ls-style and MS-DOS-style listing text into
 * entries with name, size, directory flag and modification time. Symbolic links and the ".." entry
 * are not returned. The Unix tests cover both date forms: with a year, and with a time but no
 * year.
 */
using System;
using System.Globalization;
using System.Linq;
using NORREFEN.Common.Net;
using Xunit;

namespace NORREFEN.Tests.Common
{
    public class FtpListingTests
    {
        [Fact]
        public void UnixListingIsRead()
        {
            var listing =
                "drwxr-xr-x    2 ftp      ftp          4096 Mar  3  2019 pub\r\n" +
                "-rw-r--r--    1 ftp      ftp         12345 Jan 15 10:30 read me.txt\r\n" +
                "lrwxrwxrwx    1 ftp      ftp             7 Jan 15 10:30 link -> pub\r\n";

            // Three lines go in but only two entries come out, because the "l" line for the link
            // is not returned. The name "read me.txt" stays whole although it contains a space.
            var entries = FtpDirectoryListing.Parse(listing, FtpDirectoryListingStyle.Unix).ToList();

            Assert.Equal(2, entries.Count);
            Assert.True(entries[0].IsDirectory);
            Assert.Equal("pub", entries[0].Name);
            // A date given with a year and no time is read as midnight of that day.
            Assert.Equal(new DateTime(2019, 3, 3), entries[0].Modified);
            Assert.False(entries[1].IsDirectory);
            Assert.Equal(12345, entries[1].Size);
            Assert.Equal("read me.txt", entries[1].Name);
            Assert.Equal(new TimeSpan(10, 30, 0), entries[1].Modified.TimeOfDay);
        }

        [Fact]
        public void UnixTimeInTheFutureBelongsToLastYear()
        {
            // Unix listings show a time instead of a year for recent files. A date two days ahead
            // cannot have happened this year, so the parser must place it in the year before. The
            // en-US culture gives the English month abbreviation that such listings use, and "dd"
            // pads the day, for example "Jan 05".
            var soon = DateTime.Now.AddDays(2);
            var listing = "-rw-r--r--    1 ftp      ftp             1 " + soon.ToString("MMM dd HH:mm", CultureInfo.GetCultureInfo("en-US")) + " a.bin\r\n";

            var entry = FtpDirectoryListing.Parse(listing, FtpDirectoryListingStyle.Unix).Single();

            var expected = soon.AddYears(-1);
            // Seconds are 0 because the listing carries only hours and minutes.
            Assert.Equal(new DateTime(expected.Year, expected.Month, expected.Day, soon.Hour, soon.Minute, 0), entry.Modified);
        }

        [Fact]
        public void MsDosListingIsRead()
        {
            var listing =
                "03-14-21  03:09PM       <DIR>          logs\r\n" +
                "03-14-21  11:02AM                 2048 data.bin\r\n" +
                "03-14-21  11:02AM       <DIR>          ..\r\n";

            // "03-14-21" is read as month, day and two-digit year, giving 2021, and "03:09PM" as
            // 15:09. A "<DIR>" line yields size 0, and the ".." line is left out.
            var entries = FtpDirectoryListing.Parse(listing, FtpDirectoryListingStyle.Windows).ToList();

            Assert.Equal(2, entries.Count);
            Assert.True(entries[0].IsDirectory);
            Assert.Equal(0, entries[0].Size);
            Assert.Equal(new DateTime(2021, 3, 14, 15, 9, 0), entries[0].Modified);
            Assert.Equal("data.bin", entries[1].Name);
            Assert.Equal(2048, entries[1].Size);
            Assert.Equal(new DateTime(2021, 3, 14, 11, 2, 0), entries[1].Modified);
        }
    }
}
