/*
 * Names each tithi by the ordinal a Moon–Sun elongation maps to: the fifteen Shukla ones run up to
 * 180 degrees and the fifteen Krishna ones beyond.
 */
namespace Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration
{
    /// <summary>
    /// The thirty tithis, numbered from 1; tithi n ends at 12·n degrees of Moon–Sun elongation.
    /// </summary>
    public enum TiThiName
    {
        ShuklaPratipada = 1,
        ShuklaDvitiya,
        ShuklaTritiya,
        ShuklaChaturti,
        ShuklaPanchami,
        ShuklaShashti,
        ShuklaSaptami,
        ShuklaAshtami,
        ShuklaNavami,
        ShuklaDasami,
        ShuklaEkadasi,
        ShuklaDvadasi,
        ShuklaTrayodasi,
        ShuklaChaturdasi,
        /// <summary>
        /// Fifteen ends at 180 degrees, so an elongation of 179.9 gives floor(179.9 / 12) + 1 = 15.
        /// </summary>
        Paurnami,
        KrishnaPratipada,
        KrishnaDvitiya,
        KrishnaTritiya,
        KrishnaChaturti,
        KrishnaPanchami,
        KrishnaShashti,
        KrishnaSaptami,
        KrishnaAshtami,
        KrishnaNavami,
        KrishnaDasami,
        KrishnaEkadasi,
        KrishnaDvadasi,
        KrishnaTrayodasi,
        KrishnaChaturdasi,
        /// <summary>
        /// Thirty closes the circle, and 359.9 degrees gives 30.
        /// </summary>
        Amavasya
    }
}
