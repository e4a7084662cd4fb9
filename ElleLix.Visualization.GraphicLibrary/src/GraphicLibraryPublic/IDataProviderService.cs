namespace ElleLix.Visualization.GraphicLibraryPublic
{
    using ElleLix.Visualization.GraphicLibrary;

    /// <summary>
    /// The data provider of the running program, which the subscription manager hands to client
    /// controls that read and write data themselves. The subscription manager subscribes the
    /// references of the running graphics through it, under the IDs it gave them, and writes
    /// through it.
    /// </summary>
    public interface IDataProviderService
    {
        /// <summary>
        /// Subscribes the reference: each value it takes, with its quality and time, goes to the
        /// callback under the data source ID.
        /// </summary>
        void Subscribe(int dataSourceID, string reference, ILocalDataChangeCallback callback);

        void Unsubscribe(int dataSourceID);

        /// <summary>
        /// Writes a value to the reference subscribed under the data source ID; false when it was
        /// refused.
        /// </summary>
        bool Write(int dataSourceID, aaData value);
    }
}
