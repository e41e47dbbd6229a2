namespace Rennenia.Data.DataTransfer
{
    /// <summary>
    /// Star lord and sub lord of a span of the zodiac, a row of VWLordSubLord
    /// </summary>
    public class LordSubLord
    {
        public virtual string Lord { get; set; }
        public virtual string SubLord { get; set; }
    }
}
