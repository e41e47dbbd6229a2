/*
 * Finds the yoga in force at a horoscope's moment from the combined Sun and Moon longitude,
 * searches forward for the end of that yoga and the next two, and labels the day by weekday and
 * nakshatra. The horoscope constructor runs the whole computation at once. The value constructor
 * only sets YogaName and is used to carry the next two yoga numbers into the end-time search. Each
 * search starts at the end time found for the previous yoga, so the three searches must run in
 * order. The day label comes from a fixed table of weekday and nakshatra pairs.
 */
namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    /// <summary>
    /// yoga determination
    /// </summary>
    public class Yoga
    {
        /// <summary>
        /// yoga name
        /// </summary>
        public Enumeration.YogaName YogaName { get; private set; }
        /// <summary>
        /// time at which current yoga will end
        /// </summary>
        public Moment YogaEnd { get; private set; }
        /// <summary>
        /// next yoga name
        /// </summary>
        public Enumeration.YogaName NextYogaName { get; private set; }
        /// <summary>
        /// end time for next yoga
        /// </summary>
        public Moment NextYogaEnd { get; private set; }
        /// <summary>
        /// next to next yoga name
        /// </summary>
        public Enumeration.YogaName NextToNextYogaName { get; private set; }
        /// <summary>
        /// end time for next to next yoga
        /// </summary>
        public Moment NextToNextYogaEnd { get; private set; }
        /// <summary>
        /// The horoscope the yoga values were computed from. The value constructor leaves it unset.
        /// </summary>
        public Horoscope Horo { get; private set; }

        /// <summary>
        /// Dinamana yoga
        /// </summary>
        public string DinYoga { get; set; }
       
        /// <summary>
        /// next day dain yoga
        /// </summary>
        public string NextDinYoga { get; set; }

        /// <summary>
        /// gets yoga
        /// </summary>
        /// <param name="horo"></param>
        public Yoga(Horoscope horo)
        {
            // GetYoga reads Horo for the time, the weekday and the transit search, so Horo must be
            // assigned before the call.
            Horo = horo;
            GetYoga();
        }

        /// <summary>
        /// gets yoga by its value
        /// </summary>
        /// <param name="value"></param>
        public Yoga(Enumeration.YogaName value)
        {
            // Only the name is set, leaving Horo and the end moments unset. AddYoga reads nothing
            // else from the instance, so this is enough for the next two yogas built in GetYoga.
            YogaName = value;
        }

        /// <summary>
        /// Returns the yoga's end as a universal time paired with its number. Yoga n ends when the
        /// combined longitude reaches n twenty-sevenths of 360 degrees, so yoga 1 ends at 13.333
        /// and yoga 27 at 360. LinearSearchBinary is given four things: the start timeToCheck, the
        /// limit timeToCheck + 2 on the time scale of Horo.UniversalTOBUTJD, the target longitude,
        /// and the transit's LongitudeOfSunMoonYogaDir.
        /// </summary>
        private PanchangaMomentInfo AddYoga(Yoga yoga, Transit transit, double timeToCheck)
        {
            // 13.333333333333334 is 360/27 at full double precision, finer than the 13.3333333333
            // used for nakshatras in Vimshottari. For example, yoga 5 gives a target of 66.667
            // degrees.
            double longit = (int)yoga.YogaName * 13.333333333333334;
            double endTime = transit.LinearSearchBinary(timeToCheck, timeToCheck + 2,
                                                        new LongitudeCalculations(longit),
                                                        transit.LongitudeOfSunMoonYogaDir);
            return new PanchangaMomentInfo(endTime, (int)yoga.YogaName);

        }

        private void GetYoga()
        {
            // One Transit serves all three searches, and the Nakshatra is built from the same
            // horoscope, so every value refers to the same chart.
            Transit transit = new Transit(Horo);
            Nakshatra nakshatra = new Nakshatra(Horo);
            // The current yoga is read from the combined longitude at the horoscope's universal
            // time.
            Yoga yoga = transit.LongitudeOfSunMoonYoga(Horo.UniversalTOBUTJD).ToSunMoonYoga();
            // The next two yogas follow in the enum's order, 27 wrapping to 1.
            Yoga nextYoga = new Yoga((Enumeration.YogaName)((int)yoga.YogaName % 27 + 1));
            // For example, yoga 26 is followed by 27 and then by 1.
            Yoga nextToNextYoga = new Yoga((Enumeration.YogaName)((int)nextYoga.YogaName % 27 + 1));

            // The current yoga's search starts at the horoscope time, and each later search starts
            // at the end just found. The next yoga's end is therefore sought only after the
            // current one has ended, so these three steps cannot be reordered.
            PanchangaMomentInfo yogaEndTime = AddYoga(yoga, transit, Horo.UniversalTOBUTJD);
            YogaName = yoga.YogaName;
            // UtToMoment turns the universal time into the Moment form that the public properties
            // expose.
            YogaEnd = Horo.UtToMoment(yogaEndTime.UniversalTime);

            PanchangaMomentInfo nextYogaEndTime = AddYoga(nextYoga, transit, yogaEndTime.UniversalTime);
            NextYogaName = nextYoga.YogaName;
            NextYogaEnd = Horo.UtToMoment(nextYogaEndTime.UniversalTime);

            PanchangaMomentInfo nextToNextYogaEndTime = AddYoga(nextToNextYoga, transit, nextYogaEndTime.UniversalTime);
            NextToNextYogaName = nextToNextYoga.YogaName;
            NextToNextYogaEnd = Horo.UtToMoment(nextToNextYogaEndTime.UniversalTime);

            // The day label pairs the nakshatra at the horoscope time with the horoscope's
            // weekday.
            DinYoga = GetDinYoga(nakshatra.NakshatraName, Horo.Weekday);

        }

        /// <summary>
        /// Looks up a label for a weekday and nakshatra pair. Each of the seven weekday blocks
        /// lists 27 distinct nakshatra names split among Siddha, Amritha and Marana. A pair not
        /// listed, or a weekday outside the seven, leaves the switch and gets Siddha. The same
        /// nakshatra changes label by day: Rohini is Siddha on Sunday and Wednesday, Amritha on
        /// Monday, Tuesday and Saturday, and Marana on Thursday and Friday.
        /// </summary>
        private string GetDinYoga(Enumeration.NakshatraNames nakshatra, Enumeration.Weekday weekDay)
        {
            switch (weekDay)
            {
                // Sunday has 15 Siddha, 6 Amritha and 6 Marana. Siddha is the largest group on
                // every day, from 15 on Sunday to 18 on Saturday, and it is also the label the
                // closing default returns.
                case Enumeration.Weekday.Sunday:
                    switch (nakshatra)
                    {
                        case Enumeration.NakshatraNames.Ashwini:
                        case Enumeration.NakshatraNames.Krittika:
                        case Enumeration.NakshatraNames.Rohini:
                        case Enumeration.NakshatraNames.Mrigasira:
                        case Enumeration.NakshatraNames.Ardra:
                        case Enumeration.NakshatraNames.Punarvasu:
                        case Enumeration.NakshatraNames.Pushya:
                        case Enumeration.NakshatraNames.Ashlesha:
                        case Enumeration.NakshatraNames.PurvaPhalguni:
                        case Enumeration.NakshatraNames.Hasta:
                        case Enumeration.NakshatraNames.Chitra:
                        case Enumeration.NakshatraNames.Swati:
                        case Enumeration.NakshatraNames.PurvaAshadha:
                        case Enumeration.NakshatraNames.Shatabhishak:
                        case Enumeration.NakshatraNames.PurvaBhadrapada:
                            return "Siddha";
                        // All three Uttara nakshatras are Amritha here, which holds on no other
                        // day.
                        case Enumeration.NakshatraNames.UttaraPhalguni:
                        case Enumeration.NakshatraNames.Mula:
                        case Enumeration.NakshatraNames.UttaraAshadha:
                        case Enumeration.NakshatraNames.Shravana:
                        case Enumeration.NakshatraNames.UttaraBhadrapada:
                        case Enumeration.NakshatraNames.Revati:
                            return "Amritha";
                        case Enumeration.NakshatraNames.Bharani:
                        case Enumeration.NakshatraNames.Magha:
                        case Enumeration.NakshatraNames.Vishakha:
                        case Enumeration.NakshatraNames.Anuradha:
                        case Enumeration.NakshatraNames.Jyeshta:
                        case Enumeration.NakshatraNames.Dhanishta:
                            return "Marana";
                    }
                    break;
                // Monday has 4 Amritha, 6 Marana and 17 Siddha. The label groups come in a
                // different order than Sunday's, which has no effect because each name appears
                // once per weekday.
                case Enumeration.Weekday.Monday:
                    switch (nakshatra)
                    {
                        case Enumeration.NakshatraNames.Rohini:
                        case Enumeration.NakshatraNames.Punarvasu:
                        case Enumeration.NakshatraNames.Swati:
                        case Enumeration.NakshatraNames.Shravana:
                            return "Amritha";
                        case Enumeration.NakshatraNames.Krittika:
                        case Enumeration.NakshatraNames.Magha:
                        case Enumeration.NakshatraNames.Chitra:
                        case Enumeration.NakshatraNames.Vishakha:
                        case Enumeration.NakshatraNames.PurvaAshadha:
                        case Enumeration.NakshatraNames.UttaraAshadha:
                            return "Marana";
                        case Enumeration.NakshatraNames.Ashwini:
                        case Enumeration.NakshatraNames.Bharani:
                        case Enumeration.NakshatraNames.Mrigasira:
                        case Enumeration.NakshatraNames.Ardra:
                        case Enumeration.NakshatraNames.Pushya:
                        case Enumeration.NakshatraNames.Ashlesha:
                        case Enumeration.NakshatraNames.PurvaPhalguni:
                        case Enumeration.NakshatraNames.UttaraPhalguni:
                        case Enumeration.NakshatraNames.Hasta:
                        case Enumeration.NakshatraNames.Anuradha:
                        case Enumeration.NakshatraNames.Jyeshta:
                        case Enumeration.NakshatraNames.Mula:
                        case Enumeration.NakshatraNames.Dhanishta:
                        case Enumeration.NakshatraNames.Shatabhishak:
                        case Enumeration.NakshatraNames.PurvaBhadrapada:
                        case Enumeration.NakshatraNames.UttaraBhadrapada:
                        case Enumeration.NakshatraNames.Revati:
                            return "Siddha";
                    }
                    break;
                // Tuesday has 17 Siddha, 4 Amritha and 6 Marana, the same counts as Monday but
                // with different members.
                case Enumeration.Weekday.Tuesday:
                    switch (nakshatra)
                    {
                        case Enumeration.NakshatraNames.Ashwini:
                        case Enumeration.NakshatraNames.Bharani:
                        case Enumeration.NakshatraNames.Krittika:
                        case Enumeration.NakshatraNames.Mrigasira:
                        case Enumeration.NakshatraNames.Punarvasu:
                        case Enumeration.NakshatraNames.Pushya:
                        case Enumeration.NakshatraNames.Ashlesha:
                        case Enumeration.NakshatraNames.Magha:
                        case Enumeration.NakshatraNames.PurvaPhalguni:
                        case Enumeration.NakshatraNames.Hasta:
                        case Enumeration.NakshatraNames.Chitra:
                        case Enumeration.NakshatraNames.Swati:
                        case Enumeration.NakshatraNames.Anuradha:
                        case Enumeration.NakshatraNames.PurvaAshadha:
                        case Enumeration.NakshatraNames.Shravana:
                        case Enumeration.NakshatraNames.Dhanishta:
                        case Enumeration.NakshatraNames.Revati:
                            return "Siddha";
                        case Enumeration.NakshatraNames.Rohini:
                        case Enumeration.NakshatraNames.UttaraPhalguni:
                        case Enumeration.NakshatraNames.Mula:
                        case Enumeration.NakshatraNames.UttaraBhadrapada:
                            return "Amritha";
                        case Enumeration.NakshatraNames.Ardra:
                        case Enumeration.NakshatraNames.Vishakha:
                        case Enumeration.NakshatraNames.Jyeshta:
                        case Enumeration.NakshatraNames.UttaraAshadha:
                        case Enumeration.NakshatraNames.Shatabhishak:
                        case Enumeration.NakshatraNames.PurvaBhadrapada:
                            return "Marana";
                    }
                    break;
                // Wednesday has 5 Marana, 16 Siddha and 6 Amritha. Its Marana group is the week's
                // smallest, and Ashwini is Marana on no other day.
                case Enumeration.Weekday.Wednesday:
                    switch (nakshatra)
                    {
                        case Enumeration.NakshatraNames.Ashwini:
                        case Enumeration.NakshatraNames.Hasta:
                        case Enumeration.NakshatraNames.Mula:
                        case Enumeration.NakshatraNames.Dhanishta:
                        case Enumeration.NakshatraNames.Revati:
                            return "Marana";
                        case Enumeration.NakshatraNames.Bharani:
                        case Enumeration.NakshatraNames.Rohini:
                        case Enumeration.NakshatraNames.Mrigasira:
                        case Enumeration.NakshatraNames.Ardra:
                        case Enumeration.NakshatraNames.Punarvasu:
                        case Enumeration.NakshatraNames.Pushya:
                        case Enumeration.NakshatraNames.Ashlesha:
                        case Enumeration.NakshatraNames.Magha:
                        case Enumeration.NakshatraNames.Chitra:
                        case Enumeration.NakshatraNames.Swati:
                        case Enumeration.NakshatraNames.Vishakha:
                        case Enumeration.NakshatraNames.Anuradha:
                        case Enumeration.NakshatraNames.Jyeshta:
                        case Enumeration.NakshatraNames.Shravana:
                        case Enumeration.NakshatraNames.Shatabhishak:
                        case Enumeration.NakshatraNames.UttaraBhadrapada:
                            return "Siddha";
                        case Enumeration.NakshatraNames.Krittika:
                        case Enumeration.NakshatraNames.PurvaPhalguni:
                        case Enumeration.NakshatraNames.UttaraPhalguni:
                        case Enumeration.NakshatraNames.PurvaAshadha:
                        case Enumeration.NakshatraNames.UttaraAshadha:
                        case Enumeration.NakshatraNames.PurvaBhadrapada:
                            return "Amritha";
                    }
                    break;
                // Thursday has 4 Amritha, 16 Siddha and 7 Marana; it shares the week's largest
                // Marana group with Friday.
                case Enumeration.Weekday.Thursday:
                    switch (nakshatra)
                    {
                        case Enumeration.NakshatraNames.Ashwini:
                        case Enumeration.NakshatraNames.Punarvasu:
                        case Enumeration.NakshatraNames.Magha:
                        case Enumeration.NakshatraNames.Swati:
                            return "Amritha";
                        case Enumeration.NakshatraNames.Bharani:
                        case Enumeration.NakshatraNames.Pushya:
                        case Enumeration.NakshatraNames.Ashlesha:
                        case Enumeration.NakshatraNames.PurvaPhalguni:
                        case Enumeration.NakshatraNames.Hasta:
                        case Enumeration.NakshatraNames.Chitra:
                        case Enumeration.NakshatraNames.Vishakha:
                        case Enumeration.NakshatraNames.Anuradha:
                        case Enumeration.NakshatraNames.Mula:
                        case Enumeration.NakshatraNames.PurvaAshadha:
                        case Enumeration.NakshatraNames.UttaraAshadha:
                        case Enumeration.NakshatraNames.Shravana:
                        case Enumeration.NakshatraNames.Dhanishta:
                        case Enumeration.NakshatraNames.PurvaBhadrapada:
                        case Enumeration.NakshatraNames.UttaraBhadrapada:
                        case Enumeration.NakshatraNames.Revati:
                            return "Siddha";
                        case Enumeration.NakshatraNames.Krittika:
                        case Enumeration.NakshatraNames.Rohini:
                        case Enumeration.NakshatraNames.Mrigasira:
                        case Enumeration.NakshatraNames.Ardra:
                        case Enumeration.NakshatraNames.UttaraPhalguni:
                        case Enumeration.NakshatraNames.Jyeshta:
                        case Enumeration.NakshatraNames.Shatabhishak:
                            return "Marana";
                    }
                    break;
                // Friday has 4 Amritha, 16 Siddha and 7 Marana. Ashwini is Amritha here as on
                // Thursday.
                case Enumeration.Weekday.Friday:
                    switch (nakshatra)
                    {
                        case Enumeration.NakshatraNames.Ashwini:
                        case Enumeration.NakshatraNames.PurvaPhalguni:
                        case Enumeration.NakshatraNames.Hasta:
                        case Enumeration.NakshatraNames.Mula:
                            return "Amritha";
                        case Enumeration.NakshatraNames.Bharani:
                        case Enumeration.NakshatraNames.Krittika:
                        case Enumeration.NakshatraNames.Mrigasira:
                        case Enumeration.NakshatraNames.Ardra:
                        case Enumeration.NakshatraNames.Punarvasu:
                        case Enumeration.NakshatraNames.UttaraPhalguni:
                        case Enumeration.NakshatraNames.Chitra:
                        case Enumeration.NakshatraNames.Swati:
                        case Enumeration.NakshatraNames.Vishakha:
                        case Enumeration.NakshatraNames.Anuradha:
                        case Enumeration.NakshatraNames.UttaraAshadha:
                        case Enumeration.NakshatraNames.Dhanishta:
                        case Enumeration.NakshatraNames.Shatabhishak:
                        case Enumeration.NakshatraNames.PurvaBhadrapada:
                        case Enumeration.NakshatraNames.UttaraBhadrapada:
                        case Enumeration.NakshatraNames.Revati:
                            return "Siddha";
                        case Enumeration.NakshatraNames.Rohini:
                        case Enumeration.NakshatraNames.Pushya:
                        case Enumeration.NakshatraNames.Ashlesha:
                        case Enumeration.NakshatraNames.Magha:
                        case Enumeration.NakshatraNames.Jyeshta:
                        case Enumeration.NakshatraNames.PurvaAshadha:
                        case Enumeration.NakshatraNames.Shravana:
                            return "Marana";
                    }
                    break;
                // Saturday has 18 Siddha, 3 Amritha and 6 Marana, the most Siddha and fewest
                // Amritha entries of the week.
                case Enumeration.Weekday.Saturday:
                    switch (nakshatra)
                    {
                        case Enumeration.NakshatraNames.Ashwini:
                        case Enumeration.NakshatraNames.Bharani:
                        case Enumeration.NakshatraNames.Krittika:
                        case Enumeration.NakshatraNames.Mrigasira:
                        case Enumeration.NakshatraNames.Ardra:
                        case Enumeration.NakshatraNames.Punarvasu:
                        case Enumeration.NakshatraNames.Pushya:
                        case Enumeration.NakshatraNames.PurvaPhalguni:
                        case Enumeration.NakshatraNames.Swati:
                        case Enumeration.NakshatraNames.Vishakha:
                        case Enumeration.NakshatraNames.Anuradha:
                        case Enumeration.NakshatraNames.Jyeshta:
                        case Enumeration.NakshatraNames.Mula:
                        case Enumeration.NakshatraNames.PurvaAshadha:
                        case Enumeration.NakshatraNames.UttaraAshadha:
                        case Enumeration.NakshatraNames.Shravana:
                        case Enumeration.NakshatraNames.Dhanishta:
                        case Enumeration.NakshatraNames.UttaraBhadrapada:
                            return "Siddha";
                        case Enumeration.NakshatraNames.Rohini:
                        case Enumeration.NakshatraNames.Magha:
                        case Enumeration.NakshatraNames.Shatabhishak:
                            return "Amritha";
                        case Enumeration.NakshatraNames.Ashlesha:
                        case Enumeration.NakshatraNames.UttaraPhalguni:
                        case Enumeration.NakshatraNames.Hasta:
                        case Enumeration.NakshatraNames.Chitra:
                        case Enumeration.NakshatraNames.PurvaBhadrapada:
                        case Enumeration.NakshatraNames.Revati:
                            return "Marana";
                    }
                    break;
            }
            // Reached only when a weekday block has no case for the nakshatra or the weekday
            // matches no block, for example an enum value outside the 27 listed names.
            return "Siddha";
        }
    }
}
