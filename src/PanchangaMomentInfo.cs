namespace Rennenia.BusinessLogic.Astrology.Panchanga
{
    ///<summary>
    /// Store Time of the Event - Sunrise/Sunset etc
    /// Store Result (necessary - if Event Does not happen in time)
    /// </summary>
    public class PanchangaMomentInfo
    {
        /// <summary>
        /// Info is fixed once constructed; UniversalTime can still be reassigned afterwards.
        /// </summary>
        public int Info { get; private set; }

        public double UniversalTime { get; set; }

        public PanchangaMomentInfo(double universalTime, int info)
        {
            UniversalTime = universalTime;
            Info = info;
        }
    }
}
