using System;
using System.Collections.Generic;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The editor's services, by the type they are asked for under.
    /// </summary>
    public class EditorServiceProvider : IServiceProvider
    {
        private Dictionary<Type, object> m_services = new Dictionary<Type, object>();

        public void AddService(Type serviceType, object service)
        {
            m_services[serviceType] = service;
        }

        public object GetService(Type serviceType)
        {
            object service;
            return m_services.TryGetValue(serviceType, out service) ? service : null;
        }
    }
}
