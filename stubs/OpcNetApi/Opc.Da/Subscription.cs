// Stand-in for Opc.Da.Subscription (OPC Foundation .NET API): the client's side of a subscription on a server. It
// keeps the items the server took, and hands every call on to the server's subscription.
namespace Opc.Da
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Mirrors a server-side subscription while keeping a local list of the items it accepted,
    /// matched by server handle: AddItems stores a copy of each result with S_OK, ModifyItems
    /// copies the Active flag of a successful result onto its match, and RemoveItems drops the
    /// matches of successful results. Items hands out copies made under the list's lock. Reads,
    /// writes, cancels, state changes, the DataChanged event and Dispose pass straight to the
    /// wrapped subscription.
    /// </summary>
    public class Subscription : IDisposable
    {
        private readonly Server server;
        private readonly ISubscription subscription;
        private readonly List<Item> items = new List<Item>();

        public Subscription(Server server, ISubscription subscription)
        {
            this.server = server;
            this.subscription = subscription;
        }

        public Server Server
        {
            get { return server; }
        }

        public object ClientHandle
        {
            get { return subscription.GetState().ClientHandle; }
        }

        public Item[] Items
        {
            get
            {
                lock (items)
                    return items.ConvertAll(item => new Item(item)).ToArray();
            }
        }

        public event DataChangedEventHandler DataChanged
        {
            add { subscription.DataChanged += value; }
            remove { subscription.DataChanged -= value; }
        }

        public void SetResultFilters(int filters)
        {
            subscription.SetResultFilters(filters);
        }

        public SubscriptionState ModifyState(int masks, SubscriptionState state)
        {
            return subscription.ModifyState(masks, state);
        }

        public ItemResult[] AddItems(Item[] newItems)
        {
            ItemResult[] results = subscription.AddItems(newItems);
            lock (items)
            {
                foreach (ItemResult result in results)
                {
                    if (result.ResultID == ResultID.S_OK)
                        items.Add(new Item(result));
                }
            }
            return results;
        }

        public ItemResult[] ModifyItems(int masks, Item[] changed)
        {
            ItemResult[] results = subscription.ModifyItems(masks, changed);
            lock (items)
            {
                foreach (ItemResult result in results)
                {
                    int index = items.FindIndex(item => Equals(item.ServerHandle, result.ServerHandle));
                    if (result.ResultID == ResultID.S_OK && index >= 0)
                        items[index].Active = result.Active;
                }
            }
            return results;
        }

        public IdentifiedResult[] RemoveItems(ItemIdentifier[] removed)
        {
            IdentifiedResult[] results = subscription.RemoveItems(removed);
            lock (items)
            {
                foreach (IdentifiedResult result in results)
                {
                    if (result.ResultID == ResultID.S_OK)
                        items.RemoveAll(item => Equals(item.ServerHandle, result.ServerHandle));
                }
            }
            return results;
        }

        public ItemValueResult[] Read(Item[] toRead)
        {
            return subscription.Read(toRead);
        }

        public IdentifiedResult[] Read(Item[] toRead, object requestHandle, ReadCompleteEventHandler callback, out IRequest request)
        {
            return subscription.Read(toRead, requestHandle, callback, out request);
        }

        public IdentifiedResult[] Write(ItemValue[] values)
        {
            return subscription.Write(values);
        }

        public IdentifiedResult[] Write(ItemValue[] values, object requestHandle, WriteCompleteEventHandler callback, out IRequest request)
        {
            return subscription.Write(values, requestHandle, callback, out request);
        }

        public void Cancel(IRequest request, CancelCompleteEventHandler callback)
        {
            subscription.Cancel(request, callback);
        }

        public void Dispose()
        {
            subscription.Dispose();
        }
    }
}
