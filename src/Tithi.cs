namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// Tithi = Phase of moon. This basically provides the difference in longitude between
    /// the Moon and the Sun. 12 (lunar) degrees of longitude = 1 tithi, so a full moon = 15 tithis.
    /// </summary>
    public class Tithi
    {
        #region Getters
        /// <summary>
        /// Current Tithi at the time of query
        /// </summary>
        public Enumeration.TiThiName TithiName { get; private set; }

        /// <summary>
        /// Returns the moment the currently running tithi will end.
        /// </summary>
        public Moment TithiEnd { get; private set; }

        /// <summary>
        /// Returns the next TithiName following the current TithiName.
        /// </summary>
        public Enumeration.TiThiName NextTithiName { get; private set; }

        /// <summary>
        /// Returns the moment the next tithi ends.
        /// </summary>
        public Moment NextTithiEnd { get; private set; }

        /// <summary>
        /// Returns the next-to-next tithi Name.
        /// </summary>
        public Enumeration.TiThiName NextToNextTithiName { get; private set; }

        /// <summary>
        /// Returns the moment the next-to-next tithi ends.
        /// </summary>
        public Moment NextToNextTithiEnd { get; private set; }
        public Horoscope Horo { get; private set; }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the Tithi class containing TithiName and TithiEnd of the current and the next two tithis.
        /// </summary>
        /// <param name="horo"></param>
        public Tithi(Horoscope horo)
        {
            // Horo must be set before GetTithi runs, because every transit search reads its time
            // and settings.
            this.Horo = horo;
            GetTithi();
        }

        /// <summary>
        /// Initializes a new instance of the Tithi fron TitiName
        /// </summary>
        /// <param name="value"></param>
        public Tithi(Enumeration.TiThiName value)
        {
            // Built from a name alone, this instance has no end times and a null Horo; only
            // TithiName is usable.
            TithiName = value;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Find the end of the given tithi.
        /// </summary>
        /// <param name="tithi"></param>
        /// <param name="transit"></param>
        /// <param name="timeToCheck"></param>
        /// <returns></returns>
        private PanchangaMomentInfo AddTithi(Tithi tithi, Transit transit, double timeToCheck)
        {
            // The search target is the enum's integer value times 12 degrees of Moon–Sun
            // elongation, e.g. a value of 5 targets 60 degrees, so the enum numbering decides
            // where each tithi ends.
            double lonValue = (int)tithi.TithiName * 12.0;  //12 lunar degrees per tithi  

            // The end is searched only within two days after timeToCheck (Julian days), so a start
            // time more than two days before the end cannot find it.
            double planetLongitudeTime = transit.LinearSearchBinary(timeToCheck, timeToCheck + 2, new LongitudeCalculations(lonValue), transit.LongitudeOfTithiDir);
            return new PanchangaMomentInfo(planetLongitudeTime, (int)tithi.TithiName);
        }
        #endregion

        /// <summary>
        /// For a moment in time, get the Tithi, and also the end times for the appropriate tithis.
        /// </summary>
        private void GetTithi()
        {
            Transit transit = new Transit(Horo);
            Tithi tithiToday = transit.LongitudeOfTithi(Horo.UniversalTOBUTJD).ToTithi();
            // The next two tithis follow in the enum's order, 30 wrapping to 1.
            Tithi tithiTomorrow = new Tithi((Enumeration.TiThiName)((int)tithiToday.TithiName % 30 + 1));
            Tithi tithiDayNext = new Tithi((Enumeration.TiThiName)((int)tithiTomorrow.TithiName % 30 + 1));

            // Each search starts at the previous end time, so the three ends are chained in order;
            // the current one must be found first.
            PanchangaMomentInfo tithiEndTime = AddTithi(tithiToday, transit, Horo.UniversalTOBUTJD);
            this.TithiName = tithiToday.TithiName;
            TithiEnd = Horo.UtToMoment(tithiEndTime.UniversalTime);

            PanchangaMomentInfo nextTithiEndTime = AddTithi(tithiTomorrow, transit, tithiEndTime.UniversalTime);
            this.NextTithiName = tithiTomorrow.TithiName;
            NextTithiEnd = Horo.UtToMoment(nextTithiEndTime.UniversalTime);

            PanchangaMomentInfo nextToNextTithiEndTime = AddTithi(tithiDayNext, transit, nextTithiEndTime.UniversalTime);
            this.NextToNextTithiName = tithiDayNext.TithiName;
            NextToNextTithiEnd = Horo.UtToMoment(nextToNextTithiEndTime.UniversalTime);
        }

        /// <summary>
        /// Maps the thirty tithis to readable phases; any value outside the enum gives an empty
        /// string.
        /// </summary>
        public static string TithisPhase(Enumeration.TiThiName tithiName)
        {
            switch (tithiName)
            {
                case Enumeration.TiThiName.ShuklaPratipada:
                    return "1st waxing moon";
                case Enumeration.TiThiName.ShuklaDvitiya:
                    return "2nd waxing moon";
                case Enumeration.TiThiName.ShuklaTritiya:
                    return "3rd waxing moon";
                case Enumeration.TiThiName.ShuklaChaturti:
                    return "4th waxing moon";
                case Enumeration.TiThiName.ShuklaPanchami:
                    return "5th waxing moon";
                case Enumeration.TiThiName.ShuklaShashti:
                    return "6th waxing moon";
                case Enumeration.TiThiName.ShuklaSaptami:
                    return "7th waxing moon";
                case Enumeration.TiThiName.ShuklaAshtami:
                    return "8th waxing moon";
                case Enumeration.TiThiName.ShuklaNavami:
                    return "9th waxing moon";
                case Enumeration.TiThiName.ShuklaDasami:
                    return "10th waxing moon";
                case Enumeration.TiThiName.ShuklaEkadasi:
                    return "11th waxing moon";
                case Enumeration.TiThiName.ShuklaDvadasi:
                    return "12th waxing moon";
                case Enumeration.TiThiName.ShuklaTrayodasi:
                    return "13th waxing moon";
                case Enumeration.TiThiName.ShuklaChaturdasi:
                    return "14th waxing moon";
                case Enumeration.TiThiName.Paurnami:
                    return "Full moon";

                case Enumeration.TiThiName.KrishnaPratipada:
                    return "1st waning moon";
                case Enumeration.TiThiName.KrishnaDvitiya:
                    return "2nd waning moon";
                case Enumeration.TiThiName.KrishnaTritiya:
                    return "3rd waning moon";
                case Enumeration.TiThiName.KrishnaChaturti:
                    return "4th waning moon";
                case Enumeration.TiThiName.KrishnaPanchami:
                    return "5th waning moon";
                case Enumeration.TiThiName.KrishnaShashti:
                    return "6th waning moon";
                case Enumeration.TiThiName.KrishnaSaptami:
                    return "7th waning moon";
                case Enumeration.TiThiName.KrishnaAshtami:
                    return "8th waning moon";
                case Enumeration.TiThiName.KrishnaNavami:
                    return "9th waning moon";
                case Enumeration.TiThiName.KrishnaDasami:
                    return "10th waning moon";
                case Enumeration.TiThiName.KrishnaEkadasi:
                    return "11th waning moon";
                case Enumeration.TiThiName.KrishnaDvadasi:
                    return "12th waning moon";
                case Enumeration.TiThiName.KrishnaTrayodasi:
                    return "13th waning moon";
                case Enumeration.TiThiName.KrishnaChaturdasi:
                    return "14th Waning moon";
                case Enumeration.TiThiName.Amavasya:
                    return "New moon";
                default:
                    return "";
            }
        }
    }
}
