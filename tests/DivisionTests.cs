using Rennenia.BusinessLogic.Astrology.Panchanga;
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;
using Xunit;

namespace Rennenia.Panchanga.Tests
{
    public class DivisionTests
    {
        private static PlanetPosition At(double longitude)
        {
            return new PlanetPosition(null, PlanetName.Sun, PlanetType.Graha, new LongitudeCalculations(longitude), 0);
        }

        [Fact]
        public void NavamsaCountsNinthsOfTheZodiacFromAries()
        {
            // Taurus 12.5: its fourth ninth, the thirteenth from Aries.
            DivisionHousePosition navamsa = At(42.5).ToDivisionPositionNavamsa();

            Assert.Equal(ZodiacName.Ari, navamsa.ZodiacHouse.ZodiacValue);
            Assert.Equal(4, navamsa.ZodiacHousePart);
            Assert.Equal(40, navamsa.LowerHouse, 1e-9);
            Assert.Equal(130.0 / 3, navamsa.HigherHouse, 1e-9);
            Assert.Equal(ZodiacName.Pis, At(359.9).ToDivisionPositionNavamsa().ZodiacHouse.ZodiacValue);
            Assert.Equal(ZodiacName.Can, At(90.1).ToDivisionPositionNavamsa().ZodiacHouse.ZodiacValue);
        }

        [Fact]
        public void RasiDivisionKeepsTheSignAndLongitude()
        {
            PlanetPosition pisces = At(345);
            PlanetPosition target = At(0);

            DivisionHousePosition rasi = pisces.ToDivisionPosition(target);

            Assert.Equal(ZodiacName.Pis, rasi.ZodiacHouse.ZodiacValue);
            Assert.Equal(345, target.LongitudeCalculations.LongitudeValue, 1e-9);
        }

        [Fact]
        public void DrekkanaSaptamsaAndHoraSignsOfTheBirthChart()
        {
            var bala = new ShadBala(Charts.Birth());

            // Thirds: Sun Taurus 0.39 (1st, the sign), Moon Sagittarius 29.84 (3rd, the ninth
            // sign: Leo), Mars Aquarius 24.39 (3rd: Libra).
            Assert.Equal(ZodiacName.Tau, bala.GetDrekkanaChart(PlanetName.Sun).ZodiacValue);
            Assert.Equal(ZodiacName.Leo, bala.GetDrekkanaChart(PlanetName.Moon).ZodiacValue);
            Assert.Equal(ZodiacName.Lib, bala.GetDrekkanaChart(PlanetName.Mars).ZodiacValue);
            // Sevenths: even Taurus counts from its seventh, Scorpio; odd Sagittarius' seventh
            // part is its seventh sign, Gemini; Aquarius' sixth part is Cancer.
            Assert.Equal(ZodiacName.Sco, bala.GetSaptamshaChart(PlanetName.Sun, 7).ZodiacValue);
            Assert.Equal(ZodiacName.Gem, bala.GetSaptamshaChart(PlanetName.Moon, 7).ZodiacValue);
            Assert.Equal(ZodiacName.Can, bala.GetSaptamshaChart(PlanetName.Mars, 7).ZodiacValue);
            // Halves: the first half of odd Aries is the Sun's (Leo), of even Taurus the Moon's.
            Assert.Equal(ZodiacName.Leo, bala.GetHoraChart(PlanetName.Mercury).ZodiacValue);
            Assert.Equal(ZodiacName.Can, bala.GetHoraChart(PlanetName.Sun).ZodiacValue);
        }
    }
}
