/*
 * Helpers for basic chart values. NormalizeInc wraps an integer into an inclusive range. Two fixed
 * per-planet tables give the exaltation degree, with debilitation 180 degrees beyond it, and the
 * weekday ruler.
 */
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;

public class Basics
{
    public static int NormalizeInc(int lower, int upper, int x)
    {
        // r is the width of the inclusive range, and x steps by whole widths until it fits. For
        // lower 1 and upper 12, x = 14 becomes 2 and x = 0 becomes 12.
        int r = upper - lower + 1;
        while (x > upper)
        {
            x -= r;
        }
        while (x < lower)
        {
            x += r;
        }
        System.Diagnostics.Trace.Assert(x >= lower && x <= upper, "Basics.normalize failed");

        return x;
    }

    public static Rennenia.BusinessLogic.Astrology.Panchanga.LongitudeCalculations ExaltationDegree(PlanetName b)
    {
        // Any planet without a case, such as Rahu or Ketu, falls through with 0 degrees.
        double returnvalue = 0;
        switch (b)
        {
            case PlanetName.Sun: returnvalue = 10; break;
            case PlanetName.Moon: returnvalue = 33; break;
            case PlanetName.Mars: returnvalue = 298; break;
            case PlanetName.Mercury: returnvalue = 165; break;
            case PlanetName.Jupiter: returnvalue = 95; break;
            case PlanetName.Venus: returnvalue = 357; break;
            case PlanetName.Saturn: returnvalue = 200; break;
        }
        return new Rennenia.BusinessLogic.Astrology.Panchanga.LongitudeCalculations(returnvalue);
    }

    public static Rennenia.BusinessLogic.Astrology.Panchanga.LongitudeCalculations DebilitationDegree(PlanetName b)
    {
        // Sun, exalted at 10, gives 190.
        return ExaltationDegree(b).Add(180);
    }

    public static PlanetName WeekdayRuler(Weekday w)
    {
        switch (w)
        {
            case Weekday.Sunday: return PlanetName.Sun;
            case Weekday.Monday: return PlanetName.Moon;
            case Weekday.Tuesday: return PlanetName.Mars;
            case Weekday.Wednesday: return PlanetName.Mercury;
            case Weekday.Thursday: return PlanetName.Jupiter;
            case Weekday.Friday: return PlanetName.Venus;
            case Weekday.Saturday: return PlanetName.Saturn;
        }
        // Only reached for a value outside the seven cases.
        return PlanetName.Sun;
    }
}
