// Stand-in for the IDE services, which are not part of this repository: the service container of an IDE.
namespace ElleLix.IDE.Extensibility
{
    using System;

    public interface IaaServiceProvider
    {
        IaaServices Services { get; }

        void UnregisterService(Type serviceType);

        object GetService(Type serviceType);
    }
}
