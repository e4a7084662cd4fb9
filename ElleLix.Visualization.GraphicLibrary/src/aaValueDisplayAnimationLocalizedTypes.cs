namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The translated texts of a value display animation.
    /// </summary>
    public enum aaValueDisplayAnimationLocalizedTypes
    {
        TrueMessage,
        FalseMessage
    }
}
