// Stand-in for System.Windows.Threading.Dispatcher of WPF's WindowsBase (Mono's throws on InvokeAsync): a queue of work that one thread of the dispatcher's own runs in order.
using System.Collections.Concurrent;
using System.Threading;

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        [ThreadStatic]
        private static Dispatcher current;

        private readonly BlockingCollection<DispatcherOperation> queue = new BlockingCollection<DispatcherOperation>();

        private Dispatcher()
        {
            this.Thread = new Thread(this.Run) { IsBackground = true, Name = "Dispatcher" };
            this.Thread.Start();
        }

        /// <summary>
        /// The dispatcher of the calling thread, made on first use; on a dispatcher's own thread, that dispatcher.
        /// </summary>
        public static Dispatcher CurrentDispatcher
        {
            get { return current ?? (current = new Dispatcher()); }
        }

        public Thread Thread { get; }

        /// <summary>
        /// Queues <paramref name="callback"/>; it runs after the work queued before it.
        /// </summary>
        public DispatcherOperation InvokeAsync(Action callback)
        {
            var operation = new DispatcherOperation(callback);
            this.queue.Add(operation);
            return operation;
        }

        /// <summary>
        /// Runs <paramref name="callback"/> on the dispatcher's thread and waits for it; its exception is thrown here.
        /// </summary>
        public void Invoke(Action callback)
        {
            if (Thread.CurrentThread == this.Thread)
            {
                callback();
                return;
            }

            this.InvokeAsync(callback).Wait();
        }

        private void Run()
        {
            current = this;
            foreach (DispatcherOperation operation in this.queue.GetConsumingEnumerable())
            {
                operation.Run();
            }
        }
    }
}
