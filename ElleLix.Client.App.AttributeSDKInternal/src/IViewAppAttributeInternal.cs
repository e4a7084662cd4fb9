namespace ElleLix.Client.HostContracts
{
    /// <summary>
    /// An attribute extension of the view application.
    /// </summary>
    public interface IViewAppAttributeInternal
    {
    }
}
