/*
 * Checks the sign-entry times that PlanetTransit and Transit compute against swetest. Each test
 * builds a chart from Charts, asks for the next sign a planet or node enters, and compares the
 * sign and the local time within a tolerance. Several tests pass a found TransitTime back in as
 * the next start, so the search has to move past a crossing it has already returned.
 */
using System;
using System.Collections.Generic;
using Rennenia.BusinessLogic.Astrology.Panchanga;
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;
using Xunit;

namespace Rennenia.Panchanga.Tests
{
    /// <summary>
    /// Sign entries against swetest -sid1 -emos, in local time (UTC+5:30).
    /// </summary>
    public class TransitTests
    {
        [Fact]
        public void GetPlanetTransitFindsEachPlanetsNextSign()
        {
            // GetPlanetTransit returns one entry per body for the birth chart. The assertions show
            // the order: Sun first, the Moon's entry at index 1, and Rahu and Ketu last.
            List<PlanetTransit> transits = new PlanetTransit(Charts.Birth()).GetPlanetTransit();

            Assert.Equal(9, transits.Count);
            Assert.Equal(PlanetName.Sun, transits[0].TransitPlanet);
            Assert.Equal(ZodiacName.Gem, transits[0].TransitHouse.ZodiacValue);
            // The last argument of Charts.Near is the allowed gap; the slow Saturn and node
            // crossings get twice the Sun's.
            Charts.Near(new DateTime(1990, 6, 15, 7, 23, 30), transits[0].TransitTime.ToDateTime(), 60);
            Assert.Equal(ZodiacName.Cap, transits[1].TransitHouse.ZodiacValue);
            Charts.Near(new DateTime(1990, 5, 15, 10, 48, 29), transits[1].TransitTime.ToDateTime(), 60);
            // Mercury, retrograde at 14 Aries, turns and reaches Taurus on 7 June.
            Assert.Equal(ZodiacName.Tau, transits[3].TransitHouse.ZodiacValue);
            Charts.Near(new DateTime(1990, 6, 7, 22, 13, 40), transits[3].TransitTime.ToDateTime(), 60);
            // Saturn, retrograde at 1.5 Capricorn, enters Aquarius after three loops.
            Assert.Equal(ZodiacName.Aqu, transits[6].TransitHouse.ZodiacValue);
            Charts.Near(new DateTime(1993, 3, 5, 18, 31, 10), transits[6].TransitTime.ToDateTime(), 120);
            // The mean node moves backward from 17.6 Capricorn into Sagittarius; Ketu, opposite,
            // into Gemini.
            Assert.Equal(PlanetName.Rahu, transits[7].TransitPlanet);
            Assert.Equal(ZodiacName.Sag, transits[7].TransitHouse.ZodiacValue);
            Charts.Near(new DateTime(1991, 4, 13, 2, 33, 9), transits[7].TransitTime.ToDateTime(), 120);
            Assert.Equal(PlanetName.Ketu, transits[8].TransitPlanet);
            Assert.Equal(ZodiacName.Gem, transits[8].TransitHouse.ZodiacValue);
            // Ketu stays exactly opposite the mean node, so its entry must carry the very same
            // moment, not just a nearby one.
            Assert.Equal(transits[7].TransitTime.ToDateTime(), transits[8].TransitTime.ToDateTime());
        }

        [Fact]
        public void SunEntersSiderealCapricornOnFifteenthJanuary()
        {
            // Assert.Single makes sure GetNextPlanetTransitCurrent yields exactly one entry for
            // the Sun, not a list with several signs.
            PlanetTransit entry = Assert.Single(new PlanetTransit(Charts.Bangalore(2024, 1, 1, 12, 0, 0))
                .GetNextPlanetTransitCurrent(PlanetName.Sun));

            Assert.Equal(ZodiacName.Cap, entry.TransitHouse.ZodiacValue);
            Charts.Near(new DateTime(2024, 1, 15, 2, 43, 45), entry.TransitTime.ToDateTime(), 120);
        }

