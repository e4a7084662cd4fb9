namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The arithmetic a pushbutton applies to its value.
    /// </summary>
    public enum aaCalculationType
    {
        Increment,
        Decrement,
        Multiply,
        Divide
    }
}
