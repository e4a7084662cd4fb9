namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    /// <summary>
    /// The state of an alarm: active or returned to normal, acknowledged or not.
    /// </summary>
    public enum AlarmState
    {
        UnAckAlm,
        AckAlm,
        UnAckRtn,
        AckRtn
    }
}
