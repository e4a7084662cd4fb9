namespace ElleLix.Visualization.GlobalSettings.StyleTypes
{
    /// <summary>
    /// The border an alarm adorner draws. The values index AlarmBorderInfo.AlarmBorderInfos.
    /// </summary>
    public enum AlarmBorderType
    {
        None,
        UnackSeverity1,
        UnackSeverity2,
        UnackSeverity3,
        UnackSeverity4,
        AckSeverity1,
        AckSeverity2,
        AckSeverity3,
        AckSeverity4,
        RtnSeverity1,
        RtnSeverity2,
        RtnSeverity3,
        RtnSeverity4
    }
}
