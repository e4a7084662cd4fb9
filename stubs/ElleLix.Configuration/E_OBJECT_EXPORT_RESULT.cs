// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: how the export of one object ended.
namespace ElleLix.Configuration
{
    public enum E_OBJECT_EXPORT_RESULT
    {
        oer_SUCCESS,
        oer_FAILED
    }
}
