/*
 * Gives each nakshatra an ordinal, so a sidereal longitude maps to one by counting whole 13°20′
 * steps and adding one.
 */
namespace Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration
{
    /// <summary>
    /// The twenty-seven nakshatras of 13°20′ each, numbered from 1 in zodiac order.
    /// </summary>
    public enum NakshatraNames
    {
        /// <summary>
        /// Starting at 1 means floor(longitude / 13.333…) + 1, so 13.34° gives 2, Bharani, and
        /// 359.9° gives 27, Revati.
        /// </summary>
        Ashwini = 1,
        Bharani,
        Krittika,
        Rohini,
        Mrigasira,
        Ardra,
        Punarvasu,
        Pushya,
        Ashlesha,
        Magha,
        PurvaPhalguni,
        UttaraPhalguni,
        Hasta,
        Chitra,
        Swati,
        Vishakha,
        Anuradha,
        Jyeshta,
        Mula,
        PurvaAshadha,
        UttaraAshadha,
        Shravana,
        Dhanishta,
        Shatabhishak,
        PurvaBhadrapada,
        UttaraBhadrapada,
        Revati
    }
}
