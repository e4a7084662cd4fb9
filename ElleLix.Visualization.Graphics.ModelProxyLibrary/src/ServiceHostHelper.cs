/*
 * Lets a WCF service host build its service objects through a supplied creator function and
 * argument array instead of a parameterless constructor. CustomizeInstanceServiceHost attaches a
 * CustomizeInstanceProviderBehavior to its description. When dispatch is applied, that behavior
 * installs itself as instance provider on each non-system endpoint. WCF then calls GetInstance for
 * new objects and ReleaseInstance to dispose them. TypesMapping pairs a contract with the function
 * that builds its model service.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace ElleLix.Visualization.Graphics.ModelProxyLibrary
{
    public class TypesMapping<T>
        where T : IDisposable
    {
        public string ModelType { get; private set; }
        public Func<Binding, EndpointAddress, ModelProxyService<T>> CreatingServiceFunc { get; private set; }

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public TypesMapping(Func<Binding, EndpointAddress, ModelProxyService<T>> creatingService)
        {
            // ModelType is always the simple name of T, which is what ModelsMapping.GetMapping
            // compares against.
            ModelType = typeof(T).Name;
            CreatingServiceFunc = creatingService;
        }
    }

    public class CustomizeInstanceServiceHost : ServiceHost
    {
        private object[] args;
        private Func<object[], object> creator;

        public CustomizeInstanceServiceHost(Type serviceType, Func<object[], object> creator, params object[] args)
            : this(serviceType, new Uri[0], creator, args)
        {

        }

        public CustomizeInstanceServiceHost(Type serviceType, Uri[] baseAddresses, Func<object[], object> creator, params object[] args)
            : base(serviceType, baseAddresses)
        {
            this.creator = creator;
            this.args = args;

            // Adding the behavior here, before opening, lets ApplyDispatchBehavior run when the
            // host opens.
            this.SetArguments(creator, args);
        }

        protected override void OnOpen(TimeSpan timeout)
        {
            // Reapplies the stored arguments just before the base open builds the dispatchers.
            this.SetArguments(creator, args);

            base.OnOpen(timeout);
        }

        /// <summary>
        /// Only the first call adds a behavior with this creator; later calls update the arguments
        /// but keep the original creator.
        /// </summary>
        public void SetArguments(Func<object[], object> creator, params object[] args)
        {
            this.args = args;

            CustomizeInstanceProviderBehavior behavior = this.Description.Behaviors.Find<CustomizeInstanceProviderBehavior>();
            if (behavior == null)
            {
                this.Description.Behaviors.Add(new CustomizeInstanceProviderBehavior(creator, args));
            }
            else
            {
                behavior.SetArguments(args);
            }
        }
    }

    public class CustomizeInstanceProviderBehavior : IInstanceProvider, IServiceBehavior
    {
        private object[] args;
        private readonly object argsLock = new object();
        private Func<object[], object> creator;

        public CustomizeInstanceProviderBehavior(Func<object[], object> creator, params object[] args)
        {
            this.creator = creator;
            // A null creator is rejected with ArgumentException.
            if (creator == null)
            {
                throw new ArgumentException("Creator does NOT contains constructor with parameter type: object[].", "creator");
            }

            this.args = args;
        }

        /// <summary>
        /// Reads and writes go through argsLock, so a SetArguments on another thread swaps the
        /// array atomically for the next GetInstance. The array is stored by reference, not copied.
        /// </summary>
        private object[] Args
        {
            get
            {
                lock (argsLock)
                {
                    return args;
                }
            }
            set
            {
                lock (argsLock)
                {
                    args = value;
                }
            }
        }

        public void SetArguments(params object[] args)
        {
            this.Args = args;
        }

        #region IInstanceProvider Members

        public object GetInstance(InstanceContext instanceContext)
        {
            return CreateInstance();
        }

        public object GetInstance(InstanceContext instanceContext, Message message)
        {
            return CreateInstance();
        }

        /// <summary>
        /// Service objects that implement IDisposable are disposed when WCF releases them; others
        /// are left alone.
        /// </summary>
        public void ReleaseInstance(InstanceContext instanceContext, object instance)
        {
            IDisposable disposable = instance as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        #endregion

        #region IServiceBehavior Members

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {

        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {

        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher cd in serviceHostBase.ChannelDispatchers)
            {
                foreach (var endpointDispatcher in cd.Endpoints)
                {
                    // System endpoints, such as metadata exchange, keep the default provider.
                    if (!endpointDispatcher.IsSystemEndpoint)
                    {
                        endpointDispatcher.DispatchRuntime.InstanceProvider = this;
                    }
                }
            }
        }

        #endregion

        private object CreateInstance()
        {
            // Every instance request calls creator with the arguments current at that moment.
            return creator.Invoke(this.Args);
        }
    }
}
