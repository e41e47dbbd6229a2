/*
 * Checks the database lookups the chart depends on and the transit spans built from one horoscope.
 * FluentDataProvider sessions supply a degree's star and sub lord, a sign's number and the
 * inclusive count between two signs. The chart rows join the horoscope's positions to those
 * lookups, and one test empties a table inside a rolled-back transaction to see the chart fail.
 * The transit tests walk a body's sign spans over a period and count signs from the natal Moon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using Rennenia.BusinessLogic.Astrology.Panchanga;
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;
using Rennenia.Data.DataAccess;
using Rennenia.Data.DataTransfer;
using Xunit;

namespace Rennenia.Panchanga.Tests
{
    /// <summary>
    /// The database built from AstroEngine.sql. Star and sub lords worked by hand: each nakshatra
    /// of 48000″ split in Vimshottari years of 400″ each, from its own lord on.
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own provider.
        /// </summary>
        private readonly FluentDataProvider provider = new FluentDataProvider();

        /// <summary>
        /// Both mappings are named here, while the lord lookups alone run on a session that names
        /// none.
        /// </summary>
        private ISession Session()
        {
            return provider.GetAstroEngineSession(new List<string> { "TransitReportMap", "ZodiacLordMap" });
        }

        /// <summary>
        /// Assert.Single fails on zero rows or on several, so each probe also proves the degree
        /// falls in exactly one sub range, with no gap or overlap at a boundary.
        /// </summary>
        private string Lords(string degree, string sign, ISession session)
        {
            LordSubLord row = Assert.Single(provider.LahiriDb(BirthInformation.DegreeToDecimal(degree), sign, session));
            return row.Lord + "/" + row.SubLord;
        }

        [Fact]
        public void StarAndSubLordOfADegree()
        {
            using (ISession session = provider.GetAstroEngineSession(new List<string>()))
            {
                // Ashwini: Ketu 2800″ to 0°46′40″, then Venus 8000″ to 3°00′00″, then the Sun.
                Assert.Equal("Ketu/Ketu", Lords("00:46:39", "Ari", session));
                // Each boundary is probed on both sides, one arc second apart.
                Assert.Equal("Ketu/Venus", Lords("00:46:40", "Ari", session));
                Assert.Equal("Ketu/Venus", Lords("02:59:59", "Ari", session));
                Assert.Equal("Ketu/Sun", Lords("03:00:00", "Ari", session));
                // Krittika's Rahu sub runs from Aries 29°13′20″ to Taurus 1°13′20″, cut by the sign.
                Assert.Equal("Sun/Mars", Lords("29:13:19", "Ari", session));
                Assert.Equal("Sun/Rahu", Lords("29:59:59", "Ari", session));
                // Taurus 0°00′00″ is 108000″ from Aries 0°, inside Rahu's sub that began at
                // 105200″.
                Assert.Equal("Sun/Rahu", Lords("00:00:00", "Tau", session));
                Assert.Equal("Sun/Jupiter", Lords("01:13:20", "Tau", session));
                // Revati's last sub is Saturn's.
                Assert.Equal("Mercury/Saturn", Lords("29:59:59", "Pis", session));
            }
        }

        [Fact]
        public void SessionServesSignsAndTransitDistances()
        {
            using (ISession session = Session())
            {
                Assert.Equal(2, Assert.Single(provider.FindRollingPlanet("Tau", session)).Sno);
                // Distances count both end signs, so the same sign is 1, Pisces to Aries is 2 and
                // Taurus round to Aries is 12; the view returns them as text.
                Assert.Equal("1", Assert.Single(provider.GetTransitDistance("Ari", "Ari", session)).Distance);
                Assert.Equal("2", Assert.Single(provider.GetTransitDistance("Pis", "Ari", session)).Distance);
                Assert.Equal("12", Assert.Single(provider.GetTransitDistance("Tau", "Ari", session)).Distance);
            }
        }

        [Fact]
        public void ChartRowsCarryStarAndSubLords()
        {
            using (ISession session = Session())
            {
                List<ChartInformations> chart = new ChartInformations(Charts.Birth(), session).GetChartPlanetaryPositions();

                Assert.Equal(Enumerable.Range(0, 10).Select(i => (PlanetName)i), chart.Select(c => c.PlanetName));
                string[] lords = chart.Select(c => c.LordName + "/" + c.SubLordName).ToArray();
                // Sun 3°43′20″ into Krittika and the Moon 3°10′32″ into Uttara Ashadha: the Sun's
                // nakshatras, Rahu's sub from 2°33′20″ to 4°33′20″.
                Assert.Equal("Sun/Rahu", lords[0]);
                Assert.Equal("Sun/Rahu", lords[1]);
                // Mercury 0°59′29″ into Bharani, Venus' first sub; Saturn 4°51′42″ into Uttara
                // Ashadha, Jupiter's; the ascendant 1°02′38″ into Pushya, Saturn's first.
                Assert.Equal("Venus/Venus", lords[3]);
                Assert.Equal("Sun/Jupiter", lords[6]);
                Assert.Equal("Saturn/Saturn", lords[9]);
                // Krittika starts at 26°40′ and padas are 3°20′ long, so 3°43′20″ into it falls in
                // the second pada.
                Assert.Equal(NakshatraNames.Krittika, chart[0].NakshatraName);
                Assert.Equal(2, chart[0].NakshatraPada);
                // 30.389° less the 30° of Aries leaves 0°23′20″ in Taurus.
                Assert.Equal("Tau 00:23:20", chart[0].HousePosition.ToString());
                Assert.Equal(new[] { PlanetName.Mercury, PlanetName.Saturn }, chart.Where(c => c.Retro).Select(c => c.PlanetName));

                List<ChartInformations> transit = new ChartInformations(Charts.Birth(), session)
                    .GetTransitPlanets(new DateTime(1990, 5, 15, 10, 30, 0));
                // Transit rows cast for the birth moment must match the natal rows body for body;
                // the transit list holds only nine bodies, without the ascendant, so the natal
                // list is cut to nine.
                Assert.Equal(chart.Take(9).Select(c => c.PlanetName + " " + c.HousePosition + " " + c.SubLordName),
                    transit.Select(c => c.PlanetName + " " + c.HousePosition + " " + c.SubLordName));
            }
        }

        [Fact]
        public void ChartFailsWhenALookupFindsNothing()
        {
            using (ISession session = Session())
            using (ITransaction emptied = session.BeginTransaction())
            {
                // Rolling the transaction back leaves the shared database as it was for the other
                // tests.
                session.CreateSQLQuery("DELETE FROM LordSubLord").ExecuteUpdate();

                // Assert.Throws demands exactly System.Exception and not a subtype; the message
                // names the view the lookup reads.
                Exception error = Assert.Throws<Exception>(() => new ChartInformations(Charts.Birth(), session).GetChartPlanetaryPositions());

                Assert.Contains("VWLordSubLord query returned 0 results", error.Message);
                emptied.Rollback();
            }
        }

        [Fact]
        public void MoonsSignsOverTenDays()
        {
            Horoscope h = Charts.Birth();
            var transit = new PlanetTransit(h);
            Moment start = h.BirthInformations.BirthTime;
            var end = new Moment(start.ToDateTime().AddDays(10));

            List<PlanetTransit> spans = transit.CalculateNoOfPlanetTransit(PlanetName.Moon, start, end);

            Assert.Equal(start.ToDateTime(), spans[0].TransitTime.ToDateTime());
            Assert.Equal(ZodiacName.Sag, spans[0].TransitHouse.ZodiacValue);
            // The Moon starts at 269.84° and moves about 12.3° a day, so it travels some 123° in
            // ten days, crosses four or five cusps and gives five or six spans.
            Assert.InRange(spans.Count, 5, 6);
            for (int i = 1; i < spans.Count; i++)
            {
                // Add(2) is the next sign, since Add counts the sign itself as the first; each
                // span also starts exactly where the previous one ended.
                Assert.Equal(spans[i - 1].TransitHouse.Add(2).ZodiacValue, spans[i].TransitHouse.ZodiacValue);
                Assert.Equal(spans[i - 1].EndTransitTime.ToDateTime(), spans[i].TransitTime.ToDateTime());
                Assert.Equal(PlanetName.Moon, spans[i].TransitPlanet);
            }
            // CompareMoments(a, b) is true only when a is strictly earlier, so the last span
            // begins before end and runs to it or past it.
            Assert.True(Moment.CompareMoments(spans[spans.Count - 1].TransitTime, end));
            Assert.False(Moment.CompareMoments(spans[spans.Count - 1].EndTransitTime, end));

            transit.ListTransit = Enumerable.Reverse(spans).ToList();
            List<PlanetTransit> sorted = transit.SortingTransit(transit.ListTransit);
            Assert.Equal(spans.Select(s => s.TransitTime.ToDateTime()), sorted.Select(s => s.TransitTime.ToDateTime()));
            // SortingTransit returns the spans in time order and leaves the list it was handed
            // empty, here the ListTransit property itself.
            Assert.Empty(transit.ListTransit);
        }

        [Fact]
        public void NodesFirstSpanIsTheSignTheyLeaveBackward()
        {
            var start = new Moment(2025, 1, 1, 0, 0, 0);

            List<PlanetTransit> spans = new PlanetTransit(Charts.Birth())
                .CalculateNoOfPlanetTransit(PlanetName.Rahu, start, new Moment(2026, 12, 1, 0, 0, 0));

            // swetest -sid1 -pm: the mean node is at 337.291 (Pisces) on 1 January 2025 and
            // reaches 330 at 14:04:35 UT on 18 May 2025; it enters Capricorn only after 1 December
            // 2026 (300.250 then).
            Assert.Equal(new[] { ZodiacName.Pis, ZodiacName.Aqu }, spans.Select(s => s.TransitHouse.ZodiacValue));
            Assert.Equal(start.ToDateTime(), spans[0].TransitTime.ToDateTime());
            // The span end comes in the chart's zone, which is the reference UT time plus 5 h 30
            // min.
            Charts.Near(new DateTime(2025, 5, 18, 19, 34, 35), spans[0].EndTransitTime.ToDateTime(), 120);
        }

        [Fact]
        public void TransitCodeCountsSignsFromTheNatalMoon()
        {
            Horoscope natal = Charts.Birth();

            string code = new PlanetTransit(natal).FindCurrentPlanetCode(PlanetName.Saturn, natal);

            // The natal Moon is in Sagittarius (9); Saturn's sign now, from a chart cast now.
            var now = new Horoscope(new BirthInformation(new Moment(DateTime.Now), natal.BirthInformations.Latitude,
                natal.BirthInformations.Longitude, natal.BirthInformations.TimeZone));
            int saturn = (int)now.GetPosition(PlanetName.Saturn).LongitudeCalculations.ToZodiacHouse().ZodiacValue;
            // Signs are counted inclusively from Sagittarius, and adding 12 keeps the difference
            // positive, so Saturn in Aries (1) gives (1 − 9 + 12) % 12 + 1 = 5.
            Assert.Equal("TSaIN" + ((saturn - 9 + 12) % 12 + 1) + "FMOON", code);
        }
    }
}
