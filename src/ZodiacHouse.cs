using System;
using Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration;

namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// A zodiac sign
    /// </summary>
    public class ZodiacHouse
    {
        public ZodiacName ZodiacValue { get; private set; }

        public ZodiacHouse(ZodiacName zodiacName)
        {
            ZodiacValue = zodiacName;
        }

        /// <summary>
        /// The n-th sign counting this one as the first: Add(1) is this sign, Add(7) the opposite.
        /// </summary>
        public ZodiacHouse Add(int n)
        {
            return new ZodiacHouse((ZodiacName)Basics.NormalizeInc(1, 12, (int)ZodiacValue + n - 1));
        }

        /// <summary>
        /// Count of signs from this one to the other, both included: the same sign gives 1.
        /// </summary>
        public int NumHousesBetween(ZodiacHouse other)
        {
            return Basics.NormalizeInc(1, 12, (int)other.ZodiacValue - (int)ZodiacValue + 1);
        }

        public bool isOdd()
        {
            return (int)ZodiacValue % 2 == 1;
        }

        /// <summary>
        /// Number of a three-letter sign name: "Ari" 1 to "Pis" 12
        /// </summary>
        public static int ZodiacHouseNumber(string zodiacName)
        {
            return (int)(ZodiacName)Enum.Parse(typeof(ZodiacName), zodiacName);
        }

        /// <summary>
        /// Lord of the sign
        /// </summary>
        public static PlanetName ZodiacHouseOwner(ZodiacName zodiacName)
        {
            switch (zodiacName)
            {
                case ZodiacName.Ari:
                case ZodiacName.Sco:
                    return PlanetName.Mars;
                case ZodiacName.Tau:
                case ZodiacName.Lib:
                    return PlanetName.Venus;
                case ZodiacName.Gem:
                case ZodiacName.Vir:
                    return PlanetName.Mercury;
                case ZodiacName.Can:
                    return PlanetName.Moon;
                case ZodiacName.Leo:
                    return PlanetName.Sun;
                case ZodiacName.Sag:
                case ZodiacName.Pis:
                    return PlanetName.Jupiter;
                default:
                    return PlanetName.Saturn;
            }
        }

        /// <summary>
        /// The three-letter sign name
        /// </summary>
        public override string ToString()
        {
            return ZodiacValue.ToString();
        }
    }
}
