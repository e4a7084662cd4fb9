// Stand-in for the alarm manager COM provider's active-alarms result.
using System;
using System.ComponentModel;

namespace AlarmMgrDataProviderCOM
{
    /// <summary>The records of a GetActiveAlarmsSync call.</summary>
    public class GetAlarmsCompletedEventArgs : AsyncCompletedEventArgs
    {
        public GetAlarmsCompletedEventArgs(AlarmRecord[] almRec, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            this.almRec = almRec;
        }

        public AlarmRecord[] almRec { get; private set; }
    }
}
