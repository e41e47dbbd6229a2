using System;
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// A sidereal longitude in degrees, always kept in [0, 360).
    /// </summary>
    public class LongitudeCalculations
    {
        private double _longitudeValue;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="longitudeValue">degrees, wrapped into [0, 360)</param>
        public LongitudeCalculations(double longitudeValue)
        {
            LongitudeValue = longitudeValue;
        }

        /// <summary>
        /// Longitude in degrees, 0 &lt;= value &lt; 360
        /// </summary>
        public double LongitudeValue
        {
            get { return _longitudeValue; }
            set
            {
                value = PlanetPosition.NormalizeExcLower(0, 360, value);
                // Adding 360 to a tiny negative value can round up to 360 itself.
                _longitudeValue = value < 360 ? value : 0;
            }
        }

        public LongitudeCalculations Add(double degrees)
        {
            return new LongitudeCalculations(LongitudeValue + degrees);
        }

        public LongitudeCalculations Add(LongitudeCalculations other)
        {
            return Add(other.LongitudeValue);
        }

        public LongitudeCalculations Sub(double degrees)
        {
            return new LongitudeCalculations(LongitudeValue - degrees);
        }

        public LongitudeCalculations Sub(LongitudeCalculations other)
        {
            return Sub(other.LongitudeValue);
        }

        /// <summary>
        /// Degrees within the sign, 0 &lt;= offset &lt; 30
        /// </summary>
        public double ToZodiacHouseOffset()
        {
            return LongitudeValue % 30;
        }

        /// <summary>
        /// Longitude of the start of the sign: (sign - 1) * 30
        /// </summary>
        public double ToZodiacHouseBase()
        {
            return LongitudeValue - ToZodiacHouseOffset();
        }

        public ZodiacHouse ToZodiacHouse()
        {
            return new ZodiacHouse((ZodiacName)((int)Math.Round(ToZodiacHouseBase() / 30) + 1));
        }

        /// <summary>
        /// Which of n equal parts of the sign holds the longitude, 1 to n
        /// </summary>
        public int PartOfZodiacHouse(int n)
        {
            return Math.Min(n, (int)(ToZodiacHouseOffset() / (30.0 / n)) + 1);
        }

        public NakshatraNames ToNakshatra()
        {
            return (NakshatraNames)SpanNumber(360.0 / 27, 27);
        }

        /// <summary>
        /// Quarter of the nakshatra, 1 to 4, of 3°20′ each
        /// </summary>
        public int ToNakshatraPada()
        {
            return (SpanNumber(360.0 / 108, 108) - 1) % 4 + 1;
        }

        public Tithi ToTithi()
        {
            return new Tithi((TiThiName)SpanNumber(12, 30));
        }

        public Karana ToKarana()
        {
            return new Karana((KaranaName)SpanNumber(6, 60));
        }

        public Yoga ToSunMoonYoga()
        {
            return new Yoga((YogaName)SpanNumber(360.0 / 27, 27));
        }

        /// <summary>
        /// Number from 1 of the span of the given width that holds the longitude.
        /// </summary>
        private int SpanNumber(double width, int count)
        {
            return Math.Min(count, (int)(LongitudeValue / width) + 1);
        }

        /// <summary>
        /// Degrees, minutes and seconds within the sign, seconds cut
        /// </summary>
        private int[] DegreeMinuteSecond()
        {
            int seconds = (int)(ToZodiacHouseOffset() * 3600);
            return new int[] { seconds / 3600, seconds / 60 % 60, seconds % 60 };
        }

        /// <summary>
        /// Degrees, minutes and seconds within the sign as two-digit fields: "123000" for 12°30′00″
        /// </summary>
        public string DecimalToDegree()
        {
            int[] dms = DegreeMinuteSecond();
            return string.Format("{0:00}{1:00}{2:00}", dms[0], dms[1], dms[2]);
        }

        /// <summary>
        /// Sign and position within it: "Tau 12:30:00"
        /// </summary>
        public override string ToString()
        {
            int[] dms = DegreeMinuteSecond();
            return string.Format("{0} {1:00}:{2:00}:{3:00}", ToZodiacHouse(), dms[0], dms[1], dms[2]);
        }
    }
}
