namespace ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider
{
    using System.Threading;
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

    /// <summary>
    /// A write sent and awaiting its completion: what was written where, and from which context.
    /// </summary>
    public class WritePendingItem
    {
        public SynchronizationContext UIContext { get; set; }

        public VTS VTS { get; set; }

        public string WriteDataComment { get; set; }

        public IExternalDataReference ItemReference { get; set; }

        public int ElementIndex { get; set; }
    }
}
