namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    /// <summary>
    /// The last transition of an alarm.
    /// </summary>
    public enum AlarmTransition
    {
        None,
        ToActive,
        Ack,
        Return
    }
}
