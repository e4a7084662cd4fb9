/*
 * Bridges a subscription-style client API to edge display containers: writes are turned into
 * expression data and pushed into the container registered for a data-client id, while values
 * arriving through UpdateItem are cached by lower-cased reference name and forwarded to
 * subscription groups. Each subscription id maps to one EdgeSubscriptionGroup created here and
 * handed this source, and Publish drains that group's pending changes. AddMonitoredItems must run
 * on a group before UpdateItem forwards anything to it, because forwarding is gated on the group's
 * IsAddMonitoredItems flag. Every Write records a completion entry that PublishWriteComplete hands
 * out once and then discards.
 */
using ElleLix.Visualization.Graphics.MAModel;
using ElleLix.Client.CommonCore;
using Asb.Base.V2;
using Asb.Runtime.V3;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using ElleLix.Visualization.Graphics.MACommon;

namespace ElleLix.Visualization.Graphics.MAEdgeDataClient
{
    #region EdgeDataItem

    /// <summary>
    /// Pairs the status and the monitored value last built by UpdateItem for one reference name, so
    /// groups can report them for items that have already received data.
    /// </summary>
    public class EdgeDataItem
    {
        private ItemStatus edgeItemStatus;
        private MonitoredItemValue edgeMonitoredItemValue;

        public ItemStatus EdgeItemStatus
        {
            get { return edgeItemStatus; }
            set { edgeItemStatus = value; }
        }

        public MonitoredItemValue EdgeMonitoredItemValue
        {
            get { return edgeMonitoredItemValue; }
            set { edgeMonitoredItemValue = value; }
        }
    }

    #endregion

    #region EdgeDataSource

    /// <summary>
    /// Most public operations catch exceptions, log them and return HMI_UNSPECIFIED_ERROR rather
    /// than throwing; UpdateItem is the exception and rethrows after logging.
    /// </summary>
    public class EdgeDataSource : Disposable
    {
        /// <summary>
        /// Static, so subscription ids come from one counter shared by every EdgeDataSource in the
        /// process.
        /// </summary>
        private static readonly object LockNextSubscriptionId = new object();
        private static long nextSubscriptionId = 0;
        /// <summary>
        /// Subscription groups keyed by the id returned from CreateSubscription.
        /// </summary>
        private ConcurrentDictionary<long, EdgeSubscriptionGroup> groups = new ConcurrentDictionary<long, EdgeSubscriptionGroup>();
        /// <summary>
        /// Latest data per reference name, keyed by the name lower-cased with the current culture
        /// so lookups ignore case.
        /// </summary>
        private ConcurrentDictionary<string, EdgeDataItem> edgeDataItems = new ConcurrentDictionary<string, EdgeDataItem>();
        /// <summary>
        /// Write completions waiting for PublishWriteComplete; guarded by locking on the list
        /// itself.
        /// </summary>
        private List<ItemWriteComplete> writtenItems = new List<ItemWriteComplete>();

        /// <summary>
        /// Hands out ids starting at 1. When the counter reaches long.MaxValue it is reset to 0 and
        /// then incremented, so the next id is 1 again; zero is never returned.
        /// </summary>
        public static long NextSubscriptionId
        {
            get
            {
                long result = nextSubscriptionId;

                lock (LockNextSubscriptionId)
                {
                    if (nextSubscriptionId == long.MaxValue)
                    {
                        nextSubscriptionId = 0;
                    }

                    result = Interlocked.Increment(ref nextSubscriptionId);
                }

                return result;
            }
        }

