using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Longitude and direction of one body
    /// </summary>
    public class Retrogression
    {
        private readonly Transit _transit;

        public Retrogression(Horoscope horo, PlanetName body)
        {
            _transit = new Transit(horo, body);
        }

        /// <summary>
        /// Sidereal longitude at ut; forward is false while the body is retrograde.
        /// </summary>
        public LongitudeCalculations GetLon(double ut, ref bool forward)
        {
            return _transit.GenericLongitude(ut, ref forward);
        }
    }
}
