using System.Collections.Generic;
using Rennenia.BusinessLogic.Astrology.Panchanga;
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;
using Xunit;

namespace Rennenia.Panchanga.Tests
{
    /// <summary>
    /// Strengths of the birth chart worked by hand from the formulas' comments, with swetest's
    /// longitudes (Sun 30.389, Moon 269.842, Mars 324.391, Mercury 14.325, Jupiter 75.761, Venus
    /// 348.760, Saturn 271.529), fourth cusp 183.482, ayanamsa 23.726, and local sunrise 5.9036,
    /// sunset 18.6306 and next sunrise 5.8996 hours.
    /// </summary>
    public class ShadBalaTests
    {
        private readonly ShadBala bala = new ShadBala(Charts.Birth());

        [Fact]
        public void PositionalStrengthAndItsParts()
        {
            // The Sun is 159.611 degrees from its debilitation at 190: 159.611 / 180 * 60.
            Assert.Equal(53.2036, bala.UcchaBala(PlanetName.Sun), 0.001);
            // Counted from the Cancer ascendant: Taurus 11th, Sagittarius 6th, Capricorn 7th.
            Assert.Equal(30, bala.KendraBala(PlanetName.Sun));
            Assert.Equal(15, bala.KendraBala(PlanetName.Moon));
            Assert.Equal(60, bala.KendraBala(PlanetName.Saturn));
            // First third of Taurus for the Sun, last third of Sagittarius for the Moon, first
            // third of Capricorn for Saturn, which scores in the second.
            Assert.Equal(15, bala.DrekkanaBala(PlanetName.Sun));
            Assert.Equal(15, bala.DrekkanaBala(PlanetName.Moon));
            Assert.Equal(0, bala.DrekkanaBala(PlanetName.Saturn));
            // Venus in Pisces (even) with navamsa Sagittarius (odd); the Sun in Taurus and
            // navamsa Capricorn, both even.
            Assert.Equal(15, bala.OjaYugmaRasyAmsaBala(PlanetName.Venus));
            Assert.Equal(0, bala.OjaYugmaRasyAmsaBala(PlanetName.Sun));

            double[] total = bala.TotalPositionalStrength();
            double[] vargaja = bala.SapVargajaBala();
            for (int i = 0; i < 7; i++)
            {
                var p = (PlanetName)i;
                Assert.InRange(vargaja[i], 7 * 1.875, 7 * 45);
                Assert.Equal(bala.UcchaBala(p) + bala.DrekkanaBala(p) + bala.OjaYugmaRasyAmsaBala(p) + bala.KendraBala(p) + vargaja[i], total[i], 1e-9);
            }
        }

        [Fact]
        public void TemporalStrengthAndItsParts()
        {
            // Midnight 24.2651, birth 10.5: 10.2349 hours, 51.174 for the Sun, 60 - 51.174 for the Moon.
            Assert.Equal(51.174, bala.NathonnathaBala(PlanetName.Sun), 0.01);
            Assert.Equal(8.826, bala.NathonnathaBala(PlanetName.Moon), 0.01);
            Assert.Equal(60, bala.NathonnathaBala(PlanetName.Mercury));
            // Elongation 239.453 folds to 120.547: 40.182 waxing share, 19.818 waning.
            Assert.Equal(19.818, bala.PakshaBala(PlanetName.Sun), 0.001);
            Assert.Equal(80.365, bala.PakshaBala(PlanetName.Moon), 0.001);
            Assert.Equal(40.182, bala.PakshaBala(PlanetName.Jupiter), 0.001);
            // 4.60 hours after sunrise, in the second third of the day: the Sun's.
            Assert.Equal(60, bala.TribhaagaBala(PlanetName.Sun));
            Assert.Equal(60, bala.TribhaagaBala(PlanetName.Jupiter));
            Assert.Equal(0, bala.TribhaagaBala(PlanetName.Moon));
            // Epoch 33006 + 26543: year lord (int)(499.24 % 7) = Mars, month lord (int)(3972.93 % 7) = Mercury.
            Assert.Equal(15, bala.CalcAbdaBala(PlanetName.Mars));
            Assert.Equal(0, bala.CalcAbdaBala(PlanetName.Sun));
            Assert.Equal(30, bala.CalcMasaBala(PlanetName.Mercury));
            Assert.Equal(45, bala.VaraBala(PlanetName.Mars));
            Assert.Equal(60, bala.HoraBala(PlanetName.Moon));
            Assert.Equal(0, bala.HoraBala(PlanetName.Sun));
            Assert.Equal(51.174 + 19.818 + 60, bala.TotalKalaBalaTillHora()[0], 0.01);
        }

        [Fact]
        public void DirectionalAspectMotionalAndNaturalStrength()
        {
            // The Sun 153.093 degrees from the fourth cusp.
            Assert.Equal(51.031, bala.DigBala(PlanetName.Sun), 0.001);
            Assert.Equal(bala.DigBala(PlanetName.Saturn), bala.TotalDigBala()[6]);
            Assert.Equal(23.7258, bala.CalcAyanmsha(), 0.001);
            // Tropical Sun 54.115: kranti 16.70 + (20.63 - 16.70) * 9.115 / 15 = 19.090, doubled for the Sun.
            Assert.Equal(107.725, bala.CalcAyanaBala(PlanetName.Sun, bala.CalcAyanmsha()), 0.01);

            Dictionary<PlanetName, double> drik = bala.CalcDrikBala();
            Assert.Equal(-4.8246, drik[PlanetName.Sun], 0.001);
            Assert.Equal(13.5965, drik[PlanetName.Moon], 0.001);

            Dictionary<PlanetName, double> chesta = bala.CalcChestabala();
            Assert.Equal(0, chesta[PlanetName.Sun]);
            Assert.Equal(27.670, chesta[PlanetName.Mars], 0.01);
            Assert.Equal(40.494, chesta[PlanetName.Saturn], 0.01);

            Assert.Equal(60, bala.NaisargikaBala()[PlanetName.Sun]);
            // No two planets lie within a degree of each other, so there is no planetary war.
            Assert.All(bala.CalcYuddhaBala().Values, v => Assert.Equal(0, v));
        }

        [Fact]
        public void ThePlanetBehindWinsAPlanetaryWarWhicheverComesFirst()
        {
            // 2 March 2023, 12:00 local (swetest -sid1): Jupiter 347.976 a little behind Venus
            // 348.014, Mercury 304.665 half a degree behind Saturn 305.194.
            Dictionary<PlanetName, double> war = new ShadBala(Charts.Bangalore(2023, 3, 2, 12, 0, 0)).CalcYuddhaBala();

            Assert.True(war[PlanetName.Jupiter] > 0);
            Assert.Equal(-war[PlanetName.Jupiter], war[PlanetName.Venus]);
            Assert.True(war[PlanetName.Mercury] > 0);
            Assert.Equal(-war[PlanetName.Mercury], war[PlanetName.Saturn]);
            Assert.Equal(0, war[PlanetName.Mars]);
        }
    }
}
