/*
 * Reads a birth date, time and place from the command line, casts one Horoscope from them and
 * prints what each calculator derives from that chart: chart rows with star and sub lords, tithi,
 * karana, yoga, hora, good and poison spans, dasha periods, Shad Bala strengths and sign entries.
 * Every calculator takes the same Horoscope, and only the chart rows use the database session. A
 * malformed argument list prints the usage text to standard error and returns 2; a full run
 * returns 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rennenia.BusinessLogic.Astrology.Panchanga;
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;
using Rennenia.Data.DataAccess;

/// <summary>
/// Casts a horoscope for a birth date, time and place and prints what the library computes.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        DateTime birth;
        RenneniaTime latitude, longitude, timeZone;
        // The assignments sit inside the condition so that, past the if, every operand has been
        // evaluated and the compiler treats all four values as set; the first failure
        // short-circuits to the usage text.
        if (args.Length != 5
            || !DateTime.TryParseExact(args[0] + " " + args[1], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out birth)
            || (latitude = ParseAngle(args[2])) == null || (longitude = ParseAngle(args[3])) == null
            || (timeZone = ParseAngle(args[4])) == null)
        {
            Console.Error.WriteLine("usage: Example yyyy-MM-dd HH:mm:ss latitude longitude timezone");
            Console.Error.WriteLine("  angles and the zone as [-]D:M:S, north, east and ahead of UTC positive");
            Console.Error.WriteLine("  e.g. Example 1990-05-15 10:30:00 12:58:00 77:35:00 05:30:00");
            return 2;
        }

        // The Moment holds the local clock time as parsed, and the zone travels separately in
        // BirthInformation.
        var moment = new Moment(birth.Year, birth.Month, birth.Day, birth.Hour, birth.Minute, birth.Second);
        var h = new Horoscope(new BirthInformation(moment, latitude, longitude, timeZone));
        var session = new FluentDataProvider().GetAstroEngineSession(new List<string> { "TransitReportMap", "ZodiacLordMap" });

        Console.WriteLine("Chart: body, position, nakshatra, pada, star lord, sub lord");
        // Rows arrive in PlanetName order with the ascendant last, and an R marks a body moving
        // backward.
        foreach (ChartInformations row in new ChartInformations(h, session).GetChartPlanetaryPositions())
            Console.WriteLine("  {0,-8} {1} {2,-16} {3} {4,-8} {5,-8} {6}", row.PlanetName, row.HousePosition, row.NakshatraName,
                row.NakshatraPada, row.LordName, row.SubLordName, row.Retro ? "R" : "");

        var tithi = new Tithi(h);
        Console.WriteLine("Tithi:  {0} ({1}) until {2}, then {3} until {4}", tithi.TithiName, Tithi.TithisPhase(tithi.TithiName),
            tithi.TithiEnd, tithi.NextTithiName, tithi.NextTithiEnd);
        var karana = new Karana(h);
        Console.WriteLine("Karana: {0} until {1}, then {2} until {3}", karana.KaranaName, karana.KaranaEnd, karana.NextKaranaName, karana.NextKaranaEnd);
        var yoga = new Yoga(h);
        Console.WriteLine("Yoga:   {0} until {1}, then {2} until {3}; DinYoga {4}", yoga.YogaName, yoga.YogaEnd, yoga.NextYogaName,
            yoga.NextYogaEnd, yoga.DinYoga);
        foreach (Hora hora in new Hora(h).GetCurrentHora())
            Console.WriteLine("Hora:   {0} from {1} to {2}", hora.HoraName, hora.HoraStartTime, hora.HoraEndTime);
        var good = new GoodTime(h);
        var poison = new PoisonTime(h);
        Console.WriteLine("Good time {0} to {1}; poison time {2} to {3}", good.GoodTimeStart, good.GoodTimeEnd,
            poison.PoisonTimeStart, poison.PoisonTimeEnd);
        Console.WriteLine("MC detail: " + new MCDetail(h).GetMcDetails());

        Console.WriteLine("Vimshottari dasha:");
        // Blank entries are dropped before the first five dasha periods are taken.
        var dasha = new Vimshottari(h.GetPosition(PlanetName.Moon).LongitudeCalculations.LongitudeValue, birth.Year, birth.Month, birth.Day);
        foreach (string period in dasha.GetDashaString().Where(p => p != "").Take(5))
            Console.WriteLine("  " + period);

        var shadBala = new ShadBala(h);
        double[] positional = shadBala.TotalPositionalStrength();
        double[] dig = shadBala.TotalDigBala();
        double[] kala = shadBala.TotalKalaBalaTillHora();
        Console.WriteLine("Shad Bala: positional, directional, temporal");
        // The arrays are indexed by PlanetName, and the first seven values are the bodies before
        // the two nodes.
        for (int i = 0; i < 7; i++)
            Console.WriteLine("  {0,-8} {1,7:F2} {2,7:F2} {3,7:F2}", (PlanetName)i, positional[i], dig[i], kala[i]);

        Console.WriteLine("Next sign entries:");
        foreach (PlanetTransit transit in new PlanetTransit(h).GetPlanetTransit())
            Console.WriteLine("  {0,-8} {1} at {2}", transit.TransitPlanet, transit.TransitHouse, transit.TransitTime);

        Console.WriteLine("The Moon's signs in the week from birth:");
        // The listing runs seven days from the local birth time, and its first span starts at the
        // birth moment itself.
        var week = new Moment(birth.AddDays(7));
        foreach (PlanetTransit span in new PlanetTransit(h).CalculateNoOfPlanetTransit(PlanetName.Moon, moment, week))
            Console.WriteLine("  {0} from {1} to {2}", span.TransitHouse, span.TransitTime, span.EndTransitTime);

        // The code counts signs to Saturn's sign at the time of the run, so this line changes with
        // the day it runs.
        Console.WriteLine("Saturn's transit code from the natal Moon: " + new PlanetTransit(h).FindCurrentPlanetCode(PlanetName.Saturn, h));
        return 0;
    }

    /// <summary>
    /// "[-]D:M:S" as a RenneniaTime, or null when malformed
    /// </summary>
    private static RenneniaTime ParseAngle(string text)
    {
        // A leading minus applies to all three fields, so "-0:30:00" becomes (0, -30, 0) and still
        // reads as half a degree west or south; NumberStyles.None then rejects any further sign,
        // space or decimal point.
        int sign = text.StartsWith("-") ? -1 : 1;
        string[] parts = text.TrimStart('-').Split(':');
        int[] values = new int[3];
        if (parts.Length != 3)
            return null;
        for (int i = 0; i < 3; i++)
            if (!int.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out values[i]))
                return null;
        return new RenneniaTime(sign * values[0], sign * values[1], sign * values[2]);
    }
}
