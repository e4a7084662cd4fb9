using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ElleLix.RuntimeData.RuntimeDataContracts;
using ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider;
using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

namespace ElleLix.Client.ProcessControlsInt.AlarmAdorner
{
    /// <summary>
    /// The alarm summary of one reference: counts per severity and state, which local alarms exist,
    /// and the quality of the connection. The values come from the reference's summary attributes,
    /// named as the members they set ("Tank1.Severity1UnackedTotal", "Tank1.LocalAlarms"), monitored
    /// on the data subscription; each update sets them and calls NotifyDataChanged. One instance is
    /// shared by every adorner of the reference in a subscription; each Create from the provider is
    /// matched by one Release.
    /// </summary>
    public class AlarmDataInternal
    {
        private const long NoSubscription = -1;

        /// <summary>The quality bits of a status, and their value for an uncertain quality.</summary>
        private const int QualityBits = 0xC0;
        private const int UncertainQuality = 0x40;

        private static readonly Dictionary<string, Action<AlarmDataInternal, int>> SummaryAttributes = new Dictionary<string, Action<AlarmDataInternal, int>>
        {
            { nameof(Severity1AckedTotal), (data, value) => data.Severity1AckedTotal = value },
            { nameof(Severity1UnackedTotal), (data, value) => data.Severity1UnackedTotal = value },
            { nameof(Severity1RtnTotal), (data, value) => data.Severity1RtnTotal = value },
            { nameof(Severity2AckedTotal), (data, value) => data.Severity2AckedTotal = value },
            { nameof(Severity2UnackedTotal), (data, value) => data.Severity2UnackedTotal = value },
            { nameof(Severity2RtnTotal), (data, value) => data.Severity2RtnTotal = value },
            { nameof(Severity3AckedTotal), (data, value) => data.Severity3AckedTotal = value },
            { nameof(Severity3UnackedTotal), (data, value) => data.Severity3UnackedTotal = value },
            { nameof(Severity3RtnTotal), (data, value) => data.Severity3RtnTotal = value },
            { nameof(Severity4AckedTotal), (data, value) => data.Severity4AckedTotal = value },
            { nameof(Severity4UnackedTotal), (data, value) => data.Severity4UnackedTotal = value },
            { nameof(Severity4RtnTotal), (data, value) => data.Severity4RtnTotal = value },
            { nameof(LocalAlarms), (data, value) => data.LocalAlarms = (LocalAlarmExistsBits)value },
        };

        private readonly AlarmDataProviderInternal provider;

        /// <summary>The monitored summary attributes by their subscription item id.</summary>
        private readonly Dictionary<ulong, IExternalDataReference> attributes = new Dictionary<ulong, IExternalDataReference>();

        private long subscriptionId = NoSubscription;

        internal AlarmDataInternal(AlarmDataProviderInternal provider, string reference, DataConnection dataSubscription)
        {
            this.provider = provider;
            this.Reference = reference;
            this.DataSubscription = dataSubscription;
        }

        public event EventHandler DataChanged;

        public string Reference { get; }

        internal DataConnection DataSubscription { get; }

        /// <summary>Gets how many adorners hold this data.</summary>
        internal int ReferenceCount { get; set; }

        public int Severity1AckedTotal { get; set; }

        public int Severity1UnackedTotal { get; set; }

        public int Severity1RtnTotal { get; set; }

        public int Severity2AckedTotal { get; set; }

        public int Severity2UnackedTotal { get; set; }

        public int Severity2RtnTotal { get; set; }

        public int Severity3AckedTotal { get; set; }

        public int Severity3UnackedTotal { get; set; }

        public int Severity3RtnTotal { get; set; }

        public int Severity4AckedTotal { get; set; }

        public int Severity4UnackedTotal { get; set; }

        public int Severity4RtnTotal { get; set; }

        /// <summary>Gets or sets the local alarms that exist.</summary>
        public LocalAlarmExistsBits LocalAlarms { get; set; }

        public bool IsConnected { get; set; }

