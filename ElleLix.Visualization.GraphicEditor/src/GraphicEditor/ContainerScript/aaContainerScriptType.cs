namespace ElleLix.Visualization.GraphicEditor.ContainerScript
{
    /// <summary>
    /// The kinds of a container's scripts in the script editor's list: its predefined scripts (one
    /// item for the three), or a named script.
    /// </summary>
    public enum aaContainerScriptType
    {
        Predefined,
        Named
    }
}
