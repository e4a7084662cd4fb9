// Stand-in for the view application (the host program) as its parts see it: the running application and the
// services it hands out, by type (or by the full name of the type), and its showing of a display in a pane.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using ElleLix.Visualization.Client.Application;
using ElleLix.Visualization.Client.Application.View;

namespace ElleLix.Client.ViewApp
{
    public class ViewApplication : App
    {
        private readonly IServiceProvider services;
        private readonly Dictionary<Type, object> offered = new Dictionary<Type, object>();
        private CompositionContainer plugIns;

        public ViewApplication() : this(null)
        {
        }

        public ViewApplication(IServiceProvider services)
        {
            this.services = services;
        }

        /// <summary>
        /// The running view application.
        /// </summary>
        public static new ViewApplication Application => App.Application as ViewApplication;

        /// <summary>
        /// Offers a service under its type, replacing one offered before.
        /// </summary>
        public void AddService(Type serviceType, object service)
        {
            this.offered[serviceType] = service;
        }

        /// <summary>
        /// The service offered under the type, else the host's; null when there is none.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return this.offered.TryGetValue(serviceType, out object service) ? service : this.services?.GetService(serviceType);
        }

        /// <summary>
        /// The service offered under the type of that full name; null when there is none.
        /// </summary>
        public object GetService(string serviceName)
        {
            foreach (KeyValuePair<Type, object> service in this.offered)
            {
                if (service.Key.FullName == serviceName)
                {
                    return service.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Shows the display in the pane, then hands both to the hierarchy navigation services that the plug-ins
        /// beside the application export.
        /// </summary>
        public void ShowDisplay(Display display, ContentPaneBase pane)
        {
            pane.Content = display.FrameworkElement;
            if (this.plugIns == null)
            {
                string folder = Path.GetDirectoryName(typeof(ViewApplication).Assembly.Location);
                this.plugIns = new CompositionContainer(new DirectoryCatalog(folder, "ElleLix.Visualization.Services.*.dll"));
            }

            foreach (IHierarchyNavigation navigation in this.plugIns.GetExportedValues<IHierarchyNavigation>())
            {
                navigation.OnDisplayShown(display, pane);
            }
        }
    }
}
