// Stand-in for the view application (the host program) as its extensions see it: the services it hands out, by type.
using System;
using System.Collections.Generic;

namespace ElleLix.Client.ViewApp
{
    public class ViewApplication
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        /// <summary>
        /// Offers a service under its type, replacing one offered before.
        /// </summary>
        public void AddService(Type serviceType, object service)
        {
            this.services[serviceType] = service;
        }

        /// <summary>
        /// The service offered under the type; null when there is none.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return this.services.TryGetValue(serviceType, out object service) ? service : null;
        }
    }
}
