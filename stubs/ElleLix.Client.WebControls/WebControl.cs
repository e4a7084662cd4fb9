// Stand-in for the product's embedded browser control (ElleLix.Client.WebControls.WebControl). It renders nothing: a
// page is the scripts of its HTML, run by the served JavaScript interpreter Jint on the control's one page thread, as
// a browser runs a page. A navigation to a file: address reads that file and runs its <script> elements (inline, or
// src beside the page) in order, then raises LoadCompleted; any other address gives an empty page, as there is no
// network here. Scripts from .NET, calls of page functions and timers (setTimeout, setInterval) run on the page
// thread in turn; window is the page's global object; the functions registered from .NET are globals of every page.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Jint;
using Jint.Native;
using Jint.Native.Function;
using Jint.Runtime;
using Jint.Runtime.Interop;

namespace ElleLix.Client.WebControls
{
    public class WebControl : IDisposable
    {
        private static readonly Regex ScriptElement = new Regex(@"<script\b([^>]*)>(.*?)</script\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex SourceAttribute = new Regex(@"\bsrc\s*=\s*[""']([^""']*)[""']", RegexOptions.IgnoreCase);

        private readonly BlockingCollection<Action> pageWork = new BlockingCollection<Action>();
        private readonly Dictionary<string, EventHandler<JSFunctionEventArgs>> functions = new Dictionary<string, EventHandler<JSFunctionEventArgs>>();
        private readonly Dictionary<int, Timer> timers = new Dictionary<int, Timer>();
        private int lastTimer;
        private Engine page;
        private string url;

        public WebControl()
        {
            this.page = this.NewPage();
            new Thread(() =>
            {
                foreach (Action work in this.pageWork.GetConsumingEnumerable())
                {
                    work();
                }
            }) { IsBackground = true, Name = "Page" }.Start();
            this.OnInitializeBrowser();
        }

        /// <summary>
        /// Raised when a navigation has completed.
        /// </summary>
        public event EventHandler LoadCompleted;

        /// <summary>
        /// The address shown; setting it navigates there.
        /// </summary>
        public string Url
        {
            get
            {
                return this.url;
            }
            set
            {
                this.url = value;
                this.OnPage(_ => this.Load(value));
            }
        }

        public Task<object> EvalScriptAsync(string script)
        {
            return this.OnPage(page => page.Evaluate(script).ToObject());
        }

        public Task ExecuteScriptAsync(string script)
        {
            return this.OnPage(page => page.Execute(script));
        }

        /// <summary>
        /// Binds a .NET handler into the page as a global function of the name.
        /// </summary>
        public void RegisterJSFunction(string name, EventHandler<JSFunctionEventArgs> handler)
        {
            lock (this.functions)
            {
                this.functions[name] = handler;
            }
            this.OnPage(page => this.Bind(page, name, handler));
        }

        /// <summary>
        /// Calls a page function that the page handed to .NET as an argument.
        /// </summary>
        public Task InvokeJSFunctionAsync(object function, params object[] arguments)
        {
            return this.OnPage(page => page.Invoke((JsValue)function, arguments));
        }

        /// <summary>
        /// Called once the browser is ready to take pages and scripts.
        /// </summary>
        protected virtual void OnInitializeBrowser()
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            this.StopTimers();
            this.pageWork.CompleteAdding();
        }

        /// <summary>
        /// Runs the work on the page thread; a script error is reported as a browser's console does, and gives null.
        /// </summary>
        private Task<object> OnPage(Func<Engine, object> work)
        {
            var done = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            try
            {
                this.pageWork.Add(() =>
                {
                    object result = null;
                    try
                    {
                        result = work(this.page);
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine("Page " + this.url + ": " + ex.Message);
                    }
                    done.SetResult(result);
                });
            }
            catch (InvalidOperationException)
            {
                // The control is disposed: nothing runs any more.
                done.SetResult(null);
            }
            return done.Task;
        }

        private object Load(string address)
        {
            this.StopTimers();
            this.page = this.NewPage();
            Uri pageUri;
            if (Uri.TryCreate(address, UriKind.Absolute, out pageUri) && pageUri.IsFile && File.Exists(pageUri.LocalPath))
            {
                foreach (Match script in ScriptElement.Matches(File.ReadAllText(pageUri.LocalPath)))
                {
                    Match source = SourceAttribute.Match(script.Groups[1].Value);
                    try
                    {
                        this.page.Execute(source.Success ? File.ReadAllText(new Uri(pageUri, source.Groups[1].Value).LocalPath) : script.Groups[2].Value);
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine("Page " + address + ": " + ex.Message);
                    }
                }
            }
            this.LoadCompleted?.Invoke(this, EventArgs.Empty);
            return null;
        }

        private Engine NewPage()
        {
            var page = new Engine();
            page.SetValue("window", page.Global);
            page.Execute("var document = {};");
            page.SetValue("setTimeout", new ClrFunction(page, "setTimeout", (_, args) => this.StartTimer(page, args, false)));
            page.SetValue("setInterval", new ClrFunction(page, "setInterval", (_, args) => this.StartTimer(page, args, true)));
            page.SetValue("clearTimeout", new ClrFunction(page, "clearTimeout", (_, args) => this.StopTimer(args)));
            page.SetValue("clearInterval", new ClrFunction(page, "clearInterval", (_, args) => this.StopTimer(args)));
            lock (this.functions)
            {
                foreach (var function in this.functions)
                {
                    this.Bind(page, function.Key, function.Value);
                }
            }
            return page;
        }

        /// <summary>
        /// A page's call of the function reaches the handler with its arguments as .NET values; a page function stays
        /// as it is, for InvokeJSFunctionAsync.
        /// </summary>
        private object Bind(Engine page, string name, EventHandler<JSFunctionEventArgs> handler)
        {
            page.SetValue(name, new ClrFunction(page, name, (_, args) =>
            {
                handler(this, new JSFunctionEventArgs(args.Select(a => a is Function ? a : a.ToObject()).ToList()));
                return JsValue.Undefined;
            }));
            return null;
        }

        private JsValue StartTimer(Engine page, JsValue[] args, bool repeat)
        {
            JsValue function = args.Length > 0 ? args[0] : JsValue.Undefined;
            int delay = args.Length > 1 ? Math.Max(0, (int)TypeConverter.ToNumber(args[1])) : 0;
            lock (this.timers)
            {
                int id = ++this.lastTimer;
                this.timers[id] = new Timer(_ => this.OnPage(current =>
                {
                    lock (this.timers)
                    {
                        if (current != page || !this.timers.ContainsKey(id))
                        {
                            return null;
                        }
                        if (!repeat)
                        {
                            this.StopTimer(id);
                        }
                    }
                    return page.Invoke(function);
                }), null, delay, repeat ? Math.Max(1, delay) : Timeout.Infinite);
                return id;
            }
        }

        private JsValue StopTimer(JsValue[] args)
        {
            this.StopTimer(args.Length > 0 ? (int)TypeConverter.ToNumber(args[0]) : 0);
            return JsValue.Undefined;
        }

        private void StopTimer(int id)
        {
            lock (this.timers)
            {
                Timer timer;
                if (this.timers.TryGetValue(id, out timer))
                {
                    timer.Dispose();
                    this.timers.Remove(id);
                }
            }
        }

        private void StopTimers()
        {
            lock (this.timers)
            {
                foreach (Timer timer in this.timers.Values)
                {
                    timer.Dispose();
                }
                this.timers.Clear();
            }
        }
    }
}
