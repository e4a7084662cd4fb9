namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// What a pushbutton does to its value.
    /// </summary>
    public enum aaPushButtonAction
    {
        Direct,
        Toggle,
        Set,
        Reset,
        Increment,
        Decrement,
        Multiply,
        Divide,
        Reverse,

        // The name the pushbutton editor uses.
        SetValue = Set
    }
}
