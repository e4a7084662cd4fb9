/*
 * Adapts BrowserControl to IBrowserProxy so the widget model can navigate, run JavaScript and
 * receive calls from the page. Scripts that need a return value are evaluated directly.
 * Fire-and-forget scripts go into a queue that one background task at a time drains.
 * pendingScripts, pendingScriptLock and currentPendingScriptsTask form the shared state of that
 * queue, and every read or write of them happens under the lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ElleLix.Client.WebControls;

using CustomWidgetLib;

namespace ElleLix.Client.WidgetHost
{
    public class BrowserProxy : IBrowserProxy
    {
        #region Fields

        private readonly BrowserControl browserControl;
        private List<string> pendingScripts;
        private object pendingScriptLock;
        /// <summary>
        /// Holds the running drain task, or null when none is active. Callers that enqueue while it
        /// is non-null get this same task back instead of starting another one.
        /// </summary>
        private Task<object> currentPendingScriptsTask;

        #endregion

        #region Constructor and Destructor

        public BrowserProxy(BrowserControl browserControl)
        {
            this.browserControl = browserControl;
            this.pendingScripts = new List<string>();
            this.pendingScriptLock = new object();
        }

        #endregion

        #region IBrowserProxy methods

        public void NavigateTo(string url)
        {
            this.browserControl.Address = url;
        }

        public void Shutdown()
        {
        }

        public Task<object> ExecuteJavascriptAsync(string script, bool hasReturnData = false)
        {
            if (hasReturnData == false)
            {
                return this.ExectueJavascriptWithoutReturnData(script);    
            }
            else
            {
                // Return-value scripts bypass the queue, so their order relative to queued
                // fire-and-forget scripts is not kept.
                return this.browserControl.EvalScriptAsync(script);
            }
        }

        public bool RegisterCallbackHandler(string name, IBrowserProxyCallback callback)
        {
            // Returns false without registering anything; only the Delegate overload below wires
            // up a handler.
            return false;
        }

        public bool RegisterCallbackObjectHandler<T>(string name, T callbackObj)
        {
            return false;
        }

        public void RegisterCallbackHandler(string name, Delegate callbackMethod)
        {
            // Arguments from the page are passed positionally to DynamicInvoke, so their count and
            // types must match the delegate's parameters or the invocation throws inside the
            // handler.
            browserControl.RegisterJSFunction(name, (s,e) =>
            {
                // Invoke the delegate with the args wrapped.
                callbackMethod.DynamicInvoke(e.Arguments.ToArray());
            });
        }

        public void InvokeJsObjectCallback(object jsObjectCallback, params object[] arguments)
        {
            this.browserControl.InvokeJSFunctionAsync(jsObjectCallback, arguments);
        }

        public void RegisterLoadingStateChangeHandler(OnLoadingStateChangeHandler handler)
        {
            // Always reports Loaded, with the address current when loading completes.
            browserControl.LoadCompleted += (s, o) => handler(LoadingState.Loaded, browserControl.Address);
        }

        public object Browser
        {
            get { return browserControl; }
        }
        #endregion

        #region Private functions

        /// <summary>
        /// Adds the script to the queue and returns the drain task that will run it. Example: three
        /// calls in a row while no task runs start one task; the second and third calls only append
        /// their scripts and get that same task back. The task snapshots and clears the list, then
        /// runs each script unless the control is disposed. Under the lock it then either clears
        /// the task field or, if more scripts arrived meanwhile, starts and stores a new task for
        /// them. The returned task's result is always null.
        /// </summary>
        private Task<object> ExectueJavascriptWithoutReturnData(string script)
        {
            Func<object> onExecuteScriptsQueue = null;
            onExecuteScriptsQueue = () =>
            {
                List<string> scripts;
                lock (this.pendingScriptLock)
                {
                    // Copying and then clearing under the lock lets the scripts execute without
                    // holding it, so callers can keep enqueueing in the meantime.
                    scripts = new List<string>(this.pendingScripts);
                    this.pendingScripts.Clear();
                }

                foreach (var scriptToExecute in scripts)
                {
                    if (this.browserControl != null && !this.browserControl.IsDisposed)
                    {
                        // The call is not awaited; scripts are handed to the control in the order
                        // they were queued.
                        this.browserControl.ExecuteScriptAsync(scriptToExecute);
                    }
                }
                scripts.Clear();
                scripts = null;

                lock (this.pendingScriptLock)
                {
                    if (this.pendingScripts.Count <= 0)
                    {
                        this.currentPendingScriptsTask = null;
                    }
                    else
                    {
                        if (this.browserControl != null && !this.browserControl.IsDisposed)
                        {
                            // The follow-up task replaces the field, so a task handed out earlier
                            // can complete before scripts queued during its run have executed.
                            this.currentPendingScriptsTask = Task.Factory.StartNew(onExecuteScriptsQueue);    
                        }
                    }
                }
                
                return null;
            };

            lock (this.pendingScriptLock)
            {
                this.pendingScripts.Add(script);
                if (this.currentPendingScriptsTask == null)
                {
                    this.currentPendingScriptsTask = Task.Factory.StartNew(onExecuteScriptsQueue);
                }
                return this.currentPendingScriptsTask;
            }
        }

        #endregion
    }
}
