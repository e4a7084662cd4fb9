namespace ElleLix.Visualization.Services
{
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

    /// <summary>
    /// Reads status values through the host's status settings (StatusHelper.QualityStatus).
    /// </summary>
    public static class StatusSettingsManager
    {
        /// <summary>
        /// True when the host's settings read the status as good; false when the host has set none.
        /// </summary>
        public static bool IsStatusGood(int status)
        {
            return StatusHelper.QualityStatus != null && StatusHelper.QualityStatus.IsStatusGood(status);
        }
    }
}
