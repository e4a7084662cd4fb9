namespace ElleLix.Client.HostContracts
{
    /// <summary>
    /// The view application's system attributes (MyViewApp.System.*).
    /// </summary>
    public interface ISystemAttributeInternal
    {
    }
}
