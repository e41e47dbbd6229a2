namespace Rennenia.Data.DataTransfer
{
    /// <summary>
    /// Distance of a transit sign from a natal sign, a row of VWTransitDistance
    /// </summary>
    public class NatalTransitDistance
    {
        public virtual int Id { get; set; }
        public virtual string NatalSign { get; set; }
        public virtual string TransitSign { get; set; }

        /// <summary>
        /// Signs from the natal sign to the transit sign, both counted: "1" to "12"
        /// </summary>
        public virtual string Distance { get; set; }
    }
}
