using System.Threading;

namespace ElleLix.Visualization.Graphics.MAContractsLib
{
    /// <summary>
    /// A callback queued on a ThreadSynchronizationContext, with its id and state.
    /// </summary>
    public struct CallbackInfo
    {
        public long Id { get; set; }

        public SendOrPostCallback Callback { get; set; }

        public object State { get; set; }
    }
}
