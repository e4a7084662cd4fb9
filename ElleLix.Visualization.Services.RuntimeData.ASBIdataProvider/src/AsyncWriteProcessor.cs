namespace ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using ElleLix.Client.CommonCore;
    using ElleLix.Diagnostics;
    using ElleLix.RuntimeData.RuntimeDataContracts;

    /// <summary>
    /// Keeps the plain writes of a data connection until their completion arrives. Secured and verified writes are
    /// not kept here, so a completion whose handle is not pending belongs to one of those.
    /// </summary>
    internal class AsyncWriteProcessor : Disposable
    {
        private readonly DataConnection dataConnection;
        private readonly ConcurrentDictionary<uint, WritePendingItem> pendingMap = new ConcurrentDictionary<uint, WritePendingItem>();

        public AsyncWriteProcessor(DataConnection dataConnection)
        {
            this.dataConnection = dataConnection;
        }

        public void UpdateWritePendingMap(uint writeHandle, WritePendingItem item)
        {
            this.pendingMap[writeHandle] = item;
        }

        public void RemoveFromPendingMap(uint writeHandle)
        {
            WritePendingItem item;
            this.pendingMap.TryRemove(writeHandle, out item);
        }

        /// <summary>
        /// Ends the pending writes that completed; the handles of the completions of secured and verified writes come
        /// back in securityWriteHandles.
        /// </summary>
        public void ProcessPendingWrites(ItemWriteComplete[] writeCompletes, out ICollection<uint> securityWriteHandles)
        {
            securityWriteHandles = new List<uint>();
            foreach (var writeComplete in writeCompletes ?? new ItemWriteComplete[0])
            {
                var writeHandle = writeComplete.WriteHandle ?? 0;
                WritePendingItem item;
                if (this.pendingMap.TryRemove(writeHandle, out item))
                {
                    Logger.LogTrace(() => string.Format("The write {0} to '{1}' on '{2}' completed.", writeHandle, item.ItemReference?.ReferenceString, this.dataConnection.ConnectionString));
                }
                else
                {
                    securityWriteHandles.Add(writeHandle);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.pendingMap.Clear();
            }

            base.Dispose(disposing);
        }
    }
}
