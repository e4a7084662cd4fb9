// Stand-in for Opc.Da.Server (OPC Foundation .NET API): a Data Access server. The stand-in is an in-process server
// whose address space is the items written to it: Write stores a value (making the item if it is new) and every
// read and subscription of the server sees it.
namespace Opc.Da
{
    using System;
    using System.Collections.Generic;

    public class Server : Opc.Server
    {
        private readonly Dictionary<string, ItemValue> items = new Dictionary<string, ItemValue>();
        private readonly List<ISubscription> subscriptions = new List<ISubscription>();

        public ISubscription CreateSubscription(SubscriptionState state)
        {
            ISubscription subscription = new MemorySubscription(this, state.Clone());
            lock (subscriptions)
                subscriptions.Add(subscription);
            return subscription;
        }

        public void CancelSubscription(ISubscription subscription)
        {
            lock (subscriptions)
                subscriptions.Remove(subscription);
            subscription.Dispose();
        }

        /// <summary>
        /// Stores each value under its item name, with good quality and the current time unless
        /// the value gives its own.
        /// </summary>
        public IdentifiedResult[] Write(ItemValue[] values)
        {
            IdentifiedResult[] results = new IdentifiedResult[values.Length];
            lock (items)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    ItemValue stored = new ItemValue(values[i]);
                    stored.ClientHandle = null;
                    stored.ServerHandle = null;
                    if (!values[i].QualitySpecified)
                        stored.Quality = Quality.Good;
                    if (!values[i].TimestampSpecified)
                        stored.Timestamp = DateTime.Now;
                    items[values[i].ItemName] = stored;
                    results[i] = new IdentifiedResult(values[i], ResultID.S_OK);
                }
            }
            return results;
        }

        /// <summary>The current value of each item; an item the server does not hold gives E_UNKNOWN_ITEM_NAME.</summary>
        public ItemValueResult[] Read(Item[] items)
        {
            ItemValueResult[] results = new ItemValueResult[items.Length];
            lock (this.items)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    ItemValue stored;
                    if (items[i] != null && this.items.TryGetValue(items[i].ItemName, out stored))
                    {
                        results[i] = new ItemValueResult(items[i], ResultID.S_OK);
                        results[i].Value = stored.Value;
                        results[i].Quality = stored.Quality;
                        results[i].QualitySpecified = true;
                        results[i].Timestamp = stored.Timestamp;
                        results[i].TimestampSpecified = true;
                    }
                    else
                    {
                        results[i] = new ItemValueResult(items[i], ResultID.Da.E_UNKNOWN_ITEM_NAME);
                        results[i].Quality = Quality.Bad;
                    }
                }
            }
            return results;
        }

        internal bool HasItem(string itemName)
        {
            lock (items)
                return itemName != null && items.ContainsKey(itemName);
        }

        public override void Dispose()
        {
            ISubscription[] open;
            lock (subscriptions)
            {
                open = subscriptions.ToArray();
                subscriptions.Clear();
            }
            foreach (ISubscription subscription in open)
                subscription.Dispose();
            base.Dispose();
        }
    }
}
