using ElleLix.Visualization.Graphics.ModelProxyLibrary.Models;

namespace ElleLix.Visualization.Graphics.ModelProxyLibrary
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Remoting;
    using System.Security.Policy;

    /// <summary>
    /// The ServiceFactoryAppDomainProxy used by ServiceFactory for create and dispose model proxy services in different AppDomain.
    /// </summary>
    public class ServiceFactoryAppDomainProxy : MarshalByRefObject
    {
        /// <summary>
        /// Creates model proxy service.
        /// </summary>
        /// <param name="type">The model proxy type.</param>
        /// <returns>The model proxy service instance.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool CreateProxyServiceByType(ModelTypes type)
        {
            // Only a bool crosses the domain boundary, so the service object stays inside the
            // service domain.
            return ServiceFactoryImplement.CreateProxyServiceByType(type) != null;
        }

        /// <summary>
        /// Rmove model proxy service.
        /// </summary>
        /// <param name="type">The model proxy type.</param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void RemoveProxyServiceByType(ModelTypes type)
        {
            ServiceFactoryImplement.RemoveProxyServiceByType(type);
        }

        /// <summary>
        /// Add assembly resolve path for assembly resolve handler.
        /// </summary>
        /// <param name="path">The assembly resolve path.</param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void AddResolvePath(string path)
        {
            ServiceFactoryImplement.AddResolvePath(path);
        }

        /// <summary>
        /// Creates model proxy service by type id.
        /// </summary>
        /// <param name="id">The model proxy type id.</param>
        /// <returns>A flag indicates whether the service is created.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool CreateProxyServiceByTypeId(int id)
        {
            return ServiceFactoryImplement.CreateProxyServiceByTypeId(id) != null;
        }

        /// <summary>
        /// Remove model proxy service by type id.
        /// </summary>
        /// <param name="id">The model proxy type id.</param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void RemoveProxyServiceByTypeId(int id)
        {
            ServiceFactoryImplement.RemoveProxyServiceByTypeId(id);
        }
    }

    /// <summary>
    /// ServiceFactory class responsible to create or delete ModelProxyService for Model
    /// </summary>
    public static class ServiceFactory
    {
        /// <summary>
        /// flag for whether running under other AppDomain
        /// </summary>
        private static bool isRunningUnderNewAppDomain = false;

        /// <summary>
        /// App domain instance holder.
        /// </summary>
        private static AppDomain serviceAppDomain;

        /// <summary>
        /// Model proxy service domain proxy.
        /// </summary>
        private static ServiceFactoryAppDomainProxy serviceDomainProxy;

        /// <summary>
        /// Gets or sets a value indicating whether services will running under new app domain.
        /// </summary>
        public static bool IsRunningUnderNewAppDomain
        {
            get
            {
                return isRunningUnderNewAppDomain;
            }

            set
            {
                // A domain is created only on the first switch from false to true while none
                // exists; setting back to false keeps the domain but routes calls locally.
                if (isRunningUnderNewAppDomain == false && value == true && serviceDomainProxy == null)
                {
                    CreateNewAppDomain();
                }

                isRunningUnderNewAppDomain = value;
            }
        }

        /// <summary>
        /// Create new service app domain.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "No choice")]
        internal static void CreateNewAppDomain()
        {
            // The new domain uses this assembly's folder as base path, so the proxy type loads
            // from the same place.
            serviceAppDomain = AppDomain.CreateDomain("ServiceFactoryAppDomain", null, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), string.Empty, false);

            ResolveEventHandler resolveHandler = new ResolveEventHandler(FactoryBase.ResolveAssembly);
            serviceAppDomain.AssemblyResolve += resolveHandler;

            EventHandler domainUnload = null;
            // Unloading the child domain when this domain unloads or the process exits stops its
            // services together with it.
            domainUnload = (_, __) => 
            {
                // Handlers are removed first so the unload runs only once even if both events
                // fire.
                AppDomain.CurrentDomain.DomainUnload -= domainUnload;
                AppDomain.CurrentDomain.ProcessExit -= domainUnload;
                serviceAppDomain.AssemblyResolve -= resolveHandler;
                AppDomain.Unload(serviceAppDomain);
            };
            
            AppDomain.CurrentDomain.DomainUnload += domainUnload;
            AppDomain.CurrentDomain.ProcessExit += domainUnload;

            // CreateInstanceAndUnwrap returns a remoting proxy; every call through it runs in the
            // service domain.
            serviceDomainProxy = (ServiceFactoryAppDomainProxy)serviceAppDomain.CreateInstanceAndUnwrap(typeof(ServiceFactoryAppDomainProxy).Assembly.FullName, typeof(ServiceFactoryAppDomainProxy).FullName);
        }

        /// <summary>
        /// Create Proxy Service instance according to WinMonitor configuration
        /// </summary>
        /// <param name="type">The model proxy type.</param>
        /// <returns>The model proxy service instance.</returns>
        public static object CreateProxyServiceByType(ModelTypes type)
        {
            if (isRunningUnderNewAppDomain && serviceDomainProxy != null)
            {
                if (serviceDomainProxy.CreateProxyServiceByType(type))
                {
                    // The service lives in the other domain, so a placeholder object signals
                    // success; callers must not use it as the service.
                    return new object();
                }

                return null;
            }

            return ServiceFactoryImplement.CreateProxyServiceByType(type);
        }

        /// <summary>
        /// Remove Proxy Service according to WinMonitor configuration
        /// </summary>
        /// <param name="type">The model proxy type.</param>
        public static void RemoveProxyServiceByType(ModelTypes type)
        {
            if (isRunningUnderNewAppDomain && serviceDomainProxy != null)
            {
                serviceDomainProxy.RemoveProxyServiceByType(type);
                return;
            }

            ServiceFactoryImplement.RemoveProxyServiceByType(type);
        }

        /// <summary>
        /// Add assembly resolve path for assembly resolve handler.
        /// </summary>
        /// <param name="path">The assembly resolve path.</param>
        public static void AddResolvePath(string path)
        {
            if (isRunningUnderNewAppDomain && serviceDomainProxy != null)
            {
                serviceDomainProxy.AddResolvePath(path);
                return;
            }

            ServiceFactoryImplement.AddResolvePath(path);
        }

        /// <summary>
        /// Creates proxy service instance by type id.
        /// </summary>
        /// <param name="id">the model proxy type id.</param>
        /// <returns>created instance.</returns>
        public static object CreateProxyServiceByTypeId(int id)
        {
            if (isRunningUnderNewAppDomain && serviceDomainProxy != null)
            {
                if (serviceDomainProxy.CreateProxyServiceByTypeId(id))
                {
                    return new object();
                }

                return null;
            }

            return ServiceFactoryImplement.CreateProxyServiceByTypeId(id);
        }

        /// <summary>
        /// Removes proxy service instance by type id.
        /// </summary>
        /// <param name="id">the model proxy type id.</param>
        public static void RemoveProxyServiceByTypeId(int id)
        {
            if (isRunningUnderNewAppDomain && serviceDomainProxy != null)
            {
                serviceDomainProxy.RemoveProxyServiceByTypeId(id);
                return;
            }

            ServiceFactoryImplement.RemoveProxyServiceByTypeId(id);
        }

        /// <summary>
        /// Create all proxy services
        /// </summary>
        /// <returns>True - if proxy service created, False - fail to create proxy service</returns>
        public static bool CreateProxyServices()
        {
            bool isSuccess = true;
            // ModelTypes.Unknown is skipped. A type that throws or returns null clears isSuccess.
            foreach (ModelTypes type in Enum.GetValues(typeof(ModelTypes)))
            {
                if (type == ModelTypes.Unknown)
                {
                    continue;
                }

                try
                {
                    // &= keeps going after a failure, so every type gets a try and the result is
                    // false if any returned null.
                    isSuccess &= CreateProxyServiceByType(type) != null;
                }
                catch
                {
                    isSuccess = false;
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Remove all proxy services
        /// </summary>
        public static void RemoveProxyServices()
        {
            foreach (ModelTypes type in Enum.GetValues(typeof(ModelTypes)))
            {
                if (type == ModelTypes.Unknown)
                {
                    continue;
                }

                try
                {
                    // Each removal is tried by itself; an exception for one type does not stop
                    // removal of the rest.
                    RemoveProxyServiceByType(type);
                }
                catch
                {
                }
            }
        }
    }
}
