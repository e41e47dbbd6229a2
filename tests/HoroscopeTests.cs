/*
 * Compares one cast horoscope with reference ephemeris values: sidereal longitudes, speeds and
 * ascendant, the nakshatra and retrograde lists, and sunrise and sunset with the weekdays they
 * imply. It also checks each body's sign, a recast after a settings change, the ephemeris file
 * path and the disc-centre rise.
 */
using System;
using System.Linq;
using Rennenia.BusinessLogic.Astrology.Panchanga;
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;
using Xunit;

namespace Rennenia.Panchanga.Tests
{
    /// <summary>
    /// Reference values from Debian's swetest with -sid1 -emos (and -at0,0 for rise and set, the
    /// pressure and temperature the horoscope passes), for 15 May 1990 05:00 UT at Bangalore.
    /// </summary>
    public class HoroscopeTests
    {
        /// <summary>
        /// Each test instance gets a fresh chart, so the settings two tests change do not reach the
        /// others.
        /// </summary>
        private readonly Horoscope h = Charts.Birth();

        [Fact]
        public void CastsSiderealPositionsSpeedsAndAscendant()
        {
            // Indexed by PlanetName: Ketu's 107.63° is Rahu's 287.63° less 180, and the last value
            // is the ascendant.
            double[] longitudes = { 30.3890807, 269.8422382, 324.3914207, 14.3249526, 75.7607718, 348.7599072, 271.5285141, 287.6287949, 107.6287949, 94.3774179 };
            for (int i = 0; i < 10; i++)
            {
                // A tolerance of 0.001 degree is 3.6 arc seconds.
                Assert.Equal(longitudes[i], h.GetPosition((PlanetName)i).LongitudeCalculations.LongitudeValue, 0.001);
                Assert.Equal((PlanetName)i, h.HouseNameList[i]);
                Assert.Equal(longitudes[i], h.HousePositionList[i].LongitudeValue, 0.001);
            }
            Assert.Equal(0.9642601, h.GetPosition(PlanetName.Sun).SpeedLongitude, 0.0001);
            Assert.Equal(12.2898649, h.GetPosition(PlanetName.Moon).SpeedLongitude, 0.0001);
            // 269.8422° less the 240° before Sagittarius leaves 29.8422°, or 29°50′32″ with
            // seconds cut.
            Assert.Equal("Sag 29:50:32", h.HousePositionList[1].ToString());
            // 269.84 / 13.333 = 20.24 gives nakshatra 21, and 3.18° into it is still the first
            // pada.
            Assert.Equal(NakshatraNames.UttaraAshadha, h.NakshatraList[1]);
            Assert.Equal(1, h.NakshatraPadaList[1]);
            Assert.Equal(NakshatraNames.Pushya, h.NakshatraList[9]);
            // The nodes always move backward and are never listed.
            Assert.Equal(new[] { PlanetName.Mercury, PlanetName.Saturn }, h.RetrogationPlanetList);
        }

        [Fact]
        public void FindsSunriseSunsetAndWeekday()
        {
            // Sunrise, Sunset and NextSunrise hold local ticks, hence new DateTime.
            Charts.Near(new DateTime(1990, 5, 15, 5, 54, 13), new DateTime(h.Sunrise), 2);
            Charts.Near(new DateTime(1990, 5, 15, 18, 37, 50), new DateTime(h.Sunset), 2);
            Charts.Near(new DateTime(1990, 5, 16, 5, 53, 59), new DateTime(h.NextSunrise), 2);
            Assert.Equal(Weekday.Tuesday, h.Weekday);
            Assert.Equal(Weekday.Tuesday, h.WeekdayAstrological);
            Assert.True(h.IsDayBirth());
        }

