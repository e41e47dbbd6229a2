namespace Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration
{
    /// <summary>
    /// First three letters of each planet's name, numbered as PlanetName.
    /// </summary>
    public enum Planets
    {
        Sun,
        Moo,
        Mar,
        Mer,
        Jup,
        Ven,
        Sat,
        Rah,
        Ket
    }
}
