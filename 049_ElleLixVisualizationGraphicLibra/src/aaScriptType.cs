namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The kind of script a compile message belongs to; Unknown for messages that are not from a
    /// script.
    /// </summary>
    public enum aaScriptType
    {
        Unknown
    }
}
