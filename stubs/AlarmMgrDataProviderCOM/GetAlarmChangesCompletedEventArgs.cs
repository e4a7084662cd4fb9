// Stand-in for the alarm manager COM provider's alarm-changes result.
using System;
using System.ComponentModel;

namespace AlarmMgrDataProviderCOM
{
    /// <summary>The records changed since the last GetAlarmChangesSync call, each with its transition.</summary>
    public class GetAlarmChangesCompletedEventArgs : AsyncCompletedEventArgs
    {
        public GetAlarmChangesCompletedEventArgs(AlarmRecord[] almRec, AlmTRANSITION[] alarmChanges, int percentQuery, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            this.almRec = almRec;
            this.alarmChanges = alarmChanges;
            this.percentQuery = percentQuery;
        }

        public AlarmRecord[] almRec { get; private set; }

        public AlmTRANSITION[] alarmChanges { get; private set; }

        /// <summary>Gets how much of the query has been loaded, in percent.</summary>
        public int percentQuery { get; private set; }
    }
}
