/*
 * Sets up application start and shutdown. It points the native proxy at a data server taken from
 * app settings and initializes it, hooks session events, requires session state on every request
 * and registers Web API routes. The native proxy is ended when the application ends.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Http;
using System.Web.SessionState;
using FenroRa.Models;

namespace FenroRa
{
    public class WebApiApplication : HttpApplication
    {
        protected void Application_Start()
        {
            Stwldr.PrependSearchPath();

            string webproxy_tcp_host = "127.0.0.1";   // Default ip
            string webproxy_tcp_port = "4448";      // Default port

            // Each default is replaced only when its key exists, so a key present with an empty
            // value still overrides it.
            if (ConfigurationManager.AppSettings["DataServerIpAddress"] != null)
            {
                webproxy_tcp_host = ConfigurationManager.AppSettings["DataServerIpAddress"];
            }

            if (ConfigurationManager.AppSettings["TCPPort"] != null)
            {
                webproxy_tcp_port = ConfigurationManager.AppSettings["TCPPort"];
            }

            // Start webproxy
            WebProxy.SetConnectionType(ConnectionType.Socket, webproxy_tcp_host + "\t" + webproxy_tcp_port);
            WebProxy.Init();

            SessionStateModule ssm = Modules["Session"] as SessionStateModule;
            if (ssm != null)
            {
                ssm.Start += new EventHandler(this.Session_Start);
                ssm.End += new EventHandler(this.Session_End);
            }

            GlobalConfiguration.Configure(WebApiConfig.Register);
        }

        protected void Application_Stop()
        {
            WebProxy.End();
        }

        protected void Application_End()
        {
            Application_Stop();
        }

        protected void Application_PostAuthorizeRequest()
        {
            // Forces full session state even for Web API requests, which Requester relies on
            // because it reads Session.SessionID.
            HttpContext.Current.SetSessionStateBehavior(SessionStateBehavior.Required);
        }

        private void Session_Start(object sender, EventArgs e)
        {
        }

        private void Session_End(object sender, EventArgs e)
        {
        }
    }
}
