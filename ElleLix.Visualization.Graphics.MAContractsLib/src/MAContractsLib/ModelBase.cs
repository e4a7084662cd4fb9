using ElleLix.Diagnostics;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;

namespace ElleLix.Visualization.Graphics.MAContractsLib
{
    /// <summary>
    /// The model base class.
    /// </summary>
    [Serializable]
    public class ModelBase : DisposeBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Type: System.ComponentModel.PropertyChangedEventHandler.
        /// The property changed event handler.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The synchronization context instance working on current execution
        /// environment.
        /// </summary>
        [NonSerialized]
        private SynchronizationContext syncContext;

        /// <summary>
        /// Type: System.Threading.CancellationTokenSource.
        /// The CancellationTokenSource instance.
        /// </summary>
        [NonSerialized]
        private CancellationTokenSource cancelToken;

        /// <summary>
        /// The synchronization context thread.
        /// </summary>
        [NonSerialized]
        private Thread syncContextThread;

        /// <summary>
        /// The thread context.
        /// </summary>
        [NonSerialized]
        private ThreadSynchronizationContext threadContext;

        /// <summary>
        /// Lock object.
        /// </summary>
        [NonSerialized]
        private object executionLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelBase" /> class.
        /// </summary>
        /// <param name="context">
        /// Type: System.Threading.SynchronizationContext.
        /// The synchronization context which current execution environment.
        /// </param>
        /// <param name="uiThread">
        /// Type: System.Threading.Thread.
        /// The thread to execution current action on.
        /// </param>
        public ModelBase(SynchronizationContext context = null, Thread uiThread = null)
        {
            // BinaryFormatter runs neither constructors nor field initializers, so a deserialized
            // instance has every NonSerialized field null, including the lock object.
            this.cancelToken = new CancellationTokenSource();
            this.syncContext = context ?? SynchronizationContext.Current;
            // The comparison uses the argument, not the resolved context. With no context given
            // and no current context, the constructing thread is recorded. With no context given
            // but a current one, the thread is learned later by a posted callback.
            if (context == SynchronizationContext.Current)
            {
                this.syncContextThread = Thread.CurrentThread;
            }
            else
            {
                if (uiThread == null)
                {
                    // The thread is captured asynchronously, so SyncThread stays null and
                    // ExecuteOnContext runs functions inline until this callback has run.
                    this.syncContext.Post(
                        (object o) =>
                        {
                            this.syncContextThread = Thread.CurrentThread;
                        },
                        null);
                }
                else
                {
                    this.syncContextThread = uiThread;
                }
            }
        }

        /// <summary>
        /// Gets the SyncContext.
        /// Return this.syncContext.
        /// </summary>
        public SynchronizationContext SyncContext
        {
            get
            {
                return this.syncContext;
            }
        }

        /// <summary>
        /// Gets the SyncThread.
        /// Return this.syncContextThread.
        /// </summary>
        public Thread SyncThread
        {
            get
            {
                return this.syncContextThread;
            }
        }

        /// <summary>
        /// Gets the CancelToken.
        /// cancelToken.Token.
        /// </summary>
        protected CancellationToken CancelToken
        {
            get
            {
                return this.cancelToken.Token;
            }
        }

        /// <summary>
        /// Sets the synchronization context and trhead.
        /// </summary>
        /// <param name="context">The context to set.</param>
        /// <param name="thread">The thread to set.</param>
        protected void SetSyncContextAndThread(SynchronizationContext context, Thread thread)
        {
            this.syncContext = context;
            this.syncContextThread = thread;
        }

        /// <summary>
        /// The DisposeManaged method.
        /// </summary>
        protected override void DisposeManaged()
        {
            // Runs only from Dispose(true), and at most once. The worker context is stopped before
            // the token is cancelled and disposed.
            this.StopAndDisposeSyncContext();
            if (this.cancelToken != null)
            {
                if (!this.cancelToken.IsCancellationRequested)
                {
                    this.cancelToken.Cancel();
                }

                this.cancelToken.Dispose();
            }

            base.DisposeManaged();
        }

