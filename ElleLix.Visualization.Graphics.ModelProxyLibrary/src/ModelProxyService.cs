#define CODE_ANALYSIS

namespace ElleLix.Visualization.Graphics.ModelProxyLibrary
{
    using ElleLix.Diagnostics;
    using ElleLix.Visualization.Graphics.MAContractsLib;
    using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;
    using ElleLix.Visualization.Graphics.MAContractsLib.Helper;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading;

    /// <summary>
    /// ModelProxyService is response for a Model's registration, creation and comunication between GR client and Server.
    /// Responbility:
    ///     1. Create and configure WCF service host
    ///     2. Create and manage Model instance for each GR client
    ///     3. Consume WCF channel callback and pass to Model instance. Then Model call IPushChanges methods to send commands back to GR client.
    /// </summary>
    /// <typeparam name="T">Model Type</typeparam>
    public class ModelProxyService<T> : ModelProxyServiceBase<T>, IModelProxy
        where T : IDisposable
    {
        /// <summary>
        /// Service service Interval.
        /// </summary>
        private const int RestartInterval = 10000;

        /// <summary>
        /// WCF binding object of service host.
        /// </summary>
        private Binding channelBinding;

        /// <summary>
        /// WCF address object of service host.
        /// </summary>
        private EndpointAddress channelAddress;

        /// <summary>
        /// WCF service host object.
        /// </summary>
        private ServiceHost host;

        /// <summary>
        /// Whether the service is started.
        /// </summary>
        private bool isHostStarted;

        /// <summary>
        /// The timer to check and open service if is closed.
        /// </summary>
        private Timer timer;

        /// <summary>
        /// Object for ensure thread safe when edit service host.
        /// </summary>
        private object hostLock = new object();

        /// <summary>
        /// Object for ensure thread safe when process timer callback.
        /// </summary>
        private object timerLock = new object();

        /// <summary>
        /// Initializes a new instance of the ModelProxyService class.
        /// </summary>
        /// <param name="isSupportCallback">flag for whether this service supports callback.</param>
        protected ModelProxyService(bool isSupportCallback)
            : base(isSupportCallback)
        {
            // 5. Create IModelProxyCallback and created T instance
            this.UpdateServiceCreatedInstance();
        }

        /// <summary>
        /// Initializes a new instance of the ModelProxyService class.
        /// </summary>
        /// <param name="binding">WCF binding object of service host.</param>
        /// <param name="address">WCF address object of service host.</param>
        /// <param name="isSupportCallback">flag for whether this service supports callback</param>
        public ModelProxyService(Binding binding, EndpointAddress address, bool isSupportCallback)
            : base(isSupportCallback)
        {
            // Binding and address are kept so StartServiceHost and ChangeBindingAndAddress can
            // rebuild the host from them; neither is read until the host is started.
            this.channelBinding = binding;
            this.channelAddress = address;
            // Outside a WCF operation OperationContext.Current is null, so for this host-owning
            // instance the call returns without wiring a callback.
            this.UpdateServiceCreatedInstance();
        }

        /// <summary>
        /// Close service and dispose timer and sub objects.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "It is disposed in CloseChannel.")]
        protected override void DisposeManaged()
        {
            // The timer is stopped under timerLock so a TimerTick finishing concurrently sees a
            // null timer and does not re-arm it after disposal.
            lock (this.timerLock)
            {
                if (this.timer != null)
                {
                    // Change to Infinite before Dispose keeps a queued tick from being scheduled
                    // again while the timer is being released.
                    this.timer.Change(Timeout.Infinite, Timeout.Infinite);
                    this.timer.Dispose();
                    this.timer = null;
                }
            }

            // Base disposal runs before the host is aborted; CloseChannel takes hostLock, so it
            // waits for any StartServiceHost in progress.
            base.DisposeManaged();

            this.CloseChannel();
        }

        /// <summary>
        /// Creates Service host's creator method.
        /// </summary>
        /// <param name="args">The constructor arguments.</param>
        /// <returns>The instance of T.</returns>
        protected virtual object OnServiceHostCreateServiceInstance(params object[] args)
        {
            // left for sub class override.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Creates Service host's creator method's arguments.
        /// </summary>
        /// <returns>Arguments array.</returns>
        protected virtual object[] OnServiceHostGetServiceInstanceConstructorArguments()
        {
            // left for sub class override.
            return new object[0];
        }

        /// <summary>
        /// Start ServiceHost which works as WCF proxy server side. It will create instance of ModelProxyService class.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "It is disposed in CloseChannel.")]
        public void StartServiceHost()
        {
            try
            {
                lock (this.hostLock)
                {
                    // A second call while the host is open is a no-op, which is what lets
                    // TimerTick call this repeatedly.
                    if (this.isHostStarted)
                    {
                        return;
                    }

                    // 1. create service host and AddEndpoint
                    this.isHostStarted = false;

                    // A host left over from a failed start is aborted rather than closed, and the
                    // callback is cleared so the model does not push through a dead channel.
                    if (this.host != null)
                    {
                        try
                        {
                            this.host.Abort();
                            this.host = null;
                        }
                        catch (Exception ex)
                        {
                            ex.LogToSmc("StartServiceHost", false, true, false);
                        }

                        // The callback is cleared even when Abort throws, since the old host is
                        // being replaced either way.
                        this.OnSetCallbackInstance(null);
                    }

                    // The host is built on this.GetType(), so a subclass must override
                    // OnServiceHostCreateServiceInstance; the base version throws
                    // NotImplementedException.
                    this.host = new CustomizeInstanceServiceHost(this.GetType(), this.OnServiceHostCreateServiceInstance, this.OnServiceHostGetServiceInstanceConstructorArguments());
                    // Only the IModelProxy contract is exposed, at the URI of the current address;
                    // a null address throws here and ends in the retry timer.
                    this.host.AddServiceEndpoint(typeof(IModelProxy), this.channelBinding, this.channelAddress.Uri);

                    // An existing ServiceBehaviorAttribute is reused and edited in place; a second
                    // one added to Behaviors would make the host reject the description.
                    var behavior = this.host.Description.Behaviors.Find<ServiceBehaviorAttribute>();
                    ServiceBehaviorAttribute serviceBehavior = behavior ?? new ServiceBehaviorAttribute();

                    // 2. Create new instance for each session
                    serviceBehavior.InstanceContextMode = InstanceContextMode.PerSession;

                    // 3. AutomaticSessionShutdown for closes session when client exit gracefully.
                    serviceBehavior.AutomaticSessionShutdown = true;

                    // 4. ConcurrencyMode Multiple for allow multiple thread call in at the same time.
                    serviceBehavior.ConcurrencyMode = ConcurrencyMode.Multiple;

                    // 5. For data serialization
                    serviceBehavior.MaxItemsInObjectGraph = int.MaxValue;

                    // The behavior is added only when it was newly created, because the found one
                    // is already in the collection.
                    if (behavior == null)
                    {
                        this.host.Description.Behaviors.Add(serviceBehavior);
                    }

                    // 6. Open service host, which is server side
                    this.host.Open();
                    // isHostStarted is set only after Open succeeds, so a failed Open leaves the
                    // flag false and the next tick tries again.
                    this.isHostStarted = true;

                    // 7. don't need timer any more
                    lock (this.timerLock)
                    {
                        // After a successful open the retry timer is no longer needed; a tick
                        // already running sees the null timer and does not re-arm.
                        if (this.timer != null)
                        {
                            this.timer.Change(Timeout.Infinite, Timeout.Infinite);
                            this.timer.Dispose();
                            this.timer = null;
                        }
                    }

                    // The message is built in a lambda so the string is only formed when info
                    // logging is enabled.
                    Logger.LogInfo(() => "[ModelProxy-Service] New service is started. Model type: " + typeof(T).Name + ", Address: " + this.channelAddress.Uri.AbsoluteUri);
                }
            }
            catch (AddressAlreadyInUseException ex)
            {
                // An address in use is logged at a different level from other failures, but both
                // paths arm the same retry timer.
                ex.LogToSmc("StartServiceHost", false, false, false);

                // StartTimer creates a timer only when none exists, so repeated failures never
                // stack more than one timer.
                this.StartTimer();
            }
            catch (Exception ex)
            {
                // 8. Exceptions can't be process, log and start timer to restart servicehost later.
                ex.LogToSmc("StartServiceHost", false, true, false);
                // Exceptions are not rethrown; a caller cannot tell from this method whether the
                // host opened.
                this.StartTimer();
            }
        }

        /// <summary>
        /// Change binding and address when service is changed.
        /// </summary>
        /// <param name="binding">WCF binding object of service host.</param>
        /// <param name="address">WCF address object of service host.</param>
        public void ChangeBindingAndAddress(Binding binding, EndpointAddress address)
        {
            // Binding and address are swapped under hostLock so a concurrent StartServiceHost
            // never pairs the old binding with the new address.
            lock (this.hostLock)
            {
                this.channelBinding = binding;
                this.channelAddress = address;
            }

            // Closing first resets isHostStarted, otherwise StartServiceHost would return early
            // and the new address would not be used.
            this.CloseChannel();
            this.StartServiceHost();
        }

        /// <summary>
        /// Close service host
        /// </summary>
        private void CloseChannel()
        {
            // hostLock makes this a serial step with StartServiceHost, so a host is never
            // aborted half-way through being opened.
            lock (this.hostLock)
            {
                if (this.host != null)
                {
                    try
                    {
                        this.host.Abort();
                        // The host reference is cleared only when Abort succeeds; if Abort throws,
                        // the stale host stays until the next start replaces it.
                        this.host = null;

                        Logger.LogInfo(() => "[ModelProxy-Service] Service is stopped. Model type: " + typeof(T).Name + ", Address: " + this.channelAddress.Uri.AbsoluteUri);
                    }
                    catch
                    {
                    }
                }

                // The flag is reset even when there was no host, so a later StartServiceHost
                // always attempts a fresh open.
                this.isHostStarted = false;
            }
        }

        /// <summary>
        /// Start timer for service restart.
        /// </summary>
        private void StartTimer()
        {
            lock (this.timerLock)
            {
                if (this.timer == null)
                {
                    // One-shot timer with a period of Infinite; TimerTick re-arms it, so ticks
                    // never overlap. First retry comes after 10000 ms.
                    this.timer = new Timer(this.TimerTick, null, ModelProxyService<T>.RestartInterval, Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// Timer tick for service restart.
        /// </summary>
        /// <param name="state">The timer state.</param>
        private void TimerTick(object state)
        {
            // Wall-clock start time is recorded so the next delay can subtract the time spent
            // trying to open the host.
            var startTime = DateTime.Now;

            try
            {
                // 1. try to start servicehost again
                this.StartServiceHost();
            }
            catch (Exception ex)
            {
                // 2. log error and continue since we have to run timer again
                ex.LogToSmc("TimerTick", false, false, false);
            }
            finally
            {
                // Re-arming only while the timer is non-null stops the retry loop once a start
                // succeeded or the service was disposed.
                lock (this.timerLock)
                {
                    // 3. start timer again for check service host status, backgroud continue to retry ..
                    if (this.timer != null)
                    {
                        // 4. Try to consider calc cost time and kill execute cost
                        var interval = (int)Math.Max(ModelProxyService<T>.RestartInterval - DateTime.Now.Subtract(startTime).TotalMilliseconds, 1000.0);
                        // Example: a 2500 ms attempt gives 10000 - 2500 = 7500 ms; a 9800 ms
                        // attempt gives 200, raised to the 1000 ms floor.
                        this.timer.Change(interval, Timeout.Infinite);
                    }
                }
            }
        }

        /// <summary>
        /// Update service creator and WCF callback instance.
        /// </summary>
        private void UpdateServiceCreatedInstance()
        {
            // 1. Even, it should be null, but still should check.
            if (OperationContext.Current == null || OperationContext.Current.Channel == null)
            {
                // Without a current operation with a channel there is no session to bind, which is
                // the case for instances not created by WCF.
                return;
            }

            // 2. Get callback channel from current context
            IModelProxyCallback callback = OperationContext.Current.GetCallbackChannel<IModelProxyCallback>();
            // The channel is captured now because OperationContext.Current is thread-bound and is
            // gone when Closed or Faulted fire later.
            var channel = OperationContext.Current.Channel;

            // 3. log info for session
            Logger.LogInfo(() => "[ModelProxy-Service] Service Session of type: " + typeof(T).Name + " is opened. Session Id: " + channel.SessionId);

            // The handler is declared first and assigned after, so the lambda can refer to itself
            // when unsubscribing.
            EventHandler onClosed = null;
            onClosed = (_, __) =>
            {
                // Both subscriptions are removed first, so a channel that faults and then closes
                // disposes the session model only once.
                channel.Faulted -= onClosed;
                channel.Closed -= onClosed;

                // 4. log close info.
                Logger.LogInfo(() => "[ModelProxy-Service] Service Session of type: " + typeof(T).Name + " is closed. Session Id: " + channel.SessionId);

                // 5. releases any resources held by the current object.
                base.Dispose();
            };

            // 6. do releases after session is closed.
            channel.Closed += onClosed;
            // Faulted is handled as well as Closed because a client that drops without a graceful
            // close only faults the channel.
            channel.Faulted += onClosed;

            // 7. Set callback instance to services, and then T instanse can send message back to GR client.
            this.OnSetCallbackInstance(callback);
        }
    }
}
