using System;

namespace ElleLix.Client.ProcessControlsInt.AlarmAdorner
{
    /// <summary>
    /// Which kinds of local alarm (raised on this node) exist, one bit per severity and state.
    /// </summary>
    [Flags]
    public enum LocalAlarmExistsBits
    {
        None = 0,
        Severity1Acked = 0x001,
        Severity1Unacked = 0x002,
        Severity1Rtn = 0x004,
        Severity2Acked = 0x008,
        Severity2Unacked = 0x010,
        Severity2Rtn = 0x020,
        Severity3Acked = 0x040,
        Severity3Unacked = 0x080,
        Severity3Rtn = 0x100,
        Severity4Acked = 0x200,
        Severity4Unacked = 0x400,
        Severity4Rtn = 0x800
    }
}
