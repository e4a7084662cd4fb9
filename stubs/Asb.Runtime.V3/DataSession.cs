// Stand-in for the data bus: a client's session with the service, its subscriptions, item ids and write completions.
namespace Asb.Runtime.V3
{
    using System;
    using System.Collections.Generic;

    internal class DataSession
    {
        public Guid Id { get; } = Guid.NewGuid();

        public Dictionary<long, DataSubscription> Subscriptions { get; } = new Dictionary<long, DataSubscription>();

        /// <summary>Item names by the ids the client gave them when it added them.</summary>
        public Dictionary<ulong, string> ItemNames { get; } = new Dictionary<ulong, string>();

        public List<ItemWriteComplete> WriteCompletes { get; } = new List<ItemWriteComplete>();
    }
}
