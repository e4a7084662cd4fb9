namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The namespaces HMI graphics of an application can be kept in.
    /// </summary>
    public enum DefaultNamespaces
    {
        None,
        Edge,
        PlantScada,

        // The name the script editor uses.
        Default = None
    }
}
