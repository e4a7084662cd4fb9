// Stand-in for the view application host's application object: the running App, whose services are the ones the host hands in.
using System;
using ElleLix.Visualization.Client.Application.View;

namespace ElleLix.Client.ViewApp
{
    public class ViewApplication : App
    {
        private readonly IServiceProvider services;

        /// <summary>
        /// Creates the running application with the host's services.
        /// </summary>
        public ViewApplication(IServiceProvider services)
        {
            this.services = services;
        }

        /// <summary>
        /// The host's service of the type; null when the host has none.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return this.services?.GetService(serviceType);
        }
    }
}
