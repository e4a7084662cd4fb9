namespace ElleLix.Visualization.Graphics.ModelProxyLibrary.Models
{
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading;
    using ElleLix.Diagnostics;
    using ElleLix.Visualization.Graphics.MAContractsLib;
    using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;
    using ElleLix.Visualization.Graphics.MAContractsLib.Helper;

    /// <summary>
    /// Alarm control view model service provide state for alarm control view model.
    /// </summary>
    public class AlarmControlViewModelService : ModelProxyService<IAlarmControlViewModel>
    {
        /// <summary>
        /// Thread synchronization context for Graphics thread and services threads.
        /// </summary>
        private ThreadSynchronizationContext threadContext;

        /// <summary>
        /// Graphics host Thread Synchronization Context instance.
        /// </summary>
        private SynchronizationContext uiContext;

        /// <summary>
        /// Graphics host Thread instance.
        /// </summary>
        private Thread uiThread;

        /// <summary>
        /// Initializes a new instance of the AlarmControlViewModelService class.
        /// </summary>
        /// <param name="isSupportCallback">A flag to indicates whether service supports call back.</param>
        /// <param name="uiContext">Graphics host Thread Synchronization Context instance.</param>
        /// <param name="uiThread">Graphics host Thread instance.</param>
        public AlarmControlViewModelService(bool isSupportCallback, SynchronizationContext uiContext, Thread uiThread)
            : base(isSupportCallback)
        {
            // The context and thread are passed in from the host-owning instance so every session
            // model runs on the same graphics thread.
            this.uiContext = uiContext;
            this.uiThread = uiThread;

            // The current thread here is the WCF thread that created the session instance; a null
            // uiThread would throw at this line.
            Logger.LogTrace(() => "[AlarmControlViewModelService] WCF thread id: " + Thread.CurrentThread.ManagedThreadId + ", UI thread id: " + this.uiThread.ManagedThreadId);
        }

        /// <summary>
        /// Initializes a new instance of the AlarmControlViewModelService class
        /// </summary>
        /// <param name="binding">The service binding instance.</param>
        /// <param name="address">The service end point address.</param>
        /// <param name="isSupportCallback">A flag to indicates whether service supports call back.</param>
        /// <param name="isCreateNewSynchronizationContext">A flag determine whether create new Thread Synchronization Context instance.</param>
        public AlarmControlViewModelService(Binding binding, EndpointAddress address, bool isSupportCallback, bool isCreateNewSynchronizationContext)
            : base(binding, address, isSupportCallback)
        {
            // A private ThreadSynchronizationContext owns its own thread, so session calls are
            // marshalled there and not to the caller's context.
            if (isCreateNewSynchronizationContext)
            {
                // if the SynchronizationContext.Current != null, the WCF host will choice it. To avoid this situation, it is necessary that create temp SynchronizationContext instance.
                this.threadContext = new ThreadSynchronizationContext(
                    (ex, info) => Logger.LogTrace(() => "[AlarmControlViewModelService] Execute method: " + info.Callback.Method.Name + " caught exception: " + ex.Message, ex));
                // The private context becomes the one handed to every session instance through
                // OnServiceHostCreateServiceInstance.
                this.uiContext = this.threadContext;
                this.uiThread = this.threadContext.SyncThread;
            }
            else
            {
                // SynchronizationContext.Current may be null here, and that null is passed on to
                // every model created later.
                this.uiContext = SynchronizationContext.Current;
                this.uiThread = Thread.CurrentThread;
            }
        }

        /// <summary>
        /// Dispose inner resource.
        /// </summary>
        protected override void DisposeManaged()
        {
            // Only the host-owning instance created threadContext; session instances get a null
            // one and skip this.
            if (this.threadContext != null)
            {
                try
                {
                    // Exceptions from disposing the sync context are swallowed so base disposal
                    // and host shutdown still run.
                    this.threadContext.Dispose();
                }
                catch
                {
                }

                this.threadContext = null;
            }

            base.DisposeManaged();
        }

        /// <summary>
        /// Executes when need create service instance.
        /// </summary>
        /// <param name="args">The constructor parameters.</param>
        /// <returns>The service instance.</returns>
        protected override object OnServiceHostCreateServiceInstance(params object[] args)
        {
            // Each WCF session gets a new service sharing this instance's uiContext and uiThread,
            // not a new synchronization context.
            return new AlarmControlViewModelService(this.IsSupportCallback, this.uiContext, this.uiThread);
        }

        /// <summary>
        /// Executes when need create model instance.
        /// </summary>
        /// <param name="parameters">The constructor parameters.</param>
        /// <returns>The model instance.</returns>
        protected override IAlarmControlViewModel OnCreateModelInstance(params object[] parameters)
        {
            // The model is built on the shared graphics thread and context, so its events may come
            // from that thread and not the WCF one.
            var instance = ContractHelper.CreateInstance<IAlarmControlViewModel>(this.uiContext, this.uiThread);
            // These subscriptions must match the removals in OnBeforeDispose, or disposed models
            // would keep pushing to a closed client.
            instance.AlarmCollectionChanged += this.OnInstanceAlarmCollectionChanged;
            instance.PropertyChanged += this.OnInstancePropertyChanged;
            return instance;
        }

        /// <summary>
        /// Executes before model instance disposed.
        /// </summary>
        /// <param name="modelId">The model id.</param>
        /// <param name="model">The model instance.</param>
        protected override void OnBeforeDispose(string modelId, IAlarmControlViewModel model)
        {
            // Unsubscribing before disposal keeps change events raised during teardown from
            // reaching a dead callback channel.
            model.AlarmCollectionChanged -= this.OnInstanceAlarmCollectionChanged;
            model.PropertyChanged -= this.OnInstancePropertyChanged;
        }

        /// <summary>
        /// Executes when method call request processed by model proxy service.
        /// </summary>
        /// <param name="model">The model instance.</param>
        /// <param name="methodName">The method name.</param>
        /// <param name="parameters">The method call parameters.</param>
        /// <returns>The method return value.</returns>
        protected override object OnInvokeMethod(IAlarmControlViewModel model, string methodName, params object[] parameters)
        {
            return Invoke(model, methodName, parameters);
        }

        /// <summary>
        /// Executes when property set request processed by model proxy service.
        /// </summary>
        /// <param name="model">The model instance.</param>
        /// <param name="propertyName">The property name.</param>
        /// <param name="propertyValue">The property value.</param>
        protected override void OnSetPropertyValue(IAlarmControlViewModel model, string propertyName, object propertyValue)
        {
            SetPropertyValue(model, propertyName, propertyValue);
        }

        /// <summary>
        /// Executes when model instance property changed and should broadcasts to client side.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event argument.</param>
        private void OnInstancePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events from senders of other types are ignored and nothing is pushed.
            IAlarmControlViewModel model = sender as IAlarmControlViewModel;
            if (model != null)
            {
                // The value is read again on each change, and unknown names push null after a
                // warning.
                var value = GetPropertyValue(model, e.PropertyName);
                this.OnPushPropertyChange(model, e.PropertyName, value);
            }
        }

        /// <summary>
        /// Executes when model instance alarm related collection changed and should broadcasts to client side.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event argument.</param>
        private void OnInstanceAlarmCollectionChanged(object sender, CollectionChangedEventArgs<AlarmModelData> e)
        {
            IAlarmControlViewModel model = sender as IAlarmControlViewModel;
            if (model != null)
            {
                // Only the changed items are sent, under the fixed event name the client uses to
                // match the event.
                this.OnPushEventChange(model, "AlarmCollectionChanged", e.ChangedItems);
            }
        }

        /// <summary>
        /// Get model instance's property value.
        /// </summary>
        /// <param name="model">Model instance.</param>
        /// <param name="propertyName">The property name.</param>
        /// <returns>Property value.</returns>
        private static object GetPropertyValue(IAlarmControlViewModel model, string propertyName)
        {
            // Names are matched case-insensitively through ToUpperInvariant; a null property name
            // throws here.
            switch (propertyName.ToUpperInvariant())
            {
                case "QUERY":
                    return model.Query;
                case "CLIENTMODE":
                    return model.ClientMode;
                case "ISRETAINHIDDEN":
                    return model.IsRetainHidden;
                case "MINPRIORITY":
                    return model.MinPriority;
                case "MAXPRIORITY":
                    return model.MaxPriority;
                case "FILTER":
                    return model.Filter;
                case "LOCALEID":
                    return model.LocaleId;
                default:
                    // Properties not listed are not sent with their real value; the client
                    // receives null for them.
                    Logger.LogWarning(() => "[AlarmControlViewModelService] Property: " + propertyName + " changed from server side does not supported.");
                    return null;
            }
        }

        /// <summary>
        /// Set model instance's property value.
        /// </summary>
        /// <param name="model">Model instance.</param>
        /// <param name="propertyName">The property name.</param>
        /// <param name="value">The property value need set.</param>
        internal static void SetPropertyValue(IAlarmControlViewModel model, string propertyName, object value)
        {
            // Writing goes through the shared selector extension, unlike reading, which is limited
            // to the switch above.
            ServicesSelectorsExtensions.SetPropertyValue(model, propertyName, value);
        }

        /// <summary>
        /// Invoke model instance's method.
        /// </summary>
        /// <param name="model">Model instance.</param>
        /// <param name="methodName">The method name.</param>
        /// <param name="parameters">The method parameters.</param>
        /// <returns>The method returned value.</returns>
        internal static object Invoke(IAlarmControlViewModel model, string methodName, params object[] parameters)
        {
            // A null methodName throws here; unknown names return null, which the caller can tell
            // apart from a failed check's false.
            switch (methodName.ToUpperInvariant())
            {
                case "INITIALIZESETTINGS":
                    // The cast that follows throws if the first argument is not InitialConfig; the
                    // count check does not test the type.
                    if (!CheckParameters(methodName, parameters, 1))
                    {
                        return false;
                    }

                    model.InitializeSettings((InitialConfig)parameters[0]);

                    return true;
                case "ACKSELECTEDALARMS":
                    // Six arguments are needed, and the first must be a string array; the other
                    // five are passed through as string or null.
                    if (!CheckParameters(methodName, parameters, 6, p => p != null && p.Length > 0 && p[0] is string[]))
                    {
                        return false;
                    }

                    // The as-casts turn wrong-typed trailing arguments into null and do not throw.
                    model.AckSelectedAlarms(parameters[0] as string[], parameters[1] as string, parameters[2] as string, parameters[3] as string, parameters[4] as string, parameters[5] as string);

                    return true;
                default:
                    Logger.LogWarning(() => "[AlarmControlViewModelService] Method: " + methodName + " triggered from client side does not supported.");
                    return null;
            }
        }

        /// <summary>
        /// Check parameters for method invoke.
        /// </summary>
        /// <param name="methodName">The method name.</param>
        /// <param name="parameters">The method parameters.</param>
        /// <param name="parametersCount">The required parameters length.</param>
        /// <param name="checkParameterMethod">The cusotmized method for parameters checking.</param>
        /// <returns>A flag indicates whether parameters check passed.</returns>
        private static bool CheckParameters(string methodName, object[] parameters, int parametersCount, Func<object[], bool> checkParameterMethod = null)
        {
            // A null array and one that is too short both return false, and the reason goes to the
            // log.
            if (parameters == null)
            {
                Logger.LogWarning(() => "[AlarmControlViewModelService] Method: " + methodName + " parameters is null.");
                return false;
            }

            // Extra arguments past parametersCount are allowed and ignored.
            if (parameters.Length < parametersCount)
            {
                Logger.LogWarning(() => "[AlarmControlViewModelService] Method: " + methodName + " parameters expected count is " + parametersCount + " but actual count is " + parameters.Length + ".");
                return false;
            }

            if (checkParameterMethod != null)
            {
                try
                {
                    if (!checkParameterMethod.Invoke(parameters))
                    {
                        Logger.LogWarning(() => "[AlarmControlViewModelService] Method: " + methodName + " parameters customized checking failed.");
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // The custom check runs inside try, so a check that throws counts as failed
                    // and is not passed to the client.
                    Action exceptionHandler = () =>
                        {
                            Logger.LogWarning(() => "[AlarmControlViewModelService] Method: " + methodName + " parameters customized checking failed. Message: " + ex.Message);
                            Logger.LogTrace(() => ex.StackTrace, ex);
                        };

                    exceptionHandler();
                    return false;
                }
            }

            return true;
        }
    }
}
