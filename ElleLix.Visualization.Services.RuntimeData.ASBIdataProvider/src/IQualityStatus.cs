namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    /// <summary>
    /// The host's reading of status values.
    /// </summary>
    public interface IQualityStatus
    {
        bool IsStatusGood(int status);

        int GetStatusFromStatusType(StatusSettingType statusType);
    }
}
