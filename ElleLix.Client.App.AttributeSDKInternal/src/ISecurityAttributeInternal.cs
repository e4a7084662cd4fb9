namespace ElleLix.Client.HostContracts
{
    /// <summary>
    /// The view application's security attributes (MyViewApp.Security.*).
    /// </summary>
    public interface ISecurityAttributeInternal
    {
    }
}
