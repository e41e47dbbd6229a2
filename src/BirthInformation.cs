using System;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Birth Information for Horoscope
    /// </summary>
    public class BirthInformation
    {
        /// <summary>
        /// BirthTime 
        /// </summary>
        public Moment BirthTime { get; private set; }
        /// <summary>
        /// Altitude
        /// </summary>
        public double Altitude { get; private set; }

        /// <summary>
        /// Longitude of birth demographic
        /// </summary>
        public RenneniaTime Longitude { get; private set; }

        /// <summary>
        /// Latitude birth demographic
        /// </summary>
        public RenneniaTime Latitude { get; private set; }

        /// <summary>
        /// TimeZone
        /// </summary>
        public RenneniaTime TimeZone { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="timeOfBirth">Moment</param>
        /// <param name="latitude">RenneniaTime</param>
        /// <param name="longitude">RenneniaTime</param>
        /// <param name="timeZone">RenneniaTime</param>
        public BirthInformation(Moment timeOfBirth, RenneniaTime latitude, RenneniaTime longitude, RenneniaTime timeZone)
        {
            BirthTime = timeOfBirth;
            Longitude = longitude;
            Latitude = latitude;
            TimeZone = timeZone;
            // Altitude is always 0, so rise and set are computed at sea level.
            Altitude = 0;
        }

        /// <summary>
        /// convert degree to decimal
        /// </summary>
        /// <param name="position">position</param>
        /// <returns>double</returns>
        public static double DegreeToDecimal(string position)
        {
            // Expects a fixed layout of two-digit degrees, minutes and seconds at offsets 0, 3 and
            // 6. For example, "12:30:00" gives 12.5. A shorter string throws.
            double degree = System.Convert.ToDouble(position.Substring(0, 2));
            double minutes = System.Convert.ToInt32(position.Substring(3, 2));
            double seconds = System.Convert.ToInt32(position.Substring(6, 2));
            double decimalPlace = (degree + minutes / 60 + seconds / 3600);
            return decimalPlace;
        }

        /// <summary>
        /// True shortName
        /// </summary>
        /// <param name="planetName">string</param>
        /// <returns>string</returns>
        public static string ToPlanetShortName(string planetName)
        {
            switch (planetName)
            {
                case "Asc": return "Asc";
                case "Sun": return "Su";
                case "Moon": return "Mo";
                case "Mars": return "Ma";
                case "Mercury": return "Me";
                case "Jupiter": return "Ju";
                case "Venus": return "Ve";
                case "Saturn": return "Sa";
                case "Rahu": return "Ra";
                case "Ketu": return "Ke";
                // Unknown names return three spaces so that columns keep their width.
                default: return "   ";
            }
        }
    }
}
