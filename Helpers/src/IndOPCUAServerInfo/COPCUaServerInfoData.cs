namespace IndOPCUAServerInfo
{
    /// <summary>
    /// Native OPC UA server information of IndStudio.dll, held only by pointer.
    /// </summary>
    public struct COPCUaServerInfoData
    {
    }
}
