namespace Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration
{
    /// <summary>
    /// Lunar node calculation.
    /// </summary>
    public enum NodesType
    {
        Mean,
        True
    }
}
