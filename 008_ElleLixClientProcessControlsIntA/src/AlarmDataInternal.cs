using System;

namespace ElleLix.Client.ProcessControlsInt.AlarmAdorner
{
    /// <summary>
    /// The alarm summary of one reference: counts per severity and state, which local alarms exist,
    /// and the quality of the connection. The alarm source sets the values and then calls
    /// NotifyDataChanged. One instance is shared by every adorner of the reference in a
    /// subscription; each Create from the provider is matched by one Release.
    /// </summary>
    public class AlarmDataInternal
    {
        private readonly AlarmDataProviderInternal provider;

        internal AlarmDataInternal(AlarmDataProviderInternal provider, string reference, object dataSubscription)
        {
            this.provider = provider;
            this.Reference = reference;
            this.DataSubscription = dataSubscription;
        }

        public event EventHandler DataChanged;

        public string Reference { get; }

        internal object DataSubscription { get; }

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
    }
}
