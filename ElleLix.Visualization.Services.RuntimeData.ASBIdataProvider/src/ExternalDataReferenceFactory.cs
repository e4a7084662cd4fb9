namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    using System.Threading;

    /// <summary>
    /// Gives subscription item ids from 1 upwards; 0 stays the id of a reference with none.
    /// </summary>
    public class ExternalDataReferenceFactory : IExternalDataReferenceFactory
    {
        private long lastSubscriptionItemId;

        public ulong GetNextSubscriptionItemID()
        {
            return (ulong)Interlocked.Increment(ref this.lastSubscriptionItemId);
        }
    }
}