        /// <summary>
        /// The method is used to cancel all execution.
        /// </summary>
        protected void CancelOperations()
        {
            // The field is read once into a local, and that copy is both checked and cancelled.
            CancellationTokenSource source = this.cancelToken;
            if (source != null && !source.IsCancellationRequested)
            {
                source.Cancel();
            }
        }

        /// <summary>
        /// The CreateThreadAndSyncContext method.
        /// </summary>
        protected void CreateThreadAndSyncContext()
        {
            // A worker context is created only when none exists. It replaces both SyncContext and
            // SyncThread, so later ExecuteOnContext calls marshal to the worker thread instead of
            // the original context. Exceptions in posted callbacks are logged at trace level with
            // the callback's method name.
            if (this.threadContext == null)
            {
                SynchronizationContext newSyncContext = null;
                Thread ctxThread = null;

                // Create a new synchronization context for data
                // accessing/processing on another separated threads
                this.threadContext = new ThreadSynchronizationContext(
                    (ex, info) => Logger.LogTrace(() => "[Model] Execute method: " + info.Callback.Method.Name + " caught exception: " + ex.Message, ex));

                newSyncContext = this.threadContext;
                ctxThread = this.threadContext.SyncThread;

                // The switch is made only when both the context and its thread are available.
                if (newSyncContext != null && ctxThread != null)
                {
                    this.SetSyncContextAndThread(newSyncContext, ctxThread);
                }
            }
        }

        /// <summary>
        /// The method is used to stop the sync context and dispose it.
        /// </summary>
        private void StopAndDisposeSyncContext()
        {
            if (this.threadContext != null)
            {
                try
                {
                    // Failures while disposing the worker are ignored. The reference is cleared
                    // either way, so a later CreateThreadAndSyncContext call builds a new one.
                    this.threadContext.Dispose();
                }
                catch
                {
                }

                this.threadContext = null;
            }
        }

        /// <summary>
        /// The ExecuteAsync method.
        /// </summary>
        /// <param name="func">Type: System.Func{ModelOperationResult}.
        /// The Func{ModelOperationResult} to execute.
        /// The advantatge of this method is hightlighted in the following:
        /// 1. Return the value for caller to handle success or exception. Many scenarios depend on knowing if data is successfully fecthed.
        /// 2. Other model methods inheriting this library can share the same sync context and thread.</param>
        /// <param name="defaultResult">Type: T. The default Result.</param>
        /// <param name="isExecuteOnUiContext">Type: System.Boolean. Flag to indicate if need to execute func on UI context. True indicates
        /// all statements in func are executed in UI thread.</param>
        /// <param name="isLock">Type: System.Boolean. The flag to indicate if to lock execution of current function. This is used to avoid
        /// the situation that call same function so fast that request is scheduled before the last one finish.</param>
        /// <param name="callerName">Type: System.String. Name indicating which function invokes current function.</param>
        /// <typeparam name="TResult">Type: T. The result type generated by func.</typeparam>
        /// <returns>Type: System.Threading.Tasks.Task{ModelOperationResult}. A task instance to return ModelOperationResult.</returns>
        protected Task<TResult> ExecuteAsync<TResult>(
            Func<TResult> func,
            TResult defaultResult = default(TResult),
            bool isExecuteOnUiContext = false,
            bool isLock = false,
            [CallerMemberName] string callerName = "")
        {
#pragma warning disable SA1118
            // With no function, or once disposal has started, the task just returns defaultResult.
            // Task.Run with an already cancelled token yields a cancelled task whose Result
            // throws, so callers check it with HandleContinue or IsGood.
            if (func == null || this.IsStartDisposing)
            {
                return Task.Run(
                    () => defaultResult,
                    this.cancelToken.Token);
            }
#pragma warning restore SA1118

            return Task.Run(
                () =>
                {
                    // Checked again because disposal may begin between scheduling and running.
                    if (this.IsStartDisposing)
                    {
                        return defaultResult;
                    }

                    if (isExecuteOnUiContext)
                    {
                        // Exceptions are handled inside ExecuteOnContext, which returns
                        // defaultResult when the function fails or is skipped.
                        return this.ExecuteOnContext(func, defaultResult, this.cancelToken.Token, isLock, callerName);
                    }
                    else
                    {
                        try
                        {
                            // The lock is shared with ExecuteOnContext and serializes every call
                            // on this instance that passes isLock.
                            if (isLock)
                            {
                                lock (this.executionLock)
                                {
                                    return func();
                                }
                            }

                            return func();
                        }
                        catch (Exception excp)
                        {
                            // Exceptions are logged at trace level and swallowed, so func never
                            // makes the task fault.
                            excp.LogToSmc(callerName);

                            return defaultResult;
                        }
                    }
                },
                this.cancelToken.Token);
        }

