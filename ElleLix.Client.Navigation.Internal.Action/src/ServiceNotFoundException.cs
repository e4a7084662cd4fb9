using System;

namespace ElleLix.Visualization.Client.Application.Service.Support
{
    /// <summary>
    /// Thrown when the application has no service of a type that is needed.
    /// </summary>
    [Serializable]
    public class ServiceNotFoundException : Exception
    {
        public ServiceNotFoundException(Type serviceType)
            : base("The application has no service " + serviceType.FullName + ".")
        {
            this.ServiceType = serviceType;
        }

        public Type ServiceType { get; }
    }
}
