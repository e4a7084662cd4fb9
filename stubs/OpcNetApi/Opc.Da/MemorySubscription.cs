// Stand-in for a subscription on an Opc.Da server (OPC Foundation .NET API), kept by the stand-in's in-process
// server: its items, and a timer that every update rate reports the active items whose value, quality or timestamp
// changed since they were last reported (all of them the first time).
namespace Opc.Da
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    internal class MemorySubscription : ISubscription
    {
        private readonly Server server;
        private readonly SubscriptionState state;
        private readonly List<Item> items = new List<Item>();
        private readonly Dictionary<object, ItemValue> reported = new Dictionary<object, ItemValue>();
        private int nextServerHandle = 1;
        private int resultFilters;
        private Timer timer;

        public event DataChangedEventHandler DataChanged;

        internal MemorySubscription(Server server, SubscriptionState state)
        {
            this.server = server;
            this.state = state;
            timer = new Timer(OnUpdate, null, Period, Period);
        }

        private int Period
        {
            // A rate of zero or less becomes 10 ms, and the timer keeps the period it was created
            // with.
            get { return state.UpdateRate > 0 ? state.UpdateRate : 10; }
        }

        public SubscriptionState GetState()
        {
            lock (this)
                return state.Clone();
        }

        public SubscriptionState ModifyState(int masks, SubscriptionState newState)
        {
            lock (this)
            {
                // Only the Active mask is applied here. Name, update rate, deadband and other
                // masked fields keep their values, unlike an OPC DA server.
                if ((masks & (int)StateMask.Active) != 0)
                    state.Active = newState.Active;
                return state.Clone();
            }
        }

        public void SetResultFilters(int filters)
        {
            // The filters are stored but never read, so results always carry every field.
            resultFilters = filters;
        }

        /// <summary>Items the server holds are added with the next server handle; others fail with E_UNKNOWN_ITEM_NAME.</summary>
        public ItemResult[] AddItems(Item[] newItems)
        {
            ItemResult[] results = new ItemResult[newItems.Length];
            lock (this)
            {
                for (int i = 0; i < newItems.Length; i++)
                {
                    if (!server.HasItem(newItems[i].ItemName))
                    {
                        results[i] = new ItemResult(newItems[i], ResultID.Da.E_UNKNOWN_ITEM_NAME);
                        continue;
                    }
                    Item item = new Item(newItems[i]);
                    item.ServerHandle = nextServerHandle++;
                    if (!item.ActiveSpecified)
                        item.Active = true;
                    items.Add(item);
                    results[i] = new ItemResult(item, ResultID.S_OK);
                }
            }
            return results;
        }

        public ItemResult[] ModifyItems(int masks, Item[] changed)
        {
            ItemResult[] results = new ItemResult[changed.Length];
            lock (this)
            {
                for (int i = 0; i < changed.Length; i++)
                {
                    Item item = Find(changed[i]);
                    if (item == null)
                    {
                        results[i] = new ItemResult(changed[i], ResultID.E_FAIL);
                        continue;
                    }
                    if ((masks & (int)StateMask.Active) != 0 && changed[i].ActiveSpecified)
                    {
                        item.Active = changed[i].Active;
                        if (!item.Active)
                            reported.Remove(item.ServerHandle);
                    }
                    results[i] = new ItemResult(item, ResultID.S_OK);
                    results[i].ClientHandle = changed[i].ClientHandle;
                }
            }
            return results;
        }

        public IdentifiedResult[] RemoveItems(ItemIdentifier[] removed)
        {
            IdentifiedResult[] results = new IdentifiedResult[removed.Length];
            lock (this)
            {
                for (int i = 0; i < removed.Length; i++)
                {
                    Item item = Find(removed[i]);
                    if (item != null)
                    {
                        items.Remove(item);
                        reported.Remove(item.ServerHandle);
                    }
                    results[i] = new IdentifiedResult(removed[i], item != null ? ResultID.S_OK : ResultID.E_FAIL);
                }
            }
            return results;
        }

        public ItemValueResult[] Read(Item[] toRead)
        {
            return server.Read(toRead);
        }

        public IdentifiedResult[] Read(Item[] toRead, object requestHandle, ReadCompleteEventHandler callback, out IRequest request)
        {
            Request pending = new Request(requestHandle);
            request = pending;
            ThreadPool.QueueUserWorkItem(delegate
            {
                ItemValueResult[] values = server.Read(toRead);
                if (!pending.Cancelled)
                    callback(requestHandle, values);
            });
            // Every item is reported as accepted, even one the server lacks. Its failure shows
            // only in the callback's results.
            return Accepted(toRead);
        }

        public IdentifiedResult[] Write(ItemValue[] values)
        {
            return server.Write(values);
        }

        public IdentifiedResult[] Write(ItemValue[] values, object requestHandle, WriteCompleteEventHandler callback, out IRequest request)
        {
            Request pending = new Request(requestHandle);
            request = pending;
            ThreadPool.QueueUserWorkItem(delegate
            {
                IdentifiedResult[] results = server.Write(values);
                if (!pending.Cancelled)
                    callback(requestHandle, results);
            });
            return Accepted(values);
        }

        public void Cancel(IRequest request, CancelCompleteEventHandler callback)
        {
            ((Request)request).Cancelled = true;
            // The callback runs at once on the caller's thread. A queued read or write still runs,
            // and a write is still stored; only its completion callback is dropped.
            callback(request.Handle);
        }

        public void Dispose()
        {
            Timer stopped = Interlocked.Exchange(ref timer, null);
            if (stopped != null)
                stopped.Dispose();
        }

        private static IdentifiedResult[] Accepted(ItemIdentifier[] requested)
        {
            IdentifiedResult[] results = new IdentifiedResult[requested.Length];
            for (int i = 0; i < requested.Length; i++)
                results[i] = new IdentifiedResult(requested[i], ResultID.S_OK);
            return results;
        }

        private Item Find(ItemIdentifier id)
        {
            foreach (Item item in items)
            {
                if (id.ServerHandle != null && Equals(item.ServerHandle, id.ServerHandle))
                    return item;
            }
            return null;
        }

        private void OnUpdate(object unused)
        {
            List<ItemValueResult> changes = new List<ItemValueResult>();
            object clientHandle;
            lock (this)
            {
                DataChangedEventHandler handler = DataChanged;
                if (!state.Active || handler == null || timer == null)
                    return;
                clientHandle = state.ClientHandle;
                List<Item> active = items.FindAll(item => item.Active);
                ItemValueResult[] current = server.Read(active.ToArray());
                foreach (ItemValueResult value in current)
                {
                    ItemValue last;
                    // Deadband is ignored: any change of value, quality or timestamp is reported.
                    if (reported.TryGetValue(value.ServerHandle, out last) && Equals(last.Value, value.Value)
                        && last.Quality == value.Quality && last.Timestamp == value.Timestamp)
                        continue;
                    reported[value.ServerHandle] = value;
                    changes.Add(value);
                }
            }
            if (changes.Count > 0)
            {
                DataChangedEventHandler handler = DataChanged;
                if (handler != null)
                    handler(clientHandle, null, changes.ToArray());
            }
        }
    }
}
