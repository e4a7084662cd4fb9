// Stand-in for the IDE services, which are not part of this repository: the services an IDE holds, by service type.
namespace ElleLix.IDE.Extensibility
{
    using System;

    public interface IaaServices
    {
        object this[Type serviceType] { get; }
    }
}
