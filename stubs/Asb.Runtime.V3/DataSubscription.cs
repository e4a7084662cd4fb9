// Stand-in for the data bus: a subscription of a session to the service, with the items whose change it has not published yet.
namespace Asb.Runtime.V3
{
    using System.Collections.Generic;

    internal class DataSubscription
    {
        public bool Active { get; set; } = true;

        /// <summary>Item names by the ids the client gave them.</summary>
        public Dictionary<ulong, string> Items { get; } = new Dictionary<ulong, string>();

        public HashSet<ulong> Changed { get; } = new HashSet<ulong>();
    }
}
