/*
 * Connects a widget page hosted in an embedded browser to native code through an IBrowserProxy.
 * Construction calls Init, which subscribes to the callback object's events. On the sync thread,
 * Init also registers native handlers and a loading-state handler. When a local or blank page
 * finishes loading, JavaScript glue is injected; it polls the page's widget proxy and calls back
 * once that proxy is ready. The ready call sets isWidgetReady, which gates every Exec method that
 * pushes property, command and security data into the page. UI-bound work goes through a
 * per-instance or static SynchronizationContext and thread, and the instance pair takes
 * precedence.
 */
using CustomWidgetSdkCore.Contracts;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace CustomWidgetLib
{

	public class CustomWidgetModel : IDisposable
	{
		#region Constants
		/// <summary>
		/// Names come in two forms. The window.cefCallback and window.cefSdkCallback paths reach
		/// methods on objects registered by name, while the cef_ names are global functions that
		/// the injected scripts call; on page load each cef_ name is aliased to the matching object
		/// method when that object was registered.
		/// </summary>
		private const string CallbackInstName = "cefCallback";
		private const string NotifyIsReadyMethodName = "window.cefCallback.notifyWidgetReady";
		private const string NotifyPropertyChangeMethodName = "window.cefCallback.notifyOnPropertyChanged";
		private const string ExecuteCommandMethodName = "window.cefCallback.executeCommand";
		private const string ApplyAutoSizeMethodName = "window.cefCallback.applyAutoSize";
		private const string ProxyNotifyIsReadyMethodName = "cef_notify_is_ready";
		private const string ProxyNotifyPropertyChangeMethodName = "cef_notify_on_property_change";
		private const string ProxyExecuteCommandMethodName = "cef_execute_command";
		private const string ProxyApplyAutoSizeMethodName = "cef_apply_auto_size";
		private const string CallbackSdkInstName = "cefSdkCallback";
		private const string SdkGetWidgetIdMethodName = "window.cefSdkCallback.sdkGetWidgetId";
		private const string SdkExecuteMethodName = "window.cefSdkCallback.sdkExecuteMethod";
		private const string SdkRegPropertyChangedMethodName = "window.cefSdkCallback.sdkRegPropertyChanged";
		private const string SdkWritePropertyValueMethodName = "window.cefSdkCallback.sdkWritePropertyValue";
		private const string ProxySdkGetWidgetId = "cef_sdk_get_widget_id";
		private const string ProxySdkExecuteMethod = "cef_sdk_execute_method";
		private const string ProxySdkRegPropertyChanged = "cef_sdk_reg_property_changed";
		private const string ProxySdkWritePropertyValue = "cef_sdk_write_property_value";
		#endregion

		#region Properties
		public event EventHandler<EventArgs> WidgetLoading;
		public event EventHandler<EventArgs> WidgetLoaded;
		public event EventHandler<EventArgs> WidgetReady;
		public event OnEventCommandExecutedHandler EventCommandExecuted;
		public event OnPropertyChangedHandler PropertyChanged;
		public event OnApplyAutoSizeHandler AutoSizeApplied;

		/// <summary>
		/// Set by Init only on a call that supplies both proxy and callback.
		/// </summary>
		private IBrowserProxy proxy = null;
		private IBrowserProxyCallback callback = null;
		private IWidgetSdkProxy sdkProxy = null;
		/// <summary>
		/// Becomes true when the page reports ready through OnNotifyIsReady and is cleared by each
		/// Init call; while it is false, every Exec method returns at once.
		/// </summary>
		private bool isWidgetReady = false;
		/// <summary>
		/// Set by Shutdown and never cleared, so later Exec calls do nothing.
		/// </summary>
		private bool isClosing = false;
		/// <summary>
		/// Once true, Init skips subscription and handler registration and only clears
		/// isWidgetReady.
		/// </summary>
		private bool isWidgetRegistered = false;
		/// <summary>
		/// Read by the SDK routing delegates; while it is false they return null without touching
		/// sdkProxy.
		/// </summary>
		private bool useSdk = false;
		/// <summary>
		/// Results of the by-name object registrations; the routing methods inject their JavaScript
		/// aliases only when the matching flag is true.
		/// </summary>
		private bool isCallBackRegistered = false;
		private bool isSdkCallbackRegistered = false;
		/// <summary>
		/// Per-instance sync pair; when it is null, the static pair below is used instead.
		/// </summary>
		private Thread uiThread = null;
		private SynchronizationContext uiContext = null;
		/// <summary>
		/// Shared by all instances and stored by SetGlobalUIContextAndThread.
		/// </summary>
		private static Thread globalUiThread = null;
		private static SynchronizationContext globalUiContext = null;
		#endregion

		#region Constructors
		public CustomWidgetModel(IBrowserProxy proxy, IBrowserProxyCallback callback, SynchronizationContext uiContext, Thread uiThread)
		{
			this.Init(proxy, callback, uiContext, uiThread);
		}

		/// <summary>
		/// With the flag set, the calling thread's context and thread become this instance's sync
		/// pair; otherwise both stay null and the static pair is used.
		/// </summary>
		public CustomWidgetModel(IBrowserProxy proxy, IBrowserProxyCallback callback, bool useCurrentThreadAsSyncThread)
		{
			SynchronizationContext uiContext = null;
			Thread uiThread = null;

			if (useCurrentThreadAsSyncThread)
			{
				GetUiContextAndThread(out uiContext, out uiThread);
			}

			this.Init(proxy, callback, uiContext, uiThread);
		}

		/// <summary>
		/// Same as passing false, so the static sync pair is used.
		/// </summary>
		public CustomWidgetModel(IBrowserProxy proxy, IBrowserProxyCallback callback)
			: this(proxy, callback, false)
		{
		}
		#endregion

		#region IDisposable Support

		private bool disposedValue = false;

		/// <summary>
		/// Disposes the SDK proxy at most once, whether reached from Dispose or from the finalizer,
		/// and then drops the reference.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposedValue)
			{
				if (this.sdkProxy != null)
				{
					this.sdkProxy.Dispose();
					this.sdkProxy = null;
				}
				disposedValue = true;
			}
		}

		~CustomWidgetModel()
		{
			this.Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Properties
		public IBrowserProxy BrowserProxy
		{
			get
			{
				return this.proxy;
			}
		}
		#endregion

		#region Publics Methods
		public void NavigateTo(string url)
		{
			this.proxy.NavigateTo(url);
		}

		/// <summary>
		/// The flag is set before the browser shuts down, so Exec calls made meanwhile are already
		/// no-ops.
		/// </summary>
		public void Shutdown()
		{
			this.isClosing = true;
			this.proxy.Shutdown();
		}

		/// <summary>
		/// The object is registered with the browser only until one registration succeeds; later
		/// calls just replace the field, which the routing delegates read on each invocation.
		/// </summary>
		public void SetWidgetSdkProxy(IWidgetSdkProxy sdkProxy)
		{
			this.sdkProxy = sdkProxy;
			if (!this.isSdkCallbackRegistered)
			{
				this.isSdkCallbackRegistered = this.proxy.RegisterCallbackObjectHandler<IWidgetSdkProxy>(CallbackSdkInstName, this.sdkProxy);
				// Injects the window.cef_sdk_ aliases, which happens only when the registration
				// above returned true.
				RegisterSdkCallbackRoutingMethods(false);
			}
		}

		public void SetWidgetUseSdk(bool useSdk)
		{
			this.useSdk = useSdk;
		}

		/// <summary>
		/// All Exec methods share this guard: nothing is sent before the page has reported ready,
		/// when there is no proxy, or after Shutdown, and the returned task completes at once.
		/// </summary>
		public async Task ExecNotifyWidgetIsLoadedAsync()
		{
			if (!this.isWidgetReady || this.proxy == null || this.isClosing)
			{
				return;
			}

			await this.ExecuteJavascriptNotifyWidgetIsLoadedAsync();
		}

		public async Task ExecNotifySecurityLevelIsChangedAsync(string securityLevelJson)
		{
			if (!this.isWidgetReady || this.proxy == null || this.isClosing)
			{
				return;
			}

			await this.ExecuteJavascriptNotifySecurityLevelIsChangedAsync(securityLevelJson);
		}

		public async Task ExecSetPropertyValueAsync(string name, string value)
		{
			if (!this.isWidgetReady || this.proxy == null || this.isClosing)
			{
				return;
			}

			await this.ExecuteJavascriptSetPropertyValueAsync(name, value);
		}

		public async Task ExecAddPropertyInfoAsync(string name, int security)
		{
			if (!this.isWidgetReady || this.proxy == null || this.isClosing)
			{
				return;
			}

			await this.ExecuteJavascriptAddPropertyInfoAsync(name, security);
		}

		public async Task ExecSetCommandInfo(string name, int security, bool disable)
		{
			if (!this.isWidgetReady || this.proxy == null || this.isClosing)
			{
				return;
			}

			await this.ExecuteJavascriptSetCommandInfo(name, security, disable);
		}
		#endregion

		#region Private and Protected Methods
		/// <summary>
		/// Handles the page's ready call. The flag is set first so Exec calls made by WidgetReady
		/// handlers pass their guard, and the handlers run on a pool thread so the browser callback
		/// returns without waiting for them.
		/// </summary>
		protected void OnNotifyIsReady(object sender, EventArgs e)
		{
			this.isWidgetReady = true;
			Task.Run(() =>
			{
				if (this.WidgetReady != null)
				{
					WidgetReady(this, new EventArgs());
				}
			});
		}

		protected void OnPropertyChanged(string propertyName, object value)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(propertyName, value);
			}
		}

		protected void OnExecuteEventCommand(string eventName, object args)
		{
			if (this.EventCommandExecuted != null)
			{
				this.EventCommandExecuted(eventName, args);
			}
		}

		protected void OnApplyAutoSize(double left, double top, double width, double height)
		{
			if (this.AutoSizeApplied != null)
			{
				this.AutoSizeApplied(left, top, width, height);
			}
		}

		/// <summary>
		/// Raises WidgetLoading or WidgetLoaded on the sync thread and ignores any exception a
		/// handler throws.
		/// </summary>
		private async void OnLoadingStateChange(LoadingState state, string url)
		{
			if (state == LoadingState.Loading)
			{
				await this.ExecuteOnUiThreadAsync((obj) =>
				{
					try
					{
						if (this.WidgetLoading != null)
						{
							this.WidgetLoading(this, new EventArgs());
						}
					}
					catch
					{
					}
				}, null);
			}
			else if (state == LoadingState.Loaded)
			{
				await this.ExecuteOnUiThreadAsync((obj) =>
				{
					try
					{
						if (this.WidgetLoaded != null)
						{
							this.WidgetLoaded(this, new EventArgs());
						}
					}
					catch
					{
					}

				if (String.IsNullOrEmpty(url) ||
					url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ||
					url.IndexOf(":\\") > 0)
				{
					this.ExecuteOnBrowserLoad();
				}
				}, null);
			}
		}

		/// <summary>
		/// First points the cef_ names at the registered objects' methods, then installs the
		/// page-side glue that calls those names.
		/// </summary>
		internal void ExecuteOnBrowserLoad()
		{
			RegisterCallbackRoutingMethods(false);
			RegisterSdkCallbackRoutingMethods(false);
			ExecuteJavascriptRegistration();
		}

		/// <summary>
		/// Stores the proxy, callback and sync pair and subscribes to the callback's events only on
		/// a call that has both proxy and callback. The registration block then runs on the sync
		/// thread and is waited on, so the handlers exist before the constructor returns.
		/// Exceptions from the registrations inside the try are swallowed, which leaves their flags
		/// false.
		/// </summary>
		internal void Init(IBrowserProxy proxy = null, IBrowserProxyCallback callback = null, SynchronizationContext uiContext = null, Thread uiThread = null)
		{
			this.isWidgetReady = false;

			if (!this.isWidgetRegistered && proxy != null && callback != null)
			{
				this.uiContext = uiContext;
				this.uiThread = uiThread;
				this.proxy = proxy;
				this.callback = callback;
				this.callback.WidgetReady += this.OnNotifyIsReady;
				this.callback.PropertyChanged += this.OnPropertyChanged;
				this.callback.EventCommandExecuted += this.OnExecuteEventCommand;
				this.callback.AutoSizeApplied += this.OnApplyAutoSize;
			}

			if (!this.isWidgetRegistered)
			{
				ExecuteOnUiThreadAsync((obj) =>
				{
					try
					{
						RegisterCallbackRoutingMethods(true);
						RegisterSdkCallbackRoutingMethods(true);
						this.isCallBackRegistered = this.proxy.RegisterCallbackHandler(CallbackInstName, this.callback);
						if (this.sdkProxy != null)
						{
							this.isSdkCallbackRegistered = this.proxy.RegisterCallbackObjectHandler(CallbackSdkInstName, this.sdkProxy);
						}
					}
					catch
					{
					}

					// Registered only when this call supplied both arguments, so the page's
					// loading states reach OnLoadingStateChange.
					if (proxy != null && callback != null)
					{
						this.proxy.RegisterLoadingStateChangeHandler(this.OnLoadingStateChange);
					}
				}, null).Wait();
			}

			// Registration counts as done only when both arguments were given; a call without them
			// leaves a later Init call free to register.
			if (proxy != null && callback != null)
			{
				this.isWidgetRegistered = true;
			}
		}

		/// <summary>
		/// Pushes state to the page in a fixed order, blocking on each step: the loaded notice, the
		/// security levels, each property with security 0, then each command. Every step is skipped
		/// while the page is not ready. Each command array holds an optional int security and an
		/// optional bool disable; for example [2, true] gives security 2 and disabled, while ["x"]
		/// falls back to 0 and enabled.
		/// </summary>
		internal void RegisterPropertiesAndCommands(System.Collections.Generic.Dictionary<string, object> properties = null, System.Collections.Generic.Dictionary<string, object[]> commands = null, string securityLevel = null)
		{
			this.ExecNotifyWidgetIsLoadedAsync().Wait();
			if (!String.IsNullOrEmpty(securityLevel))
			{
				this.ExecNotifySecurityLevelIsChangedAsync(securityLevel).Wait();
			}

			if (properties != null && properties.Count > 0)
			{
				foreach (var key in properties.Keys)
				{
					this.ExecAddPropertyInfoAsync(key, 0).Wait();
				}
			}

			if (commands != null && commands.Count > 0)
			{
				foreach (var key in commands.Keys)
				{
					var info = commands[key];
					var security = info.Length > 0 && info[0] is int ? (int)info[0] : 0;
					var disable = info.Length > 1 && info[1] is bool ? (bool)info[1] : false;
					this.ExecSetCommandInfo(key, security, disable).Wait();
				}
			}
		}

		/// <summary>
		/// With true, binds the cef_ global names straight to the callback's methods as native
		/// handlers. With false, injects a script that points those names at window.cefCallback's
		/// methods, and only when that object was registered.
		/// </summary>
		private void RegisterCallbackRoutingMethods(bool isRegisterCallback = true)
		{
			if (isRegisterCallback)
			{
				this.proxy.RegisterCallbackHandler(CustomWidgetModel.ProxyApplyAutoSizeMethodName, new Action<double, double, double, double>(this.callback.ApplyAutoSize));
				this.proxy.RegisterCallbackHandler(CustomWidgetModel.ProxyExecuteCommandMethodName, new Action<string, object>(this.callback.ExecuteCommand));
				this.proxy.RegisterCallbackHandler(CustomWidgetModel.ProxyNotifyIsReadyMethodName, new Action(this.callback.NotifyWidgetReady));
				this.proxy.RegisterCallbackHandler(CustomWidgetModel.ProxyNotifyPropertyChangeMethodName, new Action<object>(this.callback.NotifyOnPropertyChanged));
			}
			else if (this.isCallBackRegistered)
			{
				this.proxy.ExecuteJavascriptAsync(
					"window." + CustomWidgetModel.ProxyApplyAutoSizeMethodName + " = " + CustomWidgetModel.ApplyAutoSizeMethodName + ";" +
					"window." + CustomWidgetModel.ProxyExecuteCommandMethodName + " = " + CustomWidgetModel.ExecuteCommandMethodName + ";" +
					"window." + CustomWidgetModel.ProxyNotifyIsReadyMethodName + " = " + CustomWidgetModel.NotifyIsReadyMethodName + ";" +
					"window." + CustomWidgetModel.ProxyNotifyPropertyChangeMethodName + " = " + CustomWidgetModel.NotifyPropertyChangeMethodName + ";");
			}
		}

		/// <summary>
		/// Offers the same two modes for the SDK names. Each delegate reads sdkProxy and useSdk at
		/// call time and returns null when the proxy is missing or the SDK is off, so handlers
		/// registered before SetWidgetSdkProxy still reach a proxy set later.
		/// </summary>
		private void RegisterSdkCallbackRoutingMethods(bool isRegisterCallback = true)
		{
			if (isRegisterCallback)
			{
				Func<string> sdkGetWidgetId = delegate ()
				{
					if (this.sdkProxy != null && this.useSdk)
					{
						return this.sdkProxy.SdkGetWidgetId();
					}
					return null;
				};

				Func<string, string, string, string, object, string> sdkExecuteMethod = delegate (string category, string component, string action, string parametersJson, object callback)
				{
					if (this.sdkProxy != null && this.useSdk)
					{
						// The page's callback object is captured and invoked with the result
						// whenever the SDK proxy calls this delegate.
						return this.sdkProxy.SdkExecuteMethod(category, component, action, parametersJson, delegate (string result)
						{
							this.BrowserProxy.InvokeJsObjectCallback(callback, result);
						});
					}
					return null;
				};

				Func<string, object, string> sdkRegPropertyChanged = delegate (string propertyName, object callback)
				{
					if (this.sdkProxy != null && this.useSdk)
					{
						return this.sdkProxy.SdkRegPropertyChanged(propertyName, delegate (string newValue)
						{
							this.BrowserProxy.InvokeJsObjectCallback(callback, newValue);
						});
					}
					return null;
				};

				Func<string, string, string> sdkWritePropertyValue = delegate (string propertyName, string newValue)
				{
					if (this.sdkProxy != null && this.useSdk)
					{
						this.sdkProxy.SdkWritePropertyValue(propertyName, newValue);
						// An empty string marks a completed write, distinct from the null returned
						// when the SDK is not in use.
						return string.Empty;
					}
					return null;
				};

				this.proxy.RegisterCallbackHandler(CustomWidgetModel.ProxySdkGetWidgetId, sdkGetWidgetId);
				this.proxy.RegisterCallbackHandler(CustomWidgetModel.ProxySdkExecuteMethod, sdkExecuteMethod);
				this.proxy.RegisterCallbackHandler(CustomWidgetModel.ProxySdkRegPropertyChanged, sdkRegPropertyChanged);
				this.proxy.RegisterCallbackHandler(CustomWidgetModel.ProxySdkWritePropertyValue, sdkWritePropertyValue);
			}
			else if (this.isSdkCallbackRegistered)
			{
				this.proxy.ExecuteJavascriptAsync(
					"window." + CustomWidgetModel.ProxySdkGetWidgetId + " = " + CustomWidgetModel.SdkGetWidgetIdMethodName + ";" +
					"window." + CustomWidgetModel.ProxySdkExecuteMethod + " = " + CustomWidgetModel.SdkExecuteMethodName + ";" +
					"window." + CustomWidgetModel.ProxySdkRegPropertyChanged + " = " + CustomWidgetModel.SdkRegPropertyChangedMethodName + ";" +
					"window." + CustomWidgetModel.ProxySdkWritePropertyValue + " = " + CustomWidgetModel.SdkWritePropertyValueMethodName + ";");
			}
		}

		/// <summary>
		/// Installs the page-side glue. Order matters because the third script replaces
		/// host.widget, so every function attached to it must come after that script.
		/// </summary>
		private void ExecuteJavascriptRegistration()
		{
			this.proxy.ExecuteJavascriptAsync(@"if(RenmenoCustomWidget && RenmenoCustomWidget.proxy && RenmenoCustomWidget.proxy.host){ RenmenoCustomWidget.proxy.host.win = window; }");
			this.proxy.ExecuteJavascriptAsync(@"if(RenmenoCustomWidget && RenmenoCustomWidget.proxy && RenmenoCustomWidget.proxy.host){RenmenoCustomWidget.proxy.host.doc = document; }");
			this.proxy.ExecuteJavascriptAsync(@"if(RenmenoCustomWidget && RenmenoCustomWidget.proxy && RenmenoCustomWidget.proxy.host){RenmenoCustomWidget.proxy.host.widget = { executeCommand: null,applyAutoSize: null};}");
			this.proxy.ExecuteJavascriptAsync(@"RenmenoCustomWidget.proxy.host.isOnPremise = true;");

			this.ExecuteJavascriptSdkRegistration();

			// Polls every 5 ms until the page proxy reports ready, then calls cef_notify_is_ready
			// once and stops; the null check on the interval handle keeps a second registration on
			// the same page from starting another poll.
			this.proxy.ExecuteJavascriptAsync(
				@"if(RenmenoCustomWidget && RenmenoCustomWidget.proxy && RenmenoCustomWidget.proxy.host && window.cef_wrapper_interval_check == null){" +
					@"window.cef_wrapper_interval_check = setInterval(" +
									@"function(){" +
										@"if (RenmenoCustomWidget.proxy.ready)" +
										@" {" +
											@"cef_notify_is_ready();" +
											@"clearInterval(window.cef_wrapper_interval_check);" +
											@"window.cef_wrapper_interval_check = null;" +
										@"}" +
									@"}" +
									@", 5);" +
				@"}");

			// cef_check_is_authorized maps missing or non-numeric security to index 0, then
			// requires exactly 1 at that index. With levels [1,0,1], security 2 passes and
			// security 1 fails; with no levels, nothing passes.
			this.proxy.ExecuteJavascriptAsync(
				@"function cef_check_is_authorized(security){" +
				@"var index = null;" +
				@"if (!window.cef_security_levels)return false;" +
				@"if (security === null || typeof security === 'undefined'){" +
				@"index = 0;" +
			@"} else {" +
				@"index = parseInt((isNaN(security) === true ? 0 : security));" +
			@"}" +
			@"return window.cef_security_levels[index] === 1;" +
		@"}");

			// Listener attached per property by ExecuteJavascriptAddPropertyInfoAsync. Unknown or
			// unauthorized names only set lastStatus, while allowed changes go to native code as a
			// JSON string through cef_notify_on_property_change.
			this.proxy.ExecuteJavascriptAsync(
				@"function cef_parse_set_property_data(data){" +
				@"var propertyInfo = RenmenoCustomWidget.proxy.propertiesInfo[data.propName];" +
				@"if (typeof(propertyInfo) === 'undefined') {" +
					@"RenmenoCustomWidget.proxy.lastStatus.resultCode = RenmenoCustomWidget.proxy.enumStatus.INVALID_PROPERTY;" +
					@"RenmenoCustomWidget.proxy.lastStatus.message = RenmenoCustomWidget.proxy.statusMessages.invalidProperty;" +
					@"return;" +
				@"}" +
				@"RenmenoCustomWidget.proxy.lastStatus.resultCode = RenmenoCustomWidget.proxy.enumStatus.SUCCESS;" +
				@"RenmenoCustomWidget.proxy.lastStatus.message = RenmenoCustomWidget.proxy.statusMessages.success;" +
				@"if (cef_check_is_authorized(propertyInfo.security) === false) {" +
					@"RenmenoCustomWidget.proxy.lastStatus.resultCode = RenmenoCustomWidget.proxy.enumStatus.SECURITY_REQUIREMENT;" +
					@"RenmenoCustomWidget.proxy.lastStatus.message = RenmenoCustomWidget.proxy.statusMessages.securityRequirement;" +
					@"return;" +
				@"}" +
				@"cef_notify_on_property_change(JSON.stringify(data));" +
			@"}");

			// Commands are checked in order: known, then authorized, then enabled. A missing
			// disable entry counts as disabled, so only commands stored by
			// ExecuteJavascriptSetCommandInfo with disable 0 reach cef_execute_command.
			this.proxy.ExecuteJavascriptAsync(
				@"RenmenoCustomWidget.proxy.host.widget.executeCommand = function(commandName, args){" +
				@"var commandInfo;" +
				@"if(!window.cef_commands_info){" +
					@"window.cef_commands_info = {};" +
				@"}" +
				@"commandInfo = window.cef_commands_info[commandName];" +
				@"if (typeof(commandInfo) === 'undefined'){" +
					@"RenmenoCustomWidget.proxy.lastStatus.resultCode = RenmenoCustomWidget.proxy.enumStatus.INVALID_COMMAND;" +
					@"RenmenoCustomWidget.proxy.lastStatus.message = RenmenoCustomWidget.proxy.statusMessages.invalidCommand;" +
					@"return;" +
				@"}" +
				@"RenmenoCustomWidget.proxy.lastStatus.resultCode = RenmenoCustomWidget.proxy.enumStatus.SUCCESS;" +
				@"RenmenoCustomWidget.proxy.lastStatus.message = RenmenoCustomWidget.proxy.statusMessages.success;" +
				@"if (cef_check_is_authorized(commandInfo.security) === false) {" +
					@"RenmenoCustomWidget.proxy.lastStatus.resultCode = RenmenoCustomWidget.proxy.enumStatus.SECURITY_REQUIREMENT;" +
					@"RenmenoCustomWidget.proxy.lastStatus.message = RenmenoCustomWidget.proxy.statusMessages.securityRequirement;" +
					@"return;" +
				@"}" +
				@"if (typeof(commandInfo.disable) === 'undefined' || commandInfo.disable) {" +
					@"RenmenoCustomWidget.proxy.lastStatus.resultCode = RenmenoCustomWidget.proxy.enumStatus.ACTION_DISABLED;" +
					@"RenmenoCustomWidget.proxy.lastStatus.message = RenmenoCustomWidget.proxy.statusMessages.actionDisabled;" +
					@"return;" +
				@"}" +
				@"cef_execute_command(commandName, args);" +
			@"}");

			// The page is given fixed values: position 0,0, size 1024 by 768 and parent screen
			// 1920 by 1080.
			var widgetSizeScript = new StringBuilder();
			var left = 0;
			var top = 0;
			var width = 1024;
			var height = 768;
			var parentWidth = 1920;
			var parentHeight = 1080;
			widgetSizeScript.AppendLine(@"RenmenoCustomWidget.proxy.host.widget.getPosition = function(){return {'l': " + left + @",'t': " + top + @",}}");
			widgetSizeScript.AppendLine(@"RenmenoCustomWidget.proxy.host.widget.getSize = function(){return {'w': " + width + @",'h': " + height + @",}}");
			widgetSizeScript.AppendLine(@"RenmenoCustomWidget.proxy.host.widget.getParentScreenSize = function(){return {'w': " + parentWidth + @",'h': " + parentHeight + @",}}");
			this.proxy.ExecuteJavascriptAsync(widgetSizeScript.ToString());

			this.proxy.ExecuteJavascriptAsync(
				@"RenmenoCustomWidget.proxy.host.widget.applyAutoSize = function(left, top, width, height){" +
				@"cef_apply_auto_size(left, top, width, height);" +
			@"}");
		}

		/// <summary>
		/// Page-side wrappers for three SDK calls, each forwarding its arguments to the matching
		/// cef_sdk_ global and returning its result.
		/// </summary>
		private void ExecuteJavascriptSdkRegistration()
		{
			this.proxy.ExecuteJavascriptAsync(
				@"RenmenoCustomWidget.proxy.host.widget.sdkGetWidgetId = function(){" +
				@"return cef_sdk_get_widget_id();" +
			@"};" +
			"RenmenoCustomWidget.proxy.host.widget.sdkExecuteMethod = function(category, component, action, parameters, callback){" +
				@"return cef_sdk_execute_method(category, component, action, parameters, callback);" +
			@"};" +
			@"RenmenoCustomWidget.proxy.host.widget.sdkRegPropertyChanged = function(propertyName, callback){" +
				@"return cef_sdk_reg_property_changed(propertyName, callback);" +
			@"}");
		}

		private async Task ExecuteJavascriptNotifyWidgetIsLoadedAsync()
		{
			await this.proxy.ExecuteJavascriptAsync(
				@"if(RenmenoCustomWidget && RenmenoCustomWidget.proxy && RenmenoCustomWidget.proxy.host){" +
					@"if(RenmenoCustomWidget.proxy.ready){" +
						@"RenmenoCustomWidget.proxy.notifyHostIsPrepared();" +
					@"}" +
				@"}");
		}

		/// <summary>
		/// The JSON text is escaped into a single-quoted literal and parsed in the page, where it
		/// becomes the cef_security_levels table read by cef_check_is_authorized.
		/// </summary>
		private async Task ExecuteJavascriptNotifySecurityLevelIsChangedAsync(string securityLevelJson)
		{
			await this.proxy.ExecuteJavascriptAsync(
				@"if(RenmenoCustomWidget && RenmenoCustomWidget.proxy && RenmenoCustomWidget.proxy.host){" +
					@"window.cef_security_levels = JSON.parse('" + EscapeJsString(securityLevelJson) + @"');" +
					@"RenmenoCustomWidget.proxy.notifySecurityLevelsChanged(window.cef_security_levels);" +
				@"}");
		}

		private async Task ExecuteJavascriptSetPropertyValueAsync(string name, string value)
		{
			// Non-null values are percent-encoded and decoded by unescape in the page, so quotes
			// and line breaks in the value cannot end the literal; null becomes a JavaScript null.
			var valueScript = value == null ? "null" : "unescape('" + UrlEncode(value) + "')";
			await this.proxy.ExecuteJavascriptAsync(
				@"if(RenmenoCustomWidget && RenmenoCustomWidget.proxy && RenmenoCustomWidget.proxy.host){" +
					@"RenmenoCustomWidget.proxy.set({'propName':'" + EscapeJsString(name) + @"', 'value': " + valueScript + @"},{});" +
				@"}");
		}

		/// <summary>
		/// Records the property's security level and attaches cef_parse_set_property_data as the
		/// page proxy's listener for that name.
		/// </summary>
		private async Task ExecuteJavascriptAddPropertyInfoAsync(string name, int security)
		{
			await this.proxy.ExecuteJavascriptAsync(
				@"if(RenmenoCustomWidget && RenmenoCustomWidget.proxy && RenmenoCustomWidget.proxy.host){" +
					@"RenmenoCustomWidget.proxy.propertiesInfo['" + EscapeJsString(name) + @"'] = { 'security': " + security + @" };" +
					@"RenmenoCustomWidget.proxy.on('" + EscapeJsString(name) + @"', cef_parse_set_property_data);" +
				@"}");
		}

		/// <summary>
		/// disable is written as 1 or 0, so the page's truthiness check treats 0 as enabled; the
		/// table is created on first use.
		/// </summary>
		private async Task ExecuteJavascriptSetCommandInfo(string name, int security, bool disable)
		{
			await this.proxy.ExecuteJavascriptAsync(
				@"if(!window.cef_commands_info){" +
					@"window.cef_commands_info = {};" +
				@"};" +
				@"window.cef_commands_info['" + EscapeJsString(name) + @"'] = { 'security': " + security + @", 'disable': " + (disable ? 1 : 0) + @" };");
		}

		/// <summary>
		/// Backslashes are doubled first so the backslashes added for quotes and line breaks are
		/// not doubled again; for example it's becomes it\'s. A null result concatenated into a
		/// script gives an empty literal.
		/// </summary>
		private static string EscapeJsString(string source)
		{
			if (source == null)
				return null;

			return source.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		private static string UrlEncode(string source)
		{
			if (source == null)
				return null;

			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < source.Length; i++)
			{
				char c = source[i];

				// Handled before HttpUtility, which encodes a space as a plus that unescape would
				// leave unchanged.
				if (c == ' ')
				{
					stringBuilder.Append("%20");
				}
				else if (c <= '\u00FF')
				{
					stringBuilder.Append(HttpUtility.UrlEncode(new byte[] { (byte)c }));
				}
				else
				{
					stringBuilder.Append(String.Format(System.Globalization.CultureInfo.CurrentCulture, "\\u{0:X4}", (int)c));
				}
			}
			return stringBuilder.ToString();
		}

		#endregion

		#region Internal Methods
		/// <summary>
		/// True only once both static parts have been stored.
		/// </summary>
		internal static bool CheckGlobalUIContextAndThread()
		{
			return (globalUiThread != null && globalUiContext != null);
		}

		/// <summary>
		/// The first call stores the pair; later calls keep the pair already stored.
		/// </summary>
		internal static void SetGlobalUIContextAndThread()
		{
			if (globalUiContext == null)
			{
				GetUiContextAndThread(out globalUiContext, out globalUiThread);
			}
		}

		/// <summary>
		/// If either argument is null, both are replaced by the calling thread's context and
		/// thread.
		/// </summary>
		internal void SetUiContextAndThread(SynchronizationContext syncContext = null, Thread syncThread = null)
		{
			if (syncContext == null || syncThread == null)
			{
				GetUiContextAndThread(out syncContext, out syncThread);
			}

			this.uiContext = syncContext;
			this.uiThread = syncThread;
		}

		/// <summary>
		/// Runs inline when already on the sync thread, which is how the blocking Wait in Init
		/// avoids dispatch; otherwise the action is dispatched through Execute.
		/// </summary>
		internal async Task ExecuteOnUiThreadAsync(Action<object> action, object param = null)
		{
			var syncThread = this.uiThread ?? globalUiThread;
			if (Thread.CurrentThread == syncThread)
			{
				action(param);
			}
			else
			{
				await this.Execute<object>((state) =>
				{
					action(state);
					return null;
				}, null, param);
			}
		}

		/// <summary>
		/// Value-returning form of the method above; on the sync thread the function runs inline,
		/// otherwise Execute supplies its result.
		/// </summary>
		internal async Task<T> ExecuteOnUiThreadAsync<T>(Func<object, T> function, T defaultValue, object param = null)
		{
			var syncThread = this.uiThread ?? globalUiThread;
			if (Thread.CurrentThread == syncThread)
			{
				return function(param);
			}
			else
			{
				return await this.Execute<T>(function, defaultValue, param);
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Starts a pool task that blocks on Send until the context has run the function, then
		/// returns the value that run wrote; the instance context wins over the global one. With
		/// the base SynchronizationContext, Send runs the function on that pool thread itself.
		/// </summary>
		private Task<T> Execute<T>(Func<object, T> function, T defaultValue, object param = null)
		{
			var context = this.uiContext ?? globalUiContext;
			return Task.Factory.StartNew(() =>
			{
				var syncResult = defaultValue;
				context.Send((state) => { syncResult = function(state); }, param);
				return syncResult;
			});
		}

		/// <summary>
		/// Captures the calling thread's current context, falling back to the base context. Send
		/// called from the context's own thread runs synchronously, so the captured thread is the
		/// caller itself.
		/// </summary>
		private static void GetUiContextAndThread(out SynchronizationContext syncContext, out Thread syncThread)
		{
			syncContext = SynchronizationContext.Current ?? new SynchronizationContext();
			Thread syncThreadInternal = null;
			syncContext.Send((obj) => { syncThreadInternal = Thread.CurrentThread; }, null);
			syncThread = syncThreadInternal;
		}
		#endregion
	}
}
