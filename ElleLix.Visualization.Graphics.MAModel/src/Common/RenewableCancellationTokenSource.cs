namespace ElleLix.Visualization.Graphics.Common
{
    using System.Threading;

    /// <summary>
    /// A cancellation source whose token callers lock while they queue work: Cancel waits for the
    /// locks held, so no work is queued after it returns.
    /// </summary>
    public class RenewableCancellationTokenSource
    {
        private readonly CancellationTokenSource source = new CancellationTokenSource();
        private readonly ReaderWriterLockSlim tokenLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        public bool IsCancellationRequested
        {
            get { return this.source.IsCancellationRequested; }
        }

        /// <summary>
        /// Gets the token and holds it until <see cref="Release"/>.
        /// </summary>
        public CancellationToken LockedToken
        {
            get
            {
                this.tokenLock.EnterReadLock();
                return this.source.Token;
            }
        }

        public void Release()
        {
            this.tokenLock.ExitReadLock();
        }

        public void Cancel()
        {
            this.tokenLock.EnterWriteLock();
            try
            {
                this.source.Cancel();
            }
            finally
            {
                this.tokenLock.ExitWriteLock();
            }
        }
    }
}
