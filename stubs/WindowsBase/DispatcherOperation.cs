// Stand-in for System.Windows.Threading.DispatcherOperation of WPF's WindowsBase: one queued piece of work that can be waited for.
using System.Threading;

namespace System.Windows.Threading
{
    public sealed class DispatcherOperation
    {
        private readonly Action callback;

        private readonly ManualResetEventSlim done = new ManualResetEventSlim();

        private Exception exception;

        internal DispatcherOperation(Action callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// Waits until the work has run, and throws what it threw.
        /// </summary>
        public void Wait()
        {
            this.done.Wait();
            if (this.exception != null)
            {
                throw this.exception;
            }
        }

        internal void Run()
        {
            try
            {
                this.callback();
            }
            catch (Exception e)
            {
                this.exception = e;
            }

            this.done.Set();
        }
    }
}
