using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace CustomWidgetLib
{
    /// <summary>
    /// The helper class for reloading the whole widget to make sure the js environment has been inited correctly.
    /// </summary>
    internal class WidgetReloaderHelper
    {
        private IBrowserProxy proxy;
        private IViewControl view;
        private String widgetHomeUrl;
        private bool isAutoResize;
        private String proxyJsContent;
        private String executeJsContent;
        private String sdkJsContent;
        /// <summary>
        /// isRegistered keeps the loading-state handler to one per helper. isRegWidgetReady keeps
        /// at most one WidgetReady handler pending.
        /// </summary>
        private bool isRegistered = false;
        private bool isRegWidgetReady = false;
        private bool useSdk = false;

        private Action<String> onBeforeLoadProxyJS;
        private Action<String> onBeforeLoadBuildJS;
        private Action<String> onAfterLoadBuildJS;
        private Func<String, LoadingState, bool> onIsRegisterWidgetProxy;
        private Func<Dictionary<string, object>> onGetProperties;
        private Func<Dictionary<string, object[]>> onGetCommands;
        private Func<String> onGetSecurityLevel;

        /// <summary>
        /// Initializing a new instance of WidgetReloaderHelper class with given browser proxy, view control, widgetHomeUrl and flag for whether using onpremise sdk
        /// </summary>
        /// <param name="browserProxy">The browser proxy</param>
        /// <param name="viewControl">The view control</param>
        /// <param name="widgetHomeUrl">The home url of the widget's index page. eg. file://C:/ProgramData/.../resources/index.html. It will be used to load proxy.js. 
        /// Using url instead of code because of trimming</param>
        /// <param name="useSdk">Flag for whether using onpremise sdk</param>
        /// <param name="isAutoResize">Flag for whether the widget resizes automatically</param>
        public WidgetReloaderHelper(IBrowserProxy browserProxy, IViewControl viewControl, String widgetHomeUrl, bool useSdk = false, bool isAutoResize = false)
        {
            this.proxy = browserProxy;
            this.view = viewControl;
            this.widgetHomeUrl = widgetHomeUrl;
            this.isAutoResize = isAutoResize;
            this.useSdk = useSdk;
        }

        /// <summary>
        /// Register reload helper for widget. The sequence is [update url] -> [register widgetProxy] -> ...[update homeurl] -> [register widgetProxy]
        /// </summary>
        /// <param name="onGetProperties">Function for get properties need to be registered</param>
        /// <param name="onGetCommands">Function for get commands need to be registered</param>
        /// <param name="onGetSecurityLevel">Function for get security level need to be registered</param>
        /// <param name="onBeforeLoadProxyJS">Called before proxy.js is executed</param>
        /// <param name="onBeforeLoadBuildJS">Called before the build script is executed</param>
        /// <param name="onAfterLoadBuildJS">Called after the build script is executed</param>
        /// <param name="onIsRegisterWidgetProxy">Flag for checking is a widget need to be registered. The first url parameter is the current page that been loaded.</param>
        public void RegisterReloader(Func<Dictionary<string, object>> onGetProperties, Func<Dictionary<string, object[]>> onGetCommands, Func<String> onGetSecurityLevel, 
            Action<String> onBeforeLoadProxyJS = null, Action<String> onBeforeLoadBuildJS = null, Action<String> onAfterLoadBuildJS = null, Func<String, LoadingState, bool> onIsRegisterWidgetProxy = null)
        {
            // The callbacks are replaced on every call, even when already registered, so the
            // latest set is the one used.
            this.onGetProperties = onGetProperties;
            this.onGetCommands = onGetCommands;
            this.onGetSecurityLevel = onGetSecurityLevel;
            this.onIsRegisterWidgetProxy = onIsRegisterWidgetProxy;
            this.onBeforeLoadProxyJS = onBeforeLoadProxyJS;
            this.onBeforeLoadBuildJS = onBeforeLoadBuildJS;
            this.onAfterLoadBuildJS = onAfterLoadBuildJS;
            if (this.isRegistered)
            {
                return;
            }
            this.proxy.RegisterLoadingStateChangeHandler(OnLoadingStateChange);
            this.isRegistered = true;
        }

        /// <summary>
        /// This method will be called when the LoadingStateChange event occured.
        /// </summary>
        /// <param name="state"></param>
        /// <param name="url"></param>
        private async void OnLoadingStateChange(LoadingState state, String url)
        {
            // When given, this callback decides in place of the URL check whether the page gets
            // the widget proxy; the injection below then runs as it does by default.
            if (onIsRegisterWidgetProxy != null)
            {
                if (!onIsRegisterWidgetProxy(url, state))
                {
                    return;
                }
            }
            else if (String.IsNullOrEmpty(url) || url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            if (state == LoadingState.Loaded)
            {
                await view.ProxyModel.ExecuteOnUiThreadAsync((o) =>
                {
                    // Injection happens only when the page lacks window.RenmenoCustomWidget, so an
                    // already prepared page is left alone. A non-Boolean result counts as missing.
                    proxy.ExecuteJavascriptAsync("(function() { return window.RenmenoCustomWidget != null; })();", true)
                    .ContinueWith((task) =>
                    {
                        if (!(task.Result is Boolean) || !((bool)task.Result))
                        {
                            // Registration runs and waits on a pool thread, off the UI thread.
                            Task.Run(() => { this.RegisterWidget(url).Wait(); });
                        }
                    });
                }, null);
            }
        }
        /// <summary>
        /// Register widget proxy to a url
        /// </summary>
        /// <param name="url"></param>
        private async Task RegisterWidget(String url)
        {
            EventHandler<EventArgs> onWidgetReady = null;
            // The handler removes itself when it first fires, so properties are registered once
            // per injection. Clearing the flag lets a later page hook again.
            onWidgetReady = (sender, e) =>
            {
                view.ProxyModel.ExecuteOnUiThreadAsync((_) =>
                {
                    // Get the properties to be registered
                    this.view.ProxyModel.WidgetReady -= onWidgetReady;
                    this.isRegWidgetReady = false;
                    Dictionary<string, object> properties = this.onGetProperties();
                    this.view.ProxyModel.RegisterPropertiesAndCommands(properties, this.onGetCommands(), this.onGetSecurityLevel());
                    // Load default properties
                    foreach (String key in properties.Keys)
                    {
                        // Only string-valued properties are pushed as starting values. Other
                        // properties are registered but not set.
                        String strVal = properties[key] as String;
                        if (strVal == null)
                        {
                            continue;
                        }
                        // The ContinueWith only observes the task, so the sets are not awaited.
                        this.view.ProxyModel.ExecSetPropertyValueAsync(key, strVal).ContinueWith((task) => task.Status);
                    }
                }, null).ContinueWith((task) => task.Status); ;
            };
            // Register reset hook
            if (!isRegWidgetReady)
            {
                // When a handler is already pending, the one built above is not attached.
                view.ProxyModel.WidgetReady += onWidgetReady;
                isRegWidgetReady = true;
            }
            await RegisterProxyAndBuildScript(url);
        }

        /// <summary>
        /// Escape a value for use inside a JavaScript string literal
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static String EscapeJavaScriptString(String value)
        {
            // This uses the same escaping as MobileAccessWidgetProxy, so the page URL cannot end
            // the quoted literal.
            if (String.IsNullOrEmpty(value))
            {
                return String.Empty;
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c < 0x20 || c == '\u2028' || c == '\u2029')
                {
                    sb.AppendFormat(CultureInfo.InvariantCulture, "\\u{0:x4}", (int)c);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Register proxy.js and build script on current url
        /// </summary>
        /// <param name="url">Execute script on</param>
        private async Task RegisterProxyAndBuildScript(String url)
        {
            
            // Scripts are read from disk once and cached. Until build.min.js exists,
            // executeJsContent stays empty, so every load tries again. The cached proxy text keeps
            // the URL and widget JSON from the load that filled it.
            if (String.IsNullOrEmpty(executeJsContent))
            {
                // Get resource dir path and load content
                String widgetContentFolderPath = Path.GetDirectoryName(widgetHomeUrl);
                // For a home page X\resources\index.html, the content folder is X\resources and
                // libPath is X.
                String libPath = Path.GetDirectoryName(widgetContentFolderPath);
                String proxyJsPath = Path.Combine(libPath, "resources\\apis\\Proxy.js");
                String masvrHelperJsPath = Path.Combine(libPath, "resources\\apis\\MASvrHelper.js");
                String buildScriptPath = Path.Combine(widgetContentFolderPath, "build\\build.min.js");
                String widgetJsonObj = String.Empty;
                String widgetContent = String.Empty;
                try
                {
                    // Only the first *.wjson returned is used. Its text is inserted as raw
                    // JavaScript, so it must be a valid expression.
                    System.IO.FileInfo[] fileInfos = new System.IO.DirectoryInfo(widgetContentFolderPath).GetFiles("*.wjson");
                    if(fileInfos != null && fileInfos.Length > 0)
                    {
                        System.IO.FileInfo fInfo = fileInfos[0];
                        widgetJsonObj = System.IO.File.ReadAllText(fInfo.FullName);
                    }
                    // Nothing is prepared unless build.min.js exists.
                    if (File.Exists(buildScriptPath))
                    {
                        if(this.useSdk)
                        {
                            // setTimeout 0 delays the SDK start until the current script has
                            // finished. It runs only when the page defines onSdkLoaded.
                            this.sdkJsContent += "if (window.RenmenoCustomWidget.onPremiseHelper.onSdkLoaded) window.setTimeout(function() { window.widgetSDK = window.widgetSDK || new CustomWidgetSDKLib();window.RenmenoCustomWidget.onPremiseHelper.onSdkLoaded(); }, 0);";
                        }
                        if (File.Exists(proxyJsPath))
                        {
                            // These settings come before the Proxy.js text so they exist when
                            // Proxy.js runs.
                            proxyJsContent = "window.RenmenoCustomWidget = window.RenmenoCustomWidget || {};" +
                                "window.RenmenoCustomWidget.onPremiseHelper = window.RenmenoCustomWidget.onPremiseHelper || {};" +
                                "window.RenmenoCustomWidget.onPremiseHelper.manualRegSdk = true;" +
                                "window.RenmenoCustomWidget.onPremiseHelper.cwidgetContent = " + (String.IsNullOrEmpty(widgetJsonObj) ? "null" : widgetJsonObj) + ";" +
                                "window.RenmenoCustomWidget.onPremiseHelper.autoResize = " + (this.isAutoResize ? "true" : "false") + ";" +
                                "window.RenmenoCustomWidget.currentPageUrl = '" + EscapeJavaScriptString(url != null ? url.ToLowerInvariant() : String.Empty) + "';";
                            proxyJsContent += File.ReadAllText(proxyJsPath);
                        }
                        if (File.Exists(masvrHelperJsPath))
                        {
                            // MASvrHelper.js comes before the build script in one string, so its
                            // definitions exist when the build script runs.
                            widgetContent += File.ReadAllText(masvrHelperJsPath);
                        }
                        widgetContent += File.ReadAllText(buildScriptPath);
                    }
                }
                catch
                {
                    // If any error happened, just stop script execution
                    return;
                }
                // The cache is set only after all reads succeed. A read error returns early with
                // nothing cached.
                executeJsContent = widgetContent;
            }
            
            if (!String.IsNullOrEmpty(executeJsContent))
            {
               // Failures from Init are ignored so that injection still goes ahead.
               try { this.view.ProxyModel.Init(null, null, null, null); } catch(Exception) { }
               
                // Order on the UI thread: hook, Proxy.js, SDK, ExecuteOnBrowserLoad, hook, build
                // script, hook. Scripts are queued without being awaited, and hook exceptions are
                // swallowed so one failing hook does not stop the rest.
                await view.ProxyModel.ExecuteOnUiThreadAsync((_) =>
                {
                    if (this.onBeforeLoadProxyJS != null)
                    {
                        try { this.onBeforeLoadProxyJS(url); } catch (Exception) { }
                    }
                    if (!String.IsNullOrEmpty(proxyJsContent))
                    {
                        proxy.ExecuteJavascriptAsync(proxyJsContent, false);
                    }
                    if (useSdk)
                    {
                        if (!String.IsNullOrEmpty(sdkJsContent))
                        {
                            proxy.ExecuteJavascriptAsync(sdkJsContent, false);
                        }
                    }
                    // Set specified custom configuration setting for widget,
                    // You can replace this part by your own content
                    view.ProxyModel.ExecuteOnBrowserLoad();
                    if (this.onBeforeLoadBuildJS != null)
                    {
                        try { this.onBeforeLoadBuildJS(url); } catch (Exception) { }
                    }
                    proxy.ExecuteJavascriptAsync(executeJsContent, false); 
                    if (this.onAfterLoadBuildJS != null)
                    {
                        try { this.onAfterLoadBuildJS(url); } catch (Exception) { }
                    }
                }, null);
            }
        }
    }
}
