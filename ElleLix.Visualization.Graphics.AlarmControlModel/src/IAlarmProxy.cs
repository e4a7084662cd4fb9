/*
 * Declares the alarm proxy contract: subscribing by query with priority and filter limits,
 * applying filter rules, reading alarm records and counts, and acknowledging alarms by id with
 * operator details. The asynchronous fetches return nothing, and three events carry alarm changes,
 * active alarms and acknowledgement completion.
 */
using System;
using System.Collections.Generic;
using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;

namespace ElleLix.Visualization.Graphics.AlarmControlModel
{
    public interface IAlarmProxy
    {
        #region Events

        event EventHandler<AlarmMgrDataProviderCOM.GetAlarmChangesCompletedEventArgs> AlarmChanged;
        event EventHandler<AlarmMgrDataProviderCOM.GetAlarmsCompletedEventArgs> ActiveAlarmReceived;
        event EventHandler<AckAlarmEventArgs> AckAlarmFinished;

        #endregion

        #region Public Functions

        /// <summary>
        /// Omitted arguments become ClientMode.POINT, priorities 1 to 999, FilterState.UnAckUnSup
        /// and no retained hidden alarms; C# takes these defaults from the interface at each call
        /// site.
        /// </summary>
        bool Subscribe(string query, ClientMode clientMode = ClientMode.POINT, short minPriority = 1, short maxPriority = 999,
            FilterState filterState = FilterState.UnAckUnSup, bool isRetainHidden = false);

        // Set the Filter
        bool SetFilter(string filterRules,int localeId);

        //Get AlarmsRecords for All Alarms
        AlarmMgrDataProviderCOM.AlarmRecord[] GetAllAlarms();

        // Get Updated Alarm List
        void GetUpdatedAlarmAsync();

        void GetActiveAlarmAsync();

        // Return ChangedCount
        int GetChangedCount();

        // Return TotalCount
        int GetTotalCount();

        // Get Alarm Counts
        int GetCounts(out int changedCount);

        // AckSelectedAlarms
        bool AckSelectedAlarms(string[] selectedAlarmsId, string comment, string operatorName, string operatorNode, string operatorDomain, string operatorFullName);
        #endregion
    }
}
