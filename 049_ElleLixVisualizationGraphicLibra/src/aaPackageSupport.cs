namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The forms of graphic references in a package: "Type:Name", where Type names the kind of
    /// graphic.
    /// </summary>
    public static class aaPackageSupport
    {
        public const string DisplayTypeName = "Display";
    }
}
