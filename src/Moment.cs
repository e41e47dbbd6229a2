using System;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Moment
    /// </summary>
    public class Moment
    {
        private DateTime dt;

        /// <summary>
        /// Time
        /// </summary>
        public double Time { get { return dt.TimeOfDay.TotalHours; } }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datetime">DateTime</param>
        public Moment(DateTime datetime)
        {
            dt = datetime;
        }

        /// <summary>
        /// Day
        /// </summary>
        public int Day { get { return dt.Day; } }
        /// <summary>
        /// Month
        /// </summary>
        public int Month { get { return dt.Month; } }
        /// <summary>
        /// Year
        /// </summary>
        public int Year { get { return dt.Year; } }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="year">int</param>
        /// <param name="month">int</param>
        /// <param name="day">int</param>
        /// <param name="time">double</param>
        public Moment(int year, int month, int day, double time)
        {
            // A time of 24 hours or more rolls over to the following day.
            dt = new DateTime(year, month, day);
            dt = dt.AddHours(time);
        }
        /// <summary>
        /// constructor takes in universal time and return local time
        /// </summary>
        /// <param name="julianDayUniversalTime">julianDayUniversalTime</param>
        /// <param name="horo">Horoscope</param>
        public Moment(double julianDayUniversalTime, Horoscope horo)
        {
            double timeOfDay = 0; int year = 0, month = 0, day = 0;
            julianDayUniversalTime += horo.BirthInformations.TimeZone.TimeToDouble() / 24;
            Sweph.swe_revjul(julianDayUniversalTime, ref year, ref month, ref day, ref timeOfDay);
            // Keeps the birth date and uses only the converted time of day, so a local time that
            // crosses midnight stays on the birth date.
            dt = new DateTime(horo.BirthInformations.BirthTime.Year, horo.BirthInformations.BirthTime.Month, horo.BirthInformations.BirthTime.Day);
            dt = dt.AddHours(timeOfDay);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="year">int</param>
        /// <param name="month">int</param>
        /// <param name="day">int</param>
        /// <param name="hour">int</param>
        /// <param name="minute">int</param>
        /// <param name="second">int</param>
        public Moment(int year, int month, int day, int hour, int minute, int second)
        {
            dt = new DateTime(year, month, day, hour, minute, second);           
        }

        /// <summary>
        /// consturctor
        /// </summary>
        /// <param name="datetime">Moment</param>
        /// <param name="hms">double</param>
        public Moment(Moment datetime, double hms)
        {
            // Only the date is kept from the given Moment. Its time of day is replaced by hms.
            dt = new DateTime(datetime.Year, datetime.Month, datetime.Day);
            dt = dt.AddHours(hms);
        }
         
        /// <summary>
        /// Get Universal time to Julian calender days
        /// </summary>
        public static double ToUniversalTime(Horoscope horo)
        {
            double julianDay = Sweph.swe_julday(horo.BirthInformations.BirthTime.Year, horo.BirthInformations.BirthTime.Month, horo.BirthInformations.BirthTime.Day, horo.BirthInformations.BirthTime.Time);
            // Converts local Julian day to UT by subtracting the timezone expressed in days.
            return julianDay - horo.BirthInformations.TimeZone.TimeToDouble() / 24;
        }

        /// <summary>
        /// converts time to decimal time
        /// </summary>
        /// <returns>double</returns>
        public double TimeToDouble()
        {
            return dt.TimeOfDay.TotalHours;
        }

        /// <summary>
        /// Get time in UTJD
        /// </summary>
        /// <returns>double</returns>
        public double ToUniversalTime()
        {
            // The stored time is passed as is, so the result is a Julian day in the same zone as
            // the Moment.
            return Sweph.swe_julday(Year, Month, Day, this.Time);
        }
        /// <summary>
        /// COmpares Moments
        /// </summary>
        public static bool CompareMoments(Moment m1, Moment m2)
        {
            // Returns true only when m1 is strictly earlier than m2.
            return DateTime.Compare(m1.dt, m2.dt) < 0;
        }

        /// <summary>
        /// Moment to string
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            return this.dt.ToString("dd MM yyyy HH:mm:ss");
        }
        /// <summary>
        /// converts moment to Formated Date Time
        /// </summary>
        /// <param name="m1">Moment</param>
        /// <returns>string</returns>
        public string MomentToFormatedDateTime(Moment m1)
        {
            // Uses the 12-hour clock with no AM/PM marker, unlike ToString, which uses 24-hour
            // time.
            return m1.dt.ToString("yyyy/MM/dd hh:mm:ss");
        }
        /// <summary>
        /// convert to short time
        /// </summary>
        public string ToShortTime()
        {
            return dt.ToString("HH:mm:ss");
        }

        /// <summary>
        /// converts to datetime
        /// </summary>
        /// <returns>DateTime</returns>
        public DateTime ToDateTime()
        {
            return dt;
        }
    }
}
