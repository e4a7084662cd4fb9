namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// A reference to an item of a data connection, with the VTS it holds.
    /// </summary>
    public interface IExternalDataReference
    {
        /// <summary>
        /// Gets the reference as written, with its connection, such as "Galaxy:Tank1.Level".
        /// </summary>
        string ExternalReferenceString { get; }

        /// <summary>
        /// Gets the item the reference names on its connection, such as "Tank1.Level".
        /// </summary>
        string ReferenceString { get; }

        string ContextObject { get; }

        /// <summary>
        /// Gets or sets the id of the item in its subscription; 0 when it has none.
        /// </summary>
        ulong SubscriptionItemId { get; set; }

        VTS ReferenceVTS { get; }

        int Status { get; }

        bool CanSubscribe();

        void SetExternalReferenceStatus(StatusSettingType status);

        void OnDataChange(ChangePriority priority);

        void AddToPendingWriteCompletes(VTS writtenValue, int writeStatus);
    }
}
