namespace RetrievalServiceContract
{
    using System.ServiceModel;

    /// <summary>
    /// Second version of the retrieval service contract, which IRetrievalServiceContract3 extends.
    /// </summary>
    [ServiceContract(Name="Retr", Namespace="aa")]
    public interface IRetrievalServiceContract2
    {
    }
}
