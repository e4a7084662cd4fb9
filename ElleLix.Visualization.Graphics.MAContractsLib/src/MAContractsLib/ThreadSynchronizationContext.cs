/*
 * A SynchronizationContext that runs posted and sent callbacks on one dedicated background thread.
 * Post appends to a shared list and returns an id. Send inserts at the front and blocks the caller
 * until the callback finishes. Wait polls that list for given ids or for an empty queue. The
 * worker loop takes callbacks from the front under callbackLock and records the running one in
 * currentExecutingCallback. It exits once isDisposing is set or the token is cancelled; Dispose
 * and the unload and exit handlers set those.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.Graphics.MAContractsLib
{
    public class ThreadSynchronizationContext : SynchronizationContext, IDisposable
    {
        #region Private member variables
        /// <summary>
        /// The inner loop runs from 0 through this value inclusive, so up to 11 callbacks run
        /// between 1 ms sleeps.
        /// </summary>
        private const int OneLoopMaxExecutionCount = 10;
        private bool disposedValue = false;
        private bool isDisposing = false;
        /// <summary>
        /// Ids start at 1 and only grow, so the -1 returned by a rejected push never matches a
        /// queued callback.
        /// </summary>
        private long callbackId = 1;
        private CancellationTokenSource cancellationTokenSource;
        private Thread syncThread;

        /// <summary>
        /// 120 * 1000 is 120,000 ms, the two-minute timeout that Send uses.
        /// </summary>
        private int sendWaitTimeoutMilliseconds = 120 * 1000;
        private object callbackLock = new object();
        private object disposeLock = new object();
        private List<CallbackInfo> callbacks;
        /// <summary>
        /// Nullable because CallbackInfo is a value type. It is set while a callback runs, so Wait
        /// still counts that callback as pending after it has left the list.
        /// </summary>
        private CallbackInfo? currentExecutingCallback;
        /// <summary>
        /// Receives exceptions thrown by callbacks on the worker thread; when it is null those
        /// exceptions are dropped.
        /// </summary>
        private Action<Exception, CallbackInfo> onException;
        #endregion

        #region Construction/Destuction
        /// <summary>
        /// The worker thread starts at once, so callbacks can be posted as soon as construction
        /// returns. Both DomainUnload and ProcessExit dispose the context.
        /// </summary>
        public ThreadSynchronizationContext(Action<Exception, CallbackInfo> onException = null)
        {
            this.onException = onException;

            cancellationTokenSource = new CancellationTokenSource();

            callbacks = new List<CallbackInfo>();

            // Marked as a background thread, so it does not keep the process alive. It only leaves
            // its loop when it sees disposal or cancellation.
            syncThread = new Thread(this.OnThreadExecuting);
            syncThread.IsBackground = true;
            syncThread.Start();

            AppDomain.CurrentDomain.DomainUnload += OnDomainUnloaded;
            AppDomain.CurrentDomain.ProcessExit += OnDomainUnloaded;
        }

        /// <summary>
        /// isDisposing is raised first under disposeLock, so the loop, Post, Send and Wait stop
        /// accepting work before the token is cancelled, the thread is aborted and the queue is
        /// dropped. With disposing false, as from the finalizer, only the flags change. Exceptions
        /// from cancelling and from Abort are ignored.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            lock (disposeLock)
            {
                this.isDisposing = true;    
            }

            if (!disposedValue)
            {
                if (disposing)
                {
                    try
                    {
                        cancellationTokenSource.Cancel();
                        cancellationTokenSource.Dispose();
                    }
                    catch { }

                    try
                    {
                        this.syncThread.Abort();
                    }
                    catch { }

                    lock (this.callbackLock)
                    {
                        if (this.callbacks != null)
                        {
                            // Queued callbacks that have not run yet are discarded without being
                            // invoked.
                            this.callbacks.Clear();
                            this.callbacks = null;
                        }
                    }
                }

                disposedValue = true;
            }
        }

        ~ThreadSynchronizationContext()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);

            GC.SuppressFinalize(this);
        }
        #endregion

        #region Public Methods
        #region Public Properties
        public Thread SyncThread { get { return this.syncThread; } }
        #endregion

        #region SynchronizationContext Implementation
        public override void Post(SendOrPostCallback d, object state)
        {
            this.PostAndGetId(d, state);
        }

        /// <summary>
        /// Returns the callback's id wrapped in an IntPtr for use with Wait. Returns -1 when the
        /// context is disposing or cancelled and nothing was queued.
        /// </summary>
        public IntPtr PostAndGetId(SendOrPostCallback d, object state)
        {
            return new IntPtr(this.PushCallback(false, d, state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            SendEx(d, state, this.sendWaitTimeoutMilliseconds, "Send");
        }

        /// <summary>
        /// Returns without running anything when the context is disposing or cancelled, or when d
        /// is null. On the worker thread d runs inline, because queuing it and waiting would block
        /// the only thread that could run it. From any other thread the callback goes to the front
        /// of the queue and the caller blocks until it finishes or the timeout elapses. An
        /// exception that d throws before the wait ends is rethrown on the caller's thread.
        /// </summary>
        public void SendEx(SendOrPostCallback d, object state, int timeoutMilliseconds = 120 * 1000 /*2 minutes*/, [System.Runtime.CompilerServices.CallerMemberName] string callerName = "")
        {
            lock (this.disposeLock)
            {
                if (this.isDisposing || this.IsCancelled)
                {
                    return;
                }
            }

            if (d == null)
            {
                return;
            }

            if (Thread.CurrentThread == this.syncThread)
            {
                d.Invoke(state);
            }
            else
            {
                Exception exceptionCaught = null;

                try
                {
                    using (var callbackDone = new ManualResetEventSlim(false))
                    {
                        // Because Sends go to the front, two Sends queued before the worker
                        // reaches them run in reverse order, the later one first.
                        this.PushCallback(true,
                            (stateInput) =>
                            {
                                try
                                {
                                    d.Invoke(stateInput);
                                }
                                catch (Exception exc)
                                {
                                    exceptionCaught = exc;
                                }
                                finally
                                {
                                    callbackDone.Set();
                                }
                            },
                            state);

                        // A timeout is only logged and the caller continues. Cancellation makes
                        // Wait throw OperationCanceledException, which the empty catch below
                        // swallows.
                        if (!callbackDone.Wait(timeoutMilliseconds, this.cancellationTokenSource.Token))
                        {
                            Logger.LogTrace(() => { return "[ThreadSynchronizationContext] Wait for Sent method done timeout " + timeoutMilliseconds + " milliseconds. Method name: " + d.Method.Name + ". Caller Name: " + callerName; }, null);
                        }
                    }
                }
                catch
                {

                }

                if(exceptionCaught != null)
                {
                    throw exceptionCaught;
                }
            }
        }

        /// <summary>
        /// Runs SendEx on a thread-pool thread, so the returned task completes when the callback
        /// finishes, times out or is skipped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public System.Threading.Tasks.Task PostAsync(SendOrPostCallback d, object state, int timeoutMilliseconds = 120 * 1000 /*2 minutes*/, [System.Runtime.CompilerServices.CallerMemberName] string callerName = "")
        {
            return System.Threading.Tasks.Task.Run(() => { this.SendEx(d, state, timeoutMilliseconds, callerName); });
        }

        /// <summary>
        /// Polls about every 1 ms and returns 1 when the awaited work is done, or 0 on timeout or
        /// disposal. With waitAll the handles are ignored and it waits for an empty queue with no
        /// running callback. Otherwise each handle is an id from PostAndGetId, and it waits until
        /// none of them is queued or running. A negative timeout waits without limit. On the worker
        /// thread it returns 1 at once, since waiting there could never see progress.
        /// </summary>
        public override int Wait(IntPtr[] waitHandles, bool waitAll, int millisecondsTimeout)
        {
            if(Thread.CurrentThread == this.syncThread)
            {
                return 1;
            }

            var startTime = DateTime.Now;
            while (true)
            {   
                lock (this.disposeLock)
                {
                    if (this.isDisposing || this.IsCancelled)
                    {
                        return 0;
                    }
                }

                lock (this.callbackLock)
                {
                    if (waitAll)
                    {
                        if (this.callbacks.Count <= 0 && !this.currentExecutingCallback.HasValue)
                        {
                            return 1;
                        }
                    }
                    else if (waitHandles != null && waitHandles.Length > 0)
                    {
                        bool isStillPending = false;
                        foreach (IntPtr waitHandle in waitHandles)
                        {
                            // Example: waiting on an IntPtr of -1 from a rejected Post finds no
                            // matching id and returns 1 on the first pass.
                            long id = waitHandle.ToInt64();

                            if ((this.currentExecutingCallback.HasValue && currentExecutingCallback.Value.Id == id) ||
                                this.callbacks.Any(c => c.Id == id))
                            {
                                isStillPending = true;
                                break;
                            }
                        }

                        if(!isStillPending)
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        // With no handles and waitAll false there is nothing to wait for.
                        return 1;
                    }
                }


                if (millisecondsTimeout >= 0)
                {
                    if (DateTime.Now.Subtract(startTime).TotalMilliseconds > millisecondsTimeout)
                    {
                        return 0;
                    }
                }

                Thread.Sleep(1);
            }
        }
        #endregion
        #endregion

        #region private helper
        /// <summary>
        /// Any exception while reading the token source counts as cancelled.
        /// </summary>
        private bool IsCancelled 
        { 
            get 
            {
                try
                {
                    return this.cancellationTokenSource.IsCancellationRequested;
                }
                catch
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Assigns the next id under callbackLock and queues the callback at the front or the back.
        /// Returns -1 without queuing once disposal or cancellation has begun.
        /// </summary>
        private Int64 PushCallback(bool isPushAtFront, SendOrPostCallback d, object state)
        {
            lock(disposeLock)
            {
                if (this.isDisposing || this.IsCancelled)
                {
                    return -1;
                }
            }

            lock (this.callbackLock)
            {
                var id = this.callbackId;

                var callback = new CallbackInfo()
                {
                    Id = id,
                    Callback = d,
                    State = state                   
                };

                this.callbackId++;

                if(isPushAtFront)
                {
                    this.callbacks.Insert(0, callback);
                }
                else
                {
                    this.callbacks.Add(callback);
                }
                return id;
            }
        }

        /// <summary>
        /// Catches the callback's exception and returns it, so one failing callback does not end
        /// the worker loop.
        /// </summary>
        private static Exception ExecuteCallback(CallbackInfo info)
        {
            try
            {
                info.Callback(info.State);
                return null;
            }
            catch (Exception exc)
            {
                return exc;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private int SendWaitTimeoutMilliseconds
        {
            get
            {
                return this.sendWaitTimeoutMilliseconds;
            }
            set
            {
                this.sendWaitTimeoutMilliseconds = value;
            }
        }

        /// <summary>
        /// Installs this context as the worker thread's current SynchronizationContext, so awaits
        /// inside callbacks post their continuations back here.
        /// </summary>
        private void OnThreadExecuting()
        {
            SynchronizationContext.SetSynchronizationContext(this);

            while (true)
            {
                //Should not enter lock for long time, which will affect the application ui update speed.
                lock (this.disposeLock)
                {
                    if (this.isDisposing || this.IsCancelled)
                    {
                        break;
                    }
                }

                //One loop max executation count is OneLoopMaxExecutionCount.
                //This is for big application to update ui after control trigger large callback execution which will prevent application to response.
                for (int i = 0; i <= OneLoopMaxExecutionCount; i++)
                {
                    CallbackInfo? info;
                    info = null;

                    lock (this.callbackLock)
                    {
                        if (this.callbacks != null && this.callbacks.Count > 0)
                        {
                            info = this.callbacks[0];
                            // Set before RemoveAt in the same lock, so Wait cannot see the
                            // callback as both dequeued and not running.
                            this.currentExecutingCallback = info.Value;
                            this.callbacks.RemoveAt(0);
                        }
                    }

                    if (!info.HasValue)
                    {
                        break;
                    }

                    var exception = ThreadSynchronizationContext.ExecuteCallback(info.Value);
                    if (exception != null && this.onException != null)
                    {
                        this.onException(exception, info.Value);
                    }

                    // Cleared only after onException has run, so Wait keeps treating the id as
                    // pending through the handler too.
                    lock (this.callbackLock)
                    {
                        this.currentExecutingCallback = null;
                    }
                }

                // When the queue empties before the limit, the loop still sleeps 1 ms before
                // checking again.
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Handles both DomainUnload and ProcessExit by disposing the context.
        /// </summary>
        protected virtual void OnDomainUnloaded(object sender, EventArgs args)
        {
            this.Dispose();
        }
        #endregion
    }
}
