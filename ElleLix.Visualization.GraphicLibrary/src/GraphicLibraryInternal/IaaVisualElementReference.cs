namespace ElleLix.Visualization.GraphicLibraryInternal
{
    /// <summary>
    /// A visual element of the repository, by ID or by name and type as seen from an object.
    /// </summary>
    public interface IaaVisualElementReference
    {
        int Id { get; set; }

        string Name { get; set; }

        string Type { get; set; }

        string ContextObject { get; set; }
    }
}
