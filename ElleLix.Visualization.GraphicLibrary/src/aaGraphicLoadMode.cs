namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Why a graphic is being loaded: opened as it is, or loaded as a copy (duplicated, or pasted
    /// from the clipboard), whose embedded graphics must be looked up again by reference.
    /// </summary>
    public enum aaGraphicLoadMode
    {
        Normal,
        Duplicate,
        Paste
    }
}