        /// <summary>
        /// The ExecuteAsync method.
        /// </summary>
        /// <param name="func">Type: System.Action{ModelOperationResult}.
        /// The Func{ModelOperationResult} to execute.
        /// The advantatge of this method is hightlighted in the following:
        /// 1. Return the value for caller to handle success or exception. Many scenarios depend on knowing if data is successfully fecthed.
        /// 2. Other model methods inheriting this library can share the same sync context and thread.</param>
        /// <param name="isExecuteOnUiContext">Type: System.Boolean. Flag to indicate if need to execute action on UI context. True indicates
        /// all statements in func are executed in UI thread.</param>
        /// <param name="isLock">Type: System.Boolean. The flag to indicate if to lock execution of current function. This is used to avoid
        /// the situation that call same function so fast that request is scheduled before the last one finish.</param>
        /// <param name="callerName">Type: System.String. Name indicating which function invokes current function.</param>
        /// <returns>Type: System.Threading.Tasks.Task{ModelOperationResult}. A task instance to return ModelOperationResult.</returns>
        protected Task<object> ExecuteAsync(
                                        Action func,
                                        bool isExecuteOnUiContext = false,
                                        bool isLock = false,
                                        [CallerMemberName] string callerName = "")
        {
            // The returned task's result is always null.
            return this.ExecuteAsync<object>(
                () =>
                {
                    func();
                    return null;
                },
                null,
                isExecuteOnUiContext,
                isLock,
                callerName);
        }

        /// <summary>
        /// The ExecuteOnContext method.
        /// </summary>
        /// <param name="func">Type: System.Action{System.Object}.
        /// The Func{ModelOperationResult} to execute.</param>
        /// <param name="defaultResult">Type: T. The default Result.</param>
        /// <param name="token">Type: System.CancellationToken. The optional parameter.
        /// The CancellationToken token to check state.</param>
        /// <param name="isLock">Type: System.Boolean. The flag to indicate if to lock execution of current function. This is used to avoid
        /// the situation that call same function so fast that request is scheduled before the last one finish.</param>
        /// <param name="callerName">Type: System.String. Name indicating which function invokes current function.</param>
        /// <typeparam name="TResult">Type: T. The result type generated by func.</typeparam>
        /// <returns>Type: System.Object. Result generated by function.</returns>
        protected TResult ExecuteOnContext<TResult>(
            Func<TResult> func,
            TResult defaultResult,
            CancellationToken? token = null,
            bool isLock = false,
            [CallerMemberName] string callerName = "")
        {
            TResult result = defaultResult;
            // Without an explicit token, the instance's own token is used.
            CancellationToken actualToken = token.HasValue ? token.Value : this.CancelToken;
            Action invokeAction = () =>
            {
                try
                {
                    if (this.IsStartDisposing)
                    {
                        return;
                    }

                    // The function is marshalled only when a context and its thread are known and
                    // the caller is on another thread; otherwise it runs inline on the caller.
                    // Send is synchronous, so result is set before this method returns.
                    if (this.syncContext != null && this.syncContextThread != null && (this.syncContextThread.ManagedThreadId != Thread.CurrentThread.ManagedThreadId && this.syncContextThread != Thread.CurrentThread))
                    {
                        // The token passed to Send is only callback state. Cancellation is checked
                        // inside the callback itself.
                        this.syncContext.Send(
                        (object t) =>
                        {
                            try
                            {
                                if (this.IsStartDisposing)
                                {
                                    return;
                                }

                                if (!actualToken.IsCancellationRequested)
                                {
                                    result = func();
                                }
                            }
                            catch (Exception excp)
                            {
                                excp.LogToSmc(callerName);
                            }
                        },
                        actualToken);
                    }
                    else
                    {
                        try
                        {
                            if (!actualToken.IsCancellationRequested)
                            {
                                result = func();
                            }
                        }
                        catch (Exception excp)
                        {
                            excp.LogToSmc(callerName);
                        }
                    }
                }
                catch (Exception exp)
                {
                    exp.LogToSmc(callerName);
                }
            };

            if (isLock)
            {
                // The lock is held while Send waits for the context thread, so code running on
                // that thread must not take the same lock in the meantime.
                lock (this.executionLock)
                {
                    invokeAction();
                }
            }
            else
            {
                invokeAction();
            }

            // Stays defaultResult when disposal has started, the token is cancelled or the
            // function throws.
            return result;
        }

