// Stand-in for the IDE services, which are not part of this repository: the IDE's service container, null where no IDE hosts the code.
namespace ElleLix.IDE
{
    using ElleLix.IDE.Extensibility;

    public static class Services
    {
        public static IaaServiceProvider ServiceContainer { get; set; }
    }
}
