using Rennenia.Data.DataAccess;

using log4net;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Matrix holds the planet ,housename with transittime
    /// </summary>
    public class PlanetTransit
    {
        /// <summary>
        /// The sign just before the first transit's sign. It labels the span from the start moment
        /// up to the first sign change.
        /// </summary>
        private Enumeration.ZodiacName m_previoushouse;

        private readonly FluentDataProvider m_provider = new FluentDataProvider();

        /// <summary>
        /// Opened by InitializeAstroEngineSession with the transit report and zodiac lord mappings.
        /// </summary>
        private NHibernate.ISession m_astroEngineSession;

        /// <summary>
        /// End Transit time
        /// </summary>
        public Moment EndTransitTime { get; private set; }

        /// <summary>
        /// Transit time
        /// </summary>
        public Moment TransitTime { get; private set; }

        /// <summary>
        /// Transit house
        /// </summary>
        public ZodiacHouse TransitHouse { get; private set; }

        /// <summary>
        /// Holds transit of planets and it's corresponding houses
        /// </summary>
        public Enumeration.PlanetName TransitPlanet { get; set; }

        /// <summary>
        /// GetCurrentPosition and CalculateNextPlanetTransit replace this with a chart for another
        /// moment at the same latitude, longitude and time zone. Later calls on this instance use
        /// that replaced chart.
        /// </summary>
        private Horoscope Horo { get; set; }

        /// <summary>
        /// holds list of transit planets 
        /// </summary>
        public List<PlanetTransit> ListTransit = new List<PlanetTransit>();

        /// <summary>
        /// SortingTransit only appends here and nothing in this class clears it, so repeated calls
        /// keep earlier entries.
        /// </summary>
        public List<PlanetTransit> SortingList = new List<PlanetTransit>();

        private void InitializeAstroEngineSession()
        {
            var s = new List<string> {
                "TransitReportMap",
                "ZodiacLordMap"
                };
            m_astroEngineSession = m_provider.GetAstroEngineSession(s);
        }

        ///<summary>
        /// Initializes a PlanetTransit entity
        /// </summary>
        public PlanetTransit(Horoscope horo)
        {
            Horo = horo;
        }

        private double FoundUniversalTime { get; set; }

        /// <summary>
        /// Initializes a PlanetTransit entity
        /// </summary>
        /// <param name="transittime">Moment</param>
        /// <param name="transithouse">house</param>
        public PlanetTransit(Moment transittime, ZodiacHouse transithouse)
        {
            TransitTime = transittime;
            TransitHouse = transithouse;
        }

        /// <summary>
        /// Initializes a PlanetTransit entity
        /// </summary>
        /// <param name="transitplanet">Planet</param>
        /// <param name="transithouse">Zodiachouse</param>
        /// <param name="transittime">Transit house of the planet</param>
        public PlanetTransit(Enumeration.PlanetName transitplanet, ZodiacHouse transithouse, Moment transittime)
        {
            TransitPlanet = transitplanet;
            TransitHouse = transithouse;
            TransitTime = transittime;
        }

        /// <summary>
        ///  Initializes a PlanetTransit entity
        /// </summary>
        /// <param name="transitplanet">Planet</param>
        /// <param name="transithouse">Zodiachouse</param>
        /// <param name="starttransittime">Transit house begins</param>
        /// <param name="endtransittime">Transit house end</param>
        public PlanetTransit(Enumeration.PlanetName transitplanet, ZodiacHouse transithouse, Moment starttransittime, Moment endtransittime)
        {
            TransitPlanet = transitplanet;
            TransitHouse = transithouse;
            TransitTime = starttransittime;
            EndTransitTime = endtransittime;
        }

        /// <summary>
        /// Calculates planets speed
        /// </summary>
        /// <param name="planetName"></param>
        /// <returns></returns>
        private static double DirectSpeed(Enumeration.PlanetName planetName)
        {
            // Approximate days for one full 360 degree cycle: the Sun takes a year of 365.2425
            // days, the Moon 28 and the Lagna 1. Any other planet gives 0, so its search estimate
            // is the start time itself.
            switch (planetName)
            {
                case Enumeration.PlanetName.Sun:
                    return 365.2425;

                case Enumeration.PlanetName.Moon:
                    return 28;

                case Enumeration.PlanetName.Lagna:
                    return 1;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Estimates the crossing time in proportion to the arc left, then refines it. If the Sun
        /// is 90 degrees short, the estimate is 0.25 * 365.2425 ≈ 91.31 days ahead.
        /// </summary>
        private double TransitSearchDirect(Enumeration.PlanetName searchplanet, double universalTOBUTJD, bool forward,
            LongitudeCalculations transitPoint, LongitudeCalculations foundLongitude,
            ref bool forwardStatus, bool retroStatus)
        {
            var trans = new Transit(Horo, searchplanet);

            LongitudeCalculations longitude = trans.GenericLongitude(universalTOBUTJD, ref retroStatus);

            // get guessed distance in the search planet's reverse speed portion
            var orbDistance = (transitPoint.Sub(longitude)).LongitudeValue;

            // get my distance to travel, base on forward flag
            if (!forward)
                orbDistance -= 360.0;

            // convert distance in orb distance in terms of relative speed
            var orbUT = (orbDistance / 360.0) * DirectSpeed(searchplanet);

            // now do the search :-)
            FoundUniversalTime = (searchplanet == Enumeration.PlanetName.Lagna)
                ? trans.LinearSearchBinary(universalTOBUTJD + orbUT - 0.125, universalTOBUTJD + orbUT + 0.125, transitPoint, trans.GenericLongitude)
                : trans.LinearSearch(universalTOBUTJD + orbUT, transitPoint, trans.GenericLongitude);

            // The caller's LongitudeCalculations object is filled in place. forwardStatus set by
            // this call is overwritten just below.
            foundLongitude.LongitudeValue = trans.GenericLongitude(FoundUniversalTime, ref forwardStatus).LongitudeValue;

            // for direct motion - forward is always 'TRUE'
            forwardStatus = true;

            // ok all done
            return FoundUniversalTime;
        }

        /// <summary>
        /// Find universal time of transit planet.
        /// Finds when the planet moves [forward flag TRUE] or moved [forward FALSE] to the transit point
        /// Note the found time can be in the future or in the past, that is moving forward or moving back to the transit point
        /// </summary>
        /// <param name="searchplanet"></param>
        /// <param name="universalTOBUTJD"></param>
        /// <param name="forward"></param>
        /// <param name="transitPoint"></param>
        /// <param name="foundLon"></param>
        /// <param name="forwardStatus"></param>
        /// <returns></returns>
        public double TransitSearch(Enumeration.PlanetName searchplanet, double universalTOBUTJD, bool forward,
            LongitudeCalculations transitPoint, LongitudeCalculations foundLon, ref bool forwardStatus)
        {
            // The Lagna and the Moon always take the direct-motion search.
            if (searchplanet == Enumeration.PlanetName.Lagna || searchplanet == Enumeration.PlanetName.Moon)
                return TransitSearchDirect(searchplanet, universalTOBUTJD, forward, transitPoint, foundLon, ref forwardStatus,
                    true);
            // DirectSpeed returns 0 for Rahu and Ketu, so their search starts at universalTOBUTJD
            // whatever forward is.
            if (searchplanet == Enumeration.PlanetName.Ketu || searchplanet == Enumeration.PlanetName.Rahu)
            {
                forward = false;
                return TransitSearchDirect(searchplanet, universalTOBUTJD, forward, transitPoint, foundLon, ref forwardStatus,
                    false);
            }

            // Other planets can turn retrograde, so the closest crossing comes from
            // Retrogressions. The forward flag is not used on this path.
            var planet = new Retrogression(Horo, searchplanet);
            var retro = new Retrogressions(Horo, searchplanet);
            var uSearchUT = retro.FindClosestTransit(universalTOBUTJD, transitPoint);
            foundLon.LongitudeValue = planet.GetLon(uSearchUT, ref forwardStatus).LongitudeValue;

            return uSearchUT;
        }

        ///<summary>
        ///This method is used to get current position's for the planets 
        /// </summary>
        /// <param name="searchplanet"></param>
        /// <returns></returns>
        private string GetCurrentPosition(Enumeration.PlanetName searchplanet)
        {
            // DateTime.Now is the local machine clock. Horo is replaced below with a chart for
            // that instant.
            var dt = new Moment(DateTime.Now);
            var birthdata = new BirthInformation(dt, Horo.BirthInformations.Latitude, Horo.BirthInformations.Longitude,
                Horo.BirthInformations.TimeZone);
            Horo = new Horoscope(birthdata);

            Horo.OnChanged();
            PlanetPosition position = Horo.GetPosition(searchplanet);

            string num = position.LongitudeCalculations.ToString();

            // Keeps the first three characters of the longitude text. String.Remove throws if the
            // text is not longer than three characters.
            return num.Remove(3);
        }

        ///<summary>
        ///This method is used to generate planet codes
        /// </summary>
        /// <param name="planetname"></param>
        /// <param name="planetPos"></param>
        /// <returns></returns>
        private static string GenerateCode(string planetname, string planetPos)
        {
            // The first three letters of the name must match an Enumeration.Planets member
            // exactly, or Enum.Parse throws. The enum value is then parsed by number into
            // PlanetCode.
            var key = (int)Enum.Parse(typeof(Enumeration.Planets), planetname.Substring(0, 3));
            // The result has the shape T, the planet code, IN, the position, then FMOON.
            return "T" + Enum.Parse(typeof(Enumeration.PlanetCode), key.ToString()) + "IN" + planetPos + "FMOON";
        }

        /// <summary>
        ///  this method gives closest transit planet for given planet.
        /// </summary>
        /// <param name="searchplanet"></param>
        ///<param name="horoscope"></param>
        /// <returns></returns>
        public string FindCurrentPlanetCode(Enumeration.PlanetName searchplanet, Horoscope horoscope)
        {
            InitializeAstroEngineSession();
            // This is the planet's sign right now; it also resets Horo to the current time.
            string s = GetCurrentPosition(searchplanet);
            var chart = new ChartInformations(horoscope, m_astroEngineSession);
            List<ChartInformations> pos = chart.GetChartPlanetaryPositions();
            // Needs at least two chart entries. The first three characters of entry 1's house
            // position are the lookup key.
            string bodyname = pos[1].HousePosition.ToString().Substring(0, 3);
            string k = pos[9].HousePosition.ToString().Substring(0, 3);
            // The lookup must return at least one row; Distance of the first row goes into the
            // code.
            IList<Data.DataTransfer.NatalTransitDistance> distance = m_provider.GetTransitDistance(bodyname, s, m_astroEngineSession);
            return GenerateCode(searchplanet.ToString(), distance[0].Distance);
        }

        /// <summary>
        ///  It gives planet transit houses from current date.
        /// </summary>
        /// <param name="searchplanet"></param>
        /// <returns>List<PlanetTransit></returns>
        public List<PlanetTransit> GetNextPlanetTransitCurrent(Enumeration.PlanetName searchplanet)
        {
            return GetNextPlanetTransit(searchplanet);
        }

        /// <summary>
        /// This method gives transit of planet from given start time.And also caluclates new planet position after 
        /// given start time
        /// </summary>
        /// <param name="searchplanet"></param>
        /// <returns>new calculated transit</returns>
        private List<PlanetTransit> GetNextPlanetTransit(Enumeration.PlanetName searchplanet)
        {
            // Searches from Horo as it stands, without rebasing it to another moment.
            var transit = new Transit(Horo);
            var transitList = new List<PlanetTransit>();
            Horo.OnChanged();
            PlanetPosition position = Horo.GetPosition(searchplanet);

            string num = position.LongitudeCalculations.ToString();

            num = num.Remove(3);
            int housenumber = ZodiacHouse.ZodiacHouseNumber(num);

            // Rahu and Ketu move backward through the signs, so the next boundary is the start of
            // the current sign. Sign n gives (n-1)*30 degrees, and n=1 wraps to 12 so the target
            // is 360 rather than 0.
            bool node = searchplanet == Enumeration.PlanetName.Rahu || searchplanet == Enumeration.PlanetName.Ketu;
            if (node)//Decrement the rahu position one zodiac and calculate the next transit
            {
                housenumber--;
                if (housenumber == 0)
                    housenumber = 12;

                housenumber = housenumber * 30;
            }
            else
                housenumber = housenumber * 30;

            transit.TransitPoint = new LongitudeCalculations(housenumber);
            // Moves 1/216000 of a degree past the boundary the way the planet moves, backward for
            // the nodes. This puts the point inside the sign being entered, so ToZodiacHouse
            // reports that sign rather than the one being left.
            transit.TransitPoint = transit.TransitPoint.Add((node ? -1.0 : 1.0) / (60 * 60 * 60));
            TransitHouse = transit.TransitPoint.ToZodiacHouse();
            double foundUt = transit.StartSearch(searchplanet);
            TransitTime = Horo.UtToMoment(foundUt);
            transitList.Add(Transits(TransitHouse, TransitTime));

            return transitList;
        }

        /// <summary>
        /// this method gives next transit for given planet ,along with caluclation of next transit of planet for 
        /// for calculated transit
        /// </summary>
        /// <param name="searchplanet"></param>
        /// <param name="moment"></param>
        /// <returns></returns>
        public List<PlanetTransit> CalculateNextPlanetTransit(Enumeration.PlanetName searchplanet, Moment moment)
        {
            // Rebases Horo on the given moment, so the search starts from that moment and repeated
            // calls step forward.
            TransitTime = null;
            var birthdata = new BirthInformation(moment, Horo.BirthInformations.Latitude, Horo.BirthInformations.Longitude, Horo.BirthInformations.TimeZone);
            Horo = new Horoscope(birthdata);

            var transit = new Transit(Horo);
            var transitList = new List<PlanetTransit>();
            Horo.OnChanged();
            PlanetPosition position = Horo.GetPosition(searchplanet);

            string num = position.LongitudeCalculations.ToString();
            num = num.Remove(3);
            int housenumber = ZodiacHouse.ZodiacHouseNumber(num);
            // The nodes move backward, so the target is the start of the current sign; for
            // example, sign 5 gives 120 degrees.
            bool node = searchplanet == Enumeration.PlanetName.Rahu || searchplanet == Enumeration.PlanetName.Ketu;
            if (node)//Decrement the rahu position one zodiac and calculate the next transit
            {
                housenumber--;
                if (housenumber < 0) //Handle pisces Zodiac case
                    housenumber += 12;
            }
            housenumber = housenumber * 30;
            transit.TransitPoint = new LongitudeCalculations(housenumber);
            // 1/216000 of a degree past the boundary the way the planet moves, backward for the
            // nodes, puts the point inside the sign being entered.
            transit.TransitPoint = transit.TransitPoint.Add((node ? -1.0 : 1.0) / (60 * 60 * 60));
            TransitHouse = transit.TransitPoint.ToZodiacHouse();
            double foundUtjd = transit.StartSearch(searchplanet);
            TransitTime = Horo.UtToMoment(foundUtjd);
            // This instance's TransitHouse and TransitTime also keep the values found.
            transitList.Add(new PlanetTransit(searchplanet, TransitHouse, TransitTime));

            return transitList;
        }

        /// <summary>
        /// This method is used to calucate number of transit from start and end date 
        /// </summary>
        /// <param name="searchplanet"></param>
        /// <param name="startmoment"></param>
        /// <param name="endmoment"></param>
        /// <param name="transitList"></param>
        /// <returns></returns>
        public List<PlanetTransit> CaluclatePlanetsTransit(Enumeration.PlanetName searchplanet, Moment startmoment, Moment endmoment, List<PlanetTransit> transitList)
        {
            // transitList[0] must be the first sign change after startmoment, as
            // CalculateNextPlanetTransit returns. ListTransit is rebuilt on every call.
            ListTransit = new List<PlanetTransit>();

            InitializeAstroEngineSession();
            // Sno is the sign's position. The sign left is Sno - 1 cast to ZodiacName, so the
            // enum values must follow Sno numbering, and Sno 1 wraps to Pis; Rahu and Ketu move
            // backward and leave Sno + 1, with Sno 12 wrapping to Ari.
            IList<Data.DataTransfer.ZodiacLord> zodiacHouseList = m_provider.FindRollingPlanet(transitList[0].TransitHouse.ToString(), m_astroEngineSession);

            if (searchplanet == Enumeration.PlanetName.Rahu || searchplanet == Enumeration.PlanetName.Ketu)
                m_previoushouse = zodiacHouseList[0].Sno != 12 ? (Enumeration.ZodiacName)zodiacHouseList[0].Sno + 1 : Enumeration.ZodiacName.Ari;
            else if (zodiacHouseList[0].Sno != 1)
                m_previoushouse = (Enumeration.ZodiacName)zodiacHouseList[0].Sno - 1;
            else
                m_previoushouse = Enumeration.ZodiacName.Pis;

            Moment ttime = transitList[0].TransitTime;
            bool time = Moment.CompareMoments(endmoment, ttime);
            // The first entry runs from startmoment to the first sign change. The assignments
            // inside the arguments also overwrite this instance's properties.
            if (!time)
                ListTransit.Add(new PlanetTransit(TransitPlanet = transitList[0].TransitPlanet,
                    TransitHouse = new ZodiacHouse(m_previoushouse), TransitTime = startmoment, EndTransitTime = transitList[0].TransitTime));
            time = Moment.CompareMoments(endmoment, ttime);
            while (!time)
            {
                // Each pass computes the next crossing from the same moment twice. The first
                // result ends the current entry and the second advances the loop; both replace
                // Horo.
                List<PlanetTransit> transitlist1 = CalculateNextPlanetTransit(searchplanet, transitList[0].TransitTime);
                ListTransit.Add(new PlanetTransit(TransitPlanet = transitList[0].TransitPlanet,
                   TransitHouse = transitList[0].TransitHouse,
                  TransitTime = transitList[0].TransitTime,
                   EndTransitTime = transitlist1[0].TransitTime));

                // The loop stops at the first crossing that CompareMoments(endmoment, ...)
                // accepts. The sign entered there gets no entry.
                transitList = CalculateNextPlanetTransit(searchplanet, transitList[0].TransitTime);
                time = Moment.CompareMoments(endmoment, transitList[0].TransitTime);
            }
            return ListTransit;
        }

        /// <summary>
        /// This method is used to calucate number of transit from start and end date
        /// </summary>
        /// <param name="searchplanet"></param>
        /// <param name="startmoment"></param>
        /// <param name="endmoment"></param>
        /// <returns></returns>
        public List<PlanetTransit> CalculateNoOfPlanetTransit(Enumeration.PlanetName searchplanet, Moment startmoment, Moment endmoment)
        {
            List<PlanetTransit> transitlist = CalculateNextPlanetTransit(searchplanet, startmoment);

            transitlist = CaluclatePlanetsTransit(searchplanet, startmoment, endmoment, transitlist);

            // After this call, Horo holds a chart for the current time rather than for
            // startmoment.
            GetCurrentPosition(searchplanet);

            return transitlist;
        }

        ///<summary>
        /// Return list of PlanetTransits with Moment and ZodiacHouse details.
        ///</summary>
        public List<PlanetTransit> SortingTransit(List<PlanetTransit> transitlist)
        {
            // This drains ListTransit. Each pass moves the earliest remaining entries, matched by
            // == on Moment, into SortingList, and the loop ends when ListTransit is empty.
            int j = 0;
            while (j <= ListTransit.Count - 1)
            {
                Moment tm = ListTransit[j].TransitTime;
                foreach (PlanetTransit planet in ListTransit)
                {
                    // tm is replaced whenever CompareMoments rejects it against another entry. It
                    // ends as the moment no entry displaces.
                    bool time = Moment.CompareMoments(tm, planet.TransitTime);
                    if (!time)
                        tm = planet.TransitTime;
                }
                for (int i = 0; i <= ListTransit.Count - 1; i++)
                {
                    if (ListTransit[i].TransitTime == tm)
                    {
                        SortingList.Add(new PlanetTransit(TransitPlanet = ListTransit[i].TransitPlanet,
                            TransitHouse = ListTransit[i].TransitHouse,
                            TransitTime = ListTransit[i].TransitTime, EndTransitTime = ListTransit[i].EndTransitTime));
                        ListTransit.RemoveAt(i);
                    }
                }
            }
            return SortingList;
        }

        ///<summary>
        ///This method is used to create transit until given date 
        /// </summary>
        /// <param name="zodiacHouse "> ZodiacHouse{NatalChart} </param>
        /// <param name="moment">Transiting date</param>
        /// <returns> Transit Zodiac House and Transit date</returns>
        private static PlanetTransit Transits(ZodiacHouse zodiacHouse, Moment moment)
        {
            return new PlanetTransit(moment, zodiacHouse);
        }

        /// <summary>
        /// This method is used to get new transit based on the  system date from Planet Transit,Zodiac House and Moment. 
        /// This method is used to calucate nnext transit of the planet from system date by calling Inner class constructor and 
        /// Memeber variable for the tranist planet Zodiachouse and the date 
        /// </summary>
        public List<PlanetTransit> GetPlanetTransit()
        {
            List<PlanetTransit> transitlist = new List<PlanetTransit>();

            // Every planet is searched from the same Horo, so all results are the next sign entry
            // after that chart's moment.
            List<PlanetTransit> transittiming = GetNextPlanetTransit(Enumeration.PlanetName.Sun);
            transitlist.Add(TransitData(Enumeration.PlanetName.Sun, transittiming[0].TransitHouse, transittiming[0].TransitTime));

            transittiming = GetNextPlanetTransit(Enumeration.PlanetName.Moon);
            transitlist.Add(TransitData(Enumeration.PlanetName.Moon, transittiming[0].TransitHouse, transittiming[0].TransitTime));

            transittiming = GetNextPlanetTransit(Enumeration.PlanetName.Mars);
            transitlist.Add(TransitData(Enumeration.PlanetName.Mars, transittiming[0].TransitHouse, transittiming[0].TransitTime));

            transittiming = GetNextPlanetTransit(Enumeration.PlanetName.Mercury);
            transitlist.Add(TransitData(Enumeration.PlanetName.Mercury, transittiming[0].TransitHouse, transittiming[0].TransitTime));

            transittiming = GetNextPlanetTransit(Enumeration.PlanetName.Jupiter);
            transitlist.Add(TransitData(Enumeration.PlanetName.Jupiter, transittiming[0].TransitHouse, transittiming[0].TransitTime));

            transittiming = GetNextPlanetTransit(Enumeration.PlanetName.Venus);
            transitlist.Add(TransitData(Enumeration.PlanetName.Venus, transittiming[0].TransitHouse, transittiming[0].TransitTime));

            transittiming = GetNextPlanetTransit(Enumeration.PlanetName.Saturn);
            transitlist.Add(TransitData(Enumeration.PlanetName.Saturn, transittiming[0].TransitHouse, transittiming[0].TransitTime));

            transittiming = GetNextPlanetTransit(Enumeration.PlanetName.Rahu);
            transitlist.Add(TransitData(Enumeration.PlanetName.Rahu, transittiming[0].TransitHouse, transittiming[0].TransitTime));

            // Ketu is taken from Rahu's result: the same moment and the seventh sign counted from
            // Rahu's, which is the opposite sign.
            transitlist.Add(TransitData(Enumeration.PlanetName.Ketu, transittiming[0].TransitHouse.Add(7), transittiming[0].TransitTime));

            return transitlist;
        }

        ///<summary>
        /// retruns PlanetTransit with PlanetName,Zodiachouse and transit time.
        ///</summary>
        ///<param name ="planetName"> Name of the planet for which this property is associated with.</param>
        ///<param name ="zodiacHouse">Zodiac house of the transit.</param>
        ///<param name ="moment">Transit time.</param>
        private static PlanetTransit TransitData(Enumeration.PlanetName planetName, ZodiacHouse zodiacHouse,
            Moment moment)
        {
            return new PlanetTransit(planetName, zodiacHouse, moment);
        }

        ///<summary>
        /// retruns PlanetTransit with PlanetName,Zodiachouse and transit time.
        ///</summary>
        ///<param name ="planetName"> Name of the planet for which this property is associated with.</param>
        ///<param name ="zodiacHouse">Zodiac house of the transit.</param>
        ///<param name ="stmoment">Transit start time.</param>
        ///<param name ="etmoment">Transit end time.</param>
        private static PlanetTransit TransitDateTime(Enumeration.PlanetName planetName, ZodiacHouse zodiacHouse,
            Moment stmoment, Moment etmoment)
        {
            return new PlanetTransit(planetName, zodiacHouse, stmoment, etmoment);
        }
    }
}
