namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    /// <summary>
    /// The display mode of the alarm client.
    /// </summary>
    public enum ClientMode
    {
        TableView,
        TreeView,
        Summary,
        POINT
    }
}
