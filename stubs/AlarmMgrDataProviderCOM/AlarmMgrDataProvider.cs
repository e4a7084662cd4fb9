// Stand-in for the alarm manager's COM data provider (AlarmMgrDataProviderCOM.AlarmMgrDataProvider).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;

namespace AlarmMgrDataProviderCOM
{
    /// <summary>
    /// One consumer of the alarm manager. The alarm manager itself is held in memory here, shared by every
    /// consumer of the process: RaiseAlarm, ChangeAlarm and ClearAlarm put alarms in and move them on, as the
    /// plant would. A consumer subscribes a query (provider!group names), a priority range, a filter state and a
    /// filter, reads the alarms it selects through a snapshot, gets the changes since its last poll with their
    /// transitions, and acknowledges alarms by id. Results come as events, posted to UIContext when it is set.
    /// </summary>
    public class AlarmMgrDataProvider
    {
        private static readonly object StoreLock = new object();
        private static readonly List<AlarmRecord> Store = new List<AlarmRecord>();
        private static readonly List<AlarmMgrDataProvider> Consumers = new List<AlarmMgrDataProvider>();
        private static long nextHandle = 1;

        private readonly List<KeyValuePair<AlarmRecord, AlmTRANSITION>> changes = new List<KeyValuePair<AlarmRecord, AlmTRANSITION>>();
        private string consumerName;
        private bool isSubscribed;
        private string[] queryItems = new string[0];
        private short minPriority;
        private short maxPriority;
        private eSortFlags sortFlags;
        private FilterState filterState;
        private AlarmFilter filter;
        private AlarmRecord[] snapshot;

        public event GetActiveAlarmsCompletedEventHandler GetActiveAlarmsCompleted;

        public event GetAlarmChangesCompletedEventHandler GetAlarmChangesCompleted;

        /// <summary>Gets or sets the context the completed events are posted to; null raises them on the calling thread.</summary>
        public SynchronizationContext UIContext { get; set; }

        #region The alarm manager

        /// <summary>Raises a new unacknowledged alarm and returns its id.</summary>
        public static Guid RaiseAlarm(string providerName, string groupName, string alarmName, short priority, string value)
        {
            var now = DateTime.Now;
            var record = new AlarmRecord
            {
                ar_AlarmID = Guid.NewGuid(),
                AlarmHandle = Interlocked.Increment(ref nextHandle),
                ProviderName = providerName,
                GroupName = groupName,
                AlarmName = alarmName,
                ar_wPri = priority,
                Value = value,
                ar_DataValue = value,
                ar_State = AlarmState.UnAckAlm,
                ar_Transition = AlarmTransition.ToActive,
                ar_OutstandingAcks = 1,
                ar_Time = now,
                ar_OrigTime = now,
            };
            lock (StoreLock)
            {
                Store.Add(record);
                Announce(record, AlmTRANSITION.ALM_TR_TO_ACTIVE);
            }

            return record.ar_AlarmID;
        }

        /// <summary>Gives an alarm a new value; false when the alarm manager does not hold it.</summary>
        public static bool ChangeAlarm(Guid id, string value)
        {
            return Update(id, AlmTRANSITION.ALM_TR_TO_ACTIVE, (ref AlarmRecord r) =>
            {
                r.Value = value;
                r.ar_DataValue = value;
                r.ar_Time = DateTime.Now;
                r.ar_Transition = AlarmTransition.ToActive;
                return true;
            });
        }

        /// <summary>Returns an alarm to normal. An acknowledged alarm then leaves the alarm manager; an
        /// unacknowledged one stays until it is acknowledged.</summary>
        public static bool ClearAlarm(Guid id)
        {
            return Update(id, AlmTRANSITION.ALM_TR_RTN, (ref AlarmRecord r) =>
            {
                if (r.ar_State == AlarmState.UnAckRtn || r.ar_State == AlarmState.AckRtn)
                {
                    return false;
                }

                r.ar_State = r.ar_State == AlarmState.AckAlm ? AlarmState.AckRtn : AlarmState.UnAckRtn;
                r.ar_RtnTime = r.ar_Time = DateTime.Now;
                r.ar_Transition = AlarmTransition.Return;
                return true;
            });
        }

        /// <summary>Gets the alarms the alarm manager holds, in the order they were raised.</summary>
        public static AlarmRecord[] GetAllRecords()
        {
            lock (StoreLock)
            {
                return Store.ToArray();
            }
        }

        private delegate bool RecordChange(ref AlarmRecord record);

        private static bool Update(Guid id, AlmTRANSITION transition, RecordChange change)
        {
            lock (StoreLock)
            {
                int index = Store.FindIndex(r => r.ar_AlarmID == id);
                AlarmRecord record = index >= 0 ? Store[index] : default(AlarmRecord);
                if (index < 0 || !change(ref record))
                {
                    return false;
                }

                record.ar_wVersion++;
                if (record.ar_State == AlarmState.AckRtn)
                {
                    Store.RemoveAt(index);
                }
                else
                {
                    Store[index] = record;
                }

                Announce(record, transition);
                return true;
            }
        }

