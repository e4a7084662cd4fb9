// Stand-in for IIS: serves the ASP.NET application in a folder on 127.0.0.1 through System.Web's own
// hosting (HttpRuntime), one HttpListener request at a time handed to the application's pipeline.
// Usage: mono AspNetHost.exe <application folder> <port>   (AspNetHost.exe must lie in the folder's bin/)
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;

namespace AspNetHost
{
    /// <summary>
    /// Hosts the application in its own application domain and hands it requests from an
    /// HttpListener on the loopback address, one at a time on a single thread, where IIS serves
    /// many requests at once.
    /// </summary>
    public class Host : MarshalByRefObject
    {
        public static void Main(string[] args)
        {
            string root = Path.GetFullPath(args[0]);
            var host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);
            host.Listen(int.Parse(args[1]));
        }

        public override object InitializeLifetimeService() => null;

        public void Listen(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            HttpApplication.RegisterModule(typeof(SessionModule));
            // As under IIS, the application instance that ran Application_Start serves no request. Mono keeps
            // it for the next request, without the modules it was denied while starting, so a first request
            // of the host's own starts the application and that instance is then dropped.
            HttpRuntime.ProcessRequest(new SimpleWorkerRequest("", "", TextWriter.Null));
            object factory = typeof(HttpApplication).Assembly.GetType("System.Web.HttpApplicationFactory")
                .GetField("theFactory", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            factory.GetType().GetField("next_free", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(factory, null);
            Console.WriteLine("Listening on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context));
            }
        }
    }

    /// <summary>
    /// Gives each request its session, as IIS does for an application that asks for it with
    /// HttpContext.SetSessionStateBehavior: Mono's session module looks only at the handler's interfaces.
    /// </summary>
    public class SessionModule : IHttpModule
    {
        public void Init(HttpApplication application) =>
            application.PostMapRequestHandler += (sender, e) =>
            {
                if (application.Context.Handler is IHttpAsyncHandler handler && !(handler is IRequiresSessionState))
                {
                    application.Context.Handler = new SessionHandler(handler);
                }
            };

        public void Dispose()
        {
        }
    }

    internal class SessionHandler : IHttpAsyncHandler, IRequiresSessionState
    {
        private readonly IHttpAsyncHandler handler;

        public SessionHandler(IHttpAsyncHandler handler) => this.handler = handler;

        public bool IsReusable => false;
        public void ProcessRequest(HttpContext context) => handler.ProcessRequest(context);
        public IAsyncResult BeginProcessRequest(HttpContext context, AsyncCallback callback, object state) => handler.BeginProcessRequest(context, callback, state);
        public void EndProcessRequest(IAsyncResult result) => handler.EndProcessRequest(result);
    }

    /// <summary>One HttpListener request as System.Web sees it.</summary>
    internal class ListenerWorkerRequest : HttpWorkerRequest
    {
        private readonly HttpListenerContext context;
        private readonly byte[] body;

        public ListenerWorkerRequest(HttpListenerContext context)
        {
            this.context = context;
            using (var buffer = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
        }

        public override string GetUriPath() => context.Request.Url.AbsolutePath;
        public override string GetQueryString() => context.Request.Url.Query.TrimStart('?');
        public override string GetRawUrl() => context.Request.RawUrl;
        public override string GetHttpVerbName() => context.Request.HttpMethod;
        public override string GetHttpVersion() => "HTTP/" + context.Request.ProtocolVersion;
        public override string GetProtocol() => "http";
        public override string GetRemoteAddress() => context.Request.RemoteEndPoint.Address.ToString();
        public override int GetRemotePort() => context.Request.RemoteEndPoint.Port;
        public override string GetLocalAddress() => context.Request.LocalEndPoint.Address.ToString();
        public override int GetLocalPort() => context.Request.LocalEndPoint.Port;
        public override string GetServerName() => context.Request.Url.Host;
        public override string GetAppPath() => HttpRuntime.AppDomainAppVirtualPath;
        public override string GetAppPathTranslated() => HttpRuntime.AppDomainAppPath;
        public override string GetFilePath() => GetUriPath();
        public override string GetFilePathTranslated() => MapPath(GetUriPath());
        /// <summary>
        /// Always empty, so extra path segments after the handler's file stay part of the file
        /// path, unlike IIS, which splits them off as path info.
        /// </summary>
        public override string GetPathInfo() => "";

        public override string MapPath(string virtualPath) =>
            Path.Combine(HttpRuntime.AppDomainAppPath, virtualPath.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));

        /// <summary>
        /// Answers only these three names and gives null for every other, where IIS supplies its
        /// full set of server variables.
        /// </summary>
        public override string GetServerVariable(string name)
        {
            switch (name)
            {
                case "SERVER_PROTOCOL": return GetHttpVersion();
                case "SERVER_PORT": return GetLocalPort().ToString();
                case "HTTPS": return "off";
                default: return null;
            }
        }

        public override string GetKnownRequestHeader(int index) => context.Request.Headers[GetKnownRequestHeaderName(index)];
        public override string GetUnknownRequestHeader(string name) => context.Request.Headers[name];

        public override string[][] GetUnknownRequestHeaders()
        {
            var headers = new System.Collections.Generic.List<string[]>();
            foreach (string name in context.Request.Headers)
            {
                if (GetKnownRequestHeaderIndex(name) < 0) headers.Add(new[] { name, context.Request.Headers[name] });
            }
            return headers.ToArray();
        }

        public override byte[] GetPreloadedEntityBody() => body;
        public override int GetPreloadedEntityBodyLength() => body.Length;
        public override int GetTotalEntityBodyLength() => body.Length;
        public override bool IsEntireEntityBodyIsPreloaded() => true;
        public override int ReadEntityBody(byte[] buffer, int size) => 0;

        public override void SendStatus(int statusCode, string statusDescription)
        {
            context.Response.StatusCode = statusCode;
            context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value) => SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);

        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (name == "Content-Length") context.Response.ContentLength64 = long.Parse(value);
            else if (name == "Content-Type") context.Response.ContentType = value;
            else if (name != "Transfer-Encoding" && name != "Connection") context.Response.AppendHeader(name, value);
        }

        public override void SendResponseFromMemory(byte[] data, int length) => context.Response.OutputStream.Write(data, 0, length);

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            var data = new byte[length];
            using (var file = File.OpenRead(filename))
            {
                file.Seek(offset, SeekOrigin.Begin);
                SendResponseFromMemory(data, file.Read(data, 0, data.Length));
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length) => throw new NotSupportedException();

        public override void FlushResponse(bool finalFlush) => context.Response.OutputStream.Flush();
        public override void EndOfRequest() => context.Response.Close();
    }
}
