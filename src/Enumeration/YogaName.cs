namespace Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration
{
    /// <summary>
    /// The twenty-seven yogas, numbered from 1; yoga n ends at n·360/27 degrees of Sun plus Moon.
    /// </summary>
    public enum YogaName
    {
        Vishkambha = 1,
        Priti,
        Ayushman,
        Saubhagya,
        Shobhana,
        Atiganda,
        Sukarma,
        Dhriti,
        Shula,
        Ganda,
        Vriddhi,
        Dhruva,
        Vyaghata,
        Harshana,
        Vajra,
        Siddhi,
        Vyatipata,
        Variyan,
        Parigha,
        Shiva,
        Siddha,
        Sadhya,
        Shubha,
        Shukla,
        Brahma,
        Indra,
        Vaidhriti
    }
}
