using System.Collections.Generic;

namespace ElleLix.Client.ViewApp
{
    /// <summary>
    /// The running view application and the services it offers by name. The last one created is
    /// the Application.
    /// </summary>
    public class ViewApplication
    {
        private readonly Dictionary<string, object> services = new Dictionary<string, object>();

        public ViewApplication()
        {
            Application = this;
        }

        public static ViewApplication Application { get; private set; }

        /// <summary>
        /// Offers <paramref name="service"/> under <paramref name="serviceName"/>.
        /// </summary>
        public void AddService(string serviceName, object service)
        {
            this.services[serviceName] = service;
        }

        /// <summary>
        /// The service offered under <paramref name="serviceName"/>, or null.
        /// </summary>
        public object GetService(string serviceName)
        {
            object service;
            this.services.TryGetValue(serviceName, out service);
            return service;
        }
    }
}
