/*
 * Computes the parts of a seven-planet strength score for one Horoscope given at construction, and
 * returns per-planet numbers as dictionaries, arrays or single doubles. Every method reads
 * longitudes, signs, sunrise and sunset times and birth data from that shared horoscope, and
 * indexes arrays by the PlanetName integer value, so indices 0 to 6 must be Sun, Moon, Mars,
 * Mercury, Jupiter, Venus and Saturn in that order. Small scorers feed the totals: UcchaBala,
 * DrekkanaBala, OjaYugmaRasyAmsaBala, KendraBala and SapVargajaBala sum into
 * TotalPositionalStrength, and the time-based scorers sum into TotalKalaBalaTillHora.
 * CalcYuddhaBala then adds those totals to TotalDigBala and uses the sum to settle close planet
 * pairs. Ephemeris queries go through Sweph, each one between ObtainLock and ReleaseLock on the
 * horoscope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;


namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Holds no state besides the horoscope, so every call recomputes its result from scratch, and
    /// repeated calls on the same chart give the same values.
    /// </summary>
    public class ShadBala
    {
        /// <summary>
        /// The chart that every calculation reads; it is set once in the constructor and never
        /// replaced.
        /// </summary>
        private Horoscope _h;

        /// <summary>
        /// Stores the reference without a check; a null horoscope makes the first method that reads
        /// _h throw.
        /// </summary>
        public ShadBala(Horoscope h)
        {
            this._h = h;
        }

        //Planet Verification
        public void VerifyGraha(PlanetName b)
        {
        }

        //Sub-Sections
        private void CalcRanks()
        {
            //Rank List
            List<PlanetName> ranks = new List<PlanetName>();

            for (int i = 0; i <=0 ; i++)
            {
            }
            return;
        }

        /// <summary>
        /// Builds a 7x7 table of how strongly each planet aspects each other one, then scores each
        /// planet by the signed sum of aspects it receives. Aspects from planets marked +1 add to
        /// the score and aspects from planets marked -1 subtract from it, and the total is divided
        /// by 4.
        /// </summary>
        public Dictionary<PlanetName, double> CalcDrikBala() {
            Dictionary<PlanetName, double> drikBala = new Dictionary<PlanetName, double>();

            double[,] drishtiAngle = new double[7, 7];
            // Indexed by PlanetName value: Sun, Mars and Saturn carry -1, while Moon, Mercury,
            // Jupiter and Venus carry +1.
            int[] planetIsBenefic = new int[] { -1, 1, -1, 1, 1, 1, -1 };

            // The loops below walk all 49 ordered pairs, including each planet with itself. That
            // pair has angle 0, which scores 0 in both helper functions and adds nothing.
            List<PlanetName> Planets = new List<PlanetName>() { PlanetName.Sun, PlanetName.Moon, PlanetName.Mars, PlanetName.Mercury, PlanetName.Jupiter, PlanetName.Venus, PlanetName.Saturn };

            foreach (PlanetName p in Planets) {
                foreach (PlanetName p1 in Planets) {
                    // The angle is measured forward from the aspecting planet p to the aspected
                    // planet p1. For example, p at 100 degrees and p1 at 40 gives -60, which
                    // becomes 300 below.
                    double angle = this._h.HousePositionList[(int)p1].LongitudeValue - this._h.HousePositionList[(int)p].LongitudeValue;

                    // Given longitudes in [0, 360), one addition of 360 is enough to bring the
                    // angle into that same range.
                    if (angle < 0) {
                        angle += 360;
                    }

                    double visheshaDrishti = this.FindViseshaDrishti(angle, p);

                    // The row is the planet casting the aspect and the column is the planet
                    // receiving it. The special aspect adds to the general one, so Saturn at 75
                    // degrees gets 30 + 22.5 = 52.5.
                    drishtiAngle[(int)p, (int)p1] = this.FindDrishtiValue(angle) + visheshaDrishti;
                }
            }

            foreach (PlanetName p in Planets) {
                double drikBala2 = 0;

                foreach (PlanetName p1 in Planets) {
                    // The index order is [p1, p], so this reads the aspect that p1 casts onto p.
                    // Each term is signed by the nature of the planet casting it, not the one
                    // receiving it.
                    drikBala2 += planetIsBenefic[(int)p1] * drishtiAngle[(int)p1, (int)p];
                }
            
                // Worked case: if only Jupiter aspects the Moon, at exactly 180 degrees, the entry
                // is 60 + 0, the sign is +1, and the Moon gets 60 / 4 = 15.
                drikBala.Add(p, drikBala2 / 4.0);
            }


            return drikBala;
        }

        /// <summary>
        /// A continuous piecewise-linear aspect value over the forward angle. It is 0 below 30
        /// degrees, climbs to 15 at 60 and 45 at 90, drops to 30 at 120 and 0 at 150, peaks at 60
        /// at 180, and falls back to 0 at 300. Anything above 300 stays 0. At 100 degrees, for
        /// example, it is (120 - 100) / 2 + 30 = 40.
        /// </summary>
        private double FindDrishtiValue(double paramDouble)
        {
            double num = 0;

            if (paramDouble >= 30 && paramDouble <= 60)
                num = (paramDouble - 30) / 2;
            else if (paramDouble > 60 && paramDouble <= 90)
                num = (paramDouble - 60) + 15;
            else if (paramDouble > 90 && paramDouble <= 120)
                num = ((120 - paramDouble) / 2) + 30;
            else if (paramDouble > 120 && paramDouble <= 150)
                num = 150 - paramDouble;
            else if (paramDouble > 150 && paramDouble <= 180)
                num = (paramDouble - 150) * 2;
            else if (paramDouble > 180 && paramDouble <= 300)
                num = (300 - paramDouble) / 2;

            return num;
        }

        /// <summary>
        /// Extra aspect for three planets, each made of two triangular bumps over the forward
        /// angle; every other planet gets 0. Saturn peaks at 45 at 60 and at 270, Jupiter peaks at
        /// 30 at 120 and at 240, and Mars peaks at 15 at 90 and at 210.
        /// </summary>
        private double FindViseshaDrishti(double angle, PlanetName planet)
        {
            double num = 0;

            switch (planet)
            {
                case PlanetName.Saturn : 
                    // Each planet's first and second if-blocks cover ranges that do not overlap,
                    // so at most one of them sets num.
                    if (angle >=30 && angle < 60)
                        num = (angle - 30) * 1.5;
                    else if (angle >= 60 && angle < 90)
                        num = (90 - angle) * 1.5;

                    // This is a separate if and not an else-if, but since its range is disjoint
                    // from the block above, it can only set num when the block above left it at 0.
                    if (angle >= 240 && angle < 270)
                        num = (angle - 240) * 1.5;
                    else if (angle >= 270 && angle < 300)
                        num = (300 - angle) * 1.5;
                    break;
                case PlanetName.Jupiter :
                    if (angle >=90 && angle < 120)
                        num = (angle - 90);
                    else if (angle >= 120 && angle < 150)
                        num = (150 - angle);

                    if (angle >= 210 && angle < 240)
                        num = (angle - 210);
                    else if (angle >= 240 && angle < 270)
                        num = (270 - angle);
                    break;
                case PlanetName.Mars :
                    if (angle >=60 && angle < 90)
                        num = (angle - 60) / 2;
                    else if (angle >= 90 && angle < 120)
                        num = (120 - angle) / 2;

                    if (angle >= 180 && angle < 210)
                        num = (angle - 180) / 2;
                    else if (angle >= 210 && angle < 240)
                        num = (240 - angle) / 2;
                    break;

                default:
                    num = 0;
                    break;
            }

            return num;
        }

        /// <summary>
        /// Returns a fixed table that does not depend on the chart. A new dictionary is built on
        /// every call, so a caller may change its copy without affecting later calls. The values
        /// fall in the order Sun, Moon, Venus, Jupiter, Mercury, Mars, Saturn.
        /// </summary>
        public Dictionary<PlanetName, double> NaisargikaBala() {
            Dictionary<PlanetName, double> naisargikaBala = new Dictionary<PlanetName, double>() { 
                { PlanetName.Sun, 60 },
                { PlanetName.Moon, 51.43 },
                { PlanetName.Mars, 17.14 },
                { PlanetName.Mercury, 25.7 },
                { PlanetName.Jupiter, 34.28 },
                { PlanetName.Venus, 42.85 },
                { PlanetName.Saturn, 8.57 } };

            return naisargikaBala;
        }

        /// <summary>
        /// Works out two angles per planet from straight-line functions of a day count (apsis and
        /// ucche). For Mars through Saturn, it takes the distance of ucche from the average of
        /// apsis and the planet's longitude, folds it into 0..180 and divides it by 3, giving a
        /// value from 0 to 60. The dictionary also holds zero entries for the Sun and the Moon.
        /// </summary>
        public Dictionary<PlanetName, double> CalcChestabala() {
            Dictionary<PlanetName, double> chestaBala = new Dictionary<PlanetName, double>();

            // Shifts the local birth hour by a fixed offset minus the chart's time zone in hours.
            // The result can fall outside 0..24 and is used as is.
            double adjustedBirthHour = this._h.BirthInformations.BirthTime.Time + (5.066666666666666 - this._h.BirthInformations.TimeZone.TimeToDouble());
            // Turns the hour into a fraction of a day and adds it to the whole-day count. For
            // example, a day count of 1000 and an adjusted hour of 12 give 1000.5.
            double time0 =  CalcEpoch() + adjustedBirthHour / 24.0;

            double[] apsis = new double[7];
            double[] ucche =  new double[7];

            // The Sun, Mercury and Venus share this one value. C# % keeps the sign of the left
            // operand, so these come out in [0, 360) only while the expression is non-negative.
            apsis[(int)PlanetName.Sun] = apsis[(int)PlanetName.Mercury] = apsis[(int)PlanetName.Venus] = (0.9855931 * time0 + 257.4568) % 360;
            apsis[(int)PlanetName.Mars] = (0.5240218 * time0 + 270.22) % 360;
            // The Jupiter and Saturn formulas add a correction that grows linearly with the birth
            // year counted from 1900.
            apsis[(int)PlanetName.Jupiter] = (0.08310024 * time0 + 220.04 - (3.33 + 0.0067 * (this._h.BirthInformations.BirthTime.Year - 1900))) % 360;
            apsis[(int)PlanetName.Saturn] = (0.03333857 * time0 + 236.74 + (5 + 0.001 * (this._h.BirthInformations.BirthTime.Year - 1900))) % 360;

            // Mars, Jupiter and Saturn use the shared Sun/Mercury/Venus apsis value as their
            // ucche, while Mercury and Venus get formulas of their own.
            ucche[(int)PlanetName.Saturn] = ucche[(int)PlanetName.Jupiter] = ucche[(int)PlanetName.Mars] = apsis[(int)PlanetName.Sun];
            ucche[(int)PlanetName.Mercury] = (4.092385 * time0 + 164 + (6.67 + 0.00133 * (this._h.BirthInformations.BirthTime.Year - 1900))) % 360;
            ucche[(int)PlanetName.Venus] = (1.602159 * time0 + 328.51 - (5 + 0.0001 * (this._h.BirthInformations.BirthTime.Year - 1900))) % 360;

            // Adds the Sweph ayanamsha (which takes the ephemeris lock) and 90 to the Sun's
            // longitude, then folds the result into 0..180.
            double tValue = (this._h.HousePositionList[(int) PlanetName.Sun].LongitudeValue + CalcAyanmsha() + 90) % 360;

            if (tValue > 180)
            {
                tValue = 360 - tValue;
            }

            chestaBala.Add(PlanetName.Sun, 0);

            //Moon Chesta Bala
            tValue = this._h.HousePositionList[(int) PlanetName.Moon].LongitudeValue - this._h.HousePositionList[(int)PlanetName.Sun].LongitudeValue;

            if (tValue < 0)
                tValue += 360;

            if (tValue > 180)
            {
                tValue = 360 - tValue;
            }

            chestaBala.Add(PlanetName.Moon, 0);

            // Only these five planets get a computed value in the loop below.
            List<PlanetName> P = new List<PlanetName>() { PlanetName.Mars, PlanetName.Mercury, PlanetName.Jupiter, PlanetName.Venus, PlanetName.Saturn };

            foreach (PlanetName p in P)
            {
                // Worked case: ucche 100, apsis 40 and longitude 200 give 100 - (40 + 200) / 2 =
                // -20. That becomes 340 below, folds to 20, and the stored value is 20 / 3, about
                // 6.67.
                tValue = ucche[(int) p] - (apsis[(int) p] + this._h.HousePositionList[(int) p].LongitudeValue) / 2;
                // Values in [0, 360) come back unchanged from the add-then-modulo, and small
                // negative values become positive (-20 gives 340). Values of 360 or more skip the
                // addition and are only reduced by the modulo.
                if (tValue < 360) {
                    tValue += 360;
                }

                tValue = tValue % 360;

                if (tValue > 180) {
                    tValue = 360 - tValue;
                }

                // Dividing by 3 maps the folded 0..180 range onto 0..60.
                chestaBala.Add(p, tValue / 3);
            }


            return chestaBala;
        }

        /// <summary>
        /// Returns one sum per planet index, built from six per-planet scorers. Each scorer
        /// recomputes its own inputs, so one call repeats the year-count and lord arithmetic once
        /// per planet.
        /// </summary>
        public double[] TotalKalaBalaTillHora() {
            double[] returnValue = new double[7];

            for (int i = 0; i < 7; i++)
            {
               double nathonnatha = this.NathonnathaBala((PlanetName) i);
               double paksha = this.PakshaBala((PlanetName)i);
               double tribhaga = this.TribhaagaBala((PlanetName)i);
               double abda = this.CalcAbdaBala((PlanetName) i);
               double masa = this.CalcMasaBala((PlanetName) i);
               double vara = this.VaraBala((PlanetName) i);
               double hora = this.HoraBala((PlanetName) i);

               // Adds the nathonnatha, paksha, tribhaga, year, month and weekday terms; their
               // maximums are 60, 120, 60, 15, 30 and 45.
               returnValue[i] = nathonnatha + paksha + tribhaga + abda + masa + vara;
            }

            return returnValue;
        }

        /// <summary>
        /// Scores a planet by how far the birth time lies from the middle of the night, measured in
        /// 12-hour spans and scaled to 0..60. Mercury always gets 60. Moon, Mars and Saturn get 60
        /// minus the value, and all other planets get the value itself.
        /// </summary>
        public double NathonnathaBala(PlanetName b)
        {
            //V-2.63-NathonnathaBala
            VerifyGraha(b);

            if(b == PlanetName.Mercury) //Mercury is always Nathonnata;
                return 60;

            //else
            double time0 = _h.SunsetTime + (_h.NextSunriseTime + 24 - _h.SunsetTime) / 2;
            // Midday, taken as sunrise plus half the day. The branch below picks how the distance
            // to midnight is measured on each side of this point.
            double time1 = _h.SunriseTime + (_h.SunsetTime - _h.SunriseTime) / 2;

            double timeDiff;
            // Worked case with midnight at 24 and midday at 12: a birth at 15 gives 24 - 15 = 9
            // hours, so the Sun gets 9 / 12 * 60 = 45 and the Moon gets 15.
            if (this._h.BirthInformations.BirthTime.Time > time1)
                timeDiff = time0 - this._h.BirthInformations.BirthTime.Time;
            else
                timeDiff = this._h.BirthInformations.BirthTime.Time - time0;

            // Adds whole 12-hour steps until the value is non-negative. A birth at 9 gives 9 - 24
            // = -15, then -3, then 9.
            while (timeDiff < 0)
                timeDiff += 12;

            timeDiff = timeDiff / 12 * 60;

            if (b == PlanetName.Moon || b == PlanetName.Mars || b == PlanetName.Saturn)
                timeDiff = 60 - timeDiff;

            return timeDiff;
        }

        /// <summary>
        /// Scores planets by the Moon's elongation from the Sun, folded into 0..180 and divided by
        /// 3 to give moonPaksha in 0..60. The Sun, Mars and Saturn get the complement, the Moon
        /// gets twice moonPaksha, and all other planets get moonPaksha. For example, an elongation
        /// of 150 gives 50, so the Moon gets 100 and the Sun 10.
        /// </summary>
        public double PakshaBala(PlanetName b)
        {
            //V-2.62(d)-PakshaBala
            VerifyGraha(b);

            LongitudeCalculations moon = this._h.HousePositionList[(int)PlanetName.Moon];
            LongitudeCalculations sun = this._h.HousePositionList[(int)PlanetName.Sun];

            double planetMoonAngle = moon.Sub(sun).LongitudeValue;

            // Only values above 180 are folded, so the result depends on Sub returning a
            // non-negative difference.
            if (planetMoonAngle > 180)
                planetMoonAngle = 360 - planetMoonAngle;

            double moonPaksha = planetMoonAngle / 3.0;
            double sunPaksha = 60.0 - moonPaksha;

            switch (b)
            {
                case PlanetName.Sun:
                case PlanetName.Mars:
                case PlanetName.Saturn:
                    return sunPaksha; //Sun Paksha
                case PlanetName.Moon:
                    return moonPaksha * 2; //Moon Paksha
                default:
                    return moonPaksha; //Moon Paksha
            }
        }

        /// <summary>
        /// Splits the day (for a day birth) or the night into three equal parts, and gives 60 to
        /// the planet that rules the part holding the birth. Jupiter gets 60 in every case, and
        /// every other planet gets 0.
        /// </summary>
        public double TribhaagaBala(PlanetName b)
        {
            //V-2.62(c)-TribhaagaBala
            double period = 0;
            double time;
            // Jupiter is the fallback when the part index is not 0, 1 or 2, for example a birth
            // exactly at sunset where time / period equals 3. In that case only Jupiter scores.
            PlanetName zeroth = PlanetName.Jupiter;

            VerifyGraha(b);

            if (this._h.IsDayBirth())
            {
                period = (_h.SunsetTime - _h.SunriseTime) / 3.0;
                time = this._h.BirthInformations.BirthTime.Time - this._h.SunriseTime;

                // Worked case: with sunrise at 6, sunset at 18 and a birth at 11, the period is 4
                // hours and time is 5. Floor(1.25) = 1, which selects the Sun.
                switch ((Int32)Math.Floor(time / period))
                {
                    case 0:
                        zeroth = PlanetName.Mercury;
                        break;
                    case 1:
                        zeroth = PlanetName.Sun;
                        break;
                    case 2:
                        zeroth = PlanetName.Saturn;
                        break;
                }
            }
            else
            {
                // The night length uses sunrise plus 24, as in NathonnathaBala, so that a night
                // crossing midnight has a positive length.
                period = (_h.NextSunriseTime + 24 - _h.SunsetTime) / 3;
                time = this._h.BirthInformations.BirthTime.Time - this._h.SunsetTime;

                // Births after midnight come before sunset on the clock. With sunset at 18, a
                // birth at 2 gives -16 + 24 = 8 hours into the night.
                if (time < 0)
                    time += 24;

                switch ((Int32)Math.Floor(time / period))
                {
                    case 0:
                        zeroth = PlanetName.Moon;
                        break;
                    case 1:
                        zeroth = PlanetName.Venus;
                        break;
                    case 2:
                        zeroth = PlanetName.Mars;
                        break;
                }
            }

            if (b == PlanetName.Jupiter || b == zeroth)
                return 60.0;
            else
                return 0;
        }

        /// <summary>
        /// Gives 15 to the year lord from CalcAhargana and 0 to every other planet.
        /// </summary>
        public double CalcAbdaBala(PlanetName b)
        {
            //Ayana Bala = (yearLord == planet) ? 15 : 0 ;
            VerifyGraha(b);

            // These starting values are always overwritten by CalcAhargana through the ref
            // parameters.
            PlanetName yearLord = PlanetName.Sun;
            PlanetName monthLord = PlanetName.Sun;
         
            CalcAhargana(ref yearLord, ref monthLord);
            if (yearLord == b)
                return 15.0;
            else
                return 0;

        }
        /// <summary>
        /// Gives 30 to the month lord from CalcAhargana and 0 to every other planet. It repeats the
        /// same day-count arithmetic as CalcAbdaBala.
        /// </summary>
        public double CalcMasaBala(PlanetName b)
        {
            //Masa Bala = (monthLord == planet) ? 30 : 0;
            VerifyGraha(b);
            
            PlanetName yearLord = PlanetName.Sun;
            PlanetName monthLord = PlanetName.Sun;

            CalcAhargana(ref yearLord, ref monthLord);
            if (monthLord == b)
                return 30;
            else
                return 0;

        }
        /// <summary>
        /// Gives 45 to the planet that Basics.WeekdayRuler returns for the horoscope's astrological
        /// weekday, and 0 to all others.
        /// </summary>
        public double VaraBala(PlanetName b)
        {
            //Vara Bala = (weekLord == planet) ? 45 : 0;
            VerifyGraha(b);

            if (Basics.WeekdayRuler(this._h.WeekdayAstrological) == b)
                return 45;
            else
                return 0;

        }
        /// <summary>
        /// Gives 60 to the planet named by the first element of Hora.GetCurrentHora for this chart.
        /// A new Hora object is built on every call.
        /// </summary>
        public double HoraBala(PlanetName b)
        {
            //Hora Bala = (horaLord == planet) ? 60 : 0 ;
            VerifyGraha(b);
           
            Hora h = new Hora(this._h);
            Hora currentHora = h.GetCurrentHora()[0];


            if (currentHora.HoraName == b)
                return 60;
            else
                return 0;

        }

        /// <summary>
        /// Derives both lords from the day count plus a fixed constant. The year index is (epoch /
        /// 360 * 3 + 3) mod 7 and the month index is (epoch / 30 * 2 + 3) mod 7, both truncated to
        /// an integer. For a positive epoch this yields 0..6, which casts to Sun..Saturn.
        /// </summary>
        private void CalcAhargana(ref PlanetName yearLord, ref PlanetName monthLord)
        {
            double epoch = CalcEpoch() + 26543.0;
            // Worked case: with an epoch of 36000, 36000 / 360 * 3 + 3 = 303, and 303 mod 7 = 2,
            // giving Mars. The month formula gives 2403 mod 7 = 2, also Mars.
            Int32 yearLordVal = (int)((epoch / 360 * 3 + 3) % 7);
            Int32 monthLordVal = (int)((epoch / 30 * 2 + 3) % 7);

            yearLord = (PlanetName) yearLordVal;
            monthLord = (PlanetName) monthLordVal;
        }

        /// <summary>
        /// Counts days from the start of 1900 using 365 per year plus (year - 1900) / 4 in integer
        /// division, the cumulative days before the month, and the day minus one. For 15 March 2000
        /// that is 36500 + 25 + 59 - 1 + 15 = 36598.
        /// </summary>
        private double CalcEpoch()
        {
            // The cumulative day table has 13 entries and is indexed with Month - 1, so months
            // must be 1 to 12.
            int[] dayOfEachMonth = new int[] { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334, 365 };

            Int32 daysFromYear = (_h.BirthInformations.BirthTime.Year - 1900) * 365 + (_h.BirthInformations.BirthTime.Year - 1900) / 4 + dayOfEachMonth[_h.BirthInformations.BirthTime.Month - 1] - 1 + _h.BirthInformations.BirthTime.Day;

            return daysFromYear;
        }

        /// <summary>
        /// Turns a signed declination (kranti, in degrees) into a strength from 0 to 60. The Sun,
        /// Mars, Jupiter and Venus use 24 + kranti, the Moon and Saturn use 24 - kranti, and every
        /// other planet uses 24 + |kranti|, each scaled by 60 / 48. The Sun's value is then
        /// doubled. For kranti 12, the Sun gets 45 * 2 = 90, the Moon 15 and Mercury 45.
        /// </summary>
        public double CalcAyanaBala(PlanetName b, double ayanamsha)
        {
            double kranti = this.CalcKranti(b, ayanamsha);
            double ayanaBala = 0;

            switch (b)
            {
                case PlanetName.Jupiter:
                case PlanetName.Mars:
                case PlanetName.Venus:
                case PlanetName.Sun :
                    ayanaBala = (24 + kranti) * 60 / 48;
                    break;
                default:
                    // The default branch covers the Moon and Saturn with a negated kranti, and
                    // every other value, including Mercury, with its absolute value.
                    if (b == PlanetName.Moon || b == PlanetName.Saturn) {
                       ayanaBala = ((24 + kranti * -1) * 60) / 48;
                     }
                     else {
                       ayanaBala = ((24 + Math.Abs(kranti)) * 60) / 48;
                    }
                    break;
            }
            if (b == PlanetName.Sun)
            {
                ayanaBala *= 2;
            }

            return ayanaBala;
        }

        /// <summary>
        /// Approximates declination by interpolating in a table of values at 15-degree steps of
        /// longitude. The sign is negative for longitudes past 180.
        /// </summary>
        private double CalcKranti(PlanetName b, double ayanmsha)
        {
            double[] P = new double[7] { 0, 6 + 2 / 60.0, 11 + 43 / 60.0, 16 + 42 / 60.0, 20 + 38 / 60.0, 23 + 8 / 60.0, 24 };
            double krantiLat =  0;
            // The reduction below stops once the value is at most 360, so an input of exactly 360
            // stays 360 rather than becoming 0.
            double degree = this._h.HousePositionList[(int)b ].LongitudeValue + ayanmsha;
            while (degree > 360) {
                degree -= 360;
            }

            int direction;
            if (degree > 180 && degree <= 360)
                direction = -1;
            else
                direction = 1;

            // Folds the longitude into its distance from the nearest 0 or 180 point, from 0 to 90.
            if (degree > 0 && degree <= 90)
                krantiLat = degree;
            else if (degree > 90 && degree <= 180)
                krantiLat = 180 - degree;
            else if (degree > 180 && degree <= 270)
                krantiLat = degree - 180;
            else if (degree > 270 && degree <= 360)
                krantiLat = 360 - degree;

            // Worked case: a longitude of 40 gives seg 2 and rem 10, so the result is 11.717 +
            // (16.7 - 11.717) * 10 / 15, about 15.04. A longitude of 220 gives -15.04.
            int seg = (int)krantiLat / 15;
            double rem = krantiLat % 15;
            double num1 = (P[seg + 1] - P[seg]) * rem / 15.0;
            double num2 = (P[seg] + num1) * direction;

            return num2;
        }

        /// <summary>
        /// Returns the Sweph ayanamsha for the horoscope's UT Julian day, holding the horoscope's
        /// ephemeris lock only for that one call.
        /// </summary>
        public double CalcAyanmsha() {
            Sweph.ObtainLock(this._h);
            double ayanamsha = Sweph.SweGetAyanamsaUt(this._h.UniversalTOBUTJD);
            Sweph.ReleaseLock(this._h);
            return ayanamsha;
        }

        /// <summary>
        /// Settles pairs among Mars, Mercury, Jupiter, Venus and Saturn that lie within 1 degree of
        /// each other, ten pairs in all. For each such pair, the winner gains and the loser loses
        /// the same amount: the gap between their summed strengths divided by the gap between their
        /// entries in a fixed per-planet table. The Sun and the Moon always stay at 0.
        /// </summary>
        public Dictionary<PlanetName, double> CalcYuddhaBala() {
            // Indexed by PlanetName value. Only the difference between two entries is used, as the
            // divisor, and the Sun and Moon entries are never read because pairs start at Mars.
            double[] declinations = new double[7] { 0.0, 0.0, 9.4, 6.6, 190.4, 16.6, 158.0 };

            // All seven keys are seeded here, so every TryGetValue below succeeds and simply reads
            // the running total.
            Dictionary<PlanetName, double> yuddhaBala = new Dictionary<PlanetName, double> { 
                { PlanetName.Sun, 0 }, 
                { PlanetName.Moon, 0 },
                { PlanetName.Mars, 0 },
                { PlanetName.Mercury, 0 },
                { PlanetName.Jupiter, 0 },
                { PlanetName.Venus, 0 },
                { PlanetName.Saturn, 0 } };

             // These three totals are computed once, before any pair is examined. TotalDigBala
             // alone makes seven locked Sweph house queries.
             double[] positionalStrength = this.TotalPositionalStrength();
             double[] digBala = this.TotalDigBala();
             double[] kalaBala = this.TotalKalaBalaTillHora();
             double[] rupa = new double[7];

             
             for (int i = 0; i < 7; i++) {
                 rupa[i] = positionalStrength[i] + digBala[i] + kalaBala[i];
             }

            List<PlanetName> Planets = new List<PlanetName>() { PlanetName.Mars, PlanetName.Mercury, PlanetName.Jupiter, PlanetName.Venus };

            foreach (PlanetName p in Planets) {
                List<PlanetName> remainingPlanets = new List<PlanetName>();

                // Pairs each planet only with planets of higher index, so every pair is examined
                // once. Mars is paired with Mercury, Jupiter, Venus and Saturn, and so on down to
                // Venus with Saturn.
                for (int i = ((int) p) + 1; i < 7; i++)
                {
                    remainingPlanets.Add ((PlanetName)i);
                }

                foreach(PlanetName p2 in remainingPlanets){
                    PlanetName winner = (PlanetName) this.FindWinner(p, p2);

                    if (winner == PlanetName.Sun)
                        continue;

                    // Worked case: totals of 300 for Mars and 280 for Venus give 20 / |9.4 - 16.6|
                    // = 20 / 7.2, about 2.78, moved from the loser to the winner.
                    double yuddhaBala2 = Math.Abs(rupa[(int)p] - rupa[(int)p2]) / Math.Abs(declinations[(int)p] - declinations[(int)p2]);

                    // The winner gains and the loser loses the same amount, so each war leaves the
                    // sum over all planets unchanged.
                    if (winner == p)
                    { 
                        if (yuddhaBala.TryGetValue(p, out double temp)) { yuddhaBala[p] = temp +  yuddhaBala2; }
                        if (yuddhaBala.TryGetValue(p2, out temp)) { yuddhaBala[p2] = temp + (yuddhaBala2 * -1); }
                    }
                    else
                    { 
                        if (yuddhaBala.TryGetValue(p2, out double temp2)) { yuddhaBala[p2] = temp2 + yuddhaBala2; } 
                        if (yuddhaBala.TryGetValue(p, out temp2)) { yuddhaBala[p] = temp2 + (yuddhaBala2 * -1); } 
                    }
                }
            }

            return yuddhaBala;
        }

        private int FindWinner(PlanetName paramPlanet1, PlanetName paramPlanet2)
        {
            // d1 is the first planet's longitude minus the second's, brought into (-180, 180]. A
            // difference from -1 to 0 degrees makes the first planet the winner, and one above 0
            // up to 1 makes the second the winner. Pairs farther apart return 0, the Sun's index,
            // which the caller reads as no war.
            double d1 = this._h.HousePositionList[(int) paramPlanet1].Sub(this._h.HousePositionList[(int) paramPlanet2]).LongitudeValue;
            if (d1 > 180) d1 -= 360;
            int num = 0;
            if (d1 >= -1.0 && d1 <= 0.0)
                num = (int)paramPlanet1;
            else if (d1 > 0.0 && d1 <= 1.0)
                num = (int)paramPlanet2;
            return num;
        }


        /// <summary>
        /// Calls DigBala once for each planet index from 0 to 6 and returns the results in that
        /// order.
        /// </summary>
        public double[] TotalDigBala()
        {
            double[] returnValue = new double[7];

            for (int i = 0; i < 7; i++)
            {
                returnValue[i] = this.DigBala((PlanetName)i);
            }

            return returnValue;
        }

        /// <summary>
        /// Measures a planet's distance from one house cusp assigned to it, folds the distance into
        /// 0..180 and scales it to 0..60. A planet on its cusp scores 0 and one opposite it scores
        /// 60, so a distance of 90 gives 30.
        /// </summary>
        public double DigBala(PlanetName b)
        {
            Sweph.ObtainLock(this._h);
            // Fetches the cusps for the chart's UT Julian day under the ephemeris lock. The array
            // must have at least 11 entries, because index 10 is read.
            double[] houses = Sweph.HousesCusp(this._h.UniversalTOBUTJD);
            Sweph.ReleaseLock(this._h);

            VerifyGraha(b);

            // The reference cusp depends on the planet: index 4 for the Sun and Mars, 10 for the
            // Moon and Venus, 7 for Mercury and Jupiter, and 1 for Saturn.
            double[] zodiacValues = new double[] {
            //Sun				
            houses[4],
            //Moon				
            houses[10],
            //Mars				
            houses[4],
            //Mercury			
            houses[7],
            //Jupiter			
            houses[7],
            //Venus				
            houses[10],
            //Saturn			
            houses[1]
            };


            // Wrapping the cusp in LongitudeCalculations lets Sub handle the difference across the
            // 0/360 boundary.
            LongitudeCalculations grahaStrenValue = new LongitudeCalculations(zodiacValues[(int)b]);
            LongitudeCalculations parashara = this._h.HousePositionList[(int)b];

            double tempValue = parashara.Sub(grahaStrenValue).LongitudeValue;
            if (tempValue > 180)
                tempValue = 360 - tempValue;

            return (tempValue/180) * 60.0;
        }

        /// <summary>
        /// Adds five positional terms for each planet index. SapVargajaBala is computed once for
        /// all seven planets, and the other four scorers are called once per planet.
        /// </summary>
        public double[] TotalPositionalStrength()
        {
            double[] totalValue = new double[7];
            double[] uccha = new double[7];
            double[] drekkana = new double[7];
            double[] ojaYugmaAmsa = new double[7];
            double[] kendra = new double[7];

            double[] saptVargaja = SapVargajaBala();

            for (int i = 0; i < 7; i++)
            {
                uccha[i] = this.UcchaBala((PlanetName)i);
                drekkana[i] = this.DrekkanaBala((PlanetName)i);
                ojaYugmaAmsa[i] = this.OjaYugmaRasyAmsaBala((PlanetName)i);
                kendra[i] = this.KendraBala((PlanetName)i);
            }

            for (int i = 0; i < 7; i++)
            {
                totalValue[i] = uccha[i] + drekkana[i] + ojaYugmaAmsa[i] + kendra[i] + saptVargaja[i];
            }

            return totalValue;
        }
        /// <summary>
        /// Scores a planet by its distance from its debilitation degree, folded into 0..180 and
        /// scaled to 0..60. A planet 10 degrees away scores about 3.33, and one 180 degrees away
        /// scores 60. It reads the planet through GetPosition, not through HousePositionList.
        /// </summary>
        public double UcchaBala(PlanetName b) {
            //V-2.61-UccaBala;
            VerifyGraha(b);
            LongitudeCalculations debilitation = Basics.DebilitationDegree(b);
            LongitudeCalculations pos = _h.GetPosition(b).LongitudeCalculations;

            double retValue = pos.Sub(debilitation).LongitudeValue;
            if (retValue > 180)
                retValue = 360 - retValue;

            return (retValue / 180.0) * 60;
        }

        /// <summary>
        /// Adds the helper's score for the planet's own sign and for its navamsa sign, so the
        /// result is 0, 15 or 30.
        /// </summary>
        public double OjaYugmaRasyAmsaBala(PlanetName b)
        {
            //V-2.61-Oja Yugma
            VerifyGraha(b);
            // Odd Sign - Oja Planet => 15
            // Even Sign - Yuga Planet => 15

            PlanetPosition p = this._h.GetPosition(b);

            ZodiacHouse rasi = p.LongitudeCalculations.ToZodiacHouse();
            ZodiacHouse amsa = p.ToDivisionPositionNavamsa().ZodiacHouse;

            double result = 0;

            result += OjaYugmaHelper(b, rasi);
            result += OjaYugmaHelper(b, amsa);
           

            return result;
        }

        /// <summary>
        /// Returns 15 when the sign's parity matches the planet's preference from getsOjaBala, and
        /// 0 otherwise.
        /// </summary>
        public double OjaYugmaHelper(PlanetName b, ZodiacHouse zh)
        {
            //Oja Planet => Odd Sign -> 15
            //Yuga Planet => Even Sign -> 15

            if (getsOjaBala(b))
            {
                if (zh.isOdd())
                    return 15;
                else
                    return 0;
            }
            else
            {
                if (zh.isOdd())
                    return 0;
                else
                    return 15;
            }
        }

        /// <summary>
        /// The Moon and Venus prefer even signs. Every other PlanetName value, including any
        /// outside Sun..Saturn, is treated as preferring odd signs.
        /// </summary>
        public bool getsOjaBala(PlanetName b)
        {
            switch (b)
            {
                case PlanetName.Venus:
                case PlanetName.Moon : 
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Scores a planet by its sign's count from the Lagna sign, taken modulo 3. A remainder of
        /// 1 (1, 4, 7, 10) scores 60, a remainder of 2 (2, 5, 8, 11) scores 30, and a remainder of
        /// 0 (3, 6, 9, 12) scores 15.
        /// </summary>
        public double KendraBala(PlanetName b)
        {
            //V-2.61-KendraBala
            VerifyGraha(b);

            PlanetPosition p = this._h.GetPosition(b);
            ZodiacHouse planetHouse = p.LongitudeCalculations.ToZodiacHouse();
            ZodiacHouse lagnaHouse = this._h.GetPosition(PlanetName.Lagna).LongitudeCalculations.ToZodiacHouse();

            int x = lagnaHouse.NumHousesBetween(planetHouse);

            switch (x % 3)
            {
                case 1:
                    return 60;
                case 2:
                    return 30;
                default:
                    return 15;
            }
        }

        /// <summary>
        /// Splits the planet's sign into three parts numbered 1 to 3 and gives 15 when the planet
        /// is in its favoured third. The Sun, Jupiter and Mars favour the first, Saturn and Mercury
        /// the second, and the Moon and Venus the third. Every other case scores 0.
        /// </summary>
        public double DrekkanaBala(PlanetName b)
        {
            //V-2.61-DrekkanaBala
            VerifyGraha(b);
            
            int part = this._h.GetPosition(b).LongitudeCalculations.PartOfZodiacHouse(3);
            if (part == 1)
            {
              if (b == PlanetName.Sun || b == PlanetName.Jupiter || b == PlanetName.Mars)
              {
                return 15.0;
              }
            }
            if (part == 2)
            {
                if (b == PlanetName.Saturn || b == PlanetName.Mercury)
                {
                    return 15.0;
                }
            }
            if (part == 3)
            {
                if (b == PlanetName.Moon || b == PlanetName.Venus)
                {
                    return 15.0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Builds seven sign lists, each holding one entry per planet in index order: rasi, hora,
        /// drekkana, saptamsha, navamsha, dwadasamsha and trimsamsha. It scores each list with
        /// GetSaptVargaVargaVal against one shared compound-relationship table and adds the seven
        /// scores per planet. Each list contributes at most 45, so each total is at most 315.
        /// </summary>
        public Double[] SapVargajaBala()
        {
            // V-2.59-V-2.60
            Double[] retValue = new Double[7];
            List<ZodiacHouse> saptamZodiac = new List<ZodiacHouse>(7);
            List<ZodiacHouse> horaChart = new List<ZodiacHouse>(7);
            List<ZodiacHouse> drekkana = new List<ZodiacHouse>(7);
            List<ZodiacHouse> saptamshaZodiac = new List<ZodiacHouse>(7);
            List<ZodiacHouse> navamshaZodiac = new List<ZodiacHouse>();
            List<ZodiacHouse> dwadasamsha = new List<ZodiacHouse>(7);
            List<ZodiacHouse> trimsamsha = new List<ZodiacHouse>(7);

            // Built once and reused for all seven charts, because the compound relationships
            // depend only on the rasi positions.
            Dictionary<int, Dictionary<PlanetName, int>> panchaka = this.GetPanchadhaMaitri();

            for (int i = 0; i < 7; i++)
            {
                PlanetName planetN = (PlanetName)i;

                // The rasi list comes from HousePositionList, while the navamsa list comes from
                // PositionList through GetNavamshaChart. Both must be in the same planet order.
                saptamZodiac.Add(this._h.HousePositionList[i].ToZodiacHouse());
                horaChart.Add(this.GetHoraChart(planetN));
                drekkana.Add(this.GetDrekkanaChart(planetN));
                saptamshaZodiac.Add(this.GetSaptamshaChart(planetN, 7));
                dwadasamsha.Add(this.GetDwadasamshaChart(planetN, 12));
                trimsamsha.Add(this.GetTrimshamsaChart(planetN));
            }

            double[] SaptamarujiAmsaPart = GetSaptVargaVargaVal(saptamZodiac, panchaka);
            double[] horaAmsaPart = GetSaptVargaVargaVal(horaChart, panchaka);
            double[] drekkanaBalaPart = GetSaptVargaVargaVal(drekkana, panchaka);
            double[] saptamshadAmsaVal = GetSaptVargaVargaVal(saptamshaZodiac, panchaka);
            double[] navanshamshak = GetSaptVargaVargaVal(this.GetNavamshaChart(), panchaka);
            double[] dwadamshaval = GetSaptVargaVargaVal(dwadasamsha, panchaka);
            double[] trimshamshak = GetSaptVargaVargaVal(trimsamsha, panchaka);

            for (int i = 0; i < 7; i++)
            {
                retValue[i] = SaptamarujiAmsaPart[i] + horaAmsaPart[i] +
                    drekkanaBalaPart[i] + saptamshadAmsaVal[i] + navanshamshak[i] + dwadamshaval[i] + trimshamshak[i];
            }

            return retValue;
        }


        /// <summary>
        /// Scores each of the first seven entries of a sign list. A moolatrikona position scores 45
        /// and an own sign scores 30. Otherwise the score follows the compound relation to the
        /// sign's owner: 3, 2, 1, 0 and -1 give 22.5, 15, 7.5, 3.75 and 1.875, and any other value
        /// gives 0. The list must hold at least seven entries in planet order.
        /// </summary>
        public Double[] GetSaptVargaVargaVal(List<ZodiacHouse> varga, Dictionary<int, Dictionary<PlanetName, int>> panchadhaChakra)
        {
            Double[] varVila = new double[7];
            for (int i = 0; i < 7; i++)
            {
                Double parti = 0.0;
                PlanetName pl = (PlanetName)i;
                ZodiacHouse planetZodiacHouse = varga[i];

                // The sign tested comes from the divisional chart, but IsInMoolaTrikona takes its
                // degree limits from the planet's rasi longitude.
                if (this.IsInMoolaTrikona(pl, varga[i]))
                {
                    parti = 45.0;
                }
                else if (this.IsInOwnHouse(pl, varga[i]))
                {
                    parti = 30.0;
                }
                else
                {
                    // Falls through to the relationship score only when neither dignity check
                    // matched.
                    int ff = this.IsInHouse(pl, planetZodiacHouse, panchadhaChakra);
                    if (ff == 3)
                    {
                        parti = 22.5;
                    }
                    else if (ff == 2)
                    {
                        parti = 15.0;
                    }
                    else if (ff == 1)
                    {
                        parti = 7.5;
                    }
                    else if (ff == 0)
                    {
                        parti = 3.75;
                    }
                    else if (ff == -1)
                    {
                        parti = 1.875;
                    }
                }

                varVila[i] = parti;
            }

            return varVila;
        }

        /// <summary>
        /// Looks up the planet's relation to the owner of the given sign in the compound table. It
        /// returns 0 when the owner has no entry, which includes the planet itself and any owner
        /// outside the seven. The outer lookup throws if the planet's index is not a key from 0 to
        /// 6.
        /// </summary>
        public int IsInHouse(PlanetName planetName, ZodiacHouse planetZodiac, Dictionary<int, Dictionary<PlanetName, int>> panchadhaChakra)
        {
            int retVal = 0;

            Dictionary<PlanetName, int> temp = panchadhaChakra[(int)planetName];
            PlanetName planetName1 = ZodiacHouse.ZodiacHouseOwner(planetZodiac.ZodiacValue);
            if (temp.ContainsKey(planetName1))
                retVal = temp[planetName1];

            return retVal;
        }

        /// <summary>
        /// Combines each planet's temporary friends and enemies with the fixed permanent relation.
        /// For a temporary friend, permanent 1, 0 and -1 map to 3, 2 and 1. For a temporary enemy
        /// they map to 1, 0 and -1. For example, the Moon as a temporary friend of the Sun, where
        /// the permanent relation is 1, scores 3.
        /// </summary>
        public Dictionary<int, Dictionary<PlanetName, int>> GetPanchadhaMaitri()
        {
            List<Dictionary<int, int[]>> itemp = this.GetDistancePlanets();

            Dictionary<int, int[]> iFNPlanets = itemp[0];
            Dictionary<int, int[]> iEnemyPlanets = itemp[1];

            Dictionary<int, Dictionary<PlanetName, int>> panchadaPlanets = new Dictionary<int, Dictionary<PlanetName, int>>();

            // The friend map always holds seven keys, 0 to 6, so this loop covers every planet
            // once.
            for (int i = 0; i < iFNPlanets.Count; i++)
            {
                Dictionary<PlanetName, int> newPlanets = new Dictionary<PlanetName, int>();
                int panchadaVal = 0;

                PlanetName p = (PlanetName)i;

                int[] tempFriends = iFNPlanets[i];
                int[] tempEnemies = iEnemyPlanets[i];

                if (tempFriends.Length > 0)
                {
                    for (int j = 0; j < tempFriends.Length; j++)
                    {
                        int tempFriend = GetPermanentFNEstatus(p, (PlanetName)tempFriends[j]);

                        // Testing tempFriend + 1 against 2, 1 and 0 is the same as testing
                        // tempFriend against 1, 0 and -1.
                        if (tempFriend + 1 == 2) { panchadaVal = 3; }
                        else if (tempFriend + 1 == 1) { panchadaVal = 2; }
                        else if (tempFriend + 1 == 0) { panchadaVal = 1; }

                        newPlanets.Add((PlanetName) tempFriends[j], panchadaVal);
                    }
                }

                if (tempEnemies.Length > 0)
                {
                    for (int j = 0; j < tempEnemies.Length; j++)
                    {
                        int tempFriend = GetPermanentFNEstatus(p, (PlanetName)tempEnemies[j]);

                        if (tempFriend == 1) { panchadaVal = 1; }
                        else if (tempFriend == 0) { panchadaVal = 0; }
                        else if (tempFriend == -1) { panchadaVal = -1; }

                        newPlanets.Add((PlanetName)tempEnemies[j], panchadaVal);
                    }
                }

                // The inner map's keys are ordered by planet before it is stored. Lookups in
                // IsInHouse go by key, so this order only matters to code that enumerates the map.
                Dictionary<PlanetName, int> sortedDict = newPlanets.OrderBy(entry => entry.Key).ToDictionary(pair => pair.Key, pair => pair.Value);

                panchadaPlanets.Add(i, sortedDict);
            }


            return panchadaPlanets;
        }

        /// <summary>
        /// Returns a two-item list: item 0 maps each planet index to its temporary friends, and
        /// item 1 maps it to its temporary enemies. Each is an array of planet indices.
        /// </summary>
        public List<Dictionary<int, int[]>> GetDistancePlanets()
        {
            Dictionary<int, int[]> listFrd = new Dictionary<int, int[]>();
            Dictionary<int, int[]> listEnemy = new Dictionary<int, int[]>();

            List<Dictionary<int, int[]>> retVal = new List<Dictionary<int, int[]>>();

            for (int i = 0; i < 7; i++)
            {
                List<List<int>> tList = this.IsPlanetsInPerticulerHouse((PlanetName)i);
                listFrd.Add(i, tList[0].ToArray());
                listEnemy.Add(i, tList[1].ToArray());
            }

            retVal.Add(listFrd);
            retVal.Add(listEnemy);

            return retVal;
        }

        /// <summary>
        /// Finds a planet's temporary friends: planets in the 2nd, 3rd, 4th, 10th, 11th or 12th
        /// sign counted from its own, with its own sign as the 1st. All other planets are enemies,
        /// so planets in the same sign or in the 5th to 9th signs fall there. The planet itself
        /// appears in neither list.
        /// </summary>
        public List<List<int>> IsPlanetsInPerticulerHouse(PlanetName plnt)
        {
            List<List<int>> retValue = new List<List<int>>();
            List<int> listFrd = new List<int>();
            List<int> listEnemy = new List<int>();
            int baseHouse = (int)this._h.HousePositionList[(int)plnt].ToZodiacHouse().ZodiacValue;
            int[] prayaTrekona = new int[] { 2, 3, 4, 10, 11, 12 };
            int[] horoscopePosition = new int[7];

            for (int i = 0; i < 7; i++)
            {
                horoscopePosition[i] = (int)this._h.HousePositionList[i].ToZodiacHouse().ZodiacValue;
            }

            for (int i = 0; i < 6; i++)
            {
                // The wrap at 12 treats ZodiacValue as running from 1 to 12. From sign 11, the
                // offsets give 12, 1, 2, 8, 9 and 10.
                int friendHouse = baseHouse + (prayaTrekona[i] - 1);
                if (friendHouse > 12)
                {
                    friendHouse = friendHouse - 12;
                }

                if (horoscopePosition.Contains(friendHouse))
                {
                    // Collects every planet index in that sign, so two planets sharing a sign are
                    // both added.
                    int[] listIndx = horoscopePosition.Select((b, k) => b.Equals(friendHouse) ? k : -1).Where(k => k != -1).ToArray();
                    listFrd.AddRange(listIndx);
                }


            }

            // Either way, enemies become every index from 0 to 6 not already in the friend list.
            // When there are no friends, that is all seven.
            if (listFrd.Count > 0)
            {
                for (int tempFl = 0; tempFl < 7; tempFl++)
                {
                    if (!listFrd.Contains(tempFl))
                        listEnemy.Add(tempFl);
                }
            }
            else
            {
                for (int tempFl = 0; tempFl < 7; tempFl++)
                {
                    listEnemy.Add(tempFl);
                }
            }

            // Removing the planet's own index means friends and enemies together always hold
            // exactly six entries.
            listEnemy.Remove((int)plnt);

            retValue.Add(listFrd);
            retValue.Add(listEnemy);

            return retValue;
        }

        /// <summary>
        /// Maps the hora division to one of two signs: Leo when HoraSunOddEven is true, otherwise
        /// Cancer.
        /// </summary>
        public ZodiacHouse GetHoraChart(PlanetName planetName)
        {
            LongitudeCalculations pp = (_h.HousePositionList[(int)planetName]);

            ZodiacHouse tmp;

            if (this.HoraSunOddEven(pp))
            {
                tmp = new ZodiacHouse(ZodiacName.Leo);
            }
            else
            {
                tmp = new ZodiacHouse(ZodiacName.Can);
            }

            return tmp;
        }
        //
        // Summary:
        //     Adhyaya 2, Verse 22
        public bool HoraSunOddEven(LongitudeCalculations planetLong)
        {
            // Returns true for the first half of an odd sign or the second half of an even sign.
            // For example, 10 degrees into an odd sign gives true (Leo), and 10 degrees into an
            // even sign gives false (Cancer).
            int zhOdd = (int)planetLong.ToZodiacHouse().ZodiacValue;
            int part = planetLong.PartOfZodiacHouse(2);
            int v1 = zhOdd % 2;

            if (v1 == 1)
            {
                //Odd House;
                if (part == 1)
                {
                    return true;
                }
                return false;
            }

            if (part == 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Moves the planet's sign forward through ZodiacHouse.Add by an amount that depends on
        /// which third of the sign it occupies.
        /// </summary>
        public ZodiacHouse GetDrekkanaChart(PlanetName planetName)
        {
            //V-2.65
            LongitudeCalculations pp = (_h.HousePositionList[(int)planetName]);

            int part = pp.PartOfZodiacHouse(3);
            // The index is part % 3, so part 1 reads 1, part 2 reads 5, and part 3 wraps to index
            // 0 and reads 9.
            int[] partDiff = { 9, 1, 5, 9 };
            ZodiacHouse javanaZodiac = pp.ToZodiacHouse();

            ZodiacHouse tmp = javanaZodiac.Add(partDiff[part % 3]);

            return tmp;
        }

        /// <summary>
        /// For odd signs this returns the planet's sign advanced by the part number. For even signs
        /// it first advances the sign by 7 and then by the part number. SapVargajaBala calls it
        /// with n = 7.
        /// </summary>
        public ZodiacHouse GetSaptamshaChart(PlanetName planetName, int n)
        {
            //Saptamsha
            LongitudeCalculations pp = (_h.HousePositionList[(int)planetName]);
            int v1 = pp.PartOfZodiacHouse(n);

            ZodiacHouse tmp = pp.ToZodiacHouse();
            if (!tmp.isOdd())
            {
                tmp = tmp.Add(7);
            }
            tmp = tmp.Add(v1);

            return tmp;
        }

        /// <summary>
        /// Takes the navamsa sign of the first seven entries of the horoscope's PositionList, in
        /// list order. Index i matches planet i only if that list begins with Sun through Saturn.
        /// </summary>
        public List<ZodiacHouse> GetNavamshaChart() {
            DivisionHousePosition partialValue;
            List<ZodiacHouse> tempValue = new List<ZodiacHouse>(7);
            int i = 0;
            //Exclude Ketu
            foreach (PlanetPosition pp in _h.PositionList)
            {
                // Stops after seven entries; a shorter PositionList yields a shorter result list.
                if (i > 6)
                    break;

                partialValue = pp.ToDivisionPositionNavamsa();
                ZodiacHouse newLocation = partialValue.ZodiacHouse;
                tempValue.Add(newLocation);

                i++;
            }

            return tempValue;
        }

        /// <summary>
        /// Advances the planet's sign by its part number out of n, with no odd/even adjustment.
        /// SapVargajaBala calls it with n = 12.
        /// </summary>
        public ZodiacHouse GetDwadasamshaChart(PlanetName planetName, int n)
        {
            LongitudeCalculations pp = (_h.HousePositionList[(int)planetName]);
            ZodiacHouse zStart = pp.ToZodiacHouse();
            int v1 = pp.PartOfZodiacHouse(n);
            ZodiacHouse tmp = zStart.Add(v1);

            return tmp;
        }

        /// <summary>
        /// Chooses a fixed sign from the planet's degree within its sign, using different band
        /// limits for odd and even signs. Each upper limit is inclusive, so exactly 5.0 degrees
        /// falls in the first band. At 14 degrees an odd sign gives Sagittarius and an even sign
        /// gives Pisces.
        /// </summary>
        public ZodiacHouse GetTrimshamsaChart(PlanetName planetName)
        {
            LongitudeCalculations pp = (_h.HousePositionList[(int)planetName]);

            //1 for Odd Signs
            //0 for Even Signs
            int num2 = (int)pp.ToZodiacHouse().ZodiacValue % 2;
            // The planet's offset in degrees within its current sign.
            double num3 = pp.ToZodiacHouseOffset();

            ZodiacHouse tmp;

            if (num2 == 1)
            {
                //Odd Signs
                if (num3 <= 5.0)
                {
                    tmp = new ZodiacHouse(ZodiacName.Ari);
                }
                else if (num3 <= 10.0)
                {
                    tmp = new ZodiacHouse(ZodiacName.Aqu);
                }
                else if (num3 <= 18.0)
                {
                    tmp = new ZodiacHouse(ZodiacName.Sag);
                }
                else if (num3 <= 25.0)
                {
                    tmp = new ZodiacHouse(ZodiacName.Gem);
                }
                else
                {
                    tmp = new ZodiacHouse(ZodiacName.Lib);
                }
            }
            else
            {
                //Even Siugns
                if (num3 <= 5.0)
                {
                    tmp = new ZodiacHouse(ZodiacName.Tau);
                }
                else if (num3 <= 12.0)
                {
                    tmp = new ZodiacHouse(ZodiacName.Vir);
                }
                else if (num3 <= 20.0)
                {
                    tmp = new ZodiacHouse(ZodiacName.Pis);
                }
                else if (num3 <= 25.0)
                {
                    tmp = new ZodiacHouse(ZodiacName.Cap);
                }
                else
                {
                    tmp = new ZodiacHouse(ZodiacName.Sco);
                }
            }

            return tmp;
        }


      

        /// <summary>
        /// Returns a fixed permanent relation from b towards b1: 1 for friend, 0 for neutral, -1
        /// for enemy. The table is not symmetric: the Moon counts Mars as 0, while Mars counts the
        /// Moon as 1. A planet paired with itself, or any pair not listed, falls through to 0.
        /// </summary>
        public int GetPermanentFNEstatus(PlanetName b, PlanetName b1)
        {
            switch (b)
            {
                case PlanetName.Sun:
                    switch (b1)
                    {
                        case PlanetName.Moon:
                        case PlanetName.Mars:
                        case PlanetName.Jupiter:
                            return 1;
                        case PlanetName.Mercury:
                            return 0;
                        case PlanetName.Venus:
                        case PlanetName.Saturn:
                            return -1;
                    }
                    break;
                case PlanetName.Moon:
                    switch (b1)
                    {
                        case PlanetName.Sun:
                        case PlanetName.Mercury:
                            return 1;
                        case PlanetName.Mars:
                        case PlanetName.Jupiter:
                        case PlanetName.Venus:
                        case PlanetName.Saturn:
                            return 0;
                    }
                    break;
                case PlanetName.Mars:
                    switch (b1)
                    {
                        case PlanetName.Sun:
                        case PlanetName.Moon:
                        case PlanetName.Jupiter:
                            return 1;
                        case PlanetName.Venus:
                        case PlanetName.Saturn:
                            return 0;
                        case PlanetName.Mercury:
                            return -1;
                    }
                    break;
                case PlanetName.Mercury:
                    switch (b1)
                    {
                        case PlanetName.Sun:
                        case PlanetName.Venus:
                            return 1;
                        case PlanetName.Mars:
                        case PlanetName.Jupiter:
                        case PlanetName.Saturn:
                            return 0;
                        case PlanetName.Moon:
                            return -1;
                    }
                    break;
                case PlanetName.Jupiter:
                    switch (b1)
                    {
                        case PlanetName.Sun:
                        case PlanetName.Moon:
                        case PlanetName.Mars:
                            return 1;
                        case PlanetName.Saturn:
                            return 0;
                        case PlanetName.Mercury:
                        case PlanetName.Venus:
                            return -1;
                    }
                    break;
                case PlanetName.Venus:
                    switch (b1)
                    {
                        case PlanetName.Mercury:
                        case PlanetName.Saturn:
                            return 1;
                        case PlanetName.Mars:
                        case PlanetName.Jupiter:
                            return 0;
                        case PlanetName.Sun:
                        case PlanetName.Moon:
                            return -1;
                    }
                    break;
                case PlanetName.Saturn:
                    switch (b1)
                    {
                        case PlanetName.Mercury:
                        case PlanetName.Venus:
                            return 1;
                        case PlanetName.Jupiter:
                            return 0;
                        case PlanetName.Sun:
                        case PlanetName.Moon:
                        case PlanetName.Mars:
                            return -1;
                    }
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Tests a sign against the planet's moolatrikona sign. Most planets also need their rasi
        /// degree within a limit; for example, the Sun needs Leo at 20 degrees or less, and Mercury
        /// needs Virgo between 16 and 25. Rahu and Ketu match on the sign alone.
        /// </summary>
        public bool IsInMoolaTrikona(PlanetName planetName, ZodiacHouse zh)
        {
            LongitudeCalculations pp = (_h.HousePositionList[(int)planetName]);
            // The degree always comes from the planet's rasi longitude, even when zh belongs to a
            // divisional chart.
            double degree = pp.ToZodiacHouseOffset();
            switch (planetName)
            {
                case PlanetName.Sun:
                    if (zh.ZodiacValue == ZodiacName.Leo && degree <= 20.0)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Moon:
                    if (zh.ZodiacValue == ZodiacName.Tau && degree >= 4.0)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Mars:
                    if (zh.ZodiacValue == ZodiacName.Ari && degree <= 12.0)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Mercury:
                    if (zh.ZodiacValue == ZodiacName.Vir && degree >= 16.0 && degree <= 25.0)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Jupiter:
                    if (zh.ZodiacValue == ZodiacName.Sag && degree <= 5.0)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Venus:
                    if (zh.ZodiacValue == ZodiacName.Lib && degree <= 20.0)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Saturn:
                    if (zh.ZodiacValue == ZodiacName.Aqu && degree <= 20.0)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Rahu:
                    if (zh.ZodiacValue == ZodiacName.Vir)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Ketu:
                    if (zh.ZodiacValue == ZodiacName.Pis)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Tests only whether the sign is one the planet owns; the degree plays no part. The Sun
        /// and the Moon each have one sign, Mars through Saturn have two, and Rahu and Ketu have
        /// one each.
        /// </summary>
        public bool IsInOwnHouse(PlanetName planetName, ZodiacHouse zh)
        {
            switch (planetName)
            {
                case PlanetName.Sun:
                    if (zh.ZodiacValue == ZodiacName.Leo)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Moon:
                    if (zh.ZodiacValue == ZodiacName.Can)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Mars:
                    if (zh.ZodiacValue == ZodiacName.Ari || zh.ZodiacValue == ZodiacName.Sco)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Mercury:
                    if (zh.ZodiacValue == ZodiacName.Gem || zh.ZodiacValue == ZodiacName.Vir)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Jupiter:
                    if (zh.ZodiacValue == ZodiacName.Sag || zh.ZodiacValue == ZodiacName.Pis)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Venus:
                    if (zh.ZodiacValue == ZodiacName.Tau || zh.ZodiacValue == ZodiacName.Lib)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Saturn:
                    if (zh.ZodiacValue == ZodiacName.Cap || zh.ZodiacValue == ZodiacName.Aqu)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Rahu:
                    if (zh.ZodiacValue == ZodiacName.Aqu)
                    {
                        return true;
                    }
                    break;
                case PlanetName.Ketu:
                    if (zh.ZodiacValue == ZodiacName.Sco)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

    }
}
