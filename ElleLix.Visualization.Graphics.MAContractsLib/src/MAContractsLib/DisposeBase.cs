using System;

namespace ElleLix.Visualization.Graphics.MAContractsLib
{
    /// <summary>
    /// The dispose base class.
    /// </summary>
    [Serializable]
    public class DisposeBase : IDisposable
    {
        /// <summary>
        /// Type: System.Boolean.
        /// Is current object disposed.
        /// </summary>
        [NonSerialized]
        private bool disposedValue;

        /// <summary>
        /// Type: System.Boolean.
        /// Is unmanaged object disposed.
        /// </summary>
        [NonSerialized]
        private bool disposedUnmanged;

        /// <summary>
        /// Type: System.Boolean.
        /// The status of if current object starts disposing.
        /// </summary>
        [NonSerialized]
        private bool isStartDisposing;

        /// <summary>
        /// Automatic Dispose on Application exit.
        /// </summary>
        protected void RegisterDomainUnloadAutoDispose()
        {
            // Both events are hooked because the default domain raises ProcessExit rather than
            // DomainUnload. The handlers keep this instance reachable until the domain ends, and
            // repeated dispose calls are absorbed by the flags.
            AppDomain.CurrentDomain.DomainUnload += this.OnDomainUnloaded;
            AppDomain.CurrentDomain.ProcessExit += this.OnDomainUnloaded;
        }

        /// <summary>
        /// Called when [domain unloaded].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected virtual void OnDomainUnloaded(object sender, EventArgs args)
        {
            this.Dispose();
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="DisposeBase"/> is disposing.
        /// </summary>
        /// <value>
        ///   <c>true</c> if disposing; otherwise, <c>false</c>.
        /// </value>
        protected bool IsStartDisposing
        {
            get
            {
                return this.isStartDisposing;
            }
        }

        /// <summary>
        /// The Dispose method.
        /// </summary>
        /// <param name="disposing">
        /// Type: System.Boolean.
        /// The disposing. Dispose all if set to true.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Managed and unmanaged cleanup each run at most once. A finalizer call runs only the
            // unmanaged part, and a later Dispose() still runs the managed part.
            if ((!this.disposedValue) || (!this.disposedUnmanged))
            {
                // The flag is set before cleanup starts and is never reset, so derived classes can
                // refuse new work both during and after disposal.
                this.isStartDisposing = true;
                if (disposing)
                {
                    if (!this.disposedValue)
                    {
                        this.DisposeManaged();
                        this.disposedValue = true;
                    }
                }

                if (!this.disposedUnmanged)
                {
                    this.DisposeUnmanaged();
                    this.disposedUnmanged = true;
                }
            }
        }

        /// <summary>
        /// The DisposeManaged method.
        /// </summary>
        protected virtual void DisposeManaged()
        {
        }

        /// <summary>
        /// The DisposeUnmanaged method.
        /// </summary>
        protected virtual void DisposeUnmanaged()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="DisposeBase" /> class.
        /// </summary>
        ~DisposeBase()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            this.Dispose(false);
        }

        /// <summary>
        /// The Dispose method.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
