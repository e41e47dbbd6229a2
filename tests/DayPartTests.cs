/*
 * Checks the hora list and the good and poison spans against the birth day's sunrise, sunset and
 * next sunrise, with the day and the night each split into equal parts.
 */
using System;
using System.Collections.Generic;
using Rennenia.BusinessLogic.Astrology.Panchanga;
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;
using Xunit;

namespace Rennenia.Panchanga.Tests
{
    /// <summary>
    /// The birth chart's day, Tuesday 15 May 1990: sunrise 05:54:13.0, sunset 18:37:50.1 and
    /// next sunrise 05:53:58.7 local (swetest -rise -at0,0).
    /// </summary>
    public class DayPartTests
    {
        private static readonly DateTime Sunrise = new DateTime(1990, 5, 15, 5, 54, 13);
        /// <summary>
        /// The day lasts 12 h 43 min 37.1 s, so one day hora is about 1 h 03 min 38 s and one
        /// eighth about 1 h 35 min 27 s.
        /// </summary>
        private static readonly TimeSpan Daylight = new DateTime(1990, 5, 15, 18, 37, 50, 100) - Sunrise;
        private readonly Horoscope h = Charts.Birth();

        [Fact]
        public void HorasRunFromTheWeekdaysLordAtSunrise()
        {
            List<Hora> horas = new Hora(h).GetHora();

            Assert.Equal(24, horas.Count);
            // The first hora belongs to the weekday's lord, Mars for Tuesday, and the rest follow
            // the order shown.
            Assert.Equal(new[] { PlanetName.Mars, PlanetName.Sun, PlanetName.Venus, PlanetName.Mercury, PlanetName.Moon },
                horas.GetRange(0, 5).ConvertAll(x => x.HoraName));
            Charts.Near(Sunrise, horas[0].HoraStartTime.ToDateTime(), 2);
            Charts.Near(Sunrise + Daylight, horas[11].HoraEndTime.ToDateTime(), 2);
            Charts.Near(new DateTime(1990, 5, 16, 5, 53, 59), horas[23].HoraEndTime.ToDateTime(), 2);
            Assert.Equal(horas.Count, new Hora(h).GetHoraAll().Count);

            // 10:30 falls in the fifth hour, the Moon's.
            Hora current = Assert.Single(new Hora(h).GetCurrentHora());
            Assert.Equal(PlanetName.Moon, current.HoraName);
            Charts.Near(Sunrise + 4 * Daylight / 12, current.HoraStartTime.ToDateTime(), 2);
        }

        [Fact]
        public void HoraOfABirthBeforeSunriseStartsFromThePreviousDay()
        {
            Horoscope early = Charts.Bangalore(1990, 5, 15, 2, 30, 0);
            List<Hora> horas = new Hora(early).GetHora();

            Assert.Equal(PlanetName.Moon, horas[0].HoraName);
            Charts.Near(new DateTime(1990, 5, 14, 5, 54, 28), horas[0].HoraStartTime.ToDateTime(), 60);
            // 02:30 lies in the ninth night hour, the twenty-first from Monday's sunrise.
            Assert.Equal(PlanetName.Mercury, new Hora(early).GetCurrentHora()[0].HoraName);
        }

        [Fact]
        public void GoodAndPoisonTimesAreEighthsOfDaylight()
        {
            var good = new GoodTime(h);
            var poison = new PoisonTime(h);

            // Tuesday: the fifth eighth is good and the seventh is poison.
            Charts.Near(Sunrise + 4 * Daylight / 8, good.GoodTimeStart.ToDateTime(), 2);
            Charts.Near(Sunrise + 5 * Daylight / 8, good.GoodTimeEnd.ToDateTime(), 2);
            Charts.Near(Sunrise + 6 * Daylight / 8, poison.PoisonTimeStart.ToDateTime(), 2);
            Charts.Near(Sunrise + 7 * Daylight / 8, poison.PoisonTimeEnd.ToDateTime(), 2);
        }
    }
}
