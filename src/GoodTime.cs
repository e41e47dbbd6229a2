/*
 * Takes the span between two consecutive moments returned by GetCuspGulika(8), chosen by the birth
 * weekday, and fills it in during construction.
 */
using System;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    public class GoodTime
    {
        private readonly Horoscope h;
        public Moment GoodTimeStart { get; internal set; }
        public Moment GoodTimeEnd { get; internal set; }

        public GoodTime(Horoscope horoscope)
        {
            h = horoscope;
            PopulateGoodTime();
        }

        public void PopulateGoodTime()
        {
            // The weekday index is reversed: Sunday (0) selects moments 6 and 7, and Saturday (6)
            // selects moments 0 and 1.
            int[] timearray = { 6, 5, 4, 3, 2, 1, 0 };
            Moment[] moment = h.GetCuspGulika(8);
            DayOfWeek weekDay = h.BirthInformations.BirthTime.ToDateTime().DayOfWeek;
            GoodTimeStart = moment[timearray[(int)weekDay]];
            GoodTimeEnd = moment[timearray[(int)weekDay] + 1];
        }
    }
}