        [Fact]
        public void NextTransitFromTheFoundMomentIsTheFollowingSign()
        {
            var transit = new PlanetTransit(Charts.Birth());

            // The search starts at the chart's own birth time, the same start GetPlanetTransit
            // uses.
            PlanetTransit capricorn = transit.CalculateNextPlanetTransit(PlanetName.Moon, Charts.Birth().BirthInformations.BirthTime)[0];
            // Starting at the moment Capricorn was found must give Aquarius. Returning Capricorn
            // again would mean the search does not step past a crossing it has already reported.
            PlanetTransit aquarius = transit.CalculateNextPlanetTransit(PlanetName.Moon, capricorn.TransitTime)[0];

            Assert.Equal(ZodiacName.Cap, capricorn.TransitHouse.ZodiacValue);
            Assert.Equal(ZodiacName.Aqu, aquarius.TransitHouse.ZodiacValue);
            // The Moon's next sign comes two to three days later, so this range catches both a
            // repeated crossing and a skipped sign.
            Assert.InRange((aquarius.TransitTime.ToDateTime() - capricorn.TransitTime.ToDateTime()).TotalDays, 2, 3);
        }

        [Fact]
        public void NodesStepBackwardThroughTheSigns()
        {
            var transit = new PlanetTransit(Charts.Birth());

            PlanetTransit sagittarius = transit.CalculateNextPlanetTransit(PlanetName.Rahu, Charts.Birth().BirthInformations.BirthTime)[0];
            // The node moves backward, so Sagittarius is followed by Scorpio, about a year and a
            // half later.
            PlanetTransit scorpio = transit.CalculateNextPlanetTransit(PlanetName.Rahu, sagittarius.TransitTime)[0];
            // From the same start, Ketu goes from Gemini into Taurus, within the tolerance of 1 of
            // Rahu's Scorpio entry.
            PlanetTransit ketu = transit.CalculateNextPlanetTransit(PlanetName.Ketu, sagittarius.TransitTime)[0];

            Assert.Equal(ZodiacName.Sag, sagittarius.TransitHouse.ZodiacValue);
            Charts.Near(new DateTime(1991, 4, 13, 2, 33, 9), sagittarius.TransitTime.ToDateTime(), 120);
            Assert.Equal(ZodiacName.Sco, scorpio.TransitHouse.ZodiacValue);
            Charts.Near(new DateTime(1992, 10, 30, 5, 30, 16), scorpio.TransitTime.ToDateTime(), 120);
            Assert.Equal(ZodiacName.Tau, ketu.TransitHouse.ZodiacValue);
            Charts.Near(scorpio.TransitTime.ToDateTime(), ketu.TransitTime.ToDateTime(), 1);
        }

        [Fact]
        public void TrueNodeFollowsTheSettings()
        {
            Horoscope h = Charts.Birth();
            // Changing the setting alone must change the result: the true node's entry differs
            // from the mean node's 02:33:09 by about an hour.
            h.Settings.NodeType = NodesType.True;

            PlanetTransit rahu = new PlanetTransit(h).GetNextPlanetTransitCurrent(PlanetName.Rahu)[0];

            // swetest -pt: the true node reaches 270 at 22:05:45 UT on 12 April 1991.
            Assert.Equal(ZodiacName.Sag, rahu.TransitHouse.ZodiacValue);
            // 22:05:45 UT on 12 April plus 5:30 gives 03:35:45 local time on 13 April.
            Charts.Near(new DateTime(1991, 4, 13, 3, 35, 45), rahu.TransitTime.ToDateTime(), 60);

            // Ketu, opposite, moves backward too: from Cancer into Gemini at the same moment.
            PlanetTransit ketu = new PlanetTransit(h).GetNextPlanetTransitCurrent(PlanetName.Ketu)[0];
            Assert.Equal(ZodiacName.Gem, ketu.TransitHouse.ZodiacValue);
            Charts.Near(rahu.TransitTime.ToDateTime(), ketu.TransitTime.ToDateTime(), 1);
        }

        [Fact]
        public void LinearSearchFindsTheNearestCrossingEitherWay()
        {
            Horoscope h = Charts.Birth();
            var moon = new Transit(h, PlanetName.Moon);
            var target = new LongitudeCalculations(269);
            // GenericLongitude takes this flag by ref, so it can report direction. It should stay
            // true for the Moon.
            bool forward = true;

            // The Moon passed 269 about 1.6 hours before the chart's moment.
            double found = moon.LinearSearch(h.UniversalTOBUTJD + 1, target, moon.GenericLongitude);

            // 0.8422 / 12.29 is about 0.0685 days, or 1.64 hours before the chart moment. The
            // start is one day after the chart, so the crossing about 1.07 days back is the
            // nearest one. The tolerance of 0.001 days is about 1.4 minutes.
            Assert.Equal(h.UniversalTOBUTJD - 0.8422 / 12.29, found, 0.001);
            // The returned time must lie at or just past 269, not just before it.
            Assert.True(moon.GenericLongitude(found, ref forward).LongitudeValue >= 269);
            Assert.True(forward);
        }
    }
}
