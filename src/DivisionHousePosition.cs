using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Division House Position Calculations
    /// </summary>
    public class DivisionHousePosition
    {
        #region Properties
        /// <summary>
        /// PlanetName Name
        /// </summary>
        public PlanetName PlanetName { get; private set; }

        /// <summary>
        /// PlanetType Name
        /// </summary>
        public PlanetType PlanetType { get; private set; }

        /// <summary>
        /// ZodiacHouse has Zodiac 
        /// </summary>
        public ZodiacHouse ZodiacHouse { get; internal set; }

        /// <summary>
        /// Lower Houe for Zodiac
        /// </summary>
        public double LowerHouse { get; internal set; }

        /// <summary>
        /// HigherHouse for Zodiac
        /// </summary>
        public double HigherHouse { get; internal set; }

        /// <summary>
        /// ZodiacHousePart
        /// </summary>
        public int ZodiacHousePart { get; internal set; }

        /// <summary>
        /// ZodiacHouseName
        /// </summary>
        public ZodiacName ZodiacHouseName { get; internal set; }

        /// <summary>
        /// NakshatraName
        /// </summary>
        public NakshatraNames NakshatraName { get; internal set; }

        /// <summary>
        /// NakshatraPada
        /// </summary>
        public int NakshatraPada;

        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        public DivisionHousePosition()
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="planetName">planetName</param>
        /// <param name="planetType">planettype</param>
        /// <param name="zodiacHouse">ZodiacHouse</param>
        /// <param name="lowerHouse">lowerHouse</param>
        /// <param name="higherHouse">HigherHouse</param>
        /// <param name="housePart">housepart</param>
        public DivisionHousePosition(PlanetName planetName, PlanetType planetType, ZodiacHouse zodiacHouse, double lowerHouse,
                                     double higherHouse, int housePart)
        {
            // Used for zodiac-part divisions. The nakshatra fields keep their default values.
            this.PlanetName = planetName;
            this.PlanetType = planetType;
            this.ZodiacHouse = zodiacHouse;
            LowerHouse = lowerHouse;
            HigherHouse = higherHouse;
            ZodiacHousePart = housePart;
        }

        /// <summary>
        /// constructor for nakshatra divisional housing
        /// </summary>
        /// <param name="planetname">PlanetName</param>
        /// <param name="house">ZodiacName</param>
        /// <param name="nakshatraName">NakshatraNames</param>
        /// <param name="pada">int</param>

        public DivisionHousePosition(PlanetName planetname, ZodiacName house, NakshatraNames nakshatraName, int pada)
        {
            // Used for nakshatra divisions. The house bounds and part keep their default values.
            this.PlanetName = planetname;
            this.ZodiacHouseName = house;
            this.NakshatraName = nakshatraName;
            this.NakshatraPada = pada;
        }
    }
}
