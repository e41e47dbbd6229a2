/*
 * Exercises the small conversions beneath the horoscope: degree text, body names, Moment
 * arithmetic and Julian days, exaltation points, the wrapping helpers, longitude divisions and
 * sign counting.
 */
using System;
using Rennenia.BusinessLogic.Astrology.Panchanga;
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;
using Xunit;

namespace Rennenia.Panchanga.Tests
{
    public class HelperTests
    {
        [Fact]
        public void NamesAndDegreeText()
        {
            Assert.Equal(12.5, BirthInformation.DegreeToDecimal("12:30:00"));
            Assert.Equal("Sa", BirthInformation.ToPlanetShortName("Saturn"));
            // A name with no short form gives three spaces.
            Assert.Equal("   ", BirthInformation.ToPlanetShortName("Pluto"));
            Assert.Equal(PlanetName.Ketu, ChartInformations.ToPlanetName("Ketu"));
            // The match is case-sensitive, so "ketu" matches nothing and yields Sun, PlanetName's
            // zero value.
            Assert.Equal(PlanetName.Sun, ChartInformations.ToPlanetName("ketu"));
        }

        [Fact]
        public void MomentConversions()
        {
            Horoscope h = Charts.Birth();
            var moment = new Moment(1990, 5, 15, 22.5);

            Assert.Equal("15 05 1990 22:30:00", moment.ToString());
            Assert.Equal("1990/05/15 10:30:00", moment.MomentToFormatedDateTime(moment));
            // Hours past 24 carry into the next day.
            Assert.Equal("16 05 1990 01:00:00", new Moment(1990, 5, 15, 25).ToString());
            // This constructor keeps the date and sets the hour, so the result is earlier than
            // moment.
            Assert.Equal("15 05 1990 06:00:00", new Moment(moment, 6).ToString());
            Assert.True(Moment.CompareMoments(new Moment(moment, 6), moment));
            // The comparison is strict, so a moment is not earlier than itself.
            Assert.False(Moment.CompareMoments(moment, moment));
            // 05:00 UT on 15 May 1990 is Julian day 2448026.708333.
            Assert.Equal(2448026.708333, Moment.ToUniversalTime(h), 1e-6);
            // The instance form takes the moment's own clock as UT: 2448026.5 at 0 h plus 22.5 /
            // 24 = 0.9375 days.
            Assert.Equal(2448027.4375, moment.ToUniversalTime(), 1e-6);
            // A UT Julian day shown in the chart's zone on the chart's date: 20:00 UT is 01:30.
            Assert.Equal("15 05 1990 01:30:00", new Moment(2448027.3333333335, h).ToString());
            // Converting the chart's UT Julian day back gives the local birth time.
            Charts.Near(new DateTime(1990, 5, 15, 10, 30, 0), h.UtToMoment(h.UniversalTOBUTJD).ToDateTime(), 0.001);
        }

        [Fact]
        public void BasicsAndNormalizing()
        {
            Assert.Equal(10, Basics.ExaltationDegree(PlanetName.Sun).LongitudeValue);
            // Debilitation lies 180 degrees from exaltation, so the Sun gives 10 + 180 = 190.
            Assert.Equal(190, Basics.DebilitationDegree(PlanetName.Sun).LongitudeValue);
            Assert.Equal(20, Basics.DebilitationDegree(PlanetName.Saturn).LongitudeValue);
            Assert.Equal(180, Basics.DebilitationDegree(PlanetName.Rahu).LongitudeValue);
            Assert.Equal(PlanetName.Saturn, Basics.WeekdayRuler(Weekday.Saturday));
            Assert.Equal(PlanetName.Moon, PlanetPosition.WeekdayRuler(Weekday.Monday));
            // NormalizeInc wraps into the closed range: 9 in 1 to 7 becomes 2, and 0 in 1 to 12
            // becomes 12.
            Assert.Equal(2, Basics.NormalizeInc(1, 7, 9));
            Assert.Equal(12, PlanetPosition.NormalizeInc(1, 12, 0));
            // NormalizeExc excludes the lower bound, so 0 maps to 30 and 31 to 1.
            Assert.Equal(30, PlanetPosition.NormalizeExc(0, 30, 0));
            Assert.Equal(1, PlanetPosition.NormalizeExc(0, 30, 31));
            // NormalizeExcLower excludes the upper bound instead, so 360 maps to 0 and -10 to 350.
            Assert.Equal(0, PlanetPosition.NormalizeExcLower(0, 360, 360));
            Assert.Equal(350, PlanetPosition.NormalizeExcLower(0, 360, -10));
        }

