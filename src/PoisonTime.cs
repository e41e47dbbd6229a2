/*
 * Finds the start and end of one eighth of the birth day's daylight, chosen by the birth weekday.
 */
using System;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// PoinsonTime
    /// </summary>
    public class PoisonTime
    {
        private readonly Horoscope h;
        /// <summary>
        /// PoisonTimeStart
        /// </summary>
        public Moment PoisonTimeStart { get; internal set; }
        /// <summary>
        /// PoisonTimeEnd
        /// </summary>
        public Moment PoisonTimeEnd { get; internal set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="horoscope">horoscope</param>
        public PoisonTime(Horoscope horoscope)
        {
            h = horoscope;
            PopulatePoisonTime();
        }
        
        /// <summary>
        /// Populate PoiosonTime
        /// </summary>
        private void PopulatePoisonTime()
        {
            // Indexed by DayOfWeek, where Sunday is 0. A Sunday birth picks part 7 and uses
            // boundaries 7 and 8 of the nine that GetCuspGulika(8) returns, which is the last
            // eighth before sunset. A Monday birth picks part 1, boundaries 1 and 2.
            int[] dayPartSequence = new int[] { 7, 1, 6, 4, 5, 3, 2 };
            // The civil weekday of the birth date is used here, not Horoscope.WeekdayAstrological.
            DayOfWeek birthDayOfWeek = h.BirthInformations.BirthTime.ToDateTime().DayOfWeek;
            Moment[] cuspg = h.GetCuspGulika(8);
            PoisonTimeStart = cuspg[dayPartSequence[(int)birthDayOfWeek]];
            PoisonTimeEnd = cuspg[dayPartSequence[(int)birthDayOfWeek] + 1];
        }
    }
}
