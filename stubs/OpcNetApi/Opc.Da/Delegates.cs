// Stand-in for the event handlers of Opc.Da subscriptions (OPC Foundation .NET API): data changes and the completion of asynchronous calls.
namespace Opc.Da
{
    public delegate void DataChangedEventHandler(object subscriptionHandle, object requestHandle, ItemValueResult[] values);

    public delegate void ReadCompleteEventHandler(object requestHandle, ItemValueResult[] results);

    public delegate void WriteCompleteEventHandler(object requestHandle, IdentifiedResult[] results);

    public delegate void CancelCompleteEventHandler(object requestHandle);
}
