/*
 * Hosts a widget inside a web control. Once the browser initializes, it builds a CustomWidgetModel
 * that talks to the page through a BrowserProxy wrapping this control and reports widget events to
 * a BrowserProxyCallback. It disposes that model together with itself.
 */
using ElleLix.Client.WebControls;
using System.CodeDom.Compiler;

using CustomWidgetLib;

namespace ElleLix.Client.WidgetHost
{
    public class BrowserControl : WebControl, IViewControl
    {
        public BrowserControl()
        {
            WidgetWrapper.CheckInitializeState();
        }

        public CustomWidgetModel ProxyModel { get; private set; }

        public string Address
        {
            get { return Url; }
            set { Url = value; }
        }

        /// <summary>
        /// Set at the very start of Dispose, before the model is released. BrowserProxy checks it
        /// so that queued scripts stop being sent once disposal has begun.
        /// </summary>
        internal bool IsDisposed { get; private set;}

        #region Methods

        protected override void OnInitializeBrowser()
        {
            ProxyModel = new CustomWidgetModel(new BrowserProxy(this), new BrowserProxyCallback(), true);
        }

        #endregion

        #region IDisposable implementation
        protected override void Dispose(bool disposing)
        {
            IsDisposed = true;
            if (disposing && ProxyModel != null)
            {
                ProxyModel.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
