namespace HistoryServiceContract
{
    using System.ServiceModel;

    /// <summary>
    /// First version of the history service contract, which IHistoryServiceContract2 extends.
    /// </summary>
    [ServiceContract(Name="Hist", Namespace="aa")]
    public interface IHistoryServiceContract
    {
    }
}