        [Fact]
        public void LongitudeDivisionsAndText()
        {
            var taurus = new LongitudeCalculations(42.5);

            Assert.Equal("Tau 12:30:00", taurus.ToString());
            // The offset within the sign comes back as DDMMSS digits.
            Assert.Equal("123000", taurus.DecimalToDegree());
            Assert.Equal(30, taurus.ToZodiacHouseBase());
            Assert.Equal(12.5, taurus.ToZodiacHouseOffset(), 1e-9);
            // A ninth of a sign is 3°20′, and 12.5 / 3.333 = 3.75 puts Taurus 12°30′ in the fourth
            // part.
            Assert.Equal(4, taurus.PartOfZodiacHouse(9));
            Assert.Equal(350, new LongitudeCalculations(-10).LongitudeValue);
            Assert.Equal(0, new LongitudeCalculations(720).LongitudeValue);
            Assert.Equal(350, new LongitudeCalculations(10).Sub(20).LongitudeValue);
            Assert.Equal(10, new LongitudeCalculations(350).Add(new LongitudeCalculations(20)).LongitudeValue, 1e-9);
            // Seconds are cut, so no field reaches 60.
            Assert.Equal("Pis 29:59:59", new LongitudeCalculations(359.99999).ToString());
            // −1e−20 + 360 rounds to exactly 360 in double precision, which must still wrap to 0.
            Assert.Equal(0, new LongitudeCalculations(-1e-20).LongitudeValue);

            // Nakshatras of 13°20′ and padas of 3°20′.
            Assert.Equal(NakshatraNames.Ashwini, new LongitudeCalculations(13.3).ToNakshatra());
            Assert.Equal(NakshatraNames.Bharani, new LongitudeCalculations(13.34).ToNakshatra());
            Assert.Equal(NakshatraNames.Revati, new LongitudeCalculations(359.9).ToNakshatra());
            // 13.3° is 3.99 padas of 3°20′, the fourth, while 13.34° opens Bharani's first.
            Assert.Equal(4, new LongitudeCalculations(13.3).ToNakshatraPada());
            Assert.Equal(1, new LongitudeCalculations(13.34).ToNakshatraPada());
            // Tithis of 12, karanas of 6 and yogas of 360/27 degrees, numbered from 1.
            Assert.Equal(TiThiName.Paurnami, new LongitudeCalculations(179.9).ToTithi().TithiName);
            Assert.Equal(TiThiName.Amavasya, new LongitudeCalculations(359.9).ToTithi().TithiName);
            // 5.9 / 6 gives karana 1 and 359.9 / 6 gives 60, while 359.9 / (360 / 27) gives yoga
            // 27.
            Assert.Equal(KaranaName.Kimstughna, new LongitudeCalculations(5.9).ToKarana().KaranaName);
            Assert.Equal(KaranaName.Naga, new LongitudeCalculations(359.9).ToKarana().KaranaName);
            Assert.Equal(YogaName.Vaidhriti, new LongitudeCalculations(359.9).ToSunMoonYoga().YogaName);
        }

        [Fact]
        public void ZodiacHouseCountsTheSignItselfAsTheFirst()
        {
            var aries = new ZodiacHouse(ZodiacName.Ari);

            // Add counts the sign itself as the first, so Add(1) stays put and Add(13) wraps round
            // to Aries.
            Assert.Equal(ZodiacName.Ari, aries.Add(1).ZodiacValue);
            Assert.Equal(ZodiacName.Lib, aries.Add(7).ZodiacValue);
            Assert.Equal(ZodiacName.Ari, aries.Add(13).ZodiacValue);
            Assert.Equal(ZodiacName.Tau, new ZodiacHouse(ZodiacName.Pis).Add(3).ZodiacValue);
            // NumHousesBetween counts both ends, so Aries to Pisces is 12 and Pisces to Aries is
            // 2.
            Assert.Equal(1, aries.NumHousesBetween(aries));
            Assert.Equal(12, aries.NumHousesBetween(new ZodiacHouse(ZodiacName.Pis)));
            Assert.Equal(2, new ZodiacHouse(ZodiacName.Pis).NumHousesBetween(aries));
            Assert.True(aries.isOdd());
            Assert.False(aries.Add(2).isOdd());
            Assert.Equal(12, ZodiacHouse.ZodiacHouseNumber("Pis"));
            Assert.Equal("Cap", new ZodiacHouse(ZodiacName.Cap).ToString());
            Assert.Equal(PlanetName.Saturn, ZodiacHouse.ZodiacHouseOwner(ZodiacName.Aqu));
            Assert.Equal(PlanetName.Moon, ZodiacHouse.ZodiacHouseOwner(ZodiacName.Can));
            Assert.Equal(12.5, new RenneniaTime(12, 30, 0).TimeToDouble());
            // Negative angles carry the sign on every field, as the example's ParseAngle builds
            // them.
            Assert.Equal(-77.5, new RenneniaTime(-77, -30, 0).TimeToDouble());
        }
    }
}
