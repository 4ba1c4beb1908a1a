/*
 * Converts between DateTime and the packed 16-bit date and time words of FAT, which count years
 * from 1980 and store seconds halved.
 */
using System;

namespace NORREFEN.Common
{
	public static class DateTimeOperations
	{
		private static readonly DateTime MinDate = new DateTime(1980, 1, 1);

		#region Methods
		public static DateTime GetDateTimeFromFATDateTime(ushort fatTime, ushort fatDate)
		{
			DateTime ret;
			try
			{
				// Year is bits 9-15 plus 1980, month bits 5-8 and day bits 0-4, so fatDate 0x2821
				// gives 2000-01-01; a zero month or day throws and yields MinValue.
				ret = new DateTime(
					(fatDate >> 9) + 1980, // year
					(fatDate >> 5) & 15, // month
					fatDate & 31 // day
				);
				ret = ret.Add(new TimeSpan(
					(fatTime >> 11) & 31, // hour
					(fatTime >> 5) & 63, // minute
					(fatTime & 31) << 1 // seconds
				));
			}
			catch (ArgumentOutOfRangeException)
			{
				ret = DateTime.MinValue;
			}

			return ret;
		}

		public static void GetFATDateTimeFromDateTime(this DateTime source, out ushort fatTime, out ushort fatDate)
		{
			if (source < MinDate)
				throw new ArgumentOutOfRangeException(nameof(source));
			fatDate = (ushort)((source.Year - 1980 << 9) | (source.Month << 5) | source.Day);
			// Odd seconds round down, since only two-second steps fit in five bits.
			fatTime = (ushort)((source.Hour << 11) | (source.Minute << 5) | (source.Second >> 1));
		}
		#endregion
	}
}
