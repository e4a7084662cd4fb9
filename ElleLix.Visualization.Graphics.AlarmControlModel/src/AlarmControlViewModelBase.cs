namespace ElleLix.Visualization.Graphics.AlarmControlModel
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using ElleLix.Visualization.Graphics.MAContractsLib;
    using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;

    /// <summary>
    /// The model side of the alarm view model: the Alarms collection its clients see, the AlarmCollectionChanged
    /// event that carries each change to them, and the runtime-data subscriber that keeps the alarms' values live.
    /// </summary>
    internal class AlarmControlViewModelBase : ModelBase
    {
        /// <summary>
        /// Guards the alarm lists.
        /// </summary>
        protected readonly object alarmLock = new object();

        private Func<AlarmModelData, string> getSubscribeTagFunc;
        private Func<AlarmModelData, object> modelValueAccessor;
        private Action<object> subscriber;
        private Func<object, VTQ> vtqReader;
        private string[] subscribedTags = new string[0];

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmControlViewModelBase"/> class.
        /// </summary>
        /// <param name="uiContext">The synchronization context of the model.</param>
        /// <param name="uiThread">The thread of that context.</param>
        /// <param name="isEnableCollectionSynchronization">Whether Alarms is registered for cross-thread binding now.</param>
        public AlarmControlViewModelBase(SynchronizationContext uiContext, Thread uiThread, bool isEnableCollectionSynchronization)
            : base(uiContext, uiThread)
        {
            this.Alarms = new AlarmDataCollection();
            if (isEnableCollectionSynchronization)
            {
                this.Alarms.EnableCollectionSynchronization();
            }
        }

        /// <summary>
        /// Raised with the changes after they are applied to Alarms.
        /// </summary>
        public event EventHandler<CollectionChangedEventArgs<AlarmModelData>> AlarmCollectionChanged;

        /// <summary>
        /// Gets the alarms the model holds, in list order.
        /// </summary>
        public AlarmDataCollection Alarms { get; private set; }

        /// <summary>
        /// Registers the runtime-data subscriber: the item reference of each alarm's value, the reader of the value
        /// an alarm holds, the subscriber that is handed the item references to hold subscribed (a string array),
        /// and the reader of the VTQ in a value the runtime delivers.
        /// </summary>
        public void RegisterRuntimeDataSubscriber(Func<AlarmModelData, string> getSubscribeTagFunc, Func<AlarmModelData, object> modelValueAccessor, Action<object> action, Func<object, VTQ> vtqReader)
        {
            lock (this.alarmLock)
            {
                this.getSubscribeTagFunc = getSubscribeTagFunc;
                this.modelValueAccessor = modelValueAccessor;
                this.subscriber = action;
                this.vtqReader = vtqReader;
                this.subscribedTags = new string[0];
            }
        }

        /// <summary>
        /// Takes a value the runtime delivers for an item reference into each alarm on it whose value differs, and
        /// announces those alarms as modified.
        /// </summary>
        public void OnSubscriberReceiveValueChange(string itemReference, object vtqValue, DateTime timestamp, string textValue)
        {
            var changes = new List<CollectionChangedItem<AlarmModelData>>();
            lock (this.alarmLock)
            {
                if (this.getSubscribeTagFunc == null || this.vtqReader == null)
                {
                    return;
                }

                VTQ vtq = this.vtqReader(vtqValue);
                for (int index = 0; index < this.Alarms.Count; index++)
                {
                    AlarmModelData alarm = this.Alarms[index];
                    if (string.Equals(this.getSubscribeTagFunc(alarm), itemReference, StringComparison.OrdinalIgnoreCase)
                        && (this.modelValueAccessor == null || !AlarmModelBase.IsObjectEqual(this.modelValueAccessor(alarm), vtq.Value)))
                    {
                        alarm.DataValue = vtq.Value;
                        alarm.Value = textValue;
                        alarm.Time = timestamp;
                        changes.Add(new CollectionChangedItem<AlarmModelData>(alarm, CollectionChangedType.Modify, index));
                    }
                }
            }

            this.AnnounceModelCollectionChanged(false, false, false, changes.ToArray());
        }

        /// <summary>
        /// Applies the changes to Alarms (when asked) and raises AlarmCollectionChanged with them, on the model's
        /// context when asked. With list indexes as ids, the alarms are numbered again afterwards.
        /// </summary>
        protected void AnnounceModelCollectionChanged(bool isUpdateAlarms, bool isExecuteOnUiContext, bool isUseListIndexAsId, params CollectionChangedItem<AlarmModelData>[] changes)
        {
            if (changes == null || changes.Length <= 0)
            {
                return;
            }

            Action announce = () =>
            {
                if (isUpdateAlarms)
                {
                    lock (this.alarmLock)
                    {
                        this.Alarms.UpdateCollection(changes);
                        for (int index = 0; isUseListIndexAsId && index < this.Alarms.Count; index++)
                        {
                            this.Alarms[index].CustomizedId = index.ToString(CultureInfo.CurrentCulture);
                        }
                    }
                }

                this.AlarmCollectionChanged?.Invoke(this, new CollectionChangedEventArgs<AlarmModelData>(changes));
            };

            if (isExecuteOnUiContext)
            {
                this.ExecuteOnContext(announce);
            }
            else
            {
                announce();
            }
        }

        /// <summary>
        /// Hands the subscriber the item references of the alarms held now, when they differ from the ones it holds.
        /// </summary>
        protected void OnTickDoSubscribeOrUnsubscribe()
        {
            string[] tags;
            Action<object> action;
            lock (this.alarmLock)
            {
                if (this.subscriber == null || this.getSubscribeTagFunc == null)
                {
                    return;
                }

                tags = this.Alarms.Select(this.getSubscribeTagFunc).Where(t => !string.IsNullOrEmpty(t)).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
                if (tags.OrderBy(t => t).SequenceEqual(this.subscribedTags.OrderBy(t => t), StringComparer.OrdinalIgnoreCase))
                {
                    return;
                }

                this.subscribedTags = tags;
                action = this.subscriber;
            }

            action(tags);
        }

        /// <inheritdoc/>
        protected override void DisposeManaged()
        {
            this.Alarms.Dispose();
            base.DisposeManaged();
        }
    }
}
