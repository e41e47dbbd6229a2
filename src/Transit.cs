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
        /// LinearSearch steps half a day at a time, up to the nodes' whole cycle of 6798 days on
        /// either side.
        /// </summary>
        private const double SearchStep = 0.5;
        private const int MaxSearchSteps = 13600;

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
        /// whichever way the longitude moves: steps of half a day outward from approxUt on both
        /// sides until one holds a crossing, then bisection. The longitude must move less than 90
        /// degrees in half a day, as every body but the ascendant does.
        /// </summary>
        public double LinearSearch(double approxUt, LongitudeCalculations target, ReturnLon func)
        {
            double earlier = Difference(approxUt, target, func);
            double later = earlier;
            for (int i = 1; i <= MaxSearchSteps; i++)
            {
                double afterStep = Difference(approxUt + i * SearchStep, target, func);
                if (Crosses(later, afterStep))
                    return LinearSearchBinary(approxUt + (i - 1) * SearchStep, approxUt + i * SearchStep, target, func);
                double beforeStep = Difference(approxUt - i * SearchStep, target, func);
                if (Crosses(beforeStep, earlier))
                    return LinearSearchBinary(approxUt - i * SearchStep, approxUt - (i - 1) * SearchStep, target, func);
                later = afterStep;
                earlier = beforeStep;
            }
            return approxUt;
        }

        /// <summary>
        /// Whether the distance past the target changes sign between two nearby moments: a
        /// crossing of the target, not of the opposite point, where the distance jumps by 360.
        /// </summary>
        internal static bool Crosses(double from, double to)
        {
            return (from < 0) != (to < 0) && Math.Abs(to - from) < 90;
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
