using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;

namespace CustomWidgetLib
{
    /// <summary>
    /// Start Server in widget.
    /// </summary>
    public class MobileAccessServerStarter : IDisposable
    {
        /// <summary>
        /// These are static, so every starter in the app domain shares one server process and one
        /// base URL. A second widget reuses the first one's server.
        /// </summary>
        private static Process serverProcess = null;
        private static String serverBaseUrl = String.Empty;
        /// <summary>
        /// Initializes a new instance of the MobileAccessServerStarter.
        /// </summary>
        /// <param name="view"></param>
        public MobileAccessServerStarter(IViewControl view)
        {
            proxy = new MobileAccessWidgetProxy(view);
        }

        private const String ExecutionFileName = "ElleLix.Visualization.Graphics.MAWebServer.exe";
        private const String ExecutionName = "ElleLix.Visualization.Graphics.MAWebServer";
        /// <summary>
        /// This is passed unchanged as the AllowedCrossOrigin argument of the server.
        /// </summary>
        private const String AllowedCrossOrigin = "(Any)";
        private MobileAccessWidgetProxy proxy;
        private Boolean isUnsubscribedEvents = false;
        private Boolean isRegisteredDispose = false;

        /// <summary> 
        /// The Dispose pattern.
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        private Boolean disposedValue = false;
        /// <summary>
        /// The real dispose function.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(Boolean disposing)
        {
            // Dispose only removes this instance's close handlers. It never stops the shared
            // server process.
            if (!disposedValue)
            {
                if (serverProcess != null)
                {
                    this.UnsubscribeEvents();
                }
                disposedValue = true;
            }
        }

        /// <summary>
        /// Finalization
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        ~MobileAccessServerStarter()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Dispose function.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Start server with standarded content folder if server has not been started already.
        /// </summary>
        /// <param name="MobileAccessFolderPath">The folder of mobile access</param>
        /// <param name="folderInfo">Folder information for starting process</param>
        /// <param name="baseUrl">Base url for MA webserver</param>
        /// <returns></returns>
        public String StartServer(String MobileAccessFolderPath, String baseUrl, MobileAccessFolderInfo folderInfo)
        {
            String launchingBaseUrl;
            // Check input param
            String executionPath = Path.Combine(MobileAccessFolderPath, ExecutionFileName);
            // The executable is checked even when a server is already running, so a wrong folder
            // throws in both cases.
            if (!File.Exists(executionPath))
            {
                throw new ArgumentException("No MAWebServer.exe under MobileAccess folder.", "MobileAccessFolderPath");
            }

            // With no cached process or URL, an already running child server is looked for first.
            // A reused server reports the base URL from its own command line, and the baseUrl
            // argument is ignored. A server whose command line yields no URL leaves serverBaseUrl
            // empty, so the next call searches again.
            if(serverProcess == null || serverProcess.HasExited || String.IsNullOrEmpty(serverBaseUrl))
            {
                serverProcess = GetLaunchedProcess(out launchingBaseUrl);
                serverBaseUrl = launchingBaseUrl;
            }
            else
            {
                launchingBaseUrl = serverBaseUrl;
            }

            // A server is launched only when no running child was found. If the launch fails,
            // baseUrl is still returned but no close handlers are registered.
            if (serverProcess == null)
            {
                serverProcess = LaunchProcess(executionPath, baseUrl, AllowedCrossOrigin, folderInfo);
                serverBaseUrl = baseUrl;
                launchingBaseUrl = baseUrl;
            }

            // Handlers are registered once per instance, so the server is killed when the host
            // domain unloads or the host process exits.
            if(serverProcess != null && !this.isRegisteredDispose)
            {
                this.isRegisteredDispose = true;
                AppDomain.CurrentDomain.DomainUnload += OnApplicationClosed;
                AppDomain.CurrentDomain.ProcessExit += OnApplicationClosed;
            }

            return launchingBaseUrl;
        }

        /// <summary>
        /// Sets base url
        /// </summary>
        /// <param name="baseUrl">Base url for webserver</param>
        public void SetBaseUrl(String baseUrl)
        {
            this.proxy.SetBaseUrl(baseUrl);
        }

