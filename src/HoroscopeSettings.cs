using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Horoscope settings
    /// </summary>
    public class HoroscopeSettings
    {
        /// <summary>
        /// Point of the Sun's disc taken for sunrise and sunset
        /// </summary>
        public SunrisePositionType SunrisePosition { get; set; } = SunrisePositionType.ApparentDiscEdge;

        /// <summary>
        /// Mean or true lunar node for Rahu and Ketu
        /// </summary>
        public NodesType NodeType { get; set; } = NodesType.Mean;
    }
}
