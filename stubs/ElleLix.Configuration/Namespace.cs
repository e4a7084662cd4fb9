// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: the namespaces object names are looked up in.
namespace ElleLix.Core
{
    /// <summary>
    /// Where an object name is looked up: among the configured (user) objects, or the product's own
    /// (core and system) objects.
    /// </summary>
    public enum Namespace
    {
        Config,
        User,
        Core,
        System
    }
}