        public bool IsGood { get; set; }

        public bool IsUncertain { get; set; }

        public bool IsConfigError { get; set; }

        /// <summary>Gets or sets whether the first summary is still awaited; true until the source says otherwise.</summary>
        public bool IsInitializing { get; set; } = true;

        /// <summary>
        /// True when a local alarm of any of the given kinds exists.
        /// </summary>
        public bool HasLocalAlarmOfType(LocalAlarmExistsBits bits)
        {
            return (this.LocalAlarms & bits) != 0;
        }

        /// <summary>
        /// Tells the holders that the values changed.
        /// </summary>
        public void NotifyDataChanged()
        {
            this.DataChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gives this holder's share back to the provider.
        /// </summary>
        public void Release()
        {
            this.provider.Release(this);
        }

        /// <summary>
        /// Takes the summary attributes' changes from the data subscription, subscribing them first
        /// while they are not yet, and tells the holders when a value or the connection changed.
        /// </summary>
        internal void Update()
        {
            lock (this)
            {
                // A released instance is never handed out again.
                if (this.ReferenceCount == 0 || (this.subscriptionId == NoSubscription && !this.Subscribe()))
                {
                    return;
                }

                bool wasConnected = this.IsConnected;
                bool wasConfigError = this.IsConfigError;
                ItemValue[] published = this.DataSubscription.PublishUpdates(this.subscriptionId, this.attributes, CancellationToken.None);
                ItemValue[] values = published ?? new ItemValue[0];
                foreach (ItemValue value in values.Where(value => value.Value.ValueInternal != null))
                {
                    string name = this.attributes[value.ID.Value].ReferenceString;
                    SummaryAttributes[name.Substring(name.LastIndexOf('.') + 1)](this, value.Value.ValueInternal.ValueAsInt32);
                    this.IsInitializing = false;
                }

                this.IsConnected = this.DataSubscription.IsConnected;
                this.IsGood = StatusHelper.QualityStatus == null || this.attributes.Values.All(attribute => StatusHelper.QualityStatus.IsStatusGood(attribute.ReferenceVTS.Status));
                this.IsUncertain = this.attributes.Values.Any(attribute => (attribute.ReferenceVTS.Status & QualityBits) == UncertainQuality);

                // The first publish after the add brings the value of every attribute the service knows; it
                // refuses to monitor one it does not know, which then never has a value.
                if (published != null)
                {
                    this.IsConfigError = this.attributes.Values.Any(attribute => attribute.ReferenceVTS.ValueInternal == null);
                }

                if (values.Length > 0 || wasConnected != this.IsConnected || wasConfigError != this.IsConfigError)
                {
                    this.NotifyDataChanged();
                }
            }
        }

        /// <summary>
        /// Ends the subscription of the summary attributes.
        /// </summary>
        internal void Unsubscribe()
        {
            lock (this)
            {
                if (this.subscriptionId != NoSubscription)
                {
                    this.DataSubscription.SyncDeleteSubscription(this.subscriptionId);
                    this.subscriptionId = NoSubscription;
                }
            }
        }

        /// <summary>
        /// Monitors the reference's summary attributes in a subscription of their own; false while
        /// the data subscription cannot make one.
        /// </summary>
        private bool Subscribe()
        {
            if (this.DataSubscription.ExternalDataReferenceFactory == null)
            {
                this.DataSubscription.ExternalDataReferenceFactory = new ExternalDataReferenceFactory();
            }

            this.subscriptionId = this.DataSubscription.CreateSubscription();
            IExternalDataReference[] references = SummaryAttributes.Keys.Select(name => new ExternalDataReference(this.Reference + "." + name)).ToArray();
            if (this.subscriptionId == NoSubscription || !this.DataSubscription.AddMonitoredItems(this.subscriptionId, references))
            {
                this.Unsubscribe();
                return false;
            }

            foreach (IExternalDataReference reference in references)
            {
                this.attributes[reference.SubscriptionItemId] = reference;
            }

            return true;
        }
    }
}
