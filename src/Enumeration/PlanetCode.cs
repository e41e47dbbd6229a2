namespace Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration
{
    /// <summary>
    /// Two-letter planet codes, numbered as Planets.
    /// </summary>
    public enum PlanetCode
    {
        Su,
        Mo,
        Ma,
        Me,
        Ju,
        Ve,
        Sa,
        Ra,
        Ke
    }
}
