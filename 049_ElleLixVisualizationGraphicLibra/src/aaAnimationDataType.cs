namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The kind of value an animation is configured for.
    /// </summary>
    public enum aaAnimationDataType
    {
        None,
        Undefined,
        NotConfigured,
        Discrete,
        Analog,
        String,
        Time,
        ElapsedTime,
        Name,
        Enum,
        TruthTable,
        StaticList,
        Array
    }
}
