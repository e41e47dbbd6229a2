namespace Rennenia.Data.DataTransfer
{
    /// <summary>
    /// A sign and its number, a row of ZodiacLord
    /// </summary>
    public class ZodiacLord
    {
        /// <summary>
        /// Number of the sign, Ari 1 to Pis 12
        /// </summary>
        public virtual int Sno { get; set; }

        /// <summary>
        /// Three-letter sign name
        /// </summary>
        public virtual string Sign { get; set; }
    }
}
