// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: the module an object is opened for.
namespace ElleLix.Configuration
{
    public enum ECODEMODULES
    {
        degcmEditor
    }
}
