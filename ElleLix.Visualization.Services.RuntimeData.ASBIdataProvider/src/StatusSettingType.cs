namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    /// <summary>
    /// The status of a reference; the values below Good are not good.
    /// </summary>
    public enum StatusSettingType : byte
    {
        NotConnected = 0,
        Good = 2,
    }
}
