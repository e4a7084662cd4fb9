namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    /// <summary>
    /// Which alarms a subscription covers by their acknowledge and shelve state.
    /// </summary>
    public enum FilterState
    {
        None,
        All,
        UnAckUnSup,
        IsShelved
    }
}
