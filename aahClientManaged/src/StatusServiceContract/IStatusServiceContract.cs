namespace StatusServiceContract
{
    using System.ServiceModel;

    /// <summary>
    /// First version of the status service contract, which IStatusServiceContract2 extends.
    /// </summary>
    [ServiceContract(Name="Stat", Namespace="aa")]
    public interface IStatusServiceContract
    {
    }
}
