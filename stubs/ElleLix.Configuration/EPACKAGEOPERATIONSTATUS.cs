// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: how a package operation ended.
namespace ElleLix.Configuration
{
    public enum EPACKAGEOPERATIONSTATUS
    {
        epstSuccess,
        epstFailure
    }
}