        [Fact]
        public void BirthBeforeSunriseBelongsToThePreviousAstrologicalDay()
        {
            Horoscope early = Charts.Bangalore(1990, 5, 15, 4, 0, 0);

            Assert.Equal(Weekday.Tuesday, early.Weekday);
            // Four o'clock comes before that day's sunrise, so the astrological day is still
            // Monday's.
            Assert.Equal(Weekday.Monday, early.WeekdayAstrological);
            Assert.False(early.IsDayBirth());

            // Sydney (UTC+10): the local sunrise at 06:39:27 falls on 14 May in UT.
            Horoscope sydney = new Horoscope(new BirthInformation(new Moment(1990, 5, 15, 4, 0, 0),
                new RenneniaTime(-33, -52, 0), new RenneniaTime(151, 13, 0), new RenneniaTime(10, 0, 0)));
            // A southern latitude takes negative degrees and minutes alike, and this sunrise is
            // 20:39:27 UT on the day before.
            Charts.Near(new DateTime(1990, 5, 15, 6, 39, 27), new DateTime(sydney.Sunrise), 2);
            Assert.Equal(Weekday.Monday, sydney.WeekdayAstrological);
        }

        [Fact]
        public void LordHouseNameGivesEachBodysSign()
        {
            Assert.Equal(ZodiacName.Tau, h.LordHouseName(PlanetName.Sun));
            // The Sun at 30.39° is in Taurus, while Ketu at 107.63° and the ascendant at 94.38°
            // are in Cancer.
            Assert.Equal(ZodiacName.Sag, h.LordHouseName(PlanetName.Moon));
            Assert.Equal(ZodiacName.Can, h.LordHouseName(PlanetName.Ketu));
            Assert.Equal(ZodiacName.Can, h.LordHouseName(PlanetName.Lagna));
        }

        [Fact]
        public void OnChangedRecastsWithTheNewSettings()
        {
            h.Settings.NodeType = NodesType.True;
            // OnChanged brings the new node setting into the positions and the house lists.
            h.OnChanged();

            Assert.Equal(286.5348678, h.GetPosition(PlanetName.Rahu).LongitudeCalculations.LongitudeValue, 0.001);
            Assert.Equal(106.5348678, h.GetPosition(PlanetName.Ketu).LongitudeCalculations.LongitudeValue, 0.001);
            Assert.Equal(10, h.HouseNameList.Count);
            Assert.Equal(286.5348678, h.HousePositionList[7].LongitudeValue, 0.001);

            // The sunrise cache follows the new disc setting too (swetest -rise -hindu).
            h.Settings.SunrisePosition = SunrisePositionType.TrueDiscCenter;
            h.OnChanged();
            // SunriseTimeUT is a UT Julian day, 0 h UT plus 28 min 1 s; in local time that is
            // 05:58:01, about four minutes after the default rise.
            Assert.Equal(2448026.5 + new TimeSpan(0, 28, 1).TotalDays, h.SunriseTimeUT, 0.00005);
            Charts.Near(new DateTime(1990, 5, 15, 5, 58, 1), new DateTime(h.Sunrise), 2);
        }

        [Fact]
        public void ReadsEphemerisFilesFromSwephEpheBesideTheLibrary()
        {
            // The test project puts Debian's asteroid file there; without it Ceres (body 17) has
            // no ephemeris at all and the call fails.
            Horoscope birth = Charts.Birth();
            // A negative return from swe_calc_ut signals an error.
            Assert.True(Sweph.swe_calc_ut(birth.UniversalTOBUTJD, 17, 0, new double[6]) >= 0);
        }

        [Fact]
        public void TrueDiscCentreRisesLaterAndSetsEarlier()
        {
            double rise = 0, set = 0;
            h.Settings.SunrisePosition = SunrisePositionType.TrueDiscCenter;
            // The flag picks the event: true stores the rise and false the set, each as a UT
            // Julian day in the ref argument.
            h.PopulateSunriset(2448026.5, ref rise, true);
            h.PopulateSunriset(2448026.5, ref set, false);

            // swetest -rise -hindu: 00:28:01.1 and 13:04:01.8 UT on 15 May 1990 (JD 2448026.5).
            Assert.Equal(new TimeSpan(0, 28, 1).TotalDays, rise - 2448026.5, 0.00005);
            Assert.Equal(new TimeSpan(13, 4, 2).TotalDays, set - 2448026.5, 0.00005);
        }
    }
}
