// Test helper shared by the widget tests (043, 067): a widget's page as the browser engine would run it, which is
// not here. It keeps the scripts the host runs in it and the .NET functions the host binds into it, and calls those
// functions as the page's script does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CustomWidgetLib;
using ElleLix.Client.WidgetHost;

namespace Widgets.Tests
{
    internal class WidgetPage : IBrowserProxy, IViewControl
    {
        /// <summary>
        /// The test widget (tests/Shared/widgets), a Web_Browser widget with the shared scripts beside it.
        /// </summary>
        public static readonly string WidgetFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "widgets", "Web_Browser");

        private readonly Dictionary<string, Delegate> functions = new Dictionary<string, Delegate>();
        private readonly List<string> scripts = new List<string>();
        private readonly List<object[]> callbacks = new List<object[]>();
        private OnLoadingStateChangeHandler loadingStateChanged;

        /// <summary>
        /// A page bound to its model as the host binds a browser control, with the host's callback object.
        /// </summary>
        public WidgetPage()
        {
            this.ProxyModel = new CustomWidgetModel(this, new BrowserProxyCallback());
        }

        public CustomWidgetModel ProxyModel { get; }

        public string Url { get; private set; }

        public void NavigateTo(string url)
        {
            this.Url = url;
            this.loadingStateChanged?.Invoke(LoadingState.Loaded, url);
        }

        public void Shutdown()
        {
        }

        public Task<object> ExecuteJavascriptAsync(string script, bool hasReturnData = false)
        {
            lock (this.scripts)
            {
                this.scripts.Add(script);
            }
            return Task.FromResult<object>(null);
        }

        public bool RegisterCallbackHandler(string name, IBrowserProxyCallback callback) => false;

        public bool RegisterCallbackObjectHandler<T>(string name, T callbackObj) => false;

        public void RegisterCallbackHandler(string name, Delegate callbackMethod)
        {
            lock (this.functions)
            {
                this.functions[name] = callbackMethod;
            }
        }

        public void InvokeJsObjectCallback(object jsObjectCallback, params object[] arguments)
        {
            lock (this.callbacks)
            {
                this.callbacks.Add(new[] { jsObjectCallback }.Concat(arguments).ToArray());
            }
        }

        public void RegisterLoadingStateChangeHandler(OnLoadingStateChangeHandler handler)
        {
            this.loadingStateChanged += handler;
        }

        /// <summary>
        /// Calls a function the host bound into the page, once it is bound, as the page's script calls it.
        /// </summary>
        public object Call(string name, params object[] arguments)
        {
            Delegate function = null;
            Assert(() => { lock (this.functions) { return this.functions.TryGetValue(name, out function); } }, "function " + name);
            return function.DynamicInvoke(arguments);
        }

        /// <summary>
        /// Waits until the host has run a script holding the text in the page, and returns it.
        /// </summary>
        public string Script(string text)
        {
            string found = null;
            Assert(() => { lock (this.scripts) { found = this.scripts.FirstOrDefault(s => s.Contains(text)); } return found != null; }, "script " + text);
            return found;
        }

        public bool HasScript(string text)
        {
            lock (this.scripts)
            {
                return this.scripts.Any(s => s.Contains(text));
            }
        }

        /// <summary>
        /// Waits until the host has called the page's callback object, and returns the arguments of that call.
        /// </summary>
        public object[] CallbackArguments(object jsObjectCallback, Func<object[], bool> match)
        {
            object[] found = null;
            Assert(() => { lock (this.callbacks) { found = this.callbacks.FirstOrDefault(c => c[0] == jsObjectCallback && match(c.Skip(1).ToArray())); } return found != null; }, "callback");
            return found.Skip(1).ToArray();
        }

        public static void Assert(Func<bool> condition, string what)
        {
            if (!SpinWait.SpinUntil(condition, 10000))
            {
                throw new TimeoutException("Waited in vain for " + what);
            }
        }
    }
}
