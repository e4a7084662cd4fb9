// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: the package manager service an IDE offers (only named as a service type here).
namespace ElleLix.Configuration
{
    public interface IPackageManager
    {
    }
}
