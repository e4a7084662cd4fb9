namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    /// <summary>
    /// The operation of a CollectionChangedItem. Reset is the same operation as ClearAll, and Change as Modify.
    /// </summary>
    public enum CollectionChangedType
    {
        Add,
        Insert,
        Delete,
        Modify,
        Move,
        ClearAll,
        Reset = ClearAll,
        Change = Modify
    }
}
