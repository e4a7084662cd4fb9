using System.Threading;

namespace StudioOpcManaged.XmlClient
{
    /// <summary>
    /// A read the host hands to a group: items per read, the maximum age of the values and whether
    /// the reads are asynchronous. The host waits on Completed; Status holds the outcome when it was
    /// cancelled.
    /// </summary>
    public class StudioXmlReadRequest
    {
        public StudioXmlReadRequest(int maxItemsPerRead, int maxAging, bool async)
        {
            MaxItemsPerRead = maxItemsPerRead;
            MaxAging = maxAging;
            Async = async;
            Completed = new ManualResetEvent(false);
        }

        public int MaxItemsPerRead { get; private set; }

        public int MaxAging { get; private set; }

        public bool Async { get; private set; }

        public ManualResetEvent Completed { get; private set; }

        public StudioXmlStatus Status { get; set; }
    }
}
