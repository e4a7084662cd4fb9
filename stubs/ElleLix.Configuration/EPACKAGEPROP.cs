// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: how an object is opened.
namespace ElleLix.Configuration
{
    public enum EPACKAGEPROP
    {
        paEdit
    }
}
