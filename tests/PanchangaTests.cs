using System;
using Rennenia.BusinessLogic.Astrology.Panchanga;
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;
using Xunit;

namespace Rennenia.Panchanga.Tests
{
    /// <summary>
    /// 25 January 2024, 20:00 local at Bangalore, three and a half hours before the full moon of
    /// 17:54 UT (23:24 local). swetest -sid1 gives the Sun at 280.909 and the Moon at 99.323.
    /// </summary>
    public class PanchangaTests
    {
        private static readonly DateTime FullMoon = new DateTime(2024, 1, 25, 23, 24, 0);
        private readonly Horoscope h = Charts.Bangalore(2024, 1, 25, 20, 0, 0);

        /// <summary>
        /// Moon minus Sun and Sun plus Moon in a chart cast at the moment.
        /// </summary>
        private double[] Angles(Moment moment)
        {
            var at = new Horoscope(new BirthInformation(moment, new RenneniaTime(12, 58, 0), new RenneniaTime(77, 35, 0), new RenneniaTime(5, 30, 0)));
            LongitudeCalculations sun = at.GetPosition(PlanetName.Sun).LongitudeCalculations;
            LongitudeCalculations moon = at.GetPosition(PlanetName.Moon).LongitudeCalculations;
            return new[] { moon.Sub(sun).LongitudeValue, moon.Add(sun).LongitudeValue };
        }

        [Fact]
        public void TithiEndsAtTheFullMoon()
        {
            var tithi = new Tithi(h);

            Assert.Equal(TiThiName.Paurnami, tithi.TithiName);
            Charts.Near(FullMoon, tithi.TithiEnd.ToDateTime(), 180);
            Assert.Equal(TiThiName.KrishnaPratipada, tithi.NextTithiName);
            Assert.Equal(TiThiName.KrishnaDvitiya, tithi.NextToNextTithiName);
            Assert.Equal(192, Angles(tithi.NextTithiEnd)[0], 0.01);
            Assert.Equal(204, Angles(tithi.NextToNextTithiEnd)[0], 0.01);
            Assert.Equal("Full moon", Tithi.TithisPhase(tithi.TithiName));
            Assert.Equal("1st waning moon", Tithi.TithisPhase(tithi.NextTithiName));
        }

        [Fact]
        public void KaranasEndEverySixDegrees()
        {
            var karana = new Karana(h);

            // The second half of the full moon's tithi is Bava; the waning first tithi holds
            // Balava and Kaulava.
            Assert.Equal(KaranaName.Bava, karana.KaranaName);
            Assert.Equal(KaranaName.Balava, karana.NextKaranaName);
            Assert.Equal(KaranaName.Kaulava, karana.NextToNextKaranaName);
            Charts.Near(FullMoon, karana.KaranaEnd.ToDateTime(), 180);
            Assert.Equal(186, Angles(karana.NextKaranaEnd)[0], 0.01);
            Assert.Equal(192, Angles(karana.NextToNextKaranaEnd)[0], 0.01);
            Assert.True(Moment.CompareMoments(karana.KaranaEnd, karana.NextKaranaEnd));
            Assert.True(Moment.CompareMoments(karana.NextKaranaEnd, karana.NextToNextKaranaEnd));
        }

        [Fact]
        public void YogasEndEveryTwentySeventhOfTheCircle()
        {
            var yoga = new Yoga(h);

            // Sun plus Moon is 20.232 degrees: the second yoga, ending at 26.667.
            Assert.Equal(YogaName.Priti, yoga.YogaName);
            Assert.Equal(YogaName.Ayushman, yoga.NextYogaName);
            Assert.Equal(YogaName.Saubhagya, yoga.NextToNextYogaName);
            Assert.Equal(2 * 360.0 / 27, Angles(yoga.YogaEnd)[1], 0.01);
            Assert.Equal(3 * 360.0 / 27, Angles(yoga.NextYogaEnd)[1], 0.01);
            Assert.Equal(4 * 360.0 / 27, Angles(yoga.NextToNextYogaEnd)[1], 0.01);
            Assert.True(Moment.CompareMoments(yoga.YogaEnd, yoga.NextYogaEnd));
        }

        [Fact]
        public void NextNamesFollowInOrderWithoutSkippingAShortOne()
        {
            // 1 January 2025, 03:00 local (swetest -sid1): Moon minus Sun 11.807, so the first
            // tithi and its second karana end within the hour and none of the next is skipped.
            Horoscope early = Charts.Bangalore(2025, 1, 1, 3, 0, 0);
            var tithi = new Tithi(early);
            var karana = new Karana(early);
            Assert.Equal(new[] { TiThiName.ShuklaPratipada, TiThiName.ShuklaDvitiya, TiThiName.ShuklaTritiya },
                new[] { tithi.TithiName, tithi.NextTithiName, tithi.NextToNextTithiName });
            Assert.Equal(24, Angles(tithi.NextTithiEnd)[0], 0.01);
            Assert.Equal(new[] { KaranaName.Bava, KaranaName.Balava, KaranaName.Kaulava },
                new[] { karana.KaranaName, karana.NextKaranaName, karana.NextToNextKaranaName });
            Assert.Equal(18, Angles(karana.NextKaranaEnd)[0], 0.01);

            // 15:00 local: Sun plus Moon 172.055, in Vyaghata, the thirteenth yoga.
            var yoga = new Yoga(Charts.Bangalore(2025, 1, 1, 15, 0, 0));
            Assert.Equal(new[] { YogaName.Vyaghata, YogaName.Harshana, YogaName.Vajra },
                new[] { yoga.YogaName, yoga.NextYogaName, yoga.NextToNextYogaName });
            Assert.Equal(14 * 360.0 / 27, Angles(yoga.NextYogaEnd)[1], 0.01);

            // 29 January 2025, 14:00 local: Moon minus Sun 357.794, the last tithi and karana; the
            // count starts again from the first.
            Horoscope newMoon = Charts.Bangalore(2025, 1, 29, 14, 0, 0);
            tithi = new Tithi(newMoon);
            karana = new Karana(newMoon);
            Assert.Equal(new[] { TiThiName.Amavasya, TiThiName.ShuklaPratipada, TiThiName.ShuklaDvitiya },
                new[] { tithi.TithiName, tithi.NextTithiName, tithi.NextToNextTithiName });
            Assert.Equal(new[] { KaranaName.Naga, KaranaName.Kimstughna, KaranaName.Bava },
                new[] { karana.KaranaName, karana.NextKaranaName, karana.NextToNextKaranaName });
            Assert.Equal(12, Angles(tithi.NextTithiEnd)[0], 0.01);
        }

        [Fact]
        public void DinYogaFollowsTheMoonsNakshatraAndTheWeekday()
        {
            // A Tuesday with the Moon in Uttara Ashadha; a Thursday (this chart) with the Moon in
            // Pushya (99.3 degrees).
            Assert.Equal(NakshatraNames.UttaraAshadha, new Nakshatra(Charts.Birth()).NakshatraName);
            Assert.Equal("Marana", new Yoga(Charts.Birth()).DinYoga);
            Assert.Equal(NakshatraNames.Pushya, new Nakshatra(h).NakshatraName);
            Assert.Equal("Siddha", new Yoga(h).DinYoga);
        }
    }
}
