namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    /// <summary>
    /// The client mode types, ClientMode's values followed by the virtual grid of the alarm control.
    /// </summary>
    public enum ClientModeType
    {
        TableView,
        TreeView,
        Summary,
        POINT,
        VirtualGrid
    }
}
