/*
 * Checks SCUtilities' time strings and calendar arithmetic against fixed expected values.
 * LocalStamp turns a device-local wall time into Unix seconds, so the day tests hold in any time
 * zone.
 */
using System;
using StarChef;
using Xunit;

namespace Tests
{
	// SCUtilities' time strings and day arithmetic, which timers, offers and daily events rely on.
	public class UtilitiesTests
	{
		static double LocalStamp(int year, int month, int day, int hour, int minute, int second)
		{
			DateTime local = new DateTime(year, month, day, hour, minute, second, DateTimeKind.Local);
			// Converting to UTC before subtracting the UTC epoch gives Unix seconds for that local
			// moment.
			return (local.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
		}

		[Fact]
		public void ShortTimeStringShowsTheTwoLargestUnits()
		{
			// 183659 seconds show as days and hours; the leftover 59 seconds are not shown.
			Assert.Equal("2d 3h", SCUtilities.GetShortStringForTime(2 * 86400 + 3 * 3600 + 59));
			Assert.Equal("2d", SCUtilities.GetShortStringForTime(2 * 86400 + 59, false));
			Assert.Equal("1h 05m", SCUtilities.GetShortStringForTime(3600 + 5 * 60 + 30, false));
			Assert.Equal("1h", SCUtilities.GetShortStringForTime(3600));
			// 249.9 is 4m 9.9s and shows 09s, so the fraction is dropped, not rounded up.
			Assert.Equal("4m 09s", SCUtilities.GetShortStringForTime(249.9));
			Assert.Equal("4m", SCUtilities.GetShortStringForTime(249, false));
			Assert.Equal("45s", SCUtilities.GetShortStringForTime(45, false));
			Assert.Equal("0s", SCUtilities.GetShortStringForTime(-20));
		}

		[Fact]
		public void DaysFollowTheDeviceCalendar()
		{
			double lateEvening = LocalStamp(2021, 1, 20, 23, 0, 0);
			Assert.True(SCUtilities.IsSameDay(lateEvening, lateEvening + 30 * 60));
			// 23:00 plus two hours is 01:00 on the next local date.
			Assert.False(SCUtilities.IsSameDay(lateEvening, lateEvening + 2 * 3600));
			Assert.Equal(3, SCUtilities.GetDayDifference(lateEvening, LocalStamp(2021, 1, 23, 1, 0, 0)));
			Assert.Equal(-1, SCUtilities.GetDayDifference(lateEvening, LocalStamp(2021, 1, 19, 23, 30, 0)));
			// 10 × 3600 + 5 = 36005 seconds after local midnight.
			Assert.Equal(36005, SCUtilities.GetDiffToDayStartTime(LocalStamp(2021, 1, 20, 10, 0, 5)));
			// 47 hours apart gives 1, so only whole days count.
			Assert.Equal(1, SCUtilities.GetDayDiff(lateEvening + 47 * 3600, lateEvening));
		}

		[Fact]
		public void ServerWallClockTimeStartsAtTheSameLocalTime()
		{
			double serverMidnight = (new DateTime(2021, 1, 20, 0, 0, 0, DateTimeKind.Utc) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
			Assert.Equal(LocalStamp(2021, 1, 20, 0, 0, 0), SCUtilities.GetLocalTime(serverMidnight));
			// The result is the first value minus the second: 1000 − 1600 = −600.
			Assert.Equal(-600, SCUtilities.GetTimeDifferenceInSeconds(1000, 1600));
		}
	}
}
