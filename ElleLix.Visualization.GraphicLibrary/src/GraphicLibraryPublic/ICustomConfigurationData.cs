namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// One custom configuration page a well-known client control offers; the element gives each
    /// one a custom animation type by its position.
    /// </summary>
    public interface ICustomConfigurationData
    {
    }
}
