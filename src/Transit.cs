using System;
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Searches for the moment at which a longitude (a body's, the Moon–Sun angle or the Sun plus
    /// Moon sum) reaches a given value. Times are UT Julian days.
    /// </summary>
    public class Transit
    {
        /// <summary>
        /// A longitude at ut; forward tells whether it grows with time.
        /// </summary>
        public delegate LongitudeCalculations ReturnLon(double ut, ref bool forward);

        /// <summary>
        /// Bisection stops once the interval is shorter than this, in days (about 0.1 ms).
        /// </summary>
        private const double Precision = 1e-9;

        /// <summary>
        /// Interval in days over which LinearSearch measures the rate of change.
        /// </summary>
        private const double RateStep = 0.01;

        private Horoscope Horo { get; set; }

        /// <summary>
        /// Body that GenericLongitude follows
        /// </summary>
        private PlanetName Body { get; set; }

        /// <summary>
        /// Longitude whose next arrival StartSearch finds
        /// </summary>
        public LongitudeCalculations TransitPoint { get; set; }

        public Transit(Horoscope horo) : this(horo, PlanetName.Sun)
        {
        }

        public Transit(Horoscope horo, PlanetName body)
        {
            Horo = horo;
            Body = body;
        }

        /// <summary>
        /// Moon minus Sun
        /// </summary>
        public LongitudeCalculations LongitudeOfTithi(double ut)
        {
            bool forward = true;
            return Longitude(PlanetName.Moon, ut, ref forward).Sub(Longitude(PlanetName.Sun, ut, ref forward));
        }

        public LongitudeCalculations LongitudeOfTithiDir(double ut, ref bool forward)
        {
            forward = true;
            return LongitudeOfTithi(ut);
        }

        /// <summary>
        /// Sun plus Moon
        /// </summary>
        public LongitudeCalculations LongitudeOfSunMoonYoga(double ut)
        {
            bool forward = true;
            return Longitude(PlanetName.Sun, ut, ref forward).Add(Longitude(PlanetName.Moon, ut, ref forward));
        }

        public LongitudeCalculations LongitudeOfSunMoonYogaDir(double ut, ref bool forward)
        {
            forward = true;
            return LongitudeOfSunMoonYoga(ut);
        }

        /// <summary>
        /// Sidereal longitude of this transit's body at ut
        /// </summary>
        public LongitudeCalculations GenericLongitude(double ut, ref bool forward)
        {
            return Longitude(Body, ut, ref forward);
        }

        private LongitudeCalculations Longitude(PlanetName body, double ut, ref bool forward)
        {
            double[] xx = new double[6];
            Sweph.ObtainLock(Horo);
            if (body == PlanetName.Lagna)
            {
                xx[0] = Sweph.swe_lagna(ut);
            }
            else
            {
                Sweph.swe_calc_ut(ut, SwephBody(body), 0, xx);
            }
            Sweph.ReleaseLock(Horo);
            forward = xx[3] >= 0;
            // Ketu lies opposite Rahu.
            return new LongitudeCalculations(body == PlanetName.Ketu ? xx[0] + 180 : xx[0]);
        }

        private int SwephBody(PlanetName body)
        {
            switch (body)
            {
                case PlanetName.Sun: return Sweph.SE_SUN;
                case PlanetName.Moon: return Sweph.SE_MOON;
                case PlanetName.Mars: return Sweph.SE_MARS;
                case PlanetName.Mercury: return Sweph.SE_MERCURY;
                case PlanetName.Jupiter: return Sweph.SE_JUPITER;
                case PlanetName.Venus: return Sweph.SE_VENUS;
                case PlanetName.Saturn: return Sweph.SE_SATURN;
                default:
                    return Horo.Settings.NodeType == NodesType.True ? Sweph.SE_TRUE_NODE : Sweph.SE_MEAN_NODE;
            }
        }

        /// <summary>
        /// Signed distance in degrees, -180 to 180, of func's longitude at ut past the target.
        /// </summary>
        internal static double Difference(double ut, LongitudeCalculations target, ReturnLon func)
        {
            bool forward = true;
            return Signed(func(ut, ref forward).Sub(target));
        }

        private static double Signed(LongitudeCalculations angle)
        {
            return angle.LongitudeValue > 180 ? angle.LongitudeValue - 360 : angle.LongitudeValue;
        }

        /// <summary>
        /// The moment in [start, end] at which func crosses the target, by bisection: the first
        /// moment found on the far side of the target from start, so that the longitude there has
        /// already passed it.
        /// </summary>
        public double LinearSearchBinary(double start, double end, LongitudeCalculations target, ReturnLon func)
        {
            bool startBefore = Difference(start, target, func) < 0;
            for (int i = 0; i < 64 && end - start > Precision; i++)
            {
                double middle = (start + end) / 2;
                if ((Difference(middle, target, func) < 0) == startBefore)
                    start = middle;
                else
                    end = middle;
            }
            return end;
        }

        /// <summary>
        /// The moment nearest to approxUt, before or after it, at which func reaches the target,
        /// whichever way the longitude moves: Newton steps on the measured rate, then bisection.
        /// </summary>
        public double LinearSearch(double approxUt, LongitudeCalculations target, ReturnLon func)
        {
            double ut = approxUt;
            bool forward = true;
            for (int i = 0; i < 50; i++)
            {
                double rate = Signed(func(ut + RateStep, ref forward).Sub(func(ut, ref forward))) / RateStep;
                if (rate == 0)
                    break;
                double step = -Difference(ut, target, func) / rate;
                ut += step;
                if (Math.Abs(step) < Precision)
                    break;
            }
            double width = Precision;
            while (width < 100 && (Difference(ut - width, target, func) < 0) == (Difference(ut + width, target, func) < 0))
            {
                width *= 2;
            }
            return LinearSearchBinary(ut - width, ut + width, target, func);
        }

        /// <summary>
        /// The moment of the body's next arrival at TransitPoint after the horoscope's moment
        /// </summary>
        public double StartSearch(PlanetName body)
        {
            bool forward = true;
            return new PlanetTransit(Horo).TransitSearch(body, Horo.UniversalTOBUTJD, true, TransitPoint,
                new LongitudeCalculations(0), ref forward);
        }
    }
}
