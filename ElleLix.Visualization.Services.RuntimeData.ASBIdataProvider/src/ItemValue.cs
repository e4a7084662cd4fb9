namespace ElleLix.RuntimeData.RuntimeDataContracts
{
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

    /// <summary>
    /// A published value of a monitored item, by the item's subscription item id.
    /// </summary>
    public class ItemValue
    {
        public ulong? ID { get; set; }

        public VTS Value { get; set; }
    }
}
