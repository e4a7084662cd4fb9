/*
 * Creates, caches and removes one model proxy service per contract interface. Public entry points,
 * whether by enum, integer id or generic type, funnel into CheckAndCreateInstance. Under
 * servicesLock it returns the cached service, or builds one through the shared FactoryBase using
 * the ModelsMapping table, caches it and starts its host. Missing bindings and addresses fall back
 * to buffered net.tcp defaults on localhost, and named pipe equivalents are also exposed.
 * RemoveProxyService disposes a cached service and drops it, so the next request builds a fresh
 * one.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

using ElleLix.Visualization.Graphics.ModelProxyLibrary.Models;

using ElleLix.Visualization.Graphics.MAContractsLib;
using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;

namespace ElleLix.Visualization.Graphics.ModelProxyLibrary
{
    public static class ServiceFactoryImplement
    {
        /// <summary>
        /// create service by type.
        /// <exception cref="System.NotImplementedException">Throws when does not support this type.</exception>
        /// </summary>
        /// <param name="type">type of the service is supported: AlarmControlViewModel, SecurityProxyModel</param>
        /// <returns>if successfully found correct type, will return a service instance otherwise, will throw NotImplementedException() exception</returns>
        public static Object CreateProxyServiceByType(ModelTypes type)
        {
            switch (type)
            {
                case ModelTypes.AlarmControlViewModel:
                    return CreateProxyService<IAlarmControlViewModel>();
                case ModelTypes.SecurityProxyModel:
                    return CreateProxyService<ISecurityProxy>();

                // Unknown and any value outside the enum, such as one cast from an integer, land
                // here.
                default:
                    throw new NotImplementedException("Service type: " + type + " not registered.");
            }
        }

        /// <summary>
        /// Removes proxy service by the type enumeration
        /// </summary>
        /// <exception cref="System.NotImplementedException">Throws when trying to remove a service that is not implemented.</exception>
        /// <param name="type">type of the service is supported: AlarmControlViewModel, SecurityProxyModel</param>
        public static void RemoveProxyServiceByType(ModelTypes type)
        {
            switch (type)
            {
                case ModelTypes.AlarmControlViewModel:
                    RemoveProxyService<IAlarmControlViewModel>();
                    break;

                case ModelTypes.SecurityProxyModel:
                    RemoveProxyService<ISecurityProxy>();
                    break;

                default:
                    throw new NotImplementedException("Service type: " + type + " not registered.");
            }
        }

        /// <summary>
        /// Add a path for assemblies resolving
        /// </summary>
        /// <param name="path">The physical path for looking for assembilies</param>
        public static void AddResolvePath(string path)
        {
            FactoryBase.AddResolvePath(path);
        }

        /// <summary>
        /// Creates a model service. Prefer to call this routine from C#
        /// </summary>
        public static ModelProxyService<T> CreateProxyService<T>(Binding binding, EndpointAddress address)
            where T : IDisposable
        {
            // Binding and address only matter when no service for T is cached yet; a cached
            // service is returned as is.
            return CheckAndCreateInstance<T>(binding, address);
        }

        /// <summary>
        /// Creates a model service
        /// </summary>
        /// <returns>model service</returns>
        public static ModelProxyService<T> CreateProxyService<T>()
            where T : IDisposable
        {
            return CheckAndCreateInstance<T>();
        }

        /// <summary>
        /// Creates a model service
        /// </summary>
        /// <exception cref="System.NotImplementedException">Throws when service type is not implemented.</exception>
        /// <param name="id">int id representing model type</param>
        /// <returns>created proxy model service</returns>
        public static Object CreateProxyServiceByTypeId(int id)
        {
            try
            {
                // Any integer is cast without checking. For example, 0 maps to Unknown and 7 to an
                // undefined value, and both throw. Every exception, including one from starting a
                // service, is rethrown as NotImplementedException naming the id.
                return CreateProxyServiceByType((ModelTypes)id);
            }
            catch
            {
                // Default type does not check at above function
                throw new NotImplementedException("Service type id: " + id + " does not defined.");
            }
        }

        /// <summary>
        /// Disposes the cached service for T if present, and removes its entry even when the stored
        /// object is not a ModelProxyService&lt;T&gt;. An absent entry is a no-op.
        /// </summary>
        public static void RemoveProxyService<T>()
            where T : IDisposable
        {
            string strServiceName = typeof(T).Name;
            lock (servicesLock)
            {
                if (services.ContainsKey(strServiceName))
                {
                    var service = services[strServiceName] as ModelProxyService<T>;

                    if (service != null)
                    {
                        service.Dispose();
                    }

                    services.Remove(strServiceName);
                }
            }
        }

        public static void RemoveProxyServiceByTypeId(int id)
        {
            try
            {
                // Same id handling as CreateProxyServiceByTypeId: unknown ids and any removal
                // failure surface as NotImplementedException.
                RemoveProxyServiceByType((ModelTypes)id);
            }
            catch
            {
                // Default type does not check at above function
                throw new NotImplementedException("Service type id: " + id + " does not defined.");
            }
        }

        /// <summary>
        /// The whole check-create-cache sequence runs under servicesLock, so concurrent callers for
        /// the same T get one shared instance. ignoreCreating turns this into a pure lookup.
        /// </summary>
        static ModelProxyService<T> CheckAndCreateInstance<T>(Binding binding = null, EndpointAddress address = null, bool ignoreCreating = false)
            where T : IDisposable
        {
            var strServiceName = typeof(T).Name;

            lock (servicesLock)
            {
                if (services.ContainsKey(strServiceName))
                {
                    return (ModelProxyService<T>)services[strServiceName];
                }
                else if (ignoreCreating)
                {
                    return null;
                }

                // A null result, from an unmapped T or a failed construction, is not cached, so a
                // later call tries again.
                var ret = CreateInstance<T>(binding, address);

                if (ret != null)
                {
                    // Cached under the case-insensitive type name before its host is started.
                    services.Add(strServiceName, ret);
                    ret.StartServiceHost();
                    return ret;
                }

                return null;
            }
        }

        static ModelProxyService<T> CreateInstance<T>(Binding binding, EndpointAddress address)
            where T : IDisposable
        {
            // With defaultValue null, exceptions thrown while building are logged by FactoryBase
            // and surface here as null.
            return factory.Create(() =>
            {
                var typesMapping = ModelsMapping.GetMapping<T>();
                if (typesMapping != null)
                {
                    // Each missing argument is replaced independently, so a caller may supply only
                    // a binding or only an address.
                    return typesMapping.CreatingServiceFunc.Invoke(binding ?? GetDefaultBinding(), address ?? GetDefaultAddress(typeof(T)));
                }

                return null;
            }, null);
        }

        public static Binding GetDefaultBinding()
        {
            return GetDefaultNetTcpBinding();
        }

        public static EndpointAddress GetDefaultAddress(System.Reflection.MemberInfo type)
        {
            return GetDefaultNetTcpAddress(type);
        }

        public static Binding GetDefaultNamedPipeBinding()
        {
            // Transport security, with size limits raised to Int32.MaxValue and at most 300
            // connections. Open times out after 10 seconds and the rest after 30.
            return new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport)
            {
                MaxBufferPoolSize = Int32.MaxValue,
                MaxBufferSize = Int32.MaxValue,
                MaxReceivedMessageSize = Int32.MaxValue,
                MaxConnections = 300,
                CloseTimeout = TimeSpan.FromSeconds(30),
                OpenTimeout = TimeSpan.FromSeconds(10),
                ReceiveTimeout = TimeSpan.FromSeconds(30),
                SendTimeout = TimeSpan.FromSeconds(30)
            };
        }

        public static EndpointAddress GetDefaultNamedPipeAddress(System.Reflection.MemberInfo type)
        {
            // The address ends with the type name, with any dots removed, under a fixed local
            // ModelProxy base.
            return new EndpointAddress("net.pipe://localhost/ModelProxy/" + type.Name.Replace(".", string.Empty));
        }

        public static Binding GetDefaultNetTcpBinding()
        {
            // Buffered transfer with transport security; sends and receives may take 120 seconds,
            // open and close 30.
            return new NetTcpBinding(SecurityMode.Transport)
            {
                MaxBufferPoolSize = Int32.MaxValue,
                MaxBufferSize = Int32.MaxValue,
                MaxReceivedMessageSize = Int32.MaxValue,
                MaxConnections = 300,
                CloseTimeout = TimeSpan.FromSeconds(30),
                OpenTimeout = TimeSpan.FromSeconds(30),
                ReceiveTimeout = TimeSpan.FromSeconds(120),
                SendTimeout = TimeSpan.FromSeconds(120),
                TransferMode = TransferMode.Buffered
            };
        }

        public static EndpointAddress GetDefaultNetTcpAddress(System.Reflection.MemberInfo type)
        {
            // Same naming as the pipe address, on a fixed localhost TCP port.
            return new EndpointAddress("net.tcp://localhost:55701/ModelProxy/" + type.Name.Replace(".", string.Empty));
        }

        /// <summary>
        /// Shared factory that tracks each created service so all of them can be terminated and
        /// disposed together.
        /// </summary>
        private static FactoryBase factory = new FactoryBase();
        /// <summary>
        /// Keyed by the contract's simple type name, compared case-insensitively under the current
        /// culture, so two contracts with the same simple name share one slot.
        /// </summary>
        private static Dictionary<string, object> services = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
        private static object servicesLock = new object();


    }
}
