namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The value type a configured reference has to deliver.
    /// </summary>
    public enum RequiredType
    {
        UNKNOWN,
        ANALOG,
        DISCRETE,
        STRING,
        TIME
    }
}
