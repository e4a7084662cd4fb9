using System;
using ElleLix.Diagnostics;

namespace ElleLix.Client.CommonCore
{
    /// <summary>
    /// Base of the client's disposable classes. Dispose() runs Dispose(true) and suppresses the
    /// finalizer; an object that reaches its finalizer was never disposed, which is logged before
    /// Dispose(false) runs.
    /// </summary>
    public abstract class Disposable : IDisposable
    {
        ~Disposable()
        {
            Logger.LogDisposeError(this.GetType());
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Overrides release what they own and then call the base.
        /// </summary>
        /// <param name="disposing">True from Dispose(), false from the finalizer.</param>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
