using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Swiss Ephemeris (Debian's libswe2.0) through P/Invoke. Positions are sidereal in the Lahiri
    /// zodiac. The library keeps state between calls, so every call runs under one lock; ObtainLock
    /// also records the horoscope whose place and house system the ascendant and cusps use.
    /// </summary>
    public static class Sweph
    {
        private const string Library = "libswe.so.2";

        public const int SE_SUN = 0;
        public const int SE_MOON = 1;
        public const int SE_MERCURY = 2;
        public const int SE_VENUS = 3;
        public const int SE_MARS = 4;
        public const int SE_JUPITER = 5;
        public const int SE_SATURN = 6;
        public const int SE_MEAN_NODE = 10;
        public const int SE_TRUE_NODE = 11;
        public const int SE_BIT_DISC_CENTER = 256;
        public const int SE_BIT_NO_REFRACTION = 512;

        private const int SE_GREG_CAL = 1;
        private const int SE_CALC_RISE = 1;
        private const int SE_CALC_SET = 2;
        private const int SE_SIDM_LAHIRI = 1;
        private const int SEFLG_SPEED = 256;
        private const int SEFLG_SIDEREAL = 64 * 1024;

        private static readonly object SyncRoot = new object();
        private static readonly Stack<Horoscope> Holders = new Stack<Horoscope>();

        /// <summary>
        /// Debian's library keeps its state per thread, so each thread selects the Lahiri zodiac
        /// once before its first sidereal call.
        /// </summary>
        [ThreadStatic]
        private static bool lahiriSelected;

        private static void SelectLahiri()
        {
            if (!lahiriSelected)
            {
                swe_set_sid_mode(SE_SIDM_LAHIRI, 0, 0);
                lahiriSelected = true;
            }
        }

        [DllImport(Library)]
        private static extern void swe_set_sid_mode(int sidMode, double t0, double ayanT0);

        [DllImport(Library, EntryPoint = "swe_julday")]
        private static extern double NativeJulday(int year, int month, int day, double hour, int gregflag);

        [DllImport(Library, EntryPoint = "swe_revjul")]
        private static extern void NativeRevjul(double jd, int gregflag, out int year, out int month, out int day, out double hour);

        [DllImport(Library, EntryPoint = "swe_set_ephe_path")]
        private static extern void NativeSetEphePath(string path);

        [DllImport(Library, EntryPoint = "swe_rise_trans")]
        private static extern int NativeRiseTrans(double tjdUt, int body, string starname, int epheflag, int rsmi,
            double[] geopos, double atpress, double attemp, double[] tret, byte[] serr);

        [DllImport(Library, EntryPoint = "swe_calc_ut")]
        private static extern int NativeCalcUt(double tjdUt, int body, int flags, double[] xx, byte[] serr);

        [DllImport(Library, EntryPoint = "swe_houses_ex")]
        private static extern int NativeHousesEx(double tjdUt, int flags, double latitude, double longitude, int hsys,
            double[] cusps, double[] ascmc);

        [DllImport(Library, EntryPoint = "swe_get_ayanamsa_ex_ut")]
        private static extern int NativeGetAyanamsaExUt(double tjdUt, int flags, out double ayanamsa, byte[] serr);

        [DllImport(Library, EntryPoint = "swe_day_of_week")]
        private static extern int NativeDayOfWeek(double jd);

        /// <summary>
        /// Julian day of a Gregorian date and hour.
        /// </summary>
        public static double swe_julday(int year, int month, int day, double hour)
        {
            lock (SyncRoot) return NativeJulday(year, month, day, hour, SE_GREG_CAL);
        }

        /// <summary>
        /// Gregorian date and hour of a Julian day.
        /// </summary>
        public static void swe_revjul(double jd, ref int year, ref int month, ref int day, ref double hour)
        {
            lock (SyncRoot) NativeRevjul(jd, SE_GREG_CAL, out year, out month, out day, out hour);
        }

        public static void swe_set_ephe_path(string path)
        {
            lock (SyncRoot) NativeSetEphePath(path);
        }

        /// <summary>
        /// Next rise of the body after tjdUt in ret[0]; flags are the rise/set bits.
        /// </summary>
        public static int swe_rise(double tjdUt, int body, int flags, double[] geopos, double pressure, double temperature, double[] ret)
        {
            return RiseTrans(tjdUt, body, SE_CALC_RISE | flags, geopos, pressure, temperature, ret);
        }

        /// <summary>
        /// Next set of the body after tjdUt in ret[0]; flags are the rise/set bits.
        /// </summary>
        public static int swe_set(double tjdUt, int body, int flags, double[] geopos, double pressure, double temperature, double[] ret)
        {
            return RiseTrans(tjdUt, body, SE_CALC_SET | flags, geopos, pressure, temperature, ret);
        }

        private static int RiseTrans(double tjdUt, int body, int rsmi, double[] geopos, double pressure, double temperature, double[] ret)
        {
            lock (SyncRoot) return NativeRiseTrans(tjdUt, body, null, 0, rsmi, geopos, pressure, temperature, ret, new byte[256]);
        }

        /// <summary>
        /// Sidereal longitude of the body in xx[0] and its daily speed in xx[3].
        /// </summary>
        public static int swe_calc_ut(double tjdUt, int body, int flags, double[] xx)
        {
            lock (SyncRoot)
            {
                SelectLahiri();
                return NativeCalcUt(tjdUt, body, flags | SEFLG_SIDEREAL | SEFLG_SPEED, xx, new byte[256]);
            }
        }

        /// <summary>
        /// Sidereal ascendant at the place of the horoscope that holds the lock.
        /// </summary>
        public static double swe_lagna(double tjdUt)
        {
            double[] ascmc = new double[10];
            Houses(tjdUt, ascmc);
            return ascmc[0];
        }

        /// <summary>
        /// Sidereal house cusps 1 to 12 at the place and in the house system of the horoscope
        /// that holds the lock.
        /// </summary>
        public static double[] HousesCusp(double tjdUt)
        {
            return Houses(tjdUt, new double[10]);
        }

        private static double[] Houses(double tjdUt, double[] ascmc)
        {
            double[] cusps = new double[13];
            lock (SyncRoot)
            {
                SelectLahiri();
                BirthInformation place = Holders.Peek().BirthInformations;
                NativeHousesEx(tjdUt, SEFLG_SIDEREAL, place.Latitude.TimeToDouble(), place.Longitude.TimeToDouble(),
                    Holders.Peek().SwephHouseSystem, cusps, ascmc);
            }
            return cusps;
        }

        public static int swe_day_of_week(double jd)
        {
            lock (SyncRoot) return NativeDayOfWeek(jd);
        }

        /// <summary>
        /// Lahiri ayanamsa at tjdUt, with nutation: tropical minus sidereal longitude.
        /// </summary>
        public static double SweGetAyanamsaUt(double tjdUt)
        {
            double ayanamsa;
            lock (SyncRoot)
            {
                SelectLahiri();
                NativeGetAyanamsaExUt(tjdUt, 0, out ayanamsa, new byte[256]);
            }
            return ayanamsa;
        }

        public static void ObtainLock(Horoscope h)
        {
            Monitor.Enter(SyncRoot);
            Holders.Push(h);
        }

        public static void ReleaseLock(Horoscope h)
        {
            Holders.Pop();
            Monitor.Exit(SyncRoot);
        }

        /// <summary>
        /// Whether this thread holds the lock now.
        /// </summary>
        public static bool CheckLockObtained()
        {
            return Monitor.IsEntered(SyncRoot);
        }
    }
}
