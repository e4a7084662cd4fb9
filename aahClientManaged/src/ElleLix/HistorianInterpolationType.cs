namespace ElleLix
{

    /// <summary>
    /// Determines how values are being interpolated during a Read Raw.
    /// </summary>
    public enum HistorianInterpolationType
    {
        /// <summary>
        /// 254 and 255 are the top two byte values, apart from 0 and 1.
        /// </summary>
        SystemDefault = 254,

        Linear = 1,

        StairStep = 0,

        None = 255,
    }
}
