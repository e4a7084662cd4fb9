// Stand-in for the IDE services, which are not part of this repository: the services a hosting program offers graphics.
namespace GalaxyProxy
{
    using System;
    using System.Collections.Generic;
    using ElleLix.Visualization.GraphicLibraryInternal;

    /// <summary>
    /// The services of a hosting program, by the service type they were added under.
    /// </summary>
    public class GalaxyServices : IaaServices
    {
        private readonly Dictionary<Type, object> m_services = new Dictionary<Type, object>();

        public void Add(Type serviceType, object service)
        {
            m_services[serviceType] = service;
        }

        public object this[Type serviceType]
        {
            get { return GetService(serviceType); }
        }

        public object GetService(Type serviceType)
        {
            object service;
            return m_services.TryGetValue(serviceType, out service) ? service : null;
        }
    }
}
