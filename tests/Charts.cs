using System;
using Rennenia.BusinessLogic.Astrology.Panchanga;
using Xunit;

namespace Rennenia.Panchanga.Tests
{
    /// <summary>
    /// Charts cast at Bangalore, 12°58′N 77°35′E, in Indian time (UTC+5:30).
    /// </summary>
    internal static class Charts
    {
        public static Horoscope Bangalore(int year, int month, int day, int hour, int minute, int second)
        {
            return new Horoscope(new BirthInformation(new Moment(year, month, day, hour, minute, second),
                new RenneniaTime(12, 58, 0), new RenneniaTime(77, 35, 0), new RenneniaTime(5, 30, 0)));
        }

        /// <summary>
        /// 15 May 1990, 10:30 local (05:00 UT), a Tuesday; Mercury and Saturn retrograde.
        /// </summary>
        public static Horoscope Birth()
        {
            return Bangalore(1990, 5, 15, 10, 30, 0);
        }

        /// <summary>
        /// Asserts that a moment lies within the given seconds of the expected local time.
        /// </summary>
        public static void Near(DateTime expected, DateTime actual, double seconds)
        {
            Assert.InRange((actual - expected).TotalSeconds, -seconds, seconds);
        }
    }
}
