/*
 * Builds the birth-day timing for a chart from one BirthInformation. It finds sunrise, sunset and
 * next sunrise through the Swiss Ephemeris and stores them both as UT Julian days and as local
 * clock values. It also computes planet positions, the civil weekday and the astrological weekday.
 * The constructor and OnChanged both run PopulateVitalInfo and then PopulateSunrisetShadBalaCache,
 * and the second step relies on the Weekday and ephemeris path set by the first. Every later
 * helper reads the stored times: the cusp builders split day and night into equal parts,
 * UtToMoment turns a UT Julian day into local time, and GetPosition and LordHouseName index the
 * stored lists. Swiss Ephemeris calls are wrapped in Sweph.ObtainLock and Sweph.ReleaseLock keyed
 * on this instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Horoscope Class
    /// </summary>
    public class Horoscope
    {
        #region Properties

        /// <summary>
        /// Horoscope settings
        /// </summary>
        public HoroscopeSettings Settings { get; internal set; }
        /// <summary>
        /// Birth informations
        /// </summary>
        public BirthInformation BirthInformations { get; internal set; }
        /// <summary>
        /// Actual sunrise time
        /// </summary>
        public long Sunrise { get; internal set; }
        /// <summary>
        /// Sunrise in UTJD
        /// </summary>
        public double SunriseUTJD { get; private set; }
        /// <summary>
        /// Sunrise time
        /// after adding timezone
        /// </summary>
        public double SunriseTime { get; private set; }
        /// <summary>
        /// Next sunrisetime
        /// </summary>
        public double NextSunriseTime { get; private set; }
        /// <summary>
        /// Actual sunSet time
        /// </summary>
        public long Sunset { get; internal set; }
        /// <summary>
        /// Sunset in UTJD
        /// </summary>
        public double SunsetUTJD { get; private set; }
        /// <summary>
        /// Sunset Time
        /// after addiung timezone
        /// </summary>
        public double SunsetTime { get; private set; }
        /// <summary>
        /// Next sunsettime
        /// </summary>
        public double NextSunsetTime { get; private set; }
        /// <summary>
        /// Next sunrise
        /// </summary>
        public long NextSunrise { get; internal set; }
        /// <summary>
        /// Next sunrise in UTJD
        /// </summary>
        public double NextSunriseUTJD { get; private set; }
        /// <summary>
        /// Next sunset in UTJDs
        /// </summary>
        public double NextSunsetUTJD { get; private set; }
        /// <summary>
        /// UniversalTime of birth UTJD
        /// </summary>
        public double UniversalTOBUTJD { get; internal set; }
        /// <summary>
        /// BaseUt
        /// </summary>
        public double BaseUt { get; internal set; }
        /// <summary>
        /// SunriseTimeUT
        /// </summary>
        public double SunriseTimeUT { get; set; }
        /// <summary>
        /// Next sunriseTimeUT
        /// </summary>
        public double NextsunriseTimeUT { get; set; }
        /// <summary>
        /// Sunset time UT
        /// </summary>
        public double SunsetTimeUT { get; set; }
        /// <summary>
        /// Sunset time UT
        /// </summary>
        public double NextsunsetTimeUT { get; set; }
        /// <summary>
        /// weekday
        /// </summary>
        public Weekday Weekday { get; set; }
        /// <summary>
        /// Weekday Astrological
        /// </summary>
        public Weekday WeekdayAstrological { get; set; }
        /// <summary>
        /// planet posiyion
        /// </summary>
        public List<PlanetPosition> PositionList = new List<PlanetPosition>();
        /// <summary>
        /// house name
        /// </summary>
        public List<PlanetName> HouseNameList = new List<PlanetName>(10);
        /// <summary>
        /// house position list
        /// </summary>
        public List<LongitudeCalculations> HousePositionList = new List<LongitudeCalculations>(10);
        /// <summary>
        /// nakshatraList
        /// </summary>
        public List<NakshatraNames> NakshatraList = new List<NakshatraNames>();
        /// <summary>
        /// nakshatraPadaList
        /// </summary>
        public List<int> NakshatraPadaList = new List<int>();
        /// <summary>
        /// retrogation planetlist
        /// </summary>
        public List<PlanetName> RetrogationPlanetList = new List<PlanetName>();

        /// <summary>
        /// Swiss Ephemeris house-system code; the constructor sets 'P', the Placidus code.
        /// </summary>
        internal char SwephHouseSystem { get; set; }
        double[] Cusps { get; set; }

        /// <summary>
        /// Kala Order
        /// </summary>
        public PlanetName[] KalaOrder = new PlanetName[] { PlanetName.Sun, PlanetName.Mars, PlanetName.Jupiter, PlanetName.Mercury, PlanetName.Venus, PlanetName.Saturn, PlanetName.Moon, PlanetName.Rahu, };
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">birthinformation</param>
        public Horoscope(BirthInformation info)
        {
            // Settings must exist before PopulateVitalInfo, because PopulateSunriset reads
            // Settings.SunrisePosition.
            Settings = new HoroscopeSettings();
            BirthInformations = info;
            SwephHouseSystem = 'P';
            // This order matters: the cache step reads Weekday, which PopulateVitalInfo sets.
            this.PopulateVitalInfo();
            this.PopulateSunrisetShadBalaCache();
        }
        /// <summary>
        /// Populatee VitalInfo
        /// </summary>
        private void PopulateVitalInfo()
        {
            var localDate = BirthInformations.BirthTime.ToDateTime();

            // Local midnight of the birth date shifted to UT. For time zone +5.5, midnight becomes
            // 18:30 UT on the previous day, so rise and set searches start from the local day's
            // beginning.
            DateTime universalTime = new DateTime(localDate.Year, localDate.Month, localDate.Day).AddHours(-BirthInformations.TimeZone.TimeToDouble());
            double universalTimeUTJD = Sweph.swe_julday(universalTime.Year, universalTime.Month, universalTime.Day, universalTime.TimeOfDay.TotalHours);
            // Built from the local date and local clock time without the time-zone shift; it is
            // used only for the weekday below.
            double localUTJD = Sweph.swe_julday(BirthInformations.BirthTime.Year, BirthInformations.BirthTime.Month, BirthInformations.BirthTime.Day, BirthInformations.BirthTime.TimeToDouble());

            // The full local birth time minus the zone offset gives the UT birth instant used for
            // planet positions.
            DateTime time = localDate.AddHours(-BirthInformations.TimeZone.TimeToDouble());
            this.UniversalTOBUTJD = Sweph.swe_julday(time.Year, time.Month, time.Day, time.TimeOfDay.TotalHours);
            string path = System.IO.Path.GetDirectoryName(
                        System.Reflection.Assembly.GetExecutingAssembly().Location);
            string filePath = System.IO.Path.Combine(path, "Sweph", "ephe");
            // Set before the swe_rise, swe_set and position calls so they read ephemeris files
            // from the Sweph/ephe folder beside the running assembly.
            Sweph.swe_set_ephe_path(filePath);
            double sunriseSetUTJD = 0;


            // Both the sunrise and sunset searches start from the same local-midnight UT, so each
            // finds the first event of that kind after local midnight.
            PopulateSunriset(universalTimeUTJD, ref sunriseSetUTJD, true);
            SunriseUTJD = sunriseSetUTJD;
            // Stored as local DateTime ticks; GetSunrisetCusps divides these tick spans.
            Sunrise = ConvertUTJDToLocalTime(sunriseSetUTJD);

            PopulateSunriset(universalTimeUTJD, ref sunriseSetUTJD, false);
            SunsetUTJD = sunriseSetUTJD;
            Sunset = ConvertUTJDToLocalTime(sunriseSetUTJD);

            // Starting one Julian day later yields the following morning's sunrise, which closes
            // the night span in GetSunrisetCusps.
            PopulateSunriset(universalTimeUTJD + 1, ref sunriseSetUTJD, true);
            NextSunriseUTJD = sunriseSetUTJD;
            NextSunrise = ConvertUTJDToLocalTime(sunriseSetUTJD);
            PositionList = PlanetPosition.CalculatePlanetPositions(this, UniversalTOBUTJD);
            // The library's integer is cast straight to Weekday, so the enum's numbering must
            // match swe_day_of_week's.
            Weekday = (Weekday)Sweph.swe_day_of_week(localUTJD);

        }

        /// <summary>
        /// Populate sunrise and sunset
        /// </summary>
        /// <param name="universalTime">double</param>
        /// <param name="sunrisetUTJD">sunrisetUTJD ref ddouble</param>
        /// <param name="riseOrSet">bool</param>
        public void PopulateSunriset(double universalTime, ref double sunrisetUTJD, bool riseOrSet)
        {
            // With flag 0 the library uses its default rise definition. TrueDiscCenter asks for
            // the disc centre with no refraction.
            int epheflag = 0;
            if (Settings.SunrisePosition == SunrisePositionType.TrueDiscCenter)
            {

                epheflag = Sweph.SE_BIT_NO_REFRACTION | Sweph.SE_BIT_DISC_CENTER;
            }
            // Swiss Ephemeris expects the order longitude, latitude, altitude.
            double[] geopos = new double[3] { BirthInformations.Longitude.TimeToDouble(), BirthInformations.Latitude.TimeToDouble(), BirthInformations.Altitude };
            double[] returnStruct = new double[6];
            Sweph.ObtainLock(this);
            if (riseOrSet)
            {
                Sweph.swe_rise(universalTime, Sweph.SE_SUN, epheflag, geopos, 0, 0, returnStruct);
            }
            else
            {
                Sweph.swe_set(universalTime, Sweph.SE_SUN, epheflag, geopos, 0, 0, returnStruct);
            }
            // The first element of the output array holds the event time as a UT Julian day,
            // written back through the ref parameter.
            sunrisetUTJD = returnStruct[0];
            Sweph.ReleaseLock(this);
        }
        /// <summary>
        /// populate sunrisetShadbala cache
        /// </summary>
        void PopulateSunrisetShadBalaCache()
        {
            // The four locals below are seeded from properties only to be passed by ref; the calls
            // overwrite them.
            double sunRiseUniversalTimeShadBala = 0;
            DateTime birthDate = BirthInformations.BirthTime.ToDateTime();
            // Same local-midnight-to-UT conversion as in PopulateVitalInfo.
            DateTime birthUniversalTime = new DateTime(birthDate.Year, birthDate.Month, birthDate.Day).AddHours(-BirthInformations.TimeZone.TimeToDouble());
            double localUTJD = Sweph.swe_julday(birthUniversalTime.Year, birthUniversalTime.Month, birthUniversalTime.Day, birthUniversalTime.TimeOfDay.TotalHours);
            double sunrisetUTJD = 0;
            double nextSunRise = NextSunriseTime;
            double nextSunSet = NextSunsetTime;
            double sunRise = SunriseTime;
            double sunSet = SunsetTime;
            // If the lock is reported as already taken, the code waits 10 ms before calling
            // ObtainLock.
            if (!Sweph.CheckLockObtained())
            {
                Sweph.ObtainLock(this);
            }
            else
            {
                System.Threading.Thread.Sleep(10);
                Sweph.ObtainLock(this);
            }
            // The first call runs for the following day and leaves its results in SunriseTimeUT,
            // SunsetTimeUT, SunriseTime and SunsetTime. The next four lines copy them into the
            // Next* properties before the second call overwrites them with the birth day's values.
            // Reversing the order would leave both sets describing the same day.
            PopulateSunrisetShadBala(localUTJD + 1, ref nextSunRise, ref nextSunSet, ref sunrisetUTJD);
            this.NextsunriseTimeUT = this.SunriseTimeUT;
            this.NextsunsetTimeUT = this.SunsetTimeUT;
            this.NextSunriseTime = this.SunriseTime;
            this.NextSunsetTime = this.SunsetTime;
            PopulateSunrisetShadBala(localUTJD, ref sunRise, ref sunSet, ref sunRiseUniversalTimeShadBala);
            Sweph.ReleaseLock(this);
            // Birth after local sunrise keeps the civil weekday. Birth at or before sunrise
            // belongs to the previous day's weekday.
            if (this.UtToMoment(this.SunriseTimeUT).TimeToDouble() < BirthInformations.BirthTime.TimeToDouble())
            {
                this.WeekdayAstrological = this.Weekday;
            }
            else
            {
                // Shifting the UT sunrise by the zone offset gives local Julian time, and
                // subtracting 1 steps back one day. For a 05:00 birth with a 06:10 sunrise, this
                // yields the weekday before the civil one.
                this.WeekdayAstrological = (Weekday)Sweph.swe_day_of_week(this.SunriseTimeUT + BirthInformations.TimeZone.TimeToDouble() / 24.0 - 1);
            }
            // These replace the tick values set in PopulateVitalInfo with the sunrise and sunset
            // just computed. NextSunrise keeps its earlier value.
            Sunrise = ConvertUTJDToLocalTime(this.SunriseTimeUT);
            Sunset = ConvertUTJDToLocalTime(this.SunsetTimeUT);
        }
        /// <summary>
        /// populate of shadbala suncycle structure timings
        /// </summary>
        /// <param name="universalTime">double</param>
        /// <param name="sunRiseTime">double sunRiseTime ref</param>
        /// <param name="sunSetTime">double sunSetTime ref</param>
        /// <param name="sunRiseUniversalTimeShadBala">double sunRiseUniversalTimeShadBala ref</param>
        public void PopulateSunrisetShadBala(double universalTime, ref double sunRiseTime,
        ref double sunSetTime, ref double sunRiseUniversalTimeShadBala)
        {
            int epheflag = 0;
            if (Settings.SunrisePosition == SunrisePositionType.TrueDiscCenter)
            {
                epheflag = Sweph.SE_BIT_NO_REFRACTION | Sweph.SE_BIT_DISC_CENTER;
            }
            double[] geopos = new double[3] { BirthInformations.Longitude.TimeToDouble(), BirthInformations.Latitude.TimeToDouble(), BirthInformations.Altitude };
            double[] returnStruct = new double[6];
            double sunrise = 0;
            int y = 0, m = 0, d = 0;
            // Unlike PopulateSunriset, this method takes no lock itself;
            // PopulateSunrisetShadBalaCache holds it around both calls.
            Sweph.swe_rise(universalTime, Sweph.SE_SUN, epheflag, geopos, 0, 0, returnStruct);
            sunRiseUniversalTimeShadBala = returnStruct[0];
            SunriseTimeUT = sunRiseUniversalTimeShadBala;
            // swe_revjul returns the UT hour of day in sunrise, and the zone offset turns it into
            // a local hour.
            Sweph.swe_revjul(returnStruct[0], ref y, ref m, ref d, ref sunrise);
            sunRiseTime = sunrise + BirthInformations.TimeZone.TimeToDouble();

            // The sunset search starts at the sunrise just found, so it returns that same day's
            // sunset.
            Sweph.swe_set(returnStruct[0], Sweph.SE_SUN, epheflag, geopos, 0, 0, returnStruct);
            Sweph.swe_revjul(returnStruct[0], ref y, ref m, ref d, ref sunrise);
            SunsetTimeUT = returnStruct[0];
            sunSetTime = sunrise + BirthInformations.TimeZone.TimeToDouble();
            // The local hour can exceed 24 (UT 20.0 plus 5.5 gives 25.5), so the stored property
            // goes through NormalizeExc with bounds 0 and 24. The ref outputs keep the raw sum.
            this.SunriseTime = PlanetPosition.NormalizeExc(0, 24, sunRiseTime);
            this.SunsetTime = PlanetPosition.NormalizeExc(0, 24, sunSetTime);
        }

        /// <summary>
        /// Convert a UTJD value to local time ticks
        /// </summary>
        /// <param name="sunRiseSetUTJD">double</param>
        /// <returns>long</returns>
        private long ConvertUTJDToLocalTime(double sunRiseSetUTJD)
        {
            double time = 0;
            int year = 0, month = 0, day = 0;
            Sweph.ObtainLock(this);
            Sweph.swe_revjul(sunRiseSetUTJD, ref year, ref month, ref day, ref time);
            Sweph.ReleaseLock(this);
            // Calendar date plus fractional UT hours gives UT ticks, and adding the zone offset
            // gives local ticks. For UT 00:30 and zone +5.5, the result reads 06:00 local.
            long universalTicks = new DateTime(year, month, day).AddHours(time).Ticks;
            return new DateTime(universalTicks).AddHours(BirthInformations.TimeZone.TimeToDouble()).Ticks;
        }

        /// <summary>
        /// Get position of a planet
        /// </summary>
        /// <param name="planetName">PlanetName</param>
        /// <returns>PlanetPosition</returns>
        public PlanetPosition GetPosition(PlanetName planetName)
        {
            // PositionList is expected to keep each body at the slot Planet.ToInt gives it; both
            // assumptions are checked with Trace.Assert.
            int index = Planet.ToInt(planetName);
            System.Diagnostics.Trace.Assert(index >= 0 && index < PositionList.Count, "Horoscope::GetPosition 1");
            System.Diagnostics.Trace.Assert(PositionList[index].GetType() == typeof(PlanetPosition), "Horoscope::GetPosition 2");
            PlanetPosition position = PositionList[Planet.ToInt(planetName)];
            if (position.PlanetPlanetName == planetName)
            {
                return position;
            }
            // If the expected slot holds another body, entries from index 10 onward are scanned
            // for a match.
            for (int i = 10; i < PositionList.Count; i++)
            {
                if (planetName == PositionList[i].PlanetPlanetName)
                {
                    return PositionList[i];
                }
            }
            // With no match, the first list entry is returned.
            System.Diagnostics.Trace.Assert(false, "Horoscope::GetPosition. Unable to find body");
            return PositionList[0];
        }

        /// <summary>
        /// Get day and night cusps from sunrise and sunset
        /// </summary>
        /// <param name="dayParts">int</param>
        /// <returns>Moment array</returns>
        internal Moment[] GetSunrisetCusps(int dayParts)
        {
            // dayParts + 1 day boundaries and dayParts + 1 night boundaries share the sunset slot,
            // so the array has 2 × dayParts + 1 entries. With 8 parts, entries 0 to 8 are day and
            // entries 8 to 16 are night.
            Moment[] cusps = new Moment[dayParts * 2 + 1];
            // Integer tick division drops any remainder, so the last day boundary can fall a few
            // ticks short of Sunset.
            long dayPartLength = (Sunset - Sunrise) / dayParts;
            long nightPartLength = (NextSunrise - Sunset) / dayParts;
            for (int i = 0; i <= dayParts; i++)
            {
                cusps[i] = new Moment(new DateTime(Sunrise + dayPartLength * i));
            }
            for (int i = 0; i <= dayParts; i++)
            {
                // The first pass of this loop overwrites entry dayParts with the exact Sunset.
                cusps[i + dayParts] = new Moment(new DateTime(Sunset + nightPartLength * i));
            }
            return cusps;
        }

        /// <summary>
        /// Get day and night cusps from the astrological sunrise and sunset
        /// </summary>
        /// <param name="dayParts">int</param>
        /// <returns>Moment array</returns>
        internal Moment[] GetSunrisetCuspsNew(int dayParts)
        {
            // With 8 parts there are 18 entries. Entries 0 to 7 are day boundaries, 8 to 16 night
            // boundaries from sunset to next sunrise, and 17 is the end of the next day's first
            // part.
            Moment[] cusps = new Moment[dayParts * 2 + 2];
            double dayPartLength, nightPartLength, nextDayPartLength;
            // The weekdays match when birth follows sunrise (see PopulateSunrisetShadBalaCache).
            // Otherwise the birth belongs to the previous astrological day, and the else branch
            // lays every boundary one Julian day earlier.
            if (Weekday == WeekdayAstrological)
            {
                dayPartLength = (SunsetTimeUT - SunriseTimeUT) / dayParts;
                nightPartLength = (NextsunriseTimeUT - SunsetTimeUT) / dayParts;
                nextDayPartLength = (NextsunsetTimeUT - NextsunriseTimeUT) / dayParts;
                // The day loop stops before index dayParts because the night loop writes sunset
                // there.
                for (int i = 0; i <= dayParts - 1; i++)
                {
                    cusps[i] = UtToMoment(SunriseTimeUT + dayPartLength * i);
                }
                for (int i = 0; i <= dayParts; i++)
                {
                    cusps[i + dayParts] = UtToMoment(SunsetTimeUT + nightPartLength * i);
                }
                // This step uses the next day's sunrise-to-sunset length from NextsunsetTimeUT and
                // NextsunriseTimeUT.
                cusps[dayParts * 2 + 1] = UtToMoment(NextsunriseTimeUT + nextDayPartLength);
            }
            else
            {
                // Subtracting 1 from both ends leaves each part length the same as in the first
                // branch; only the starting points move back a day.
                dayPartLength = (SunsetTimeUT - 1 - (SunriseTimeUT - 1)) / dayParts;
                nightPartLength = (NextsunriseTimeUT - 1 - (SunsetTimeUT - 1)) / dayParts;
                nextDayPartLength = (NextsunsetTimeUT - 1 - (NextsunriseTimeUT - 1)) / dayParts;
                for (int i = 0; i <= dayParts - 1; i++)
                {
                    cusps[i] = UtToMoment(SunriseTimeUT - 1 + dayPartLength * i);
                }
                for (int i = 0; i <= dayParts; i++)
                {
                    cusps[i + dayParts] = UtToMoment(SunsetTimeUT - 1 + nightPartLength * i);
                }
                cusps[dayParts * 2 + 1] = UtToMoment(NextsunriseTimeUT - 1 + nextDayPartLength);
            }
            return cusps;
        }

        /// <summary>
        /// Get daytime cusps for gulika
        /// </summary>
        /// <param name="dayParts">int</param>
        /// <returns>Moment array</returns>
        internal Moment[] GetCuspGulika(int dayParts)
        {
            // dayParts equal slices of daylight need dayParts + 1 boundaries, from sunrise (index
            // 0) to sunset (index dayParts). PoisonTime reads slice k as cusps[k] to cusps[k + 1].
            Moment[] cusps = new Moment[dayParts + 1];
            double dayPartLength = (SunsetTimeUT - SunriseTimeUT) / dayParts;
            for (int i = 0; i < dayParts + 1; i++)
            {
                cusps[i] = UtToMoment(SunriseTimeUT + dayPartLength * i);
            }
            return cusps;
        }

        /// <summary>
        /// Updates the position information, cache information and the entire
        /// horoscope object when the settings object is changed
        /// </summary>
        public void OnChanged()
        {
            // Both steps run again in the constructor's order, so changed Settings, such as
            // SunrisePosition, take effect in all stored times.
            this.PopulateVitalInfo();
            this.PopulateSunrisetShadBalaCache();
        }

        /// <summary>
        /// Convert UniversalTimeToDouble to local Timezone
        /// </summary>
        /// <param name="foundUt">double</param>
        /// <returns>Moment</returns>
        public Moment UtToMoment(double foundUt)
        {
            int y = 0, m = 0, d = 0; double tob = 0;
            // The zone offset in hours divided by 24 is a fraction of a Julian day; +5.5 adds
            // about 0.229.
            foundUt = foundUt + this.BirthInformations.TimeZone.TimeToDouble() / 24.0;
            Sweph.swe_revjul(foundUt, ref y, ref m, ref d, ref tob);
            Moment moment = new Moment(y, m, d, tob);
            return moment;
        }
        #region Divisional calculations
        /// <summary>
        /// Get Lord Houses
        /// </summary>
        /// <param name="planetName">PlanetName</param>
        public ZodiacName LordHouseName(PlanetName planetName)
        {
            // Sun to Lagna map to indexes 0 to 9 of HousePositionList. Any other body keeps index
            // 0.
            int tempPosition = 0;
            switch (planetName)
            {
                case PlanetName.Sun: tempPosition = 0; break;
                case PlanetName.Moon: tempPosition = 1; break;
                case PlanetName.Mars: tempPosition = 2; break;
                case PlanetName.Mercury: tempPosition = 3; break;
                case PlanetName.Jupiter: tempPosition = 4; break;
                case PlanetName.Venus: tempPosition = 5; break;
                case PlanetName.Saturn: tempPosition = 6; break;
                case PlanetName.Rahu: tempPosition = 7; break;
                case PlanetName.Ketu: tempPosition = 8; break;
                case PlanetName.Lagna: tempPosition = 9; break;
            }
            return this.HousePositionList[tempPosition].ToZodiacHouse().ZodiacValue;
        }

        /// <summary>
        /// is day time birth or not
        /// </summary>
        /// <returns>bool</returns>
        public bool IsDayBirth()
        {
            // The window is half-open: a birth exactly at sunrise counts as day, one exactly at
            // sunset does not. Both sides are local hours.
            if ((this.BirthInformations.BirthTime.Time >= this.SunriseTime) && (this.BirthInformations.BirthTime.Time < this.SunsetTime))
            {

                return true;
            }
            return false;
        }

        #endregion
    }
}
