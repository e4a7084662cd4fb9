using ElleLix.Diagnostics;
using CustomWidgetSdkCore;
using CustomWidgetSdkCore.Contracts;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using System.IO;

namespace CustomWidgetLib
{
    /// <summary>
    /// The WidgetWrapper.
    /// </summary>
    public class WidgetWrapper : IDisposable
    {
        /// <summary>
        /// The widget home name.
        /// </summary>
        private const string widgetHomeName = "index";

        /// <summary>
        /// Whether dispose.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Whether shutdown.
        /// </summary>
        private bool isShutdown;

        /// <summary>
        /// Whether initialized. Init related info after widget is ready.
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// Whether widget is loaded. Only to judge if it is necessary to start MobileAccess app, no actual usage.
        /// </summary>
        private bool isWidgetLoaded;

        /// <summary>
        /// Whether MobileAccess server started.
        /// </summary>
        private static bool isServerStarted;

        /// <summary>
        /// The view control instance.
        /// </summary>
        private IViewControl view;

        /// <summary>
        /// The widget plugin.
        /// </summary>
        private IWidgetPlugin widgetPlugin;

        /// <summary>
        /// The widget sdk proxy with widget runtime implementation.
        /// </summary>
        private IWidgetSdkProxy sdkProxy;

        /// <summary>
        /// The pending properties.
        /// </summary>
        private Dictionary<string, string> pendingProperties;

        /// <summary>
        /// The latest properties.
        /// </summary>
        private Dictionary<string, string> latestProperties;

        /// <summary>
        /// The widget config.
        /// </summary>
        private WidgetConfig widgetConfig;

        /// <summary>
        /// The MobileAccess server starter.
        /// </summary>
        private MobileAccessServerStarter serverStarter;

        /// <summary>
        /// The MobileAccess server base url.
        /// </summary>
        private static string serverBaseUrl;

        /// <summary>
        /// When widget is ready.
        /// </summary>
        public event EventHandler<EventArgs> WidgetReady;

        /// <summary>
        /// When event command is executed.
        /// </summary>
        public event OnEventCommandExecutedHandler EventCommandExecuted;

        /// <summary>
        /// When property value is changed.
        /// </summary>
        public event OnPropertyChangedHandler PropertyChanged;

        /// <summary>
        /// When widget size is applied by IDE.
        /// </summary>
        public event OnApplyAutoSizeHandler AutoSizeApplied;

        /// <summary>
        /// Gets the latest widget properties.
        /// </summary>
        public Dictionary<string, string> WidgetProperties
        {
            // Returns the same dictionary that SetPropertyValueAsync writes to, not a copy, so
            // callers see later updates. Keys ignore case.
            get
            {
                return this.latestProperties;
            }
        }

        /// <summary>
        /// Gets a value indicating whether it's used on UI thread (not UI thread is generally used by Converter plugin).
        /// </summary>
        public bool IsInitUsingNewThread { get; private set; }

        /// <summary>
        /// The status lock.
        /// </summary>
        private object statusLock = new object();

