namespace Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration
{
    /// <summary>
    /// The twelve signs, numbered from 1.
    /// </summary>
    public enum ZodiacName
    {
        Ari = 1,
        Tau,
        Gem,
        Can,
        Leo,
        Vir,
        Lib,
        Sco,
        Sag,
        Cap,
        Aqu,
        Pis
    }
}
