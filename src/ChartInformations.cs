/*
 * Builds one row per chart entry of a horoscope, holding the planet, house position, nakshatra,
 * pada, lord, sub-lord and retrograde flag. An instance made with a horoscope and session acts as
 * the calculator, and its rows are made by the private constructor. For each entry the sign and
 * degree are cut out of the house position text and looked up through the data provider to get
 * lord and sub-lord. Transit positions recompute a horoscope for another moment at the same place,
 * run the same pass, and drop Lagna. Each loop pass overwrites the calculator's own properties, so
 * afterwards they hold the last entry's values.
 */
using System;
using System.Collections.Generic;
using Rennenia.Data.DataAccess;
using Rennenia.Data.DataTransfer;
using NHibernate;
using log4net;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    public class ChartInformations
    {
        /// <summary>
        /// These properties are set only by the private constructor or by the loop in
        /// GetChartPlanetaryPositions.
        /// </summary>
        public Enumeration.PlanetName PlanetName { get; private set; }
        public LongitudeCalculations HousePosition { get; private set; }
        public Enumeration.NakshatraNames NakshatraName { get; private set; }
        public int NakshatraPada { get; private set; }
        public Enumeration.PlanetName LordName { get; private set; }
        public Enumeration.PlanetName SubLordName { get; private set; }
        public bool Retro { get; private set; }

        /// <summary>
        /// Rows made by the private constructor leave this null, so only calculators made with the
        /// public constructor can compute positions.
        /// </summary>
        private readonly Horoscope _h;
        private readonly FluentDataProvider _provider = new FluentDataProvider();
        /// <summary>
        /// Passed through unchanged to every lookup; nothing here opens or disposes it.
        /// </summary>
        private ISession m_session;

        #region Constructor
        public ChartInformations(Horoscope h, ISession session)
        {
            _h = h;
            m_session = session;
        }

        private ChartInformations(Enumeration.PlanetName planetName, LongitudeCalculations housePosition,
            Enumeration.NakshatraNames nakshatra, int nakshaPada, Enumeration.PlanetName lord, Enumeration.PlanetName sublord, bool retro)
        {
            PlanetName = planetName;
            HousePosition = housePosition;
            NakshatraName = nakshatra;
            NakshatraPada = nakshaPada;
            LordName = lord;
            SubLordName = sublord;
            Retro = retro;
        }
        #endregion

        #region GetChartPlanetaryPositions
        /// <summary>
        /// This method gets Planets, HousePositions, Nakshatras and Sign Positions
        /// </summary>
        public List<ChartInformations> GetChartPlanetaryPositions()
        {
            var logger = LogManager.GetLogger(typeof(ChartInformations));
            logger.Info("Get the Current Planet Transition");
            var planetList = new List<ChartInformations>();
            // The count of HouseNameList drives the loop, and the position, nakshatra and pada
            // lists are read at the same index, so they must be at least as long.
            for (int i = 0; i < _h.HouseNameList.Count; i++)
            {
                PlanetName = _h.HouseNameList[i];
                HousePosition = _h.HousePositionList[i];
                NakshatraName = _h.NakshatraList[i];
                NakshatraPada = _h.NakshatraPadaList[i];
                // The first three characters of the position text are taken as the sign.
                var sign = HousePosition.ToString().Remove(3);

                var isRetro = false;

                //Planets position needs to be stripped out of only degree and convert to decimal
                var position = HousePosition.ToString();
                // Drops those three sign characters plus one separator, leaving only the degree
                // text for conversion.
                position = position.Remove(0, 4);
                var decimalDegree = BirthInformation.DegreeToDecimal(position);

                // The lord and sub-lord are looked up by the decimal degree within the sign.
                IList<LordSubLord> lordSubLord = _provider.LahiriDb(decimalDegree, sign, m_session);

                // An empty lookup aborts the whole list, not just this entry.
                if (lordSubLord.Count <= 0)
                {
                    throw new Exception("ChartInformations::GetChartPlanetaryPositions VWLordSubLord query returned 0 results");
                }

                // Only the first result row is used. A null value formats to an empty string,
                // which ToPlanetName turns into Sun.
                var lord = string.Format("{0}", lordSubLord[0].Lord);
                var subLord = string.Format("{0}", lordSubLord[0].SubLord);
                LordName = ToPlanetName(lord);
                SubLordName = ToPlanetName(subLord);

                // Matches by string form, so retrograde list items only need a ToString equal to
                // the enum name. There is no break, so the whole list is scanned.
                foreach (var retro in _h.RetrogationPlanetList)
                {
                    if (PlanetName.ToString() == retro.ToString())
                    {
                        isRetro = true;
                    }
                }

                // The row takes the local isRetro, not the Retro property, which the loop never
                // sets.
                planetList.Add(ChartData(PlanetName, HousePosition, NakshatraName, NakshatraPada, LordName, SubLordName, isRetro));
            }
            return planetList;

        }
        #endregion

        #region GetTransitPlanets
        /// <summary>
        /// This method just gets the current planetary position. Its quicker if only current transitions are displayed.
        /// Its also used for GetTransitPlanetAscent which is used for planet transit form
        /// </summary>
        /// <param name="dt"></param>
        public List<ChartInformations> GetTransitPlanets(DateTime dt)
        {
            var logger = LogManager.GetLogger(typeof(ChartInformations));
            logger.Info("Get the Current Planet Transition");
            //Recalculate the Horoscope
            var h = new Horoscope(new BirthInformation(new Moment(dt), _h.BirthInformations.Latitude, _h.BirthInformations.Longitude,
                                                       _h.BirthInformations.TimeZone));

            // A separate calculator is used so this instance's properties are not overwritten by
            // the transit pass.
            var chartInformation = new ChartInformations(h, m_session);
            var planetList = chartInformation.GetChartPlanetaryPositions();
            var planetWithoutlagna = new List<ChartInformations>();

            foreach (var chart in planetList)
            {
                // Lagna rows are skipped, so the result is one shorter for each Lagna entry.
                if (chart.PlanetName != Enumeration.PlanetName.Lagna)
                {
                    planetWithoutlagna.Add(ChartData(chart.PlanetName, chart.HousePosition, chart.NakshatraName, chart.NakshatraPada, chart.LordName, chart.SubLordName, chart.Retro) );

                }
            }
            return planetWithoutlagna;
        }
        #endregion

        #region CalculateTransitHoroscope
        /// <summary>
        /// This method is used when its required to recalculate BirthInformation based on transit dates
        /// </summary>
        /// <param name="dt"></param>
        private Horoscope CalculateTransitHoroscope(DateTime dt)
        {
            // The moment is rebuilt from date and time parts down to seconds, so milliseconds are
            // not passed on.
            var moment = new Moment(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute,dt.Second);
            return new Horoscope(new BirthInformation(moment, _h.BirthInformations.Latitude, _h.BirthInformations.Longitude,
                                                      _h.BirthInformations.TimeZone));
        }
        #endregion

        #region ChartData
        /// <summary>
        /// Creates a chart entry from the given planet, house position, nakshatra, pada, lord, sublord and retrograde flag
        /// </summary>
        /// <param name="planet"></param>
        /// <param name="housePosition"></param>
        /// <param name="nakshatra"></param>
        /// <param name="nakshaPada"></param>
        private static ChartInformations ChartData(Enumeration.PlanetName planet, LongitudeCalculations housePosition,
            Enumeration.NakshatraNames nakshatra, int nakshaPada, Enumeration.PlanetName lord, Enumeration.PlanetName sublord, bool retro)
        {

            return new ChartInformations(planet, housePosition, nakshatra, nakshaPada, lord, sublord, retro);
        }
        #endregion

        #region PlanetName
        /// <summary>
        /// Gets the Planet Enum
        /// </summary>
        /// <param name="planet"></param>
        public static Enumeration.PlanetName ToPlanetName(string planet)
        {
            // Matching is exact and case-sensitive. Null, empty or any other text falls to default
            // and returns Sun, so an unmatched value looks the same as a real Sun.
            switch (planet)
            {
                case "Sun":
                    return Enumeration.PlanetName.Sun;
                case "Moon":
                    return Enumeration.PlanetName.Moon;
                case "Mars":
                    return Enumeration.PlanetName.Mars;
                case "Mercury":
                    return Enumeration.PlanetName.Mercury;
                case "Jupiter":
                    return Enumeration.PlanetName.Jupiter;
                case "Venus":
                    return Enumeration.PlanetName.Venus;
                case "Saturn":
                    return Enumeration.PlanetName.Saturn;
                case "Rahu":
                    return Enumeration.PlanetName.Rahu;
                case "Ketu":
                    return Enumeration.PlanetName.Ketu;
                default:
                    return Enumeration.PlanetName.Sun;
            }
        }
        #endregion
    }
}
