using System;
using System.Collections.Generic;
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;
namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
   public class Hora
    {
        public Enumeration.PlanetName HoraName { get; private set; }
        public Moment HoraStartTime { get; private set; }
        public Enumeration.PlanetName NextHoraName { get; private set; }
        public Moment NextHoraEndTime { get; set; }
        public Moment HoraEndTime { get; private set; }

        /// <summary>
        /// Boundary times from the horoscope's GetSunrisetCuspsNew(12); GetHora reads hora i as
        /// running from entry i to entry i+1.
        /// </summary>
        public Moment[] Horas { get; internal set; }

        
        public Moment[] HorasNextDay { get; internal set; }

        /// <summary>
        /// Seven planets in hora sequence; indices wrap modulo 7, so the eighth hora after any
        /// planet is that planet again.
        /// </summary>
        private Enumeration.PlanetName[] HoraOrder = { PlanetName.Sun,
                                                        PlanetName.Venus,
                                                        PlanetName.Mercury,
                                                        PlanetName.Moon, 
                                                        PlanetName.Saturn, 
                                                        PlanetName.Jupiter,
                                                        PlanetName.Mars,
                                                        
                                                    };

        private Horoscope H { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public Hora(Horoscope h)
        {
            // GetHora dereferences this horoscope, so it must not be null.
            H = h;
        }

        /// <summary>
        /// Builds a detached result entry holding fixed values, with no horoscope attached.
        /// </summary>
        private Hora(Enumeration.PlanetName horaName, Enumeration.PlanetName nextHoraName,
            Moment horaTime, Moment horaEndTime, Moment nextHoraEndTime)
        {
            HoraName = horaName;
            HoraStartTime = horaTime;
            NextHoraName = nextHoraName;
            HoraEndTime = horaEndTime;
            NextHoraEndTime = nextHoraEndTime;
        }

        /// <summary>
        /// GetHora
        /// </summary>
        public List<Hora> GetHora()
        {
          List<Hora> horaList = new List<Hora>();
            // The loop below reads up to Horas[25], so this array needs at least 26 boundaries for
            // 24 horas.
            Horas = H.GetSunrisetCuspsNew(12);

            // pos is the weekday ruler's place in HoraOrder, which makes the ruler the first hora
            // of the day.
            int pos = Array.FindIndex(HoraOrder, element => element.Equals(PlanetPosition.WeekdayRuler(H.WeekdayAstrological)));

            // This instance's own properties serve as scratch values, so after the call they hold
            // hora 23's values.
            for (int i = 0; i < 24; i++)
            {
                // For example, with the Moon as ruler (pos 3), hora 0 is Moon, hora 1 is Saturn,
                // hora 2 is Jupiter, and hora 7 is Moon again, since (3 + 7) % 7 = 3.
                HoraName = HoraOrder[(pos + i) % (HoraOrder.Length)];
                NextHoraName = HoraOrder[(pos + i + 1) % (HoraOrder.Length)];
                HoraStartTime = Horas[i];
                HoraEndTime = Horas[i + 1];
                // This is the end of the following hora, which is two boundaries ahead.
                NextHoraEndTime = Horas[i + 2];
                horaList.Add(new Hora(HoraName, NextHoraName, HoraStartTime, HoraEndTime, NextHoraEndTime));
            }

            return horaList;
        }


        /// <summary>
        /// GetCurrentHora
        /// </summary>
        public List<Hora> GetCurrentHora()
        {
            List<Hora> h = GetHora();
            List<Hora> h1 = new List<Hora>();
            bool samedate;
            foreach (Hora current in h)
            {
                // The list is scanned in time order, and the first hora whose end-time comparison
                // with the birth time returns false is taken.
                samedate = Moment.CompareMoments(current.HoraEndTime, H.BirthInformations.BirthTime);
                if (samedate == false)
                {
                    h1.Add(new Hora(current.HoraName, current.NextHoraName, 
                        current.HoraStartTime, current.HoraEndTime, current.NextHoraEndTime));
                    // Stopping here keeps the result to at most one hora; if no comparison is
                    // false, the list comes back empty.
                    break;
                }
                
            }

            return h1;
        }



        /// <summary>
        /// GetHoraAll
        /// </summary>
        public List<Hora> GetHoraAll()
        {
            List<Hora> h = GetHora();
            List<Hora> h1 = new List<Hora>();
            
            // Every one of the 24 horas is copied into a new object, so callers get entries
            // separate from GetHora's list.
            foreach (Hora current in h)
            {
                    h1.Add(new Hora(current.HoraName, current.NextHoraName,
                        current.HoraStartTime, current.HoraEndTime, current.NextHoraEndTime));
                
            }

            return h1;
        }

    }
}