        /// <summary>Queues the change for each subscribed consumer whose query, priority range and filter take the
        /// alarm; a later change of the same alarm replaces the earlier one.</summary>
        private static void Announce(AlarmRecord record, AlmTRANSITION transition)
        {
            foreach (var consumer in Consumers.Where(c => c.isSubscribed && c.IsInQuery(record)))
            {
                consumer.changes.RemoveAll(c => c.Key.ar_AlarmID == record.ar_AlarmID);
                consumer.changes.Add(new KeyValuePair<AlarmRecord, AlmTRANSITION>(record, transition));
            }
        }

        #endregion

        #region Consumer

        public void InitializeDummyConsumer(string applicationName)
        {
            lock (StoreLock)
            {
                this.consumerName = applicationName;
                if (!Consumers.Contains(this))
                {
                    Consumers.Add(this);
                }
            }
        }

        public void UnInitializeDummyConsumer()
        {
            lock (StoreLock)
            {
                Consumers.Remove(this);
                this.consumerName = null;
                this.isSubscribed = false;
            }
        }

        /// <summary>Subscribes the query. Both query types give the alarms the manager holds, and it hides none,
        /// so isRetainHidden changes nothing here.</summary>
        public bool SubscribeAlarm(int reserved, string applicationName, string query, short minPriority, short maxPriority, eQueryType queryType, eSortFlags sortFlags, FilterState filterState, bool isRetainHidden)
        {
            lock (StoreLock)
            {
                if (this.consumerName == null || this.isSubscribed)
                {
                    return false;
                }

                this.isSubscribed = true;
                this.SetQuery(query, minPriority, maxPriority, sortFlags, filterState);
                return true;
            }
        }

        public bool UpdateAlarmQuery(string query, short minPriority, short maxPriority, eQueryType queryType, eSortFlags sortFlags, FilterState filterState)
        {
            lock (StoreLock)
            {
                if (!this.isSubscribed)
                {
                    return false;
                }

                this.SetQuery(query, minPriority, maxPriority, sortFlags, filterState);
                return true;
            }
        }

        public void UnSubscribeAlarm()
        {
            lock (StoreLock)
            {
                this.isSubscribed = false;
                this.changes.Clear();
            }
        }

        /// <summary>Sets the filter; a text that is no filter is refused and the old filter stays.</summary>
        public bool SFSetFilterA(string filterText, int localeId)
        {
            AlarmFilter parsed = string.IsNullOrWhiteSpace(filterText) ? null : AlarmFilter.Parse(filterText);
            lock (StoreLock)
            {
                if (!this.isSubscribed || parsed == null)
                {
                    return false;
                }

                this.filter = parsed;
                this.changes.Clear();
                return true;
            }
        }

        /// <summary>Takes the alarms the subscription selects now; count receives their number.</summary>
        public bool SFCreateSnapshot(int reserved, ref uint count)
        {
            lock (StoreLock)
            {
                if (!this.isSubscribed)
                {
                    return false;
                }

                this.snapshot = this.Select();
                count = (uint)this.snapshot.Length;
                return true;
            }
        }

        public bool SFDeleteSnapshot()
        {
            lock (StoreLock)
            {
                bool had = this.snapshot != null;
                this.snapshot = null;
                return had;
            }
        }

        public bool GetStatistics(out int percentQuery, out int totalAlarms, out int activeAlarms, out int suppressedAlarms, out int suppressedFilters, out int newAlarms, out int changedAlarms)
        {
            lock (StoreLock)
            {
                AlarmRecord[] selected = this.isSubscribed ? this.Select() : new AlarmRecord[0];
                percentQuery = 100;
                totalAlarms = selected.Length;
                activeAlarms = selected.Count(r => r.ar_State == AlarmState.UnAckAlm || r.ar_State == AlarmState.AckAlm);
                suppressedAlarms = 0;
                suppressedFilters = 0;
                newAlarms = this.changes.Count(c => c.Value == AlmTRANSITION.ALM_TR_TO_ACTIVE);
                changedAlarms = this.changes.Count;
                return this.isSubscribed;
            }
        }

        /// <summary>Hands out the first count alarms of the snapshot (of the current selection without one)
        /// through GetActiveAlarmsCompleted; the changes seen so far are then in it and are dropped.</summary>
        public void GetActiveAlarmsSync(int count)
        {
            AlarmRecord[] records = null;
            Exception error = null;
            lock (StoreLock)
            {
                if (this.isSubscribed)
                {
                    records = (this.snapshot ?? this.Select()).Take(Math.Max(count, 0)).ToArray();
                    this.changes.Clear();
                }
                else
                {
                    error = new InvalidOperationException("Consumer " + this.consumerName + " has no subscription.");
                }
            }

            this.Raise(() => this.GetActiveAlarmsCompleted?.Invoke(this, new GetAlarmsCompletedEventArgs(records, error, false, null)));
        }

