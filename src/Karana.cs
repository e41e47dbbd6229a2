/*
 * Finds the karana in force at birth and the two that follow, each with its local end time. From a
 * Horoscope, the constructor builds a Transit and reads the tithi longitude at the UT birth
 * instant. It then derives the next two karana numbers and searches for each end time in turn,
 * each search starting where the previous karana ended. Numbered repeats are reported under their
 * base name. The KaranaName constructor only holds a number and performs no search.
 */
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Karana
    /// </summary>
    public class Karana
    {
        /// <summary>
        /// Karana name
        /// </summary>
        public KaranaName KaranaName { get; private set; }
        /// <summary>
        /// karan end time
        /// </summary>
        public Moment KaranaEnd { get; private set; }
        /// <summary>
        /// nextkarana name
        /// </summary>
        public KaranaName NextKaranaName { get; private set; }
        /// <summary>
        /// nextKarana end
        /// </summary>
        public Moment NextKaranaEnd { get; private set; }
        /// <summary>
        /// nexttoNext karana name
        /// </summary>
        public KaranaName NextToNextKaranaName { get; private set; }
        /// <summary>
        /// nextToNextKarana end
        /// </summary>
        public Moment NextToNextKaranaEnd { get; private set; }
        /// <summary>
        /// current Horo
        /// </summary>
        public Horoscope Horo { get; private set; }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="horo">Horoscope</param>
        public Karana(Horoscope horo)
        {
            // Horo must be set before GetKarana, which reads its birth instant and time zone.
            Horo = horo;
            GetKarana();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">KaranaName</param>
        public Karana(KaranaName value)
        {
            // Only holds a number for GetKarana; no Horoscope is attached and nothing is computed.
            KaranaName = value;
        }
        /// <summary>
        /// add karana
        /// </summary>
        /// <param name="karana">Karana</param>
        /// <param name="transit">transit</param>
        /// <param name="timeToCheck">timeToCheck</param>
        private PanchangaMomentInfo AddKarana(Karana karana, Transit transit, double timeToCheck)
        {
            // Karana n ends where the tithi longitude reaches 6 × n degrees. Karana 3 ends at 18,
            // and karana 60 ends at 360.
            double position = 6 * (int)karana.KaranaName;

            // LinearSearchBinary searches a one-day window starting at timeToCheck for the moment
            // the tithi longitude reaches that target.
            double universalTime = transit.LinearSearchBinary(timeToCheck, timeToCheck + 1, new LongitudeCalculations(position), transit.LongitudeOfTithiDir);

            // The search result is a UT Julian day; callers convert it to local time with
            // UtToMoment.
            return new PanchangaMomentInfo(universalTime, (int)karana.KaranaName);
        }
        /// <summary>
        /// Get Karana
        /// </summary>
        private void GetKarana()
        {
            Transit t = new Transit(Horo);
            // The karana is read from the tithi longitude at the UT birth instant.
            Karana karana = t.LongitudeOfTithi(Horo.UniversalTOBUTJD).ToKarana();
            // The next two karanas follow in the numbered order, 60 wrapping to 1.
            Karana nextKarana = new Karana((KaranaName)((int)karana.KaranaName % 60 + 1));
            Karana nextToNextKarana = new Karana((KaranaName)((int)nextKarana.KaranaName % 60 + 1));

            // Each search starts at the previous karana's end time, so the three end times come
            // out in sequence.
            PanchangaMomentInfo karanaEndTime = AddKarana(karana, t, Horo.UniversalTOBUTJD);
            // Names are reduced to their base form only after the search, because AddKarana needs
            // the numbered value to get the right target degree.
            KaranaName = this.ToBaseKaranaName(karana.KaranaName);
            KaranaEnd = Horo.UtToMoment(karanaEndTime.UniversalTime);
            PanchangaMomentInfo nextKaranaEndTime = AddKarana(nextKarana, t, karanaEndTime.UniversalTime);
            NextKaranaName = this.ToBaseKaranaName(nextKarana.KaranaName);
            NextKaranaEnd = Horo.UtToMoment(nextKaranaEndTime.UniversalTime);
            PanchangaMomentInfo nextToNextKaranaEndTime = AddKarana(nextToNextKarana, t, nextKaranaEndTime.UniversalTime);
            NextToNextKaranaName = this.ToBaseKaranaName(nextToNextKarana.KaranaName);
            NextToNextKaranaEnd = Horo.UtToMoment(nextToNextKaranaEndTime.UniversalTime);
        }
        /// <summary>
        /// get KaranaName
        /// </summary>
        /// <param name="kName">KaranaName</param>
        /// <returns>KaranaName</returns>
        private KaranaName ToBaseKaranaName(KaranaName kName)
        {
            // The numbered names of each repeating karana collapse to one base name; every other
            // value is returned unchanged.
            switch (kName)
            {
                case KaranaName.Balava1:
                case KaranaName.Balava2:
                case KaranaName.Balava3:
                case KaranaName.Balava4:
                case KaranaName.Balava5:
                case KaranaName.Balava6:
                case KaranaName.Balava7:
                case KaranaName.Balava8:
                    return KaranaName.Balava;
                case KaranaName.Bava1:
                case KaranaName.Bava2:
                case KaranaName.Bava3:
                case KaranaName.Bava4:
                case KaranaName.Bava5:
                case KaranaName.Bava6:
                case KaranaName.Bava7:
                case KaranaName.Bava8:
                    return KaranaName.Bava;
                case KaranaName.Garija1:
                case KaranaName.Garija2:
                case KaranaName.Garija3:
                case KaranaName.Garija4:
                case KaranaName.Garija5:
                case KaranaName.Garija6:
                case KaranaName.Garija7:
                case KaranaName.Garija8:
                    return KaranaName.Garija;
                case KaranaName.Kaulava1:
                case KaranaName.Kaulava2:
                case KaranaName.Kaulava3:
                case KaranaName.Kaulava4:
                case KaranaName.Kaulava5:
                case KaranaName.Kaulava6:
                case KaranaName.Kaulava7:
                case KaranaName.Kaulava8:
                    return KaranaName.Kaulava;
                case KaranaName.Taitula1:
                case KaranaName.Taitula2:
                case KaranaName.Taitula3:
                case KaranaName.Taitula4:
                case KaranaName.Taitula5:
                case KaranaName.Taitula6:
                case KaranaName.Taitula7:
                case KaranaName.Taitula8:
                    return KaranaName.Taitula;
                case KaranaName.Vanija1:
                case KaranaName.Vanija2:
                case KaranaName.Vanija3:
                case KaranaName.Vanija4:
                case KaranaName.Vanija5:
                case KaranaName.Vanija6:
                case KaranaName.Vanija7:
                case KaranaName.Vanija8:
                    return KaranaName.Vanija;
                case KaranaName.Vishti1:
                case KaranaName.Vishti2:
                case KaranaName.Vishti3:
                case KaranaName.Vishti4:
                case KaranaName.Vishti5:
                case KaranaName.Vishti6:
                case KaranaName.Vishti7:
                case KaranaName.Vishti8:
                    return KaranaName.Vishti;
                default:
                    return kName;
            }
        }
    }
}
