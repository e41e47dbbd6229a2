using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Planet
    /// </summary>
    public static class Planet
    {
        /// <summary>
        /// Index of the body in Horoscope.PositionList
        /// </summary>
        public static int ToInt(PlanetName planetName)
        {
            return (int)planetName;
        }
    }
}