        /// <summary>
        /// The locker.
        /// </summary>
        private object pendingPropertiesLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="WidgetWrapper"/> class.
        /// </summary>
        public WidgetWrapper()
        {
            // Both maps use invariant-culture, case-insensitive keys, so "Speed" and "speed" are
            // one property.
            this.pendingProperties = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            this.latestProperties = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WidgetWrapper"/> class.
        /// </summary>
        /// <param name="view">The view instance.</param>
        public WidgetWrapper(IViewControl view)
            : this()
        {
            // Throws unless InitialEnvironment has already run, so the global UI context exists
            // before the proxy model events are wired.
            CheckInitializeState();
            this.view = view;
            // These handlers stay subscribed for the life of the wrapper and route each
            // notification through the plug-in before and after hooks.
            this.view.ProxyModel.PropertyChanged += this.OnPropertyChanged;
            this.view.ProxyModel.EventCommandExecuted += this.OnExecuteEventCommand;
            this.view.ProxyModel.AutoSizeApplied += this.OnApplyAutoSize;
            this.serverStarter = new MobileAccessServerStarter(this.view);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WidgetWrapper"/> class.
        /// </summary>
        /// <param name="view">The view instance.</param>
        /// <param name="isInitUsingNewThread">Whether it's used on UI thread (not UI thread is generally used by Converter plugin).</param>
        public WidgetWrapper(IViewControl view, bool isInitUsingNewThread)
            : this(view)
        {
            // Set after the chained constructor has finished, so it is still false while the
            // events are wired. LoadWidget is where it takes effect.
            this.IsInitUsingNewThread = isInitUsingNewThread;
        }

        /// <summary>
        /// Dispose managed and unmanaged resources.
        /// </summary>
        /// <param name="disposing">Whether disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The body runs at most once. Later Dispose calls and the finalizer do nothing.
            if (!this.disposedValue)
            {
                // The dictionaries are managed objects, so they are cleared only on the explicit
                // Dispose path and never from the finalizer.
                if (disposing)
                {
                    lock (this.pendingPropertiesLock)
                    {
                        // Clear latest properties info.
                        this.pendingProperties.Clear();
                        this.latestProperties.Clear();
                    }
                }

                // Shutdown has to run before disposedValue is set. Once disposedValue is true,
                // CanExecute is false and Shutdown would skip the proxy model shutdown.
                this.Shutdown();

                if (this.serverStarter != null)
                {
                    this.serverStarter.Dispose();
                    this.serverStarter = null;
                }

                this.disposedValue = true;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="WidgetWrapper"/> class.
        /// </summary>
        ~WidgetWrapper()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            this.Dispose(false);
        }

        /// <summary>
        /// Dispose widget wrapper.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets a value indicating whether when can excute code.
        /// </summary>
        private bool CanExecute
        {
            get
            {
                // Every call into the proxy model is gated on this. Neither isShutdown nor
                // disposedValue is ever reset, so once it turns false it stays false.
                lock (this.statusLock)
                {
                    return this.view != null && this.view.ProxyModel != null && !this.disposedValue && !this.isShutdown;
                }
            }
        }

        /// <summary>
        /// Call this method in Main function once.
        /// </summary>
        /// <param name="onInitialize">The action when initialize.</param>
        public static void InitialEnvironment(Action onInitialize)
        {
            // The callback runs before the UI context check, so its setup is in place before the
            // context and thread are captured.
            if (onInitialize != null)
            {
                onInitialize();
            }

            // Only the first call stores the global UI context and thread. The message in
            // CheckInitializeState asks for this call on the UI thread.
            if (!CustomWidgetModel.CheckGlobalUIContextAndThread())
            {
                CustomWidgetModel.SetGlobalUIContextAndThread();
            }
        }

        /// <summary>
        /// Check initialize state. Call this method in No UI thread first.
        /// </summary>
        public static void CheckInitializeState()
        {
            if (!CustomWidgetModel.CheckGlobalUIContextAndThread())
            {
                throw new InvalidOperationException("Please make sure calling \"WidgetWrapper.InitialEnvironment()\" method on UI thread (main thread) first!");
            }
        }

        /// <summary>
        /// Set widget sdk proxy. Call before LoadWidget(), or actual data will not be sent.
        /// </summary>
        /// <param name="sdkImplementation">The widget sdk implementation.</param>
        /// <param name="symbolSdkImplementation">The symbol sdk implementation.</param>
        /// <param name="serializationImplementation">The serialization implementation.</param>
        public void SetWidgetSdkProxy(IWidgetSdk sdkImplementation, IWidgetSymbolSdk symbolSdkImplementation, ISerialization serializationImplementation)
        {
            this.SetWidgetSdkProxy(new WidgetSdkProxy(sdkImplementation, symbolSdkImplementation, serializationImplementation));
        }

        /// <summary>
        /// Set widget sdk proxy. Call before LoadWidget(), or actual data will not be sent.
        /// </summary>
        /// <param name="proxy">The widget sdk proxy instance.</param>
        public void SetWidgetSdkProxy(IWidgetSdkProxy proxy)
        {
            // Set widget sdk data.
            if (proxy == null || this.view == null || this.view.ProxyModel == null)
            {
                // A null proxy or a missing view returns silently and leaves any earlier proxy in
                // place.
                return;
            }

            // The proxy is stored here and also handed to the proxy model. The summary says this
            // must happen before LoadWidget.
            this.sdkProxy = proxy;
            this.view.ProxyModel.SetWidgetSdkProxy(proxy);
        }

        /// <summary>
        /// Start the MobileAccess server and set base url. Call before LoadWidget() (Throw exception if called after LoadWidget()).
        /// </summary>
        /// <param name="mobileAccessPath">The MobileAccessApp folder.</param>
        /// <param name="intouchAppPath">The InTouchViewApp folder.</param>
        public void StartMobileAccessServerAndSetUrl(string mobileAccessPath, string intouchAppPath)
        {
            // The flag is static and shared by every wrapper in the process. This throws only when
            // this widget is loaded and no server has started yet. Once a server runs, later calls
            // reuse its URL.
            if (this.isWidgetLoaded && !isServerStarted)
            {
                throw new InvalidOperationException("Please call this method before LoadWidget().");
            }

            string launchedServerBaseUrl;
            if (!isServerStarted)
            {
                // Start server and navigate.
                int randomPort = new Random((int)DateTime.Now.Ticks).Next(55700, 56000);
                serverBaseUrl = !string.IsNullOrEmpty(serverBaseUrl) ? serverBaseUrl : string.Format(CultureInfo.CurrentCulture, "http://localhost:{0}/WidgetSupport", randomPort);
                MobileAccessFolderInfo folderInfo = new MobileAccessFolderInfo(isUsingOmiBlob: false);
                folderInfo.SetStandardInTouchInfo(intouchAppPath);
                launchedServerBaseUrl = this.serverStarter.StartServer(mobileAccessPath, serverBaseUrl, folderInfo);
                // If StartServer returns null or empty, the requested URL is kept.
                serverBaseUrl = !string.IsNullOrEmpty(launchedServerBaseUrl) ? launchedServerBaseUrl : serverBaseUrl;
                isServerStarted = true;
            }
            else
            {
                // Server may be started by other Widget (and in this situation, serverBaseUrl should always be empty).
                if (string.IsNullOrEmpty(serverBaseUrl))
                {
                    // Reads the URL from a server process that is already running. If that comes
                    // back empty, serverBaseUrl stays empty.
                    MobileAccessServerStarter.GetLaunchedProcess(out launchedServerBaseUrl);
                    serverBaseUrl = !string.IsNullOrEmpty(launchedServerBaseUrl) ? launchedServerBaseUrl : serverBaseUrl;
                }
            }

            // Applying the URL is deferred until the widget raises WidgetLoaded.
            SetMAServerBaseUrl(serverBaseUrl);
        }

        /// <summary>
        /// Set MobileAccess server base url.
        /// </summary>
        /// <param name="serverBaseUrl">The server base url.</param>
        public void SetMAServerBaseUrl(string serverBaseUrl)
        {
            // Set server base url.
            EventHandler<EventArgs> widgetLoaded = null;
            // The parameter shadows the static field, so the value captured is the one passed in.
            // The handler unsubscribes itself on its first effective run, so the URL is applied
            // once per call.
            widgetLoaded = (_, __) =>
                {
                    if (this.CanExecute)
                    {
                        this.view.ProxyModel.WidgetLoaded -= widgetLoaded;
                        this.serverStarter.SetBaseUrl(serverBaseUrl);
                    }
                };
            this.view.ProxyModel.WidgetLoaded += widgetLoaded;
        }

        /// <summary>
        /// Load widget.
        /// </summary>
        /// <param name="widgetPath">The widget path.</param>
        public void LoadWidget(string widgetPath)
        {
            Dictionary<string, object> properties;
            Dictionary<string, object[]> commands;
            string securityLevel;

            // index.html is preferred, and index.htm is tried only when it is absent.
            string filePath = Path.Combine(widgetPath, "index.html");
            if (!File.Exists(filePath))
            {
                filePath = Path.Combine(widgetPath, "index.htm");
            }

            if (!Directory.Exists(widgetPath) || !File.Exists(filePath))
            {
                throw new ArgumentException("Widget path not existed or no \"index\" file under widget path.", "widgetPath");
            }

            // Clears values queued for a previously loaded widget so they are not pushed into this
            // one. latestProperties is kept.
            this.ResetEnvironment();

            // Blocks the caller until the plug-in lookup on the thread pool completes.
            Task.Run(() =>
            {
                this.widgetPlugin = WidgetPluginsHelper.GetWidgetPlugin(widgetPath, this.widgetConfig);
            }).Wait();

            Uri fileUrl = new Uri(filePath);
            Dictionary<string, string> propTypes;
            Dictionary<string, Dictionary<string, string>> propDescription;
            // Besides the outputs, this assigns this.widgetConfig when the .wjson file parses. The
            // lookup below and SetWidgetUseSdk read it.
            this.GetWidgetInfo(widgetPath, out properties, out commands, out propTypes, out propDescription, out securityLevel);

            // With IsInitUsingNewThread set, the work runs on a pool thread and the caller waits.
            // Otherwise it runs on the calling thread.
            if (this.IsInitUsingNewThread)
            {
                Task.Run(() =>
                {
                    this.widgetPlugin = WidgetPluginsHelper.GetWidgetPlugin(widgetPath, this.widgetConfig);
                }).Wait();
            }
            else
            {
                this.widgetPlugin = WidgetPluginsHelper.GetWidgetPlugin(widgetPath, this.widgetConfig);
            }

            if (this.CanExecute && this.widgetConfig != null)
            {
                // Must precede Init, which starts navigation.
                this.view.ProxyModel.SetWidgetUseSdk(this.widgetConfig.UseSDK);
            }

            // Init.
            if (this.IsInitUsingNewThread)
            {
                Task.Run(() =>
                {
                    this.Init(fileUrl.AbsoluteUri, properties, commands, securityLevel);
                }).Wait();
            }
            else
            {
                this.Init(fileUrl.AbsoluteUri, properties, commands, securityLevel);
            }

            // Set once navigation has been started, not when the page reports ready.
            // StartMobileAccessServerAndSetUrl checks it.
            this.isWidgetLoaded = true;

            // For certain editors - Microstorm.
            try
            {
                if (this.widgetPlugin != null)
                {
                    this.widgetPlugin.Initialize(this.view.ProxyModel.BrowserProxy, this.view);
                    this.widgetPlugin.RegisterReloadHelper(() =>
                    {
                        // In certain scenario, editor like Microstorm will reload widget. In this scenario, properties in html will be reset, we need set the properties back to latest status.
                        // So here we store latest properties, which used for reload widget.
                        Dictionary<string, object> latestPropertiesForReload = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
                        // The snapshot is taken under statusLock. Only names from the config are
                        // returned, each with its latest value or else its default. For example,
                        // config {A:"1", B:"2"} with latest A="5" gives {A:"5", B:"2"}. A widget without a
                        // config file has no properties, so the snapshot stays empty.
                        lock (this.statusLock)
                        {
                            foreach (string propertyName in (properties ?? new Dictionary<string, object>()).Keys)
                            {
                                if (this.latestProperties.ContainsKey(propertyName))
                                {
                                    latestPropertiesForReload.Add(propertyName, this.latestProperties[propertyName]);
                                }
                                else
                                {
                                    latestPropertiesForReload.Add(propertyName, properties[propertyName]);
                                }
                            }
                        }

                        return latestPropertiesForReload;
                    }, 
                    () => { return commands; },
                    () => { return securityLevel; },
                    filePath,
                    this.widgetConfig != null && this.widgetConfig.UseSDK);
                }
            }
            catch (Exception ex)
            {
                // A plug-in failure is only traced, and the widget stays loaded.
                Logger.LogTrace("Execute WidgetPlugin.Initialize() failed. Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Shutdown widget wrapper.
        /// </summary>
        public void Shutdown()
        {
            // Only the first effective call sets isShutdown and shuts the proxy model down. Later
            // calls see CanExecute as false.
            if (this.CanExecute)
            {
                lock (this.statusLock)
                {
                    this.isShutdown = true;
                }

                this.view.ProxyModel.Shutdown();
            }
        }

        /// <summary>
        /// Set property value in async mode.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="value">The property value.</param>
        /// <returns>The task.</returns>
        public async Task SetPropertyValueAsync(string name, string value)
        {
            // Null values are ignored, as are calls made after Shutdown or Dispose.
            if (value == null || !this.CanExecute)
            {
                return;
            }

            bool hasChange = false;
            // Lock order is pendingPropertiesLock, then statusLock. SetPendingProperties takes
            // them in the same order (statusLock through CanExecute), so keep it to avoid
            // deadlock.
            lock (this.pendingPropertiesLock)
            {
                lock (this.statusLock)
                {
                    // Before the widget is ready, the value is only queued, and the last value for
                    // a name wins.
                    if (!this.isInitialized)
                    {
                        // Add properties into list before widget ready, and set them when init widget.
                        if (this.pendingProperties.ContainsKey(name))
                        {
                            this.pendingProperties[name] = value;
                        }
                        else
                        {
                            this.pendingProperties.Add(name, value);
                        }
                    }
                    else
                    {
                        // Update value is changed.
                        if (!this.latestProperties.ContainsKey(name) || this.latestProperties[name] != value)
                        {
                            // Only a value that differs from the recorded one (ordinal string
                            // compare) is pushed. Setting the same value again is skipped.
                            hasChange = true;
                        }

                        if (this.pendingProperties.ContainsKey(name))
                        {
                            // Once the widget is ready, a direct set replaces any queued value, so
                            // the queued one is dropped.
                            this.pendingProperties.Remove(name);
                        }
                    }
                }

                // Updated in both states, so values queued before the widget was ready are
                // recorded here as well.
                if (this.latestProperties.ContainsKey(name))
                {
                    this.latestProperties[name] = value;
                }
                else
                {
                    this.latestProperties.Add(name, value);
                }
            }

            // Set property value to widget HTML.
            if (hasChange)
            {
                // The push is marshalled to the UI thread. CanExecute is checked again there
                // because a shutdown can happen in between.
                await this.view.ProxyModel.ExecuteOnUiThreadAsync(
                async (_) =>
                {
                    if (!this.CanExecute)
                    {
                        return;
                    }

                    await this.ExecSetPropertyValueAsync(name, value);
                }, null);
            }
        }

        /// <summary>
        /// Notify widget is ready.
        /// </summary>
        /// <param name="sender">The Object.</param>
        /// <param name="e">The args.</param>
        protected void OnNotifyIsReady(object sender, EventArgs e)
        {
            // A before hook that throws before assigning cancelEvent leaves it false, so the event
            // still fires.
            bool cancelEvent = false;
            try
            {
                if (this.widgetPlugin != null)
                {
                    this.widgetPlugin.OnBeforeWidgetNotifyIsReady(sender, e, out cancelEvent);
                }
            }
            catch (Exception ex)
            {
                Logger.LogTrace("Execute WidgetPlugin.OnBeforeWidgetNotifyIsReady() failed. Message: " + ex.Message);
            }

            if (!cancelEvent && this.WidgetReady != null)
            {
                // WidgetReady is raised on a pool thread and not awaited, so the after hook can
                // run before subscribers finish.
                Task.Run(() =>
                {
                    this.WidgetReady.Invoke(this, new EventArgs());
                });
            }

            try
            {
                if (this.widgetPlugin != null)
                {
                    this.widgetPlugin.OnAfterWidgetNotifyIsReady(sender, e);
                }
            }
            catch (Exception ex)
            {
                Logger.LogTrace("Execute WidgetPlugin.OnAfterWidgetNotifyIsReady() failed. Message: " + ex.Message);
            }
        }

        /// <summary>
        /// On property changed.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The value.</param>
        protected void OnPropertyChanged(string propertyName, object value)
        {
            // Defaults to the incoming value if there is no plug-in or the hook fails.
            object actualValue = value;
            bool cancelEvent = false;
            try
            {
                if (this.widgetPlugin != null)
                {
                    this.widgetPlugin.OnBeforeWidgetPropertyChanged(propertyName, value, out actualValue, out cancelEvent);
                }
            }
            catch (Exception ex)
            {
                Logger.LogTrace("Execute WidgetPlugin.OnBeforeWidgetPropertyChanged() failed. Message: " + ex.Message);
            }

            if (!cancelEvent && this.PropertyChanged != null)
            {
                // A null replacement from the hook falls back to the original value.
                this.PropertyChanged(propertyName, actualValue ?? value);
            }

            try
            {
                if (this.widgetPlugin != null)
                {
                    // The after hook receives both the original value and the value that was
                    // passed on.
                    this.widgetPlugin.OnAfterWidgetPropertyChanged(propertyName, value, actualValue);
                }
            }
            catch (Exception ex)
            {
                Logger.LogTrace("Execute WidgetPlugin.OnAfterWidgetPropertyChanged() failed. Message: " + ex.Message);
            }
        }

        /// <summary>
        /// On execute event command.
        /// </summary>
        /// <param name="eventName">The event name.</param>
        /// <param name="args">The args.</param>
        protected void OnExecuteEventCommand(string eventName, object args)
        {
            bool cancelEvent = false;
            try
            {
                if (this.widgetPlugin != null)
                {
                    this.widgetPlugin.OnBeforeWidgetExecuteEventCommand(eventName, args, out cancelEvent);
                }
            }
            catch (Exception ex)
            {
                Logger.LogTrace("Execute WidgetPlugin.OnBeforeWidgetExecuteEventCommand() failed. Message: " + ex.Message);
            }

            // Raised synchronously on the thread that raised the proxy model event.
            if (!cancelEvent && this.EventCommandExecuted != null)
            {
                this.EventCommandExecuted(eventName, args);
            }

            try
            {
                if (this.widgetPlugin != null)
                {
                    this.widgetPlugin.OnAfterWidgetExecuteEventCommand(eventName, args);
                }
            }
            catch (Exception ex)
            {
                Logger.LogTrace("Execute WidgetPlugin.OnAfterWidgetExecuteEventCommand() failed. Message: " + ex.Message);
            }
        }

        /// <summary>
        /// On apply auto size.
        /// </summary>
        /// <param name="left">The left position.</param>
        /// <param name="top">The top position.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        protected void OnApplyAutoSize(double left, double top, double width, double height)
        {
            bool cancelEvent = false;
            try
            {
                if (this.widgetPlugin != null)
                {
                    this.widgetPlugin.OnBeforeWidgetApplyAutoSize(left, top, width, height, out cancelEvent);
                }
            }
            catch (Exception ex)
            {
                Logger.LogTrace("Execute WidgetPlugin.OnBeforeWidgetApplyAutoSize() failed. Message: " + ex.Message);
            }

            // Same before and after pattern as the other notifications. A cancelled event skips
            // subscribers but still runs the after hook.
            if (!cancelEvent && this.AutoSizeApplied != null)
            {
                this.AutoSizeApplied(left, top, width, height);
            }

            try
            {
                if (this.widgetPlugin != null)
                {
                    this.widgetPlugin.OnAfterWidgetApplyAutoSize(left, top, width, height);
                }
            }
            catch (Exception ex)
            {
                Logger.LogTrace("Execute WidgetPlugin.OnAfterWidgetApplyAutoSize() failed. Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Reset environment.
        /// </summary>
        private void ResetEnvironment()
        {
            // Memory may not release when another widget Load(), so clear status to make sure.
            lock (this.statusLock)
            {
                // Makes SetPropertyValueAsync queue again until the new widget is ready.
                this.isInitialized = false;
            }

            lock (this.pendingPropertiesLock)
            {
                this.pendingProperties.Clear();
            }
        }

        /// <summary>
        /// Init widget.
        /// </summary>
        /// <param name="widgetHomeUrl">The widget home Url.</param>
        /// <param name="properties">The widget properties.</param>
        /// <param name="commands">The widget supported event commands.</param>
        /// <param name="securityLevel">The security level.</param>
        private void Init(string widgetHomeUrl, Dictionary<string, object> properties = null, Dictionary<string, object[]> commands = null, string securityLevel = null)
        {
            if (!this.CanExecute)
            {
                return;
            }

            EventHandler<EventArgs> widgetReady = null;
            // The handler is subscribed before NavigateTo so an early ready signal is not missed.
            // It unsubscribes itself, so registration runs once per navigation.
            widgetReady = (_, __) =>
                {
                    if (this.CanExecute)
                    {
                        this.view.ProxyModel.WidgetReady -= widgetReady;
                        // Registration comes before the ready notification, so WidgetReady
                        // subscribers see the properties and commands already registered and the
                        // pending values being pushed.
                        this.RegisterInformation(properties, commands, securityLevel);
                        this.OnNotifyIsReady(this, new EventArgs());
                    }
                };
            this.view.ProxyModel.WidgetReady += widgetReady;
            this.view.ProxyModel.NavigateTo(widgetHomeUrl);
        }

        /// <summary>
        /// Register some information, and related events.
        /// </summary>
        /// <param name="properties">The widget properties.</param>
        /// <param name="commands">The widget supported event commands.</param>
        /// <param name="securityLevel">The security level.</param>
        private void RegisterInformation(Dictionary<string, object> properties = null, Dictionary<string, object[]> commands = null, string securityLevel = null)
        {
            // Blocks until the UI-thread work finishes.
            this.view.ProxyModel.ExecuteOnUiThreadAsync(obj =>
            {
                if (!this.CanExecute)
                {
                    return;
                }

                this.view.ProxyModel.RegisterPropertiesAndCommands(properties: properties, commands: commands, securityLevel: securityLevel);

                lock (this.statusLock)
                {
                    // From here on, SetPropertyValueAsync pushes values directly instead of
                    // queueing them.
                    this.isInitialized = true;
                }

                // Set pending properties, and add event handlers.
                this.SetPendingProperties();
            }, null).Wait();
        }

        /// <summary>
        /// Get widget properties and commands info from wjson file.
        /// </summary>
        /// <param name="widgetContainerPath">The widget container path.</param>
        /// <param name="properties">The widget properties.</param>
        /// <param name="commands">The widget commands.</param>
        /// <param name="propTypes">The property types.</param>
        /// <param name="propDescription">The property description.</param>
        /// <param name="securityLevel">The security level.</param>
        public void GetWidgetInfo(string widgetContainerPath, out Dictionary<string, object> properties,
            out Dictionary<string, object[]> commands, out Dictionary<string, string> propTypes, out Dictionary<string, Dictionary<string, string>> propDescription, out string securityLevel)
        {
            properties = null;
            commands = null;
            propTypes = null;
            propDescription = null;
            // Used when there is no .wjson file or it fails to read. It covers levels 0 to 5, all
            // enabled, in single-quoted form. The string built below uses double quotes.
            securityLevel = "{'0': 1, '1': 1, '2': 1, '3': 1, '4': 1, '5': 1}";

            // Get all wjson files, there can be one wjson file only.
            DirectoryInfo folder = new DirectoryInfo(widgetContainerPath);
            // Only files[0] is read, and any other .wjson files are ignored.
            FileInfo[] files = folder.GetFiles("*.wjson");
            if (files == null || files.Length == 0)
            {
                return;
            }

            WidgetConfig config = null;
            try
            {
                // Get properties and commands.
                string json = File.ReadAllText(files[0].FullName);
                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
                {
                    DataContractJsonSerializerSettings settings = new DataContractJsonSerializerSettings();
                    // Lets JSON objects map directly onto dictionaries instead of key/value
                    // arrays.
                    settings.UseSimpleDictionaryFormat = true;
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(WidgetConfig), settings);
                    config = (WidgetConfig)serializer.ReadObject(ms);
                    // A missing security level means levels 0 to 5 are all enabled.
                    if (config.SecurityLevel == null)
                    {
                        // For upgrade from lower version, config.SecurityLevel may be null.
                        config.SecurityLevel = new Dictionary<int, bool>();
                        config.SecurityLevel.Add(0, true);
                        config.SecurityLevel.Add(1, true);
                        config.SecurityLevel.Add(2, true);
                        config.SecurityLevel.Add(3, true);
                        config.SecurityLevel.Add(4, true);
                        config.SecurityLevel.Add(5, true);
                    }

                    // Assign to the class level usage.
                    this.widgetConfig = config;
                }
            }
            catch (Exception ex)
            {
                // On a read or parse failure, the outputs keep their defaults and
                // this.widgetConfig keeps whatever it held before.
                Logger.LogError("Read widget config file failed. Message: " + ex.Message);
                return;
            }

            // ReadObject can return null, for example when the file's JSON is null.
            if (config == null)
            {
                return;
            }

            // Set properties and commands info.
            if (config.Properties != null && config.Properties.Count > 0)
            {
                properties = new Dictionary<string, object>();
                propTypes = new Dictionary<string, string>();
                propDescription = new Dictionary<string, Dictionary<string, string>>();
                foreach (var prop in config.Properties)
                {
                    WidgetProperty widgetProp = prop.Value;

                    // Null or empty defaults become empty strings.
                    string valueStr = !string.IsNullOrEmpty(widgetProp.Value) ? widgetProp.Value : string.Empty;
                    properties.Add(prop.Key, valueStr);

                    if (widgetProp.Type != null)
                    {
                        // A present but empty type stays empty. Only a missing type becomes
                        // "String".
                        string typeStr = !string.IsNullOrEmpty(widgetProp.Type) ? widgetProp.Type : string.Empty;
                        propTypes.Add(prop.Key, typeStr);
                    }
                    else
                    {
                        // Handle config without type.
                        propTypes.Add(prop.Key, "String");
                    }

                    // The description list is stored as read and may be null.
                    propDescription.Add(prop.Key, widgetProp.DescriptionList);
                }
            }

            // Set event commands. RepeatCountBeforeBackOff will dynamic changed accroding to individual event.
            if (config.Events != null && config.Events.Count > 0)
            {
                commands = new Dictionary<string, object[]>();
                foreach (string commandName in config.Events.Keys)
                {
                    // Only event names are taken from the config. Every event starts with the pair
                    // {0, false}.
                    commands.Add(commandName, new object[] { 0, false });
                }
            }

            // Set security level.
            if (config.SecurityLevel != null && config.SecurityLevel.Count > 0)
            {
                // Built by hand in dictionary order. For example, {0:true, 1:false} gives
                // {"0":1,"1":0}.
                securityLevel = "{";
                bool isFirst = true;
                foreach (int level in config.SecurityLevel.Keys)
                {
                    if (!isFirst)
                    {
                        securityLevel += ",";
                    }
                    else
                    {
                        isFirst = false;
                    }

                    securityLevel += "\"" + level + "\"" + ":" + (config.SecurityLevel[level] ? 1 : 0);
                }

                securityLevel += "}";
            }
        }

        /// <summary>
        /// Set pending properties, and add event handlers.
        /// </summary>
        private void SetPendingProperties()
        {
            if (!this.CanExecute)
            {
                return;
            }

            // Blocks until every queued push has been started, not finished.
            this.view.ProxyModel.ExecuteOnUiThreadAsync(_ =>
            {
                lock (this.pendingPropertiesLock)
                {
                    if (!this.CanExecute)
                    {
                        return;
                    }

                    foreach (string propertyName in this.pendingProperties.Keys)
                    {
                        // Each push is started without awaiting. ContinueWith only observes the
                        // task's result.
                        this.ExecSetPropertyValueAsync(propertyName, this.pendingProperties[propertyName]).ContinueWith(task => task.Status);
                    }
                    
                    // DO NOT clear pending properties here, but after SetPropertyValueAsync() called.
                }
            }, null).Wait();
        }

        /// <summary>
        /// The execute set property value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns>The task after set property.</returns>
        private async Task ExecSetPropertyValueAsync(string name, string value)
        {
            if (!this.CanExecute)
            {
                return;
            }

            string actualValue = value;
            bool cancelEvent = false;
            try
            {
                if (this.widgetPlugin != null)
                {
                    // The hook may replace the value. Its cancelEvent output is not read below.
                    this.widgetPlugin.OnBeforeSetPropertyValue(name, value, out actualValue, out cancelEvent);
                }
            }
            catch (Exception ex)
            {
                Logger.LogTrace("Execute WidgetPlugin.OnBeforeSetPropertyValue() failed. Message: " + ex.Message);
            }

            // Keep origin if actualValue is null.
            actualValue = actualValue ?? value;

            // Set origin or replaced value to widget.
            await this.view.ProxyModel.ExecSetPropertyValueAsync(name, actualValue);

            try
            {
                if (this.widgetPlugin != null)
                {
                    // The after hook receives the original value and the value that was sent.
                    this.widgetPlugin.OnAfterSetPropertyValue(name, value, actualValue);
                }
            }
            catch (Exception ex)
            {
                Logger.LogTrace("Execute WidgetPlugin.OnAfterSetPropertyValue() failed. Message: " + ex.Message);
            }
        }
    }
}