        /// <summary>
        /// The ExecuteOnContext method.
        /// </summary>
        /// <param name="action">Type: System.Action{System.Object}.
        /// The Func{ModelOperationResult} to execute.</param>
        /// <param name="token">Type: System.CancellationToken. The optional parameter.
        /// The CancellationToken token to check state.</param>
        /// <param name="isLock">Type: System.Boolean. The flag to indicate if to lock execution of current function. This is used to avoid
        /// the situation that call same function so fast that request is scheduled before the last one finish.</param>
        /// <param name="callerName">Type: System.String. Name indicating which function invokes current function.</param>
        protected void ExecuteOnContext(
            Action action,
            CancellationToken? token = null,
            bool isLock = false,
            [CallerMemberName] string callerName = "")
        {
            if (action == null)
            {
                return;
            }

            CancellationToken actualToken = token.HasValue ? token.Value : this.CancelToken;

            this.ExecuteOnContext<object>(
                () =>
                {
                    action();
                    return null;
                },
                null,
                actualToken,
                isLock,
                callerName);
        }

        /// <summary>
        /// The HandleContinue method.
        /// </summary>
        /// <typeparam name="TResult">Type: System.Threading.Tasks.Task.</typeparam>
        /// <param name="task">Type: System.Threading.Tasks.Task{TResult}.
        /// The Task to check.
        /// </param>
        /// <param name="callerName">Type: System.String. Name indicating which function invokes current function.</param>
        /// <returns>Type: System.Boolean. True if the Task has no Exception.</returns>
        protected static bool HandleContinue<TResult>(Task<TResult> task, [CallerMemberName] string callerName = "")
        {
            // A faulted task is logged and reported as false. A task that has not yet completed
            // also gives false, without blocking.
            if (task != null && task.Exception != null)
            {
                task.Exception.LogToSmc(callerName);
                return false;
            }

#pragma warning disable SA1118
            return task != null &&
                   !task.IsCanceled &&
                   task.IsCompleted &&
                   !task.IsFaulted;
#pragma warning restore SA1118
        }

        /// <summary>
        /// The HandleContinue method.
        /// </summary>
        /// <param name="task">Type: System.Threading.Tasks.Task{TResult}.
        /// The Task to check.
        /// </param>
        /// <param name="callerName">Type: System.String. Name indicating which function invokes current function.</param>
        /// <returns>Type: System.Boolean. True if the Task has no Exception and return True as result.</returns>
        protected static bool HandleContinue(Task<bool> task, [CallerMemberName] string callerName = "")
        {
#pragma warning disable SA1118
            // Result is read only after the task is known to have completed, so this does not
            // block.
            return HandleContinue<bool>(task, callerName) && task.Result;
#pragma warning restore SA1118
        }

        /// <summary>
        /// The OnPropertyChanged method.
        /// </summary>
        /// <param name="propertyName">Type: System.String.
        /// The propertyName. The name of property reported to client. Client can
        /// use it to determine which property is actually changed.
        /// </param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                // An empty name, which binding treats as all properties changed, is never raised
                // through this method.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
