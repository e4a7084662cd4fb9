#nullable disable
using ElleLix.Client.CommonCore;
using ElleLix.Visualization.Graphics.MACommon;
using Asb.Base.V2;
using Asb.Runtime.V3;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ElleLix.Visualization.Graphics.MAEdgeDataClient
{
    /// <summary>
    /// Subscription group class to define the poll interval and monitor items
    /// </summary>
    public class EdgeSubscriptionGroup : Disposable
    {
        /// <summary>
        /// Maximum queue size for caching data change events
        /// </summary>
        private readonly long maxQueueSize;

        /// <summary>
        /// Monitor items stored as concurrent dictionary
        /// </summary>
        private ConcurrentDictionary<ulong, ItemIdentity> monitoredItems = new ConcurrentDictionary<ulong, ItemIdentity>();

        /// <summary>
        /// data change edge data
        /// </summary>
        private ConcurrentDictionary<ulong, EdgeDataItem> itemValueList = new ConcurrentDictionary<ulong, EdgeDataItem>();

        /// <summary>
        /// data change edge data
        /// </summary>
        private ConcurrentQueue<EdgeDataItem> itemChangedList = new ConcurrentQueue<EdgeDataItem>();

        /// <summary>
        /// Reference to the edge data source to which the group belongs to.
        /// </summary>
        private EdgeDataSource edgeDataSource;

        /// <summary>
        /// Gets or sets a value indicating whether monitored items are to be added
        /// </summary>
        public bool IsAddMonitoredItems { get; set; } = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="maxQueueSize">maximum size of queue for publishing data change events</param>
        /// <param name="edgeDataSource">edge data source reference</param>
        public EdgeSubscriptionGroup(long maxQueueSize, EdgeDataSource edgeDataSource)
        {
            // Any requested size below MinimumPublisQueueSize (1000) is replaced by
            // DefaultPublisQueueSize (10000), not clamped up to 1000; for example 500 becomes
            // 10000 while 1000 stays 1000.
            this.edgeDataSource = edgeDataSource;
            this.maxQueueSize = maxQueueSize >= EdgeSubscriptionHelper.MinimumPublisQueueSize
                ? maxQueueSize : EdgeSubscriptionHelper.DefaultPublisQueueSize;
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // Only managed references are dropped. After disposal the lookup and update methods
            // dereference these fields and will throw NullReferenceException, so callers must stop
            // using the group first.
            if (disposing)
            {
                monitoredItems = null;
                itemValueList = null;
                edgeDataSource = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns a value indicating whether monitored item is present
        /// </summary>
        /// <param name="monitoredItem">monitored item</param>
        /// <returns>a value indicating whether monitored item is present</returns>
        public bool HasEdgeDataItem(MonitoredItem monitoredItem)
        {
            // An item without an id can never be stored in monitoredItems, so it is reported
            // absent without a lookup.
            if (!monitoredItem.Item.Id.HasValue)
            {
                return false;
            }

            ItemIdentity existingItemIdentity = default(ItemIdentity);
            if (monitoredItems.TryGetValue(monitoredItem.Item.Id.Value, out existingItemIdentity))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets a monitored item
        /// </summary>
        /// <param name="id">External item id</param>
        /// <returns>monitored item if found or null otherwise</returns>
        public ItemIdentity? GetMonitoredItem(ulong id)
        {
            ItemIdentity existingItemIdentity = default(ItemIdentity);
            if (monitoredItems.TryGetValue(id, out existingItemIdentity))
            {
                return existingItemIdentity;
            }

            return null;
        }

        /// <summary>
        /// Get the Write item
        /// </summary>
        /// <param name="id">monitored item id</param>
        /// <returns>returns the monitored item value</returns>
        public EdgeDataItem GetWriteItem(ulong id)
        {
            EdgeDataItem itemvalue = null;
            if (itemValueList.TryGetValue(id, out itemvalue))
            {
                return itemvalue;
            }
            return null;
        }

        /// <summary>
        /// Updates the monitored items
        /// </summary>
        /// <param name="items">items to be added or updated in the monitored list</param>
        public void UpdateMonitoredItems(MonitoredItem[] items)
        {
            foreach (var monitoredItem in items)
            {
                var itemIdentity = monitoredItem.Item;
                if (monitoredItem.Item.Id.HasValue)
                {
                    // The latest identity for an id replaces any earlier one, so repeated updates
                    // with the same id never create duplicates. Items without an id are skipped
                    // silently.
                    monitoredItems.AddOrUpdate(itemIdentity.Id.Value, itemIdentity, (oldkey, oldvalue) => itemIdentity);
                }
            }
        }

        /// <summary>
        /// Deletes monitored items
        /// </summary>
        /// <param name="items">items to be deleted in the monitored list</param>
        public void DeleteMonitoredItems(MonitoredItem[] items)
        {
            foreach (var monitoredItem in items)
            {
                if (monitoredItem.Item.Id.HasValue)
                {
                    ItemIdentity existingItemIdentity = default(ItemIdentity);
                    // Removing an id that is not present is a no-op. The last value kept in
                    // itemValueList for that id is not removed here.
                    monitoredItems.TryRemove(monitoredItem.Item.Id.Value, out existingItemIdentity);
                }
            }
        }

        /// <summary>
        /// Publish the data change events to the Edge Data Source
        /// </summary>
        /// <param name="status">item status</param>
        /// <param name="values">item monitored values</param>
        public void Publish(out ItemStatus[] status, out MonitoredItemValue[] values)
        {
            var itemStatuses = new List<ItemStatus>();
            var itemValues = new List<MonitoredItemValue>();
            EdgeDataItem dequeuedItem = new EdgeDataItem();
            var index = 0;
            // At most maxQueueSize items leave the queue per call. Anything left stays queued in
            // order for the next Publish, so one call never drains an unbounded backlog. An empty
            // queue yields two empty arrays.
            while (index < maxQueueSize && itemChangedList.TryDequeue(out dequeuedItem))
            {
                index++;
                itemStatuses.Add(dequeuedItem.EdgeItemStatus);
                itemValues.Add(dequeuedItem.EdgeMonitoredItemValue);
            }

            // Reaching the cap is logged even when the queue held exactly maxQueueSize items and
            // is now empty.
            if (index >= maxQueueSize)
            {
                MADiagnostics.LogInfo("Publish reached max size " + Convert.ToString(maxQueueSize, System.Globalization.CultureInfo.InvariantCulture));
            }

            // The status and value arrays are filled together from the same dequeued entries, so
            // index i in both refers to the same change.
            status = itemStatuses.ToArray();
            values = itemValues.ToArray();
        }

        /// <summary>
        /// Update item status
        /// </summary>
        /// <param name="updateItemStatus">WWItem updated</param>
        /// <param name="updateMonitoredItemValue">updated Item monitored value</param>
        public void UpdateItem(ItemStatus updateItemStatus, MonitoredItemValue updateMonitoredItemValue)
        {
            // The lock makes concurrent updates to the queue and the last-value map happen one
            // call at a time for this group; Publish does not take it and relies on
            // ConcurrentQueue instead.
            lock (this)
            {
                // Matching is by name, ignoring case under the current culture. One incoming
                // change fans out to every monitored id that shares the name, each getting its own
                // queued entry.
                var matchingItems = monitoredItems.Where(x => string.Compare(x.Value.Name, updateItemStatus.Item.Name, true, CultureInfo.CurrentCulture) == 0);
                // Where never returns null; a name with no match simply produces an empty sequence
                // and nothing is queued.
                if (matchingItems == null)
                {
                    return;
                }

                foreach (var item in matchingItems)
                {
                    var insertItem = new EdgeDataItem();
                    var monitoredItemIdentity = new ItemIdentity
                    { Id = item.Value.Id.Value, ItemIdentityType = item.Value.ItemIdentityType, Name = item.Value.Name };
                    var itemStatus = new ItemStatus
                    { Item = monitoredItemIdentity, Status = updateItemStatus.Status, ErrorCode = 0 };
                    var monitoredItemValue = new MonitoredItemValue
                    { Item = monitoredItemIdentity, UserData = new Variant(), Value = updateMonitoredItemValue.Value };

                    insertItem.EdgeItemStatus = itemStatus;
                    insertItem.EdgeMonitoredItemValue = monitoredItemValue;

                    itemChangedList.Enqueue(insertItem);
                    // itemValueList keeps only the newest entry per id, for GetWriteItem, while
                    // the queue keeps every change until published.
                    itemValueList.AddOrUpdate(item.Value.Id.Value, insertItem, (oldkey, oldvalue) => insertItem);
                }
            }
        }

        /// <summary>
        /// Update item
        /// </summary>
        /// <param name="monitoredItemIdentity">monitored item id</param>
        public void UpdateItem(ItemIdentity monitoredItemIdentity)
        {
            lock (this)
            {
                // Replays the value already cached by the data source for this name, so a newly
                // added item gets a current value without waiting for a change. A name unknown to
                // the source queues nothing.
                var item = edgeDataSource.GetEdgeDataItem(monitoredItemIdentity.Name);
                if (item == null)
                {
                    return;
                }

                UpdateItem(monitoredItemIdentity, item.EdgeItemStatus, item.EdgeMonitoredItemValue);
            }
        }

        /// <summary>
        /// Update item status
        /// </summary>
        /// <param name="monitoredItemIdentity">monitored item identity</param>
        /// <param name="updateItemStatus">WWItem updated</param>
        /// <param name="updateMonitoredItemValue">updated Item monitored value</param>
        private void UpdateItem(ItemIdentity monitoredItemIdentity, ItemStatus updateItemStatus, MonitoredItemValue updateMonitoredItemValue)
        {
            var insertItem = new EdgeDataItem();
            var itemStatus = new ItemStatus
            { Item = monitoredItemIdentity, Status = updateItemStatus.Status, ErrorCode = 0 };
            var monitoredItemValue = new MonitoredItemValue
            { Item = monitoredItemIdentity, UserData = new Variant(), Value = updateMonitoredItemValue.Value };

            insertItem.EdgeItemStatus = itemStatus;
            insertItem.EdgeMonitoredItemValue = monitoredItemValue;
            itemChangedList.Enqueue(insertItem);

            // The identity must carry an id; an identity whose Id has no value throws
            // InvalidOperationException here after the entry was already enqueued.
            itemValueList.AddOrUpdate(monitoredItemIdentity.Id.Value, insertItem, (oldkey, oldvalue) => insertItem);
        }
    }
}
