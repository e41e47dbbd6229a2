using System.Collections.Generic;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Builds a coded chart string: an ascendant block followed by one block per planet, each made
    /// of two-digit numeric fields.
    /// </summary>
    public class MCDetail
    {
        Horoscope _h;
        public MCDetail(Horoscope horo)
        {
            _h = horo;
        }

        public string GetMcDetails()
        {
            return CalMcDetails();
        }

        private string CalMcDetails()
        {
            // The navamsa array has 10 slots and is read by the same index as HousePositionList,
            // so both must follow the same planet order; more than 10 positions would overrun it.
            int[] navamsaSignsToNumber = GetNavamsaChart(_h);
            int[] karaka = KarakaOrder();
            //// Printing Ascendant
            string mcDetailString = "Asa" + ConvertToString(((int)_h.HousePositionList[9].ToZodiacHouse().ZodiacValue))
                + _h.HousePositionList[9].DecimalToDegree() + ConvertToString(GetHousePosition(9))
                + ConvertToString(((int)_h.HousePositionList[9].ToNakshatra()))
                + navamsaSignsToNumber[9] + "000000000";

            // Loop for planets
            for (int i = 0; i < _h.HousePositionList.Count - 1; i++)
            {
                int sign = ((int)_h.HousePositionList[i].ToZodiacHouse().ZodiacValue);
                // Printing the Details of Combust Stars & non Combust Stars
                if (!CheckCombust(i))
                {
                    // A non-combust planet gets an extra "a" after its two-letter code, so combust
                    // and non-combust blocks differ in length by one character.
                    mcDetailString = mcDetailString + _h.HouseNameList[i].ToString().Substring(0, 2) + "a" + ConvertToString(sign)
                       + _h.HousePositionList[i].DecimalToDegree() + ConvertToString(GetHousePosition(i))
                       + ConvertToString(((int)_h.HousePositionList[i].ToNakshatra()))
                       + navamsaSignsToNumber[i] + (karaka[i] + 1) + "000" + ChkRetro(i) + "0000";
                }
                else
                {
                    mcDetailString = mcDetailString + _h.HouseNameList[i].ToString().Substring(0, 2) + ConvertToString(sign)
                       + _h.HousePositionList[i].DecimalToDegree() + ConvertToString(GetHousePosition(i))
                       + ConvertToString(((int)_h.HousePositionList[i].ToNakshatra()))
                       + navamsaSignsToNumber[i] + (karaka[i] + 1) + "000" + ChkRetro(i) + "0000";
                }
            }


            return mcDetailString;
        }

        /// <summary>
        /// To Convert to Two Digit Number
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private string ConvertToString(int num)
        {
            string res;
            // Pads 0 to 9 to two digits; values of 100 or more give three characters and shift
            // every later field.
            if (num < 10)
            {
                res = "0" + num;
            }

            else
                res = num.ToString();

            return res;
        }

        /// <summary>
        /// To calculate the Division Number of House at given Planet-Position
        /// </summary>
        /// <param name="planetNum">Planet-Position</param>
        /// <returns>Division Number of House</returns>
        public int GetHousePosition(int planetNum)
        {
            int asc = ((int)_h.HousePositionList[9].ToZodiacHouse().ZodiacValue);
            int position = 0;
            int plan = ((int)_h.HousePositionList[planetNum].ToZodiacHouse().ZodiacValue);
            // Whole-sign house counted from the ascendant, 1 to 12: ascendant Leo (5) and planet
            // Aries (1) give 1 + 12 - 5 = 8, returned as house 9.
            if (asc == plan) position = 0;
            else if (plan > asc) position = plan - asc;
            else position = (plan + 12) - asc;

            return position + 1;
        }

        /// <summary>
        /// To Get Navamsa Chart
        /// </summary>
        /// <returns>Array of Planets Navamsa Positions</returns>
        public int[] GetNavamsaChart( Horoscope h)
        {
            int[] navamsaSignsToNumber = new int[10];
            int i = 0;
            foreach (PlanetPosition planetPosition in h.PositionList)
            {
                navamsaSignsToNumber[i] = (int)planetPosition.ToDivisionPositionNavamsa().ZodiacHouse.ZodiacValue;
                i++;
            }

            return navamsaSignsToNumber;
        }

        /// <summary>
        /// To check a given planet is combust or not w.r.t Degrees to the Sun
        /// </summary>
        /// <param name="planetNum">Planet-Position Number</param>
        /// <returns>Combust Status as true or false</returns>
        public bool CheckCombust(int planetNum)
        {
            bool isRetro;
            // Compares the planet's distance from the Sun, on either side, with a fixed orb: Mars
            // 17, Mercury 14 (12 when retrograde), Jupiter 14, Venus 8, Saturn 15 degrees. The
            // Moon, nodes and ascendant are never combust here.
            double distance = planetNum < 2 || planetNum > 6 ? 0 : _h.HousePositionList[0].Sub(_h.HousePositionList[planetNum]).LongitudeValue;
            if (distance > 180)
                distance = 360 - distance;
            switch (planetNum)
            {
                case 2: /* Mars to Sun */
                    if (distance <= 17)
                        return true;
                    break;

                case 3: /* Mercury to Sun */
                    isRetro = _h.RetrogationPlanetList.Contains((Enumeration.PlanetName)planetNum);
                    if (distance <= 12)
                        if (isRetro) return true;

                    if (distance <= 14 && !isRetro)
                        return true;

                    break;

                case 4: /* Jupiter to Sun */
                    if (distance <= 14)
                        return true;
                    break;

                case 5: /* Venus to Sun */
                    if (distance <= 8)
                        return true;
                    break;

                case 6: /* Saturn to Sun */
                    if (distance <= 15)
                        return true;
                    break;
            }

            return false;
        }

        /// <summary>
        /// To get Karakas based on the Degrees each planet travelled
        /// </summary>
        /// <returns>Array of Karakas </returns>
        public int[] KarakaOrder()
        {
            // Ranks the first Count - 3 entries (Sun to Saturn when the lists hold 10) by raw
            // longitude: the largest gets 0 and the smallest 6. Rahu and Ketu are fixed at 0, so
            // the string prints them as 1.
            int[] karaka = new int[9];
            List<double> findKaraka = new List<double>(7);
            for (int j = 0; j < _h.HousePositionList.Count - 3; j++)
            {
                findKaraka.Add(_h.HousePositionList[j].LongitudeValue);
            }
            findKaraka.Sort();
            for (int k = 0; k < _h.HousePositionList.Count - 3; k++)
            {
                for (int i = 0; i < _h.HousePositionList.Count - 3; i++)
                {
                    if (findKaraka[k].CompareTo(_h.HousePositionList[i].LongitudeValue) == 0)
                    {
                        karaka[i] = 6 - k;
                    }
                }
            }
            karaka[7] = 0;
            karaka[8] = 0;
            return karaka;
        }

        /// <summary>
        /// To check a given planet is in Retrograte mode or not based on the given Planet-Position Number
        /// </summary>
        /// <param name="planetNumber">Planet-Position Number</param>
        /// <returns>Status of Retrografe as int </returns>
        private int ChkRetro(int planetNumber)
        {
            int planetRetro = 0;
            if (_h.RetrogationPlanetList.Count > 0)
            {
                // Only indices 0 to 6 are checked; the index is cast to PlanetName, so list order
                // and enum values must line up.
                if (planetNumber > 6)
                    return 0;
                else if (_h.RetrogationPlanetList.Contains((Enumeration.PlanetName)planetNumber))
                {
                    planetRetro = 1;
                }
            }
            return planetRetro;
        }
    }
}
