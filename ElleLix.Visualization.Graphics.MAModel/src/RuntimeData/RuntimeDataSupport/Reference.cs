namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    using ElleLix.RuntimeData.RuntimeDataContracts;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;
    using SubscriptionManager = ElleLix.Visualization.Services.RuntimeData.SubscriptionManager.SubscriptionManager;

    /// <summary>
    /// A runtime reference to an item of a data connection, "connection:item". It holds the item's
    /// VTS, which is unavailable (status Int32.MaxValue, no value) until the first value comes, and
    /// hands each change to the notifications registered with it.
    /// </summary>
    public class Reference : IExternalDataReference, IDataChange
    {
        private readonly DataChangeList notifications = new DataChangeList();

        /// <param name="connectionString">The connection of the item.</param>
        /// <param name="referenceString">The item on its connection.</param>
        /// <param name="sessionId">The session whose connection serves the item; 0 for the shared one.</param>
        public Reference(string connectionString, string referenceString, uint sessionId)
        {
            this.ConnectionString = connectionString;
            this.ReferenceString = referenceString;
            this.SessionId = sessionId;
            this.ReferenceVTS = new VTS { Status = int.MaxValue };
        }

        public string ConnectionString { get; }

        public uint SessionId { get; }

        public virtual string ExternalReferenceString
        {
            get { return this.ConnectionString + ":" + this.ReferenceString; }
        }

        public string ReferenceString { get; }

        public string ContextObject { get; set; }

        public ulong SubscriptionItemId { get; set; }

        public VTS ReferenceVTS { get; }

        public int Status { get; private set; }

        public virtual ReferenceType ReferenceType
        {
            get { return ReferenceType.External; }
        }

        /// <summary>
        /// Gets the type of the value held; Text while there is none.
        /// </summary>
        public DataType ReferenceDataType
        {
            get { return this.ReferenceVTS.ValueInternal != null ? this.ReferenceVTS.ValueInternal.DataType : DataType.Text; }
        }

        public bool CanSubscribe()
        {
            return !string.IsNullOrWhiteSpace(this.ReferenceString);
        }

        public void SetExternalReferenceStatus(StatusSettingType status)
        {
            this.Status = (int)status;
        }

        /// <summary>
        /// Hands the change to each notification registered.
        /// </summary>
        public void OnDataChange(ChangePriority priority = ChangePriority.Normal)
        {
            this.notifications.OnDataChange(priority);
        }

        public void AddToPendingWriteCompletes(VTS writtenValue, int writeStatus)
        {
            writtenValue.WriteStatus = writeStatus;
            this.OnDataChange(ChangePriority.Normal);
        }

        public void RuntimeAddNotification(IDataChange notification)
        {
            this.notifications.Add(notification);
        }

        public void RuntimeRemoveNotification(IDataChange notification)
        {
            this.notifications.Remove(notification);
        }

        /// <summary>
        /// Writes the value to the item; the item's new value comes back as a change.
        /// </summary>
        public virtual WriteOperationStatus SetVTS(VTS value)
        {
            return SubscriptionManager.Instance.Write(this, value, this.ConnectionString, this.SessionId);
        }

        public void Subscribe()
        {
            SubscriptionManager.Instance.Subscribe(this, this.ConnectionString, this.SessionId);
        }

        public void Unsubscribe()
        {
            SubscriptionManager.Instance.Unsubscribe(this, this.ConnectionString, this.SessionId);
        }
    }
}
