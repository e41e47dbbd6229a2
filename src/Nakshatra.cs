using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Nakshatra of the Moon at the horoscope's moment
    /// </summary>
    public class Nakshatra
    {
        public NakshatraNames NakshatraName { get; private set; }

        public Nakshatra(Horoscope horo)
        {
            NakshatraName = horo.GetPosition(PlanetName.Moon).LongitudeCalculations.ToNakshatra();
        }
    }
}
