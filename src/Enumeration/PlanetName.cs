namespace Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration
{
    /// <summary>
    /// Bodies of the chart, in the order of Horoscope.PositionList.
    /// </summary>
    public enum PlanetName
    {
        Sun = 0,
        Moon = 1,
        Mars = 2,
        Mercury = 3,
        Jupiter = 4,
        Venus = 5,
        Saturn = 6,
        Rahu = 7,
        Ketu = 8,
        Lagna = 9
    }
}
