namespace ElleLix.Client.HostContracts
{
    /// <summary>
    /// The view application's settings attributes (MyViewApp.Settings.*).
    /// </summary>
    public interface ISettingsAttributeInternal
    {
    }
}
