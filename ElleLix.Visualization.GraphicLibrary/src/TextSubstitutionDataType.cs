namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Where a substituted reference gets its data from.
    /// </summary>
    [System.Flags]
    public enum TextSubstitutionDataType
    {
        Unknown = 0,
        DotNetDataConnection = 1
    }
}
