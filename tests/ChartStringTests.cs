using Rennenia.BusinessLogic.Astrology.Panchanga;
using Xunit;

namespace Rennenia.Panchanga.Tests
{
    public class ChartStringTests
    {
        [Fact]
        public void McDetailsHoldTheAscendantThenEachPlanet()
        {
            var detail = new MCDetail(Charts.Birth());
            string code = detail.GetMcDetails();

            // Ascendant: Cancer 04:22:38, house 1, Pushya (8), navamsa Leo (5).
            Assert.StartsWith("Asa" + "04" + "042238" + "01" + "08" + "5" + "000000000", code);
            // Sun: Taurus 00:23:20, house 11, Krittika (3), navamsa Capricorn (10), karaka 6 of 7
            // by longitude, direct.
            Assert.Contains("Sua" + "02" + "002320" + "11" + "03" + "10" + "6" + "000" + "0" + "0000", code);
            // Mercury: Aries 14:19:29, house 10, Bharani (2), navamsa Leo (5), the smallest
            // longitude (karaka 7), retrograde.
            Assert.Contains("Mea" + "01" + "141929" + "10" + "02" + "5" + "7" + "000" + "1" + "0000", code);
            Assert.EndsWith("Kea" + "04" + "173743" + "01" + "09" + "9" + "1" + "000" + "0" + "0000", code);
            Assert.Equal(11, detail.GetHousePosition(0));
            Assert.Equal(new[] { 5, 3, 1, 6, 4, 0, 2, 0, 0 }, detail.KarakaOrder());
        }

        [Fact]
        public void CombustPlanetsLoseTheirMark()
        {
            // 28 February 2024, 12:00 local: Sun 314.960, Mercury 314.880, Saturn 315.509.
            var detail = new MCDetail(Charts.Bangalore(2024, 2, 28, 12, 0, 0));

            Assert.True(detail.CheckCombust(3));
            // Saturn is half a degree ahead of the Sun: the orb counts on either side.
            Assert.True(detail.CheckCombust(6));
            Assert.False(detail.CheckCombust(1));
            Assert.Contains("Me11", detail.GetMcDetails());
            Assert.Contains("Sa11", detail.GetMcDetails());

            // 3 April 2024: Mercury, retrograde, 13.1 degrees ahead of the Sun, is past the
            // retrograde orb of 12.
            Assert.False(new MCDetail(Charts.Bangalore(2024, 4, 3, 12, 0, 0)).CheckCombust(3));
        }
    }
}