        /// <summary>
        /// Check whether the mobile access web server has been started
        /// </summary>
        /// <param name="launchingBaseUrl">baseUrl for launched webserver</param>
        /// <returns></returns>
        internal static Process GetLaunchedProcess(out String launchingBaseUrl)
        {
            // Only direct children of the current process are considered, so a server started by
            // another host is never reused. Any query or lookup failure counts as "no server" and
            // leads to a new launch.
            launchingBaseUrl = null;
            try
            {
                Process current = Process.GetCurrentProcess();
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(String.Format("Select * From Win32_Process Where ParentProcessID={0}", current.Id)))
                {
                    using (ManagementObjectCollection queryCollection = searcher.Get())
                    {
                        foreach (ManagementObject process in queryCollection)
                        {
                            if (process != null)
                            {
                                // GetProcessById throws if the child exited after the query. The
                                // catch below turns that into null.
                                Process serverProcess = Process.GetProcessById(Convert.ToInt32(process["ProcessID"]));
                                // ProcessName has no ".exe", so it is compared with ExecutionName,
                                // not ExecutionFileName.
                                if (serverProcess != null && serverProcess.ProcessName.Equals(ExecutionName, StringComparison.OrdinalIgnoreCase))
                                {
                                    // CommandLine can be null, which gives an empty string and a
                                    // null base URL.
                                    object argumentObj = process["CommandLine"];
                                    launchingBaseUrl = GetBaseUrlFromArguments(argumentObj != null ? argumentObj.ToString() : String.Empty);
                                    return serverProcess;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Kill server process in case IW be closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnApplicationClosed(object sender, EventArgs e)
        {
            // Unsubscribing first keeps the second event from killing again. Kill errors, such as
            // a process that already exited, are ignored, and the static reference is cleared
            // either way.
            this.UnsubscribeEvents();
            if (serverProcess != null)
            {
                try
                {
                    serverProcess.Kill();
                    serverProcess.Dispose();
                    serverProcess = null;
                }
                catch
                {
                }
                serverProcess = null;
            }
        }

        /// <summary>
        /// Unsubscribe process-witting event
        /// </summary>
        private void UnsubscribeEvents()
        {
            // This guard lets Dispose and OnApplicationClosed both call here without removing
            // handlers twice.
            if(this.isUnsubscribedEvents)
            {
                return;
            }
            this.isUnsubscribedEvents = true;
            AppDomain.CurrentDomain.DomainUnload -= this.OnApplicationClosed;
            AppDomain.CurrentDomain.ProcessExit -= OnApplicationClosed;
        }

        /// <summary>
        /// Start process for server
        /// </summary>
        /// <param name="executionPath">Path of executable file</param>
        /// <param name="baseUrl">The base url for web server</param>
        /// <param name="allowedCrossOrigin">The CrossOrigin request</param>
        /// <param name="folderInfo">Folder information for starting process</param>
        /// <returns></returns>
        private static Process LaunchProcess(String executionPath, String baseUrl, String allowedCrossOrigin, MobileAccessFolderInfo folderInfo)
        {
            try
            {
                // The server runs hidden with its own folder as working directory. Any start
                // failure returns null and is not thrown.
                return Process.Start(new ProcessStartInfo
                {
                    FileName = executionPath,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    UseShellExecute = true,
                    WorkingDirectory = new FileInfo(executionPath).DirectoryName,
                    Arguments = GenerateCommandArguments(baseUrl, allowedCrossOrigin, folderInfo)
                });
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Generate command argument string for Mobile Access server EXE
        /// </summary>
        /// <param name="baseUrl"></param>
        /// <param name="allowedCrossOrigin"></param>
        /// <param name="folderInfo"></param>
        /// <returns></returns>
        private static String GenerateCommandArguments(String baseUrl, String allowedCrossOrigin, MobileAccessFolderInfo folderInfo)
        {
            return String.Format(CultureInfo.CurrentCulture,
                "BaseUrl:\"{0}\" AllowedCrossOrigin:\"{1}\" InTouchConfig:\"{2}\"", baseUrl, allowedCrossOrigin, folderInfo.GetConfigParameterString());
        }

        /// <summary>
        /// Get base url from process command line
        /// </summary>
        /// <param name="arguments"></param>
        /// <returns></returns>
        private static String GetBaseUrlFromArguments(String arguments)
        {
            if(String.IsNullOrEmpty(arguments))
            {
                return null;
            }
            String baseUrlKeyString = "BaseUrl:\"";
            int idx = arguments.IndexOf(baseUrlKeyString, 0, StringComparison.OrdinalIgnoreCase);
            if(idx >= 0 && idx < arguments.Length - baseUrlKeyString.Length - 1)
            {
                idx += baseUrlKeyString.Length;
                int idxEnd = arguments.IndexOf("\"", idx, StringComparison.OrdinalIgnoreCase);
                if(idxEnd > idx)
                {
                    return arguments.Substring(idx, idxEnd - idx); 
                }
            }
            return null;
        }
    }
}
