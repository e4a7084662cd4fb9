namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    /// <summary>
    /// Gives the references of the data connections their subscription item ids.
    /// </summary>
    public interface IExternalDataReferenceFactory
    {
        ulong GetNextSubscriptionItemID();
    }
}
