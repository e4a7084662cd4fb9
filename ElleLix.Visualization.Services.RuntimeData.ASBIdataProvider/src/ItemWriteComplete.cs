namespace ElleLix.RuntimeData.RuntimeDataContracts
{
    /// <summary>
    /// The completion of a write, by its write handle.
    /// </summary>
    public class ItemWriteComplete
    {
        public uint? WriteHandle { get; set; }

        public ItemStatus[] Status { get; set; }
    }
}
