/*
 * Tests the conversions between DateTime and packed 16-bit FAT date and time words, and the lookup
 * of a file's 8.3 short name. The FAT tests trace the bit layout both ways. The name test works on
 * a real file in a throwaway temp folder.
 */
using System;
using System.IO;
using NORREFEN.Common;
using NORREFEN.Common.IO;
using Xunit;

namespace NORREFEN.Tests.Common
{
    public class DateAndNameTests
    {
        [Fact]
        public void FatDateTimeRoundTripsWithSecondsHalved()
        {
            ushort time, date;
            // FAT keeps the year as an offset from 1980 in bits 9 to 15, the month in bits 5 to 8
            // and the day in bits 0 to 4; the time keeps the hour in bits 11 to 15, the minute in
            // bits 5 to 10 and seconds divided by two in bits 0 to 4, so 27 seconds is stored as
            // 13.
            new DateTime(2021, 3, 14, 15, 9, 27).GetFATDateTimeFromDateTime(out time, out date);

            Assert.Equal((ushort)((41 << 9) | (3 << 5) | 14), date);
            Assert.Equal((ushort)((15 << 11) | (9 << 5) | 13), time);
            // The odd second is rounded down.
            Assert.Equal(new DateTime(2021, 3, 14, 15, 9, 26), DateTimeOperations.GetDateTimeFromFATDateTime(time, date));
        }

        [Fact]
        public void FatDateTimeRejectsDatesBefore1980AndMapsInvalidFieldsToMinValue()
        {
            ushort time, date;
            // 1979 lies before the 1980 base year, so the year offset would be negative and cannot
            // be stored.
            Assert.Throws<ArgumentOutOfRangeException>(() => new DateTime(1979, 12, 31).GetFATDateTimeFromDateTime(out time, out date));
            // Month 0 is no date.
            Assert.Equal(DateTime.MinValue, DateTimeOperations.GetDateTimeFromFATDateTime(0, (ushort)((41 << 9) | 14)));
        }

        [Fact]
        public void EightPointThreeNameOfAFileWithoutAliasIsItsOwnName()
        {
            // A fresh GUID in the folder name keeps parallel or repeated runs apart.
            var folder = Path.Combine(Path.GetTempPath(), "h001-83-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var file = Path.Combine(folder, "REPORT.TXT");
                File.WriteAllText(file, "x");

                Assert.Equal("REPORT.TXT", file.GetEightPointThreeFileName());
                Assert.Throws<FileNotFoundException>(() => Path.Combine(folder, "missing.txt").GetEightPointThreeFileName());
            }
            finally
            {
                // The recursive delete in finally removes the folder even when an assertion above
                // fails.
                Directory.Delete(folder, true);
            }
        }
    }
}
