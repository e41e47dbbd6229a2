using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Finds a body's arrival at a longitude, following it through its retrograde loops.
    /// </summary>
    public class Retrogressions
    {
        /// <summary>
        /// The search walks a day at a time; no planet from the Sun to Saturn moves 90 degrees in
        /// a day, so a sign change of the distance within a step is a crossing, not a wrap.
        /// </summary>
        private const double Step = 1;

        /// <summary>
        /// Longest search, in days: past Saturn's whole orbit.
        /// </summary>
        private const int MaxSteps = 12000;

        private readonly Horoscope _horo;
        private readonly PlanetName _body;

        public Retrogressions(Horoscope horo, PlanetName body)
        {
            _horo = horo;
            _body = body;
        }

        /// <summary>
        /// The first moment after ut at which the body's longitude equals the target, moving
        /// either way
        /// </summary>
        public double FindClosestTransit(double ut, LongitudeCalculations target)
        {
            var transit = new Transit(_horo, _body);
            Transit.ReturnLon lon = transit.GenericLongitude;
            double startDifference = Transit.Difference(ut, target, lon);
            for (int i = 0; i < MaxSteps; i++)
            {
                double endDifference = Transit.Difference(ut + Step, target, lon);
                if (Transit.Crosses(startDifference, endDifference))
                {
                    return transit.LinearSearchBinary(ut, ut + Step, target, lon);
                }
                ut += Step;
                startDifference = endDifference;
            }
            return ut;
        }
    }
}
