namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// How a named style animation picks the style: a true and a false style for a boolean
    /// expression, or the style of the first truth table row that holds.
    /// </summary>
    public enum aaNamedStyleChangeType
    {
        ApplySpecificNamedStyle,
        TruthTable
    }
}
