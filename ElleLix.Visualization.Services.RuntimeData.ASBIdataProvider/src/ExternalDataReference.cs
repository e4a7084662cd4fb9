namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    using System;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// A reference to an item of a data connection, written "connection:item".
    /// </summary>
    public class ExternalDataReference : IExternalDataReference
    {
        public ExternalDataReference(string externalReferenceString)
        {
            this.ExternalReferenceString = externalReferenceString;
            int separator = externalReferenceString.IndexOf(':');
            this.ReferenceString = separator < 0 ? externalReferenceString : externalReferenceString.Substring(separator + 1);
        }

        /// <summary>
        /// Raised when the reference's VTS or status changed.
        /// </summary>
        public event EventHandler DataChanged;

        public string ExternalReferenceString { get; }

        public string ReferenceString { get; }

        public string ContextObject { get; set; }

        public ulong SubscriptionItemId { get; set; }

        public VTS ReferenceVTS { get; } = new VTS();

        public int Status { get; private set; }

        public bool CanSubscribe()
        {
            return !string.IsNullOrWhiteSpace(this.ReferenceString);
        }

        public void SetExternalReferenceStatus(StatusSettingType status)
        {
            this.Status = (int)status;
        }

        public void OnDataChange(ChangePriority priority)
        {
            this.DataChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Takes the outcome of a write of this reference: the written value gets the write status, and the change is shown.
        /// </summary>
        public void AddToPendingWriteCompletes(VTS writtenValue, int writeStatus)
        {
            writtenValue.WriteStatus = writeStatus;
            this.OnDataChange(ChangePriority.Normal);
        }
    }
}
