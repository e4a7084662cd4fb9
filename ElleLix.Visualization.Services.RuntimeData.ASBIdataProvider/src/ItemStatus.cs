namespace ElleLix.RuntimeData.RuntimeDataContracts
{
    /// <summary>
    /// The outcome of a call for one item, by the item's subscription item id.
    /// </summary>
    public class ItemStatus
    {
        public ushort? ErrorCode { get; set; }

        public ulong? IdentityID { get; set; }
    }
}
