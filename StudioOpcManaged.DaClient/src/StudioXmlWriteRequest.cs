using System.Threading;

namespace StudioOpcManaged.XmlClient
{
    /// <summary>
    /// A write the host hands to a group: the item indexes and their values (pairwise), items per
    /// write and whether the writes are asynchronous. The host waits on Completed; Status holds the
    /// outcome when it was cancelled.
    /// </summary>
    public class StudioXmlWriteRequest
    {
        public StudioXmlWriteRequest(int[] items, OpcValue[] values, int maxItemsPerWrite, bool async)
        {
            this.items = items;
            this.values = values;
            MaxItemsPerWrite = maxItemsPerWrite;
            Async = async;
            Completed = new ManualResetEvent(false);
        }

        public int[] items;

        public OpcValue[] values;

        public int MaxItemsPerWrite { get; private set; }

        public bool Async { get; private set; }

        public ManualResetEvent Completed { get; private set; }

        public StudioXmlStatus Status { get; set; }
    }
}
