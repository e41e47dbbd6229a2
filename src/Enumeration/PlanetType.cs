namespace Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration
{
    /// <summary>
    /// Kind of body: a planet or the ascendant.
    /// </summary>
    public enum PlanetType
    {
        Graha,
        Lagna
    }
}
