namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// An angle or a time of hours, minutes and seconds, held as decimal hours or degrees.
    /// Latitude north, longitude east and zones ahead of UTC are positive; for the others every
    /// part is negative.
    /// </summary>
    public class RenneniaTime
    {
        private readonly double _value;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hours">int</param>
        /// <param name="minutes">int</param>
        /// <param name="seconds">int</param>
        public RenneniaTime(int hours, int minutes, int seconds)
        {
            _value = hours + minutes / 60.0 + seconds / 3600.0;
        }

        /// <summary>
        /// Decimal hours or degrees
        /// </summary>
        public double TimeToDouble()
        {
            return _value;
        }
    }
}
