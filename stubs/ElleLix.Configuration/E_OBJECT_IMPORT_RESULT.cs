// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: how the import of one object ended.
namespace ElleLix.Configuration
{
    /// <summary>
    /// Named by an import sink's per-object report, which nothing here sends.
    /// </summary>
    public enum E_OBJECT_IMPORT_RESULT
    {
    }
}
