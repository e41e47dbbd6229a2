/*
 * Turns a Moon longitude in degrees and a birth date into a Vimshottari dasha table of 81 strings.
 * The constructor works out four values in turn, each helper reading fields set before it: the
 * nakshatra lord, the birth date as a decimal year, the years left of that lord's period, and a
 * birth sub lord. It then builds the table. GetYMD and DealWithDates turn decimal years back into
 * calendar text.
 */
using System;
using System.Globalization;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Vimsatthari Dasa System
    /// </summary>
    public class Vimshottari
    {
        #region Variables and Fields

        /// <summary>
        /// One nakshatra is 360/27 degrees. This value is slightly under 40/3, so the 27 spans end
        /// just short of 360.
        /// </summary>
        private const double nakLength = 13.3333333333;
        /// <summary>
        /// Years per lord, indexed like Lords. They sum to 120, so the nine sub periods of
        /// Periods[d] * Periods[a] / 120 add up to the major period.
        /// </summary>
        private static readonly double[] Periods = new[] { 6d, 10d, 7d, 18d, 16d, 19d, 17d, 7d, 20d };
        private static readonly string[] Lords = new[] { "Su", "Mo", "Ma", "Ra", "Ju", "Sa", "Me", "Ke", "Ve" };
        private readonly double _mlongit;
        private readonly int _lordName;
        private readonly double _lordPeriod;
        private readonly int _year;
        private readonly int _month;
        private readonly int _date;
        private readonly double _birth;
        private readonly double _remainder;
        /// <summary>
        /// RunDashas replaces this with a new array on each call.
        /// </summary>
        private string[] _vimD;
        private readonly string _birthSl;
        private readonly GregorianCalendar _cal;
        private readonly DateTime _dt;
        private GregorianCalendar _tempCal;
        #endregion

        /// <summary>
        /// Constructor with Parameters
        /// </summary>
        /// <param name="mlong"></param>
        /// <param name="yer"></param>
        /// <param name="mon"></param>
        /// <param name="day"></param>
        public Vimshottari(double mlong, int yer, int mon, int day)
        {
            _mlongit = mlong;
            _year = yer;
            _month = mon;
            _date = day;

            _cal = new GregorianCalendar();
            _dt = _cal.ToDateTime(_year, _month, _date, 0, 0, 0, 0);

            // GetBalance reads _lordPeriod and GetBirthSubLord reads _lordName, so these
            // assignments must stay in this order.
            _lordName = DashaLordIndex(_mlongit);
            _lordPeriod = Periods[_lordName];
            _birth = GetDecimalY();
            _remainder = GetBalance();
            _birthSl = GetBirthSubLord(_mlongit);
            _vimD = GetDashaString();
        }

        /// <summary>
        /// Fills slots 0 to 80 with nine sub periods for each of nine major periods, starting at
        /// the birth lord. Each major period begins with its own sub period. Sub periods that start
        /// before birth are blanked, and slot 0 then holds the major lord, the birth sub lord and
        /// the birth date.
        /// </summary>
        private string[] RunDashas()
        {
            int dLord = _lordName;
            int aLord = dLord;
            _vimD = new string[81];
            int startLevel;
            int adlLevel;
            int ic = 0;
            double diffPeriod = 0;

            // This is the start of the birth major period, which lies before birth: birth plus
            // balance minus the full period. With birth 2001.164, balance 1.75 and Ke's 7 years,
            // it is 1995.914.
            double temp = _birth + _remainder - _lordPeriod;
            for (startLevel = 0; startLevel <= 8; startLevel++)
            {
                for (adlLevel = 0; adlLevel <= 8; adlLevel++)
                {
                    // diffPeriod is the previous sub period's length, and it is 0 on the first
                    // pass. For example, Ke under Ke lasts 7 * 7 / 120 = 0.408 years.
                    temp += diffPeriod;
                    string tempvim = GetYMD(temp);

                    string vimLord = Lords[dLord];
                    string vimAntLord = Lords[aLord];

                    // The birth entry uses the input's unpadded month/day/year, while other
                    // entries carry the date and time text from DealWithDates.
                    string tvim = _month + "/" + _date + "/" + _year;
                    // Only the first major period can reach this branch, because temp starts no
                    // later than _birth and only grows.
                    if (temp < _birth)
                    {
                        _vimD[ic] = "";
                        _vimD[0] = vimLord + "/" + _birthSl + ": " + tvim;
                    }
                    else
                    {
                        _vimD[ic] = vimLord + "/" + vimAntLord + ": " + tempvim;
                    }
                    diffPeriod = (Periods[dLord] * Periods[aLord]) / (120.0);
                    aLord++;
                    ic++;
                    if (aLord >= 9)
                    {
                        // The index rises by one at a time, so it only reaches 9 here and wraps to
                        // 0.
                        aLord = 9 - aLord;
                    }
                }
                dLord++;
                if (dLord >= 9)
                {
                    dLord = 9 - dLord;
                }
                // Each major period's sub periods start with its own lord.
                aLord = dLord;
            }
            return _vimD;
        }

        /// <summary>
        /// Takes the degrees left in the nakshatra, converts them to arc minutes as a share of its
        /// 800 minutes, and multiplies by the lord's years. Longitude 5.0 under Ke gives 8.333
        /// degrees, then 500 minutes, then 500 * 7 / 800 = 4.375 years.
        /// </summary>
        private double GetBalance()
        {
            double bal = _mlongit % nakLength;
            bal = nakLength - bal;
            bal *= 60;
            return (bal * _lordPeriod) / 800.0;
        }


        /// <summary>
        /// Day 1 counts as 1/365, not 0, so 1 March 2001 (day 60) gives 2001.164.
        /// </summary>
        private double GetDecimalY()
        {
            int doy = _cal.GetDayOfYear(_dt);
            double addY;
            if (DateTime.IsLeapYear(_year))
                addY = doy / 366.0;
            else
                addY = doy / 365.0;

            return _year + addY;
        }

        /// <summary>
        /// Multiplies the fraction by the year's length, rounds up to a day, then subtracts month
        /// lengths until the day fits. For example, 0.164 * 365 = 59.86 becomes day 60, and less 31
        /// and 28 leaves March 1. A zero fraction gives day 0, which DealWithDates lifts to 1.
        /// </summary>
        private string GetYMD(double yr)
        {
            int whole;
            double frac;
            int day;
            double r;
            int mm;
            int[] monthLength = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

            whole = (int)yr;
            frac = (yr) - whole;

            bool leapYear = DateTime.IsLeapYear(whole);
            if (leapYear)
            {
                r = frac * 366;
            }
            else
            {
                r = frac * 365;
            }
            if (r > (int)r)
                day = (int)r + 1;
            else
                day = (int)r;

            for (mm = 0; mm < 12; mm++)
            {
                int left = monthLength[mm];
                if (leapYear && mm == 1)
                    left++;
                if (day <= left)
                    break;
                day -= left;
            }
            int month = mm + 1;

            return DealWithDates(whole, month, day);
        }

        /// <summary>
        /// Adding 7 modulo 9 maps nakshatra 0 to Ke, 1 to Ve and 2 to Su. A longitude outside 0 to
        /// 360 matches no nakshatra, leaves the counter at 27, and also yields Ke.
        /// </summary>
        private int DashaLordIndex(double lon)
        {

            double nakName;
            for (nakName = 0; nakName <= 26; nakName++)
            {
                if (nakName * nakLength <= lon && lon < (nakName + 1) * nakLength)
                    break;
            }
            return (int)((nakName + 7) % 9);
        }

        /// <summary>
        /// Counts ninths of the nakshatra, 1.48148 degrees each, on from its lord. For example, 5.0
        /// degrees under Ke falls in part 3, and 7 + 3 wraps to 1, which is Mo. If no part matches,
        /// the offset stays 0 and the sub lord is the nakshatra lord.
        /// </summary>
        private string GetBirthSubLord(double lon)
        {
            int newLord = 0;
            int dLord = _lordName;
            lon %= nakLength;
            double nakName;
            for (nakName = 0; nakName <= 8; nakName++)
            {
                if (nakName * 1.48148148148 <= lon && lon < (nakName + 1) * 1.48148148148)
                {
                    newLord = (int)nakName;
                    break;
                }
            }

            newLord = dLord + newLord;
            if (newLord >= 9)
                newLord -= 9;
            return Lords[newLord];

        }

        /// <summary>
        /// Rolls an overflowing day into the next month, using February's real length for that year
        /// and 30 or 31 for other months. It lifts a day of 0 or less to 1, then formats with the
        /// invariant culture as MM/dd/yyyy 00:00:00.
        /// </summary>
        private string DealWithDates(int year, int month, int date)
        {
            if (month > 12)
            {
                year++;
                month -= 12;
            }
            if (month == 2 && date > DateTime.DaysInMonth(year, 2))
            {
                month++;
                date -= DateTime.DaysInMonth(year, 2);
            }
            else
                switch (month)
                {
                    case 4:
                    case 6:
                    case 9:
                    case 11:
                        if (date > 30)
                        {
                            month++;
                            date -= 30;
                        }
                        break;

                    default:
                        switch (month)
                        {
                            case 1:
                            case 3:
                            case 5:
                            case 7:
                            case 8:
                            case 10:
                            case 12:
                                if (date > 31)
                                {
                                    month++;
                                    date -= 31;
                                }
                                break;
                        }
                        break;
                }

            if (date <= 0)
                date = 1;

            _tempCal = new GregorianCalendar();
            return _tempCal.ToDateTime(year, month, date, 0, 0, 0, 0).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Runs Vimshotari Dasha
        /// </summary>
        /// <returns></returns>
        public string[] GetDashaString()
        {
            // Each call rebuilds the table into a new array, stores it in _vimD and returns that
            // array.
            return RunDashas();
        }
    }
}
