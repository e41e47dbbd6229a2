namespace Rennenia.BusinessLogic.Astrology.Panchanga.Enumeration
{
    /// <summary>
    /// Point of the Sun's disc taken for rise and set.
    /// </summary>
    public enum SunrisePositionType
    {
        /// <summary>
        /// The upper edge of the disc on the horizon, with refraction: the plain rise.
        /// </summary>
        ApparentDiscEdge,
        /// <summary>
        /// The centre of the disc on the geometric horizon, without refraction.
        /// </summary>
        TrueDiscCenter
    }
}
