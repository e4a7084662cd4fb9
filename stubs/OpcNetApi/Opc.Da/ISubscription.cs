// Stand-in for Opc.Da.ISubscription (OPC Foundation .NET API): a subscription as the server keeps it.
namespace Opc.Da
{
    using System;

    /// <summary>
    /// Unlike the library's interface, this one declares no GetResultFilters, Refresh, SetEnabled
    /// or GetEnabled.
    /// </summary>
    public interface ISubscription : IDisposable
    {
        event DataChangedEventHandler DataChanged;

        SubscriptionState GetState();
        SubscriptionState ModifyState(int masks, SubscriptionState state);
        void SetResultFilters(int filters);
        ItemResult[] AddItems(Item[] items);
        ItemResult[] ModifyItems(int masks, Item[] items);
        IdentifiedResult[] RemoveItems(ItemIdentifier[] items);
        ItemValueResult[] Read(Item[] items);
        IdentifiedResult[] Read(Item[] items, object requestHandle, ReadCompleteEventHandler callback, out IRequest request);
        IdentifiedResult[] Write(ItemValue[] items);
        IdentifiedResult[] Write(ItemValue[] items, object requestHandle, WriteCompleteEventHandler callback, out IRequest request);
        void Cancel(IRequest request, CancelCompleteEventHandler callback);
    }
}
