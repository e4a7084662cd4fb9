namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The translated values of a pushbutton animation.
    /// </summary>
    public enum aaPushButtonAnimationLocalizedTypes
    {
        Value1,
        Value2
    }
}
