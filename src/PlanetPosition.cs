using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// This class represents the position of a planet and stores its Longitude value
    /// </summary>
    public class PlanetPosition
    {
        #region Getters    
        public Enumeration.PlanetName PlanetPlanetName { get; private set; }

        public Enumeration.PlanetType PlanetTypes { get; private set; }

        private Horoscope Horoscope { get; set; }

        public string OtherString { get; internal set; }

        /// <summary>
        /// Longitude of the Planet in SID system.
        /// </summary>
        public LongitudeCalculations LongitudeCalculations { get; private set; }

        /// <summary>
        /// Speed of the planet at longitude calculation point.
        /// </summary>
        public double SpeedLongitude { get; private set; }
        #endregion

        #region Constructor  

        public PlanetPosition(Horoscope horo, Enumeration.PlanetName planetName, Enumeration.PlanetType planetType, LongitudeCalculations longitudeCalc, double speedLongitude)
        {
            this.LongitudeCalculations = longitudeCalc;
            SpeedLongitude = speedLongitude;
            PlanetPlanetName = planetName;
            PlanetTypes = planetType;
            Horoscope = horo;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Normalize a value that should not exceed a given range.
        /// For example in PartOfZodiacHouse, values that might be 0 or 11 get mapped to 1 and 12.
        /// NOTE: This is specifically for INCLUSIVE bounds!
        /// </summary>
        /// <param name="lower">Lower bound (inclusive)</param>
        /// <param name="upper">Upper bound (inclusive)</param>
        /// <param name="longitudeValue">Value to normalize</param>
        /// <returns>value normalized to be within bounds</returns>
        public static int NormalizeInc(int lower, int upper, int longitudeValue)
        {
            // Convert these to an exclusive comparison.
            int range = upper - lower + 1;

            // Inclusive wrap: with lower 1 and upper 12 (range 12), 0 becomes 12 and 13 becomes 1.
            // Upper must not be below lower, or the loops never end.
            while (longitudeValue > upper)
            {
                longitudeValue -= range;
            }
            while (longitudeValue < lower)
            {
                longitudeValue += range;
            }

            Trace.Assert(longitudeValue >= lower && longitudeValue <= upper, "PlanetPosition.Normalize failed");
            return longitudeValue;
        }

        /// <summary>
        /// Normalize a value that should not exceed a given range.
        /// For example in PartOfZodiacHouse, values that might be 0 or 11 get mapped to 1 and 12.
        /// NOTE: This is specifically for EXCLUSIVE bounds! If lower = 0, 0.0 will be mapped to lower
        /// and 30.0 will be mapped to upper.
        /// </summary>
        /// <param name="lower">Lower bound (exclusive)</param>
        /// <param name="upper">Upper bound (exclusive)</param>
        /// <param name="longitudeValue">Value to normalize</param>
        /// <returns>value normalized to be within bounds</returns>
        public static double NormalizeExc(double lower, double upper, double longitudeValue)
        {
            double range = upper - lower;
            
            // Result lies in (lower, upper]: with 0 and 30, 0.0 becomes 30.0, 30.0 stays 30.0 and
            // 31.0 becomes 1.0. Upper must exceed lower, or with a zero range the loops never end.
            while (longitudeValue > upper)
            {
                longitudeValue -= range;
            }
            while (longitudeValue <= lower)
            {
                longitudeValue += range;
            }

            Trace.Assert(longitudeValue >= lower && longitudeValue <= upper, "PlanetPosition.Normalize failed");
            return longitudeValue;
        }

        /// <summary>
        /// Normalize a value that should not exceed a given range.
        /// For example in PartOfZodiacHouse, values that might be 0 or 11 get mapped to 1 and 12.
        /// NOTE: This is specifically for lower EXCLUSIVE bounds!
        /// </summary>
        /// <param name="lower">Lower bound (exclusive)</param>
        /// <param name="upper">Upper bound (exclusive)</param>
        /// <param name="longitudeValue">Value to normalize</param>
        /// <returns>value normalized to be within bounds</returns>
        public static double NormalizeExcLower(double lower, double upper, double longitudeValue)
        {
            double range = upper - lower;

            // Result lies in [lower, upper): with 0 and 360, 360.0 becomes 0.0 and -10.0 becomes
            // 350.0.
            while (longitudeValue >= upper)
            {
                longitudeValue -= range;
            }
            while (longitudeValue < lower)
            {
                longitudeValue += range;
            }

            // Trace.Assert only reports through the Trace listeners; the value is returned either
            // way.
            Trace.Assert(longitudeValue >= lower && longitudeValue <= upper, "PlanetPosition.Normalize failed");
            return longitudeValue;
        }

        /// <summary>
        /// Any value outside the seven days falls back to the Sun.
        /// </summary>
        public static Enumeration.PlanetName WeekdayRuler(Enumeration.Weekday wekDay)
        {
            switch (wekDay)
            {
                case Enumeration.Weekday.Sunday:
                    return Enumeration.PlanetName.Sun;

                case Enumeration.Weekday.Monday:
                    return Enumeration.PlanetName.Moon;

                case Enumeration.Weekday.Tuesday:
                    return Enumeration.PlanetName.Mars;

                case Enumeration.Weekday.Wednesday:
                    return Enumeration.PlanetName.Mercury;

                case Enumeration.Weekday.Thursday:
                    return Enumeration.PlanetName.Jupiter;

                case Enumeration.Weekday.Friday:
                    return Enumeration.PlanetName.Venus;

                case Enumeration.Weekday.Saturday:
                    return Enumeration.PlanetName.Saturn;

                default:
                    return Enumeration.PlanetName.Sun;
            }
        }

        /// <summary>
        /// Calculate planetary position
        /// </summary>
        /// <param name="universalTime"></param>
        /// <returns></returns>
        public static PlanetPosition CalculateSinglePlanetPosition(double universalTime, int planetNum, Enumeration.PlanetName body, Enumeration.PlanetType planetType, Horoscope horo)
        {
            PlanetPosition pp;
            LongitudeCalculations planetLongitude;
            Enumeration.NakshatraNames planetNakshatra;
            int planetPada;
            // Of the six result values, only xx[0] (longitude) and xx[3] (daily speed in
            // longitude) are used.
            double[] xx = new double[6];

            // The ephemeris call is bracketed by the lock on this horoscope so that calls sharing
            // the ephemeris state do not interleave.
            Sweph.ObtainLock(horo);
            Sweph.swe_calc_ut(universalTime, planetNum, 0, xx);
            Sweph.ReleaseLock(horo);

            pp = new PlanetPosition(horo, body, planetType, new LongitudeCalculations(xx[0]), xx[3]);
            planetLongitude = pp.LongitudeCalculations;
            planetNakshatra = pp.LongitudeCalculations.ToNakshatra();
            planetPada = pp.LongitudeCalculations.ToNakshatraPada();

            // Check retrograte status - speed should be -ve if in retrograte mode
            if (xx[3] < 0 && body != Enumeration.PlanetName.Ketu && body != Enumeration.PlanetName.Rahu)
            {
                horo.RetrogationPlanetList.Add(body);
            }

            // Ketu is left out here and appended later from Rahu's opposite point. The limit of 10
            // keeps the lists to the Sun–Saturn, Rahu, Ketu, ascendant layout.
            if (body != Enumeration.PlanetName.Ketu && horo.HouseNameList.Count < 10)
            {
                horo.HouseNameList.Add(body);
                horo.HousePositionList.Add(planetLongitude);
                horo.NakshatraList.Add(planetNakshatra);
                horo.NakshatraPadaList.Add(planetPada);
            }

            return pp;
        }

        /// <summary>
        /// Calculate planetary positions
        /// </summary>
        /// <param name="sunrise"></param>
        /// <returns></returns>
        public static List<PlanetPosition> CalculatePlanetPositions(Horoscope horo, double sunrise)
        {
            List<PlanetPosition> planetPositions = new List<PlanetPosition>(20);
            // A horoscope calculated again (OnChanged) refills its lists, so none keeps an entry
            // from the settings before or lists a retrograde planet twice.
            horo.HouseNameList.Clear();
            horo.HousePositionList.Clear();
            horo.NakshatraList.Clear();
            horo.NakshatraPadaList.Clear();
            horo.RetrogationPlanetList.Clear();

            /* Make sure node calculation type is set */
            int nodetype = Sweph.SE_MEAN_NODE;
            // The node body follows the horoscope settings: true node if chosen, otherwise mean
            // node.
            if (horo.Settings.NodeType == Enumeration.NodesType.True)
            {
                nodetype = Sweph.SE_TRUE_NODE;
            }

            // Order matters: MCDetail reads the house lists by index (0 Sun, 1 Moon, 2 Mars, 3
            // Mercury, 4 Jupiter, 5 Venus, 6 Saturn, 7 Rahu, 8 Ketu, 9 ascendant).
            planetPositions.Add(PlanetPosition.CalculateSinglePlanetPosition(horo.UniversalTOBUTJD, Sweph.SE_SUN, Enumeration.PlanetName.Sun, Enumeration.PlanetType.Graha, horo));
            planetPositions.Add(CalculateSinglePlanetPosition(horo.UniversalTOBUTJD, Sweph.SE_MOON, Enumeration.PlanetName.Moon, Enumeration.PlanetType.Graha, horo));
            planetPositions.Add(CalculateSinglePlanetPosition(horo.UniversalTOBUTJD, Sweph.SE_MARS, Enumeration.PlanetName.Mars, Enumeration.PlanetType.Graha, horo));
            planetPositions.Add(CalculateSinglePlanetPosition(horo.UniversalTOBUTJD, Sweph.SE_MERCURY, Enumeration.PlanetName.Mercury, Enumeration.PlanetType.Graha, horo));
            planetPositions.Add(CalculateSinglePlanetPosition(horo.UniversalTOBUTJD, Sweph.SE_JUPITER, Enumeration.PlanetName.Jupiter, Enumeration.PlanetType.Graha, horo));
            planetPositions.Add(CalculateSinglePlanetPosition(horo.UniversalTOBUTJD, Sweph.SE_VENUS, Enumeration.PlanetName.Venus, Enumeration.PlanetType.Graha, horo));
            planetPositions.Add(CalculateSinglePlanetPosition(horo.UniversalTOBUTJD, Sweph.SE_SATURN, Enumeration.PlanetName.Saturn, Enumeration.PlanetType.Graha, horo));

            PlanetPosition rahuPlanetPosition = CalculateSinglePlanetPosition(horo.UniversalTOBUTJD, nodetype, Enumeration.PlanetName.Rahu, Enumeration.PlanetType.Graha, horo);
            // Ketu is calculated from the same node body, then its longitude is replaced by Rahu's
            // plus 180 degrees; the speed from the node calculation is kept.
            PlanetPosition ketuPlanetPosition = CalculateSinglePlanetPosition(horo.UniversalTOBUTJD, nodetype, Enumeration.PlanetName.Ketu, Enumeration.PlanetType.Graha, horo);
            ketuPlanetPosition.LongitudeCalculations = rahuPlanetPosition.LongitudeCalculations.Add(new LongitudeCalculations(180));
            planetPositions.Add(rahuPlanetPosition);
            planetPositions.Add(ketuPlanetPosition);

            Sweph.ObtainLock(horo);
            double ascendant = Sweph.swe_lagna(horo.UniversalTOBUTJD);
            Sweph.ReleaseLock(horo);

            // The ascendant is stored with zero speed, so it never counts as retrograde.
            planetPositions.Add(new PlanetPosition(horo, Enumeration.PlanetName.Lagna,
                                                   Enumeration.PlanetType.Lagna, new LongitudeCalculations(ascendant), 0));


            LongitudeCalculations planetLongitude = ketuPlanetPosition.LongitudeCalculations;
            Enumeration.NakshatraNames planetNakshatra = ketuPlanetPosition.LongitudeCalculations.ToNakshatra();
            int planetPada = ketuPlanetPosition.LongitudeCalculations.ToNakshatraPada();

            // After the eight single-planet calls the lists hold 8 entries, so Ketu lands at index
            // 8 and the ascendant at 9.
            if (horo.HouseNameList.Count < 10)
            {
                horo.HouseNameList.Add(Enumeration.PlanetName.Ketu);
                horo.HousePositionList.Add(planetLongitude);
                horo.NakshatraList.Add(planetNakshatra);
                horo.NakshatraPadaList.Add(planetPada);

                planetLongitude = new LongitudeCalculations(ascendant);

                planetNakshatra = new LongitudeCalculations(ascendant).ToNakshatra();

                planetPada = new LongitudeCalculations(ascendant).ToNakshatraPada();

                horo.HouseNameList.Add(Enumeration.PlanetName.Lagna);
                horo.HousePositionList.Add(planetLongitude);
                horo.NakshatraList.Add(planetNakshatra);
                horo.NakshatraPadaList.Add(planetPada);
            }

            return planetPositions;
        }
        #endregion

        #region DivisionHousePosition methods

        /// <summary>
        /// Run suitable position method on given 'planetPosition' object and fill differential degree
        /// </summary>
        /// <param name="planetPosition"></param>
        public DivisionHousePosition ToDivisionPosition(PlanetPosition planetPosition)
        {
            // This always uses the whole-sign division (1), and it replaces the longitude of the
            // passed object, not of this one.
            DivisionHousePosition divisionHousePosition = ToRegularDivisionPosition(1);
            planetPosition.LongitudeCalculations = ExtrapolateLongitude(divisionHousePosition);
            return divisionHousePosition;
        }

        /// <summary>
        /// Extrapolate longitude when in modern chart mode and no Cusping used - required for some vargas such as Saptmasama
        /// </summary>
        /// <param name="divisionHousePosition"></param>
        /// <returns></returns>
        private LongitudeCalculations ExtrapolateLongitude(DivisionHousePosition divisionHousePosition)
        {
            // Maps the position inside the division slice onto a full 30-degree sign. Example:
            // slice 40 to 43.333, longitude 41.667 gives 1.667 / 3.333 * 30 = 15, plus (sign value
            // - 1) * 30.
            LongitudeCalculations differentialLongitudeValue = LongitudeCalculations.Sub(divisionHousePosition.LowerHouse);
            LongitudeCalculations houseRange = new LongitudeCalculations(divisionHousePosition.HigherHouse).Sub(divisionHousePosition.LowerHouse);
            Trace.Assert(differentialLongitudeValue.LongitudeValue <= houseRange.LongitudeValue, "Extrapolation internal error: Slice smaller than range. Weird.");

            double partOfHouse = differentialLongitudeValue.LongitudeValue / houseRange.LongitudeValue * 30.0;
            double previousHouseLongitude = ((int)divisionHousePosition.ZodiacHouse.ZodiacValue - 1) * 30.0;

            return new LongitudeCalculations(partOfHouse + previousHouseLongitude);
        }

        /// <summary>
        /// Navamsa sub-division of zodiac sign
        /// </summary>
        /// <returns></returns>
        public DivisionHousePosition ToDivisionPositionNavamsa()
        {
            // decide on the higher and lower part of the house for a given sub-division

            DivisionHousePosition divisionHousePosition = ToRegularDivisionPosition(9);
            return divisionHousePosition;
        }

        /// <summary>
        /// Regular sub-division of a zodiac sign.
        /// Each division equally divided within given divisions accoriding to zodiacnum
        /// </summary>
        /// <param name="zodiacNum"></param>
        private DivisionHousePosition ToRegularDivisionPosition(int zodiacNum)
        {
            // find in which part of zodiac house? by a factor of numOfPartOfZodiac as it's a regular division
            // find in said above division, which of the parts we fall into

            int zodiac = (int)(LongitudeCalculations.ToZodiacHouse().ZodiacValue);
            // Counts division slices from the start of Aries, e.g. Taurus (2) in its fourth ninth
            // gives (2 - 1) * 9 + 4 = 13.
            int placement = (zodiac - 1) * zodiacNum + PartOfZodiacHouse(zodiacNum);
            ZodiacHouse zodiacHouse = new ZodiacHouse(Enumeration.ZodiacName.Ari).Add(placement);

            // decide on the higher and lower part of the house for a given sub-division
            DivisionHousePosition divisionHousePosition = new DivisionHousePosition(PlanetPlanetName, PlanetTypes, zodiacHouse, 0, 0, 0);
            
            PopulateRegularCusps(zodiacNum, divisionHousePosition);

            return divisionHousePosition;
        }

        /// <summary>
        /// Fills the slice bounds as absolute longitudes. Example for 9 parts: each part is 3.333
        /// degrees, so part 4 of a sign based at 30 spans 40 to 43.333.
        /// </summary>
        private void PopulateRegularCusps(int zodiacNum, DivisionHousePosition divisionHousePosition)
        {
            // find in which part of zodiac house? by a factor of numOfPartOfZodiac as it's a regular division
            // find in said above division, which of the parts we fall into

            int zodiacHousePart = PartOfZodiacHouse(zodiacNum);
            double zodiacHousePartRange = 30.0 / zodiacNum;
            divisionHousePosition.LowerHouse = (zodiacHousePart - 1) * zodiacHousePartRange;
            divisionHousePosition.LowerHouse += LongitudeCalculations.ToZodiacHouseBase();
            divisionHousePosition.HigherHouse = divisionHousePosition.LowerHouse + zodiacHousePartRange;
            divisionHousePosition.ZodiacHousePart = zodiacHousePart;
        }

        /// <summary>
        /// Returns the number of part of zodiac. 
        /// if 7 used will do sapatamsa calculation, if 10 then dasamsa and so on based on how many parts 
        /// of a division set should fall into.
        /// </summary>
        /// <param name="numOfPartOfZodiac"></param>
        /// <returns></returns>
        private int PartOfZodiacHouse(int numOfPartOfZodiac)
        {
            // position of the current sign within the given zodiac house
            double offset = LongitudeCalculations.ToZodiacHouseOffset();

            // find which part of zodical house we are in for a given division type saptansa, navamsa, dasamsha
            int placement = (int)Math.Floor(offset / (30.0 / numOfPartOfZodiac)) + 1;
            
            // Example: offset 12.5 with 9 parts gives floor(12.5 / 3.333) + 1 = 4. The offset must
            // stay below 30, or the part would exceed numOfPartOfZodiac.
            Trace.Assert(placement >= 1 && placement <= numOfPartOfZodiac);
            
            return placement;
        }
        #endregion
    }
}