        /// <summary>
        ///  If the object is being disposed, free it's associated resources.
        /// </summary>
        /// <param name="disposing">If parameter is true, this method is being called by the Dispose() method.  If false, this method is
        /// being called during garbage collection and only the code to free unmanaged objects is executed.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the managed path releases anything: every subscription group is disposed and
            // both maps are dropped, so members that use groups or edgeDataItems afterwards hit
            // null references.
            if (disposing)
            {
                edgeDataItems = null;

                foreach (var group in groups)
                {
                    group.Value.Dispose();
                }

                groups = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The completion entry is queued whatever InternalWrite returns, carrying the status array
        /// exactly as InternalWrite left it, including on failure.
        /// </summary>
        public ElleLixError Write(out ItemStatus[] status, uint dataClientId, ItemIdentity[] items, WriteValue[] values, uint writeHandle)
        {
            var result = InternalWrite(out status, dataClientId, items, values);

            //Support WriteComplete 
            lock (writtenItems)
            {
                writtenItems.Add(new ItemWriteComplete() { Status = status, WriteHandle = writeHandle });
            }

            return result;
        }

        /// <summary>
        /// Static because it touches no instance state; it works only through the display container
        /// registered for dataClientId.
        /// </summary>
        private static ElleLixError InternalWrite(out ItemStatus[] status, uint dataClientId, ItemIdentity[] items, WriteValue[] values)
        {
            MADiagnostics.LogTrace("Write starts");
            var result = ElleLixError.Success;

            // Null or empty input counts as success with an empty status array, and the container
            // is never looked up.
            if (items == null || items.Length == 0)
            {
                status = new ItemStatus[] { };

                MADiagnostics.LogWarning("There aren't any items.");
                MADiagnostics.LogTrace("Write ends");

                return result;
            }
            else
            {
                // Pre-sized array of default entries; it is what the caller sees if the container
                // lookup fails or an exception is thrown before the final assignment.
                status = new ItemStatus[items.Length];
            }

            try
            {
                EdgeDisplayContainer displayContainer = null;
                EdgeDisplayContainer.TryGetValueFromContainerMap(dataClientId, out displayContainer);

                // Without a container there is nowhere to push the values, so the call fails while
                // status still holds the default entries.
                if (displayContainer == null)
                {
                    MADiagnostics.LogWarning("DisplayContainer is null.");
                    result = ElleLixError.HMI_UNSPECIFIED_ERROR;
                    MADiagnostics.LogTrace("Write ends");
                    return result;
                }

                List<ItemStatus> itemStatuses = new List<ItemStatus>();
                List<ExpressionData> expressionDatas = new List<ExpressionData>();

                for (int index = 0; index < items.Length; index++)
                {
                    ItemIdentity item = items[index];
                    // Names are lower-cased with the current culture, the same normalisation used
                    // for the edgeDataItems keys.
                    var referenceName = item.Name.ToLower(CultureInfo.CurrentCulture);
                    // Items without a matching non-null value are skipped outright, so the
                    // returned status array can be shorter than items and no longer lines up with
                    // it by index.
                    var valueExists = values != null && values.Length > index && values[index] != null;

                    if (valueExists)
                    {
                        var writeValue = values[index];
                        // The quality is fixed at 192, so isGoodQuality is always true for writes
                        // made here.
                        var requestQuality = 192;
                        var isGoodQuality = requestQuality == 192;
                        // The value is carried as a string under an "hmi:"-prefixed reference,
                        // with its data type mapped from the write value's item type.
                        var expressionData = new ExpressionData("hmi:" + referenceName, writeValue.Value.ReadString().ToString(), isGoodQuality, requestQuality, writeValue.Timestamp.Value, EdgeSubscriptionHelper.GetWriteDataType(writeValue.Value.ItemType));

                        var itemStatus = new ItemStatus()
                        {
                            Item = new ItemIdentity()
                            {
                                Id = item.Id,
                                ItemIdentityType = item.ItemIdentityType,
                                Name = referenceName
                            },
                            Status = default(ASBStatus),
                            ErrorCode = (ushort)ElleLixError.Success
                        };

                        itemStatuses.Add(itemStatus);

                        // Under a culture whose decimal separator is a comma, a double string such
                        // as "3,5" parses to 3.5 in the current culture and is rewritten in
                        // MAApp.EnglishCulture, so the container receives a culture-neutral
                        // number. Strings that fail to parse are passed on unchanged.
                        if (String.Compare(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ",", StringComparison.OrdinalIgnoreCase) == 0 && expressionData.IwsDataType == IwsDataType.Double && string.IsNullOrEmpty(expressionData.Value) == false)
                        {
                            double doubleVal;

                            if (double.TryParse(expressionData.Value, out doubleVal))
                            {
                                expressionData.Value = Convert.ToString(doubleVal, MAApp.EnglishCulture);
                            }
                        }

                        expressionDatas.Add(expressionData);
                    }
                }

                // Values are pushed only after every item has been converted, so a conversion
                // failure means nothing reaches the container. ReferenceDataChangeMethod is a
                // reflected method invoked on the container with one expression data per call.
                foreach (var expressionData in expressionDatas)
                {
                    // Refresh the corresponding displayContainer
                    EdgeSubscriptionHelper.ReferenceDataChangeMethod.Invoke(displayContainer, new object[] { expressionData });
                }

                // Assigned only after every push succeeds; if an invoke throws, the caller gets
                // the default-filled array instead.
                status = itemStatuses.ToArray();
            }
            catch (Exception ex)
            {
                MADiagnostics.LogError("[EdgeDataClient] Failed to call Write. Message: " + ex.Message);
                MADiagnostics.LogTrace(ex.StackTrace);

                result = ElleLixError.HMI_UNSPECIFIED_ERROR;
            }

            MADiagnostics.LogTrace("Write ends");
            return result;
        }

        /// <summary>
        /// Matching ignores case because the key is lower-cased exactly as UpdateItem stores it; a
        /// missing name returns null.
        /// </summary>
        public EdgeDataItem GetEdgeDataItem(string referenceName)
        {
            EdgeDataItem edgeDataItem = null;

            if (edgeDataItems.TryGetValue(referenceName.ToLower(CultureInfo.CurrentCulture), out edgeDataItem))
            {
                return edgeDataItem;
            }

            return null;
        }

        /// <summary>
        /// Takes a value arriving from the edge, caches it and fans it out to subscription groups.
        /// The item identities carry Id 0 and the caller's original casing; only the cache key is
        /// lower-cased.
        /// </summary>
        public void UpdateItem(string referenceName, ExpressionData dataToWrite)
        {
            MADiagnostics.LogTrace("UpdateItem starts");

            try
            {
                var status = new ItemStatus()
                {
                    Item = new ItemIdentity()
                    {
                        Id = 0,
                        ItemIdentityType = 0,
                        Name = referenceName
                    },
                    Status = EdgeSubscriptionHelper.ToStatus(dataToWrite.Status),
                    ErrorCode = (ushort)ElleLixError.Success
                };

                var value = new MonitoredItemValue()
                {
                    Item = new ItemIdentity() { Id = 0, ItemIdentityType = 0, Name = referenceName },
                    UserData = new Variant(),
                    Value = new RuntimeValue()
                                {
                                    Status = EdgeSubscriptionHelper.ToStatus(dataToWrite.Status),
                                    Timestamp = dataToWrite.Timestamp,
                                    Value = EdgeSubscriptionHelper.GetValue(dataToWrite.Value, dataToWrite.IwsDataType)
                                }
                };

                var edgeDataItem = new EdgeDataItem()
                {
                    EdgeItemStatus = status,
                    EdgeMonitoredItemValue = value
                };

                // Replaces any earlier entry for the same name, so the cache holds only the latest
                // value.
                edgeDataItems.AddOrUpdate(referenceName.ToLower(CultureInfo.CurrentCulture), edgeDataItem,
                    (oldkey, oldvalue) => edgeDataItem);

                foreach (KeyValuePair<long, EdgeSubscriptionGroup> group in groups)
                {
                    var subscriptionGroup = group.Value;

                    // Groups that have never had monitored items added are skipped, so a group
                    // created with no AddMonitoredItems call receives nothing.
                    if (!subscriptionGroup.IsAddMonitoredItems)
                    {
                        continue;
                    }

                    subscriptionGroup.UpdateItem(status, value);
                }

                MADiagnostics.LogTrace("UpdateItem ends");
            }
            catch (Exception ex)
            {
                MADiagnostics.LogError("[EdgeDataClient] Failed to call UpdateItem. Message: " + ex.Message);
                MADiagnostics.LogTrace(ex.StackTrace);
                MADiagnostics.LogTrace("UpdateItem ends");
                // Unlike the other operations, the error is rethrown after logging.
                throw;
            }
        }

        public ElleLixError CreateSubscription(out long subscriptionId, long maxQueueSize)
        {
            MADiagnostics.LogTrace("CreateSubscription starts");

            var result = ElleLixError.Success;
            // Gives the out parameter a value before the try, so it is assigned even if the id or
            // group creation throws.
            subscriptionId = 0x1;

            try
            {
                subscriptionId = NextSubscriptionId;

                var group = new EdgeSubscriptionGroup(maxQueueSize, this);

                // If the id is already present, the new group replaces the old entry.
                groups.AddOrUpdate(subscriptionId, group,
                    (oldkey, oldvalue) => group);
            }
            catch (Exception ex)
            {
                MADiagnostics.LogError("[EdgeDataClient] Failed to call CreateSubscription. Message: " + ex.Message);
                MADiagnostics.LogTrace(ex.StackTrace);

                result = ElleLixError.HMI_UNSPECIFIED_ERROR;
            }

            MADiagnostics.LogTrace("CreateSubscription ends");
            return result;
        }

        public ElleLixError Publish(long subscriptionId, out ItemStatus[] status, out MonitoredItemValue[] values)
        {
            MADiagnostics.LogTrace("Publish starts");
            var result = ElleLixError.Success;

            try
            {
                EdgeSubscriptionGroup group = null;

                // An unknown id is not an error: the call returns Success with empty arrays.
                if (groups.TryGetValue(subscriptionId, out group))
                {
                    group.Publish(out status, out values);
                }
                else
                {
                    status = new ItemStatus[] { };
                    values = new MonitoredItemValue[] { };

                    MADiagnostics.LogWarning("There aren't any subcription groups for subscription id.");
                }
            }
            catch (Exception ex)
            {
                status = new ItemStatus[] { };
                values = new MonitoredItemValue[] { };

                MADiagnostics.LogError("[EdgeDataClient] Failed to call Publish. Message: " + ex.Message);
                MADiagnostics.LogTrace(ex.StackTrace);

                result = ElleLixError.HMI_UNSPECIFIED_ERROR;
            }

            MADiagnostics.LogTrace("Publish ends");
            return result;
        }

        public ElleLixError PublishWriteComplete(out ItemWriteComplete[] itemWriteCollection)
        {
            var result = ElleLixError.Success;

            // The count is read without the lock as a quick check; the copy and clear happen
            // together under the lock, so each completion is returned once and none added during
            // the copy is lost.
            if (writtenItems.Count > 0)
            {
                //cloned the list  
                lock (writtenItems)
                {
                    itemWriteCollection = writtenItems.ToArray();
                    writtenItems.Clear();
                }
            }
            else
            {
                itemWriteCollection = new ItemWriteComplete[] { };
            }

            return result;
        }

        public ElleLixError DeleteSubscription(long subscriptionId)
        {
            MADiagnostics.LogTrace("DeleteSubscription starts");
            var result = ElleLixError.Success;

            try
            {
                EdgeSubscriptionGroup group = null;
                // Removing first means no other call can find the group while it is being
                // disposed; an unknown id still returns Success.
                groups.TryRemove(subscriptionId, out group);

                if (group != null)
                {
                    group.Dispose();
                }
            }
            catch (Exception ex)
            {
                MADiagnostics.LogError("[EdgeDataClient] Failed to call DeleteSubscription. Message: " + ex.Message);
                MADiagnostics.LogTrace(ex.StackTrace);

                result = ElleLixError.HMI_UNSPECIFIED_ERROR;
            }

            MADiagnostics.LogTrace("DeleteSubscription ends");
            return result;
        }

        public ElleLixError DeleteMonitoredItems(out ItemStatus[] status, long subscriptionId, MonitoredItem[] items)
        {
            MADiagnostics.LogTrace("DeleteMonitoredItems starts");
            var result = ElleLixError.Success;

            // Null or empty input counts as success with an empty status array, and the group is
            // never looked up.
            if (items == null || items.Length == 0)
            {
                status = new ItemStatus[] { };

                MADiagnostics.LogWarning("There aren't any items.");
                MADiagnostics.LogTrace("DeleteMonitoredItems ends");

                return result;
            }
            else
            {
                status = new ItemStatus[items.Length];
            }

            try
            {
                EdgeSubscriptionGroup group = null;

                // An unknown subscription returns Success with status still holding one default
                // entry per item.
                if (!groups.TryGetValue(subscriptionId, out group))
                {
                    MADiagnostics.LogWarning("There aren't any subcription groups for subscription id.");
                    MADiagnostics.LogTrace("DeleteMonitoredItems ends");

                    return result;
                }

                var itemStatuses = new List<ItemStatus>();

                // Items without an Id, or not monitored by the group, produce no status entry, so
                // the result can be shorter than items.
                for (int index = 0; index < items.Length; index++)
                {
                    if (items[index].Item.Id.HasValue)
                    {
                        ItemIdentity? monitoredItem = group.GetMonitoredItem(items[index].Item.Id.Value);

                        EdgeDataItem writeItem = group.GetWriteItem(items[index].Item.Id.Value);

                        // A monitored item with no stored write data reports its monitored
                        // identity with success; one that has data reports the status last built
                        // for it by UpdateItem.
                        if (monitoredItem != null && writeItem == null)
                        {
                            ItemStatus itemStatus = new ItemStatus()
                            {
                                Item = monitoredItem.Value,
                                ErrorCode = (ushort)ElleLixError.Success
                            };

                            itemStatuses.Add(itemStatus);
                        }
                        else if (monitoredItem != null && writeItem != null)
                        {
                            var itemStatus = writeItem.EdgeItemStatus;
                            itemStatuses.Add(itemStatus);
                        }
                    }
                }

                status = itemStatuses.ToArray();

                // Statuses are gathered before deletion so the group lookups still find the items.
                group.DeleteMonitoredItems(items);
            }
            catch (Exception ex)
            {
                MADiagnostics.LogError("[EdgeDataClient] Failed to call DeleteMonitoredItems. Message: " + ex.Message);
                MADiagnostics.LogTrace(ex.StackTrace);

                result = ElleLixError.HMI_UNSPECIFIED_ERROR;
            }

            MADiagnostics.LogTrace("DeleteMonitoredItems ends");
            return result;
        }

        public ElleLixError AddMonitoredItems(out ItemStatus[] status, out ItemRegistration[] itemCapabilities, long subscriptionId, MonitoredItem[] items)
        {
            MADiagnostics.LogTrace("AddMonitoredItems starts");

            var result = ElleLixError.Success;

            // Null or empty input returns Success with empty arrays and registers nothing.
            if (items == null || items.Length == 0)
            {
                status = new ItemStatus[] { };
                itemCapabilities = new ItemRegistration[] { };

                MADiagnostics.LogWarning("There aren't any items.");
                MADiagnostics.LogTrace("AddMonitoredItems ends");

                return result;
            }
            else
            {
                status = new ItemStatus[items.Length];
                itemCapabilities = new ItemRegistration[items.Length];
            }

            try
            {
                EdgeSubscriptionGroup group = null;

                // An unknown subscription returns Success with both out arrays still holding one
                // default entry per item.
                if (!groups.TryGetValue(subscriptionId, out group))
                {
                    MADiagnostics.LogWarning("There aren't any subcription groups for subscription id.");
                    MADiagnostics.LogTrace("AddMonitoredItems ends");

                    return result;
                }

                var needUpdateItems = new List<MonitoredItem>();

                // Checked before UpdateMonitoredItems registers the items, so the list holds
                // exactly the items the group had no data for when the call began.
                foreach (var item in items)
                {
                    if (group.HasEdgeDataItem(item) == false)
                    {
                        needUpdateItems.Add(item);
                    }
                }

                group.UpdateMonitoredItems(items);

                // From here on, UpdateItem forwards incoming values to this group.
                group.IsAddMonitoredItems = true;

                needUpdateItems.Select(x => x.Item.Name.ToLower(CultureInfo.CurrentCulture)).ToList().Distinct();

                // Each item that had no data when the call began gets a per-item update from the
                // group.
                foreach (var item in needUpdateItems)
                {
                    group.UpdateItem(item.Item);
                }

                var itemStatuses = new List<ItemStatus>();
                var itemRegistrations = new List<ItemRegistration>();

                // Every requested item is reported as successful and writable, whatever happened
                // to it in the group.
                for (int index = 0; index < items.Length; index++)
                {
                    itemStatuses.Add(new ItemStatus()
                    {
                        Item = items[index].Item,
                        Status = EdgeSubscriptionHelper.ToAsbStatus(ElleLixError.Success),
                        ErrorCode = (ushort)ElleLixError.Success,
                    });

                    itemRegistrations.Add(new ItemRegistration()
                    {
                        Id = items[index].Item.Id,
                        WriteCapability = (ushort)WriteCapability.Possible
                    });
                }

                status = itemStatuses.ToArray();
                itemCapabilities = itemRegistrations.ToArray();
            }
            catch (Exception ex)
            {
                MADiagnostics.LogError("[EdgeDataClient] Failed to call AddMonitoredItems. Message: " + ex.Message);
                MADiagnostics.LogTrace(ex.StackTrace);

                result = ElleLixError.HMI_UNSPECIFIED_ERROR;
            }

            MADiagnostics.LogTrace("AddMonitoredItems ends");
            return result;
        }
    }

    #endregion
}
