namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// The attributes a reference browser offers: all of them, or the analog ones.
    /// </summary>
    public enum AttributeType
    {
        All,
        Analog
    }
}