        /// <summary>Hands out the alarms changed since the last call with their transitions through
        /// GetAlarmChangesCompleted; with no change both arrays are null and the query stands at 100 percent.</summary>
        public void GetAlarmChangesSync(int count)
        {
            AlarmRecord[] records = null;
            AlmTRANSITION[] transitions = null;
            Exception error = null;
            lock (StoreLock)
            {
                if (!this.isSubscribed)
                {
                    error = new InvalidOperationException("Consumer " + this.consumerName + " has no subscription.");
                }
                else if (this.changes.Count > 0)
                {
                    records = this.changes.Select(c => c.Key).ToArray();
                    transitions = this.changes.Select(c => c.Value).ToArray();
                    this.changes.Clear();
                }
            }

            this.Raise(() => this.GetAlarmChangesCompleted?.Invoke(this, new GetAlarmChangesCompletedEventArgs(records, transitions, 100, error, false, null)));
        }

        /// <summary>Gets the alarm at that place of the snapshot; an empty record outside it.</summary>
        public AlarmRecord GetAlarm(int index)
        {
            lock (StoreLock)
            {
                return this.snapshot != null && index >= 0 && index < this.snapshot.Length ? this.snapshot[index] : default(AlarmRecord);
            }
        }

        /// <summary>Acknowledges an unacknowledged alarm; false for an alarm the manager does not hold or that is
        /// acknowledged already.</summary>
        public bool AlarmAckByGUID(Guid id, string comment, string operatorName, string operatorNode, string operatorDomain, string operatorFullName)
        {
            return Update(id, AlmTRANSITION.ALM_TR_ACK, (ref AlarmRecord r) =>
            {
                if (r.ar_State != AlarmState.UnAckAlm && r.ar_State != AlarmState.UnAckRtn)
                {
                    return false;
                }

                r.ar_State = r.ar_State == AlarmState.UnAckAlm ? AlarmState.AckAlm : AlarmState.AckRtn;
                r.ar_Transition = AlarmTransition.Ack;
                r.ar_OutstandingAcks = 0;
                r.ar_AckTime = DateTime.Now;
                r.AckComment = comment;
                r.AckOperatorName = operatorName;
                r.AckNode = operatorNode;
                r.AckOperatorDomain = operatorDomain;
                r.AckOperatorFullName = operatorFullName;
                return true;
            });
        }

        /// <summary>The snapshot's alarms (the current selection without one), as one array.</summary>
        internal AlarmRecord[] GetAlarms(out int percentQuery)
        {
            lock (StoreLock)
            {
                percentQuery = 100;
                return this.isSubscribed ? (this.snapshot ?? this.Select()) : null;
            }
        }

        private void SetQuery(string query, short min, short max, eSortFlags sort, FilterState state)
        {
            this.queryItems = (query ?? string.Empty).Split(new[] { ' ', '\t', '\r', '\n', ',' }, StringSplitOptions.RemoveEmptyEntries);
            this.minPriority = min;
            this.maxPriority = max;
            this.sortFlags = sort;
            this.filterState = state;
            this.changes.Clear();
        }

        /// <summary>The alarms the subscription selects, by alarm time in the subscribed order. The filter state
        /// UnAckUnSup keeps the unacknowledged ones; IsShelved finds none, as no alarm here is shelved.</summary>
        private AlarmRecord[] Select()
        {
            var selected = Store.Where(r => this.IsInQuery(r)
                && (this.filterState != FilterState.UnAckUnSup || r.ar_OutstandingAcks > 0)
                && this.filterState != FilterState.IsShelved);
            return (this.sortFlags == eSortFlags.SF_DESCENDING ? selected.OrderByDescending(r => r.ar_Time) : selected.OrderBy(r => r.ar_Time)).ToArray();
        }

        /// <summary>A query item is <c>[\\node\]provider[!group]</c>; an alarm is in the query when an item names
        /// its provider (and group, where the item has one), its priority is in range and the filter takes it.</summary>
        private bool IsInQuery(AlarmRecord record)
        {
            bool named = this.queryItems.Any(item =>
            {
                string[] parts = item.Substring(item.LastIndexOf('\\') + 1).Split('!');
                return string.Equals(parts[0], record.ProviderName, StringComparison.OrdinalIgnoreCase)
                    && (parts.Length < 2 || parts[1].Length == 0 || string.Equals(parts[1], record.GroupName, StringComparison.OrdinalIgnoreCase));
            });
            return named && record.ar_wPri >= this.minPriority && record.ar_wPri <= this.maxPriority
                && (this.filter == null || this.filter.Matches(record));
        }

        private void Raise(Action raise)
        {
            SynchronizationContext context = this.UIContext;
            if (context != null)
            {
                context.Post(_ => raise(), null);
            }
            else
            {
                raise();
            }
        }

        #endregion
    }
}
