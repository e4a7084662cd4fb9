// Stand-in for the product's embedded browser control (ElleLix.Client.WebControls.WebControl). There is no browser
// engine here: the browser is ready as soon as the control exists, a navigation completes at once with no page, and
// no script runs (script values are null, and no page calls the functions registered for it).
using System;
using System.Threading.Tasks;

namespace ElleLix.Client.WebControls
{
    public class WebControl : IDisposable
    {
        private string url;

        public WebControl()
        {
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
                this.LoadCompleted?.Invoke(this, EventArgs.Empty);
            }
        }

        public Task<object> EvalScriptAsync(string script)
        {
            return Task.FromResult<object>(null);
        }

        public Task ExecuteScriptAsync(string script)
        {
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Binds a .NET handler into the page as a global function of the name.
        /// </summary>
        public void RegisterJSFunction(string name, EventHandler<JSFunctionEventArgs> handler)
        {
        }

        public Task InvokeJSFunctionAsync(object function, params object[] arguments)
        {
            return Task.FromResult<object>(null);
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
        }
    }
}
