namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    /// <summary>
    /// Where the runtime data services find the host's reading of status values.
    /// </summary>
    public static class StatusHelper
    {
        /// <summary>
        /// Gets or sets the host's reading of status values; null when no host has set one, and status values are
        /// then not taken over.
        /// </summary>
        public static IQualityStatus QualityStatus { get; set; }

        /// <summary>
        /// Gets the status value of a good status: the host's, else that of StatusSettingType.Good.
        /// </summary>
        public static int StatusGood
        {
            get { return QualityStatus != null ? QualityStatus.GetStatusFromStatusType(StatusSettingType.Good) : (int)StatusSettingType.Good; }
        }
    }
}
