namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The translated texts of a user input animation.
    /// </summary>
    public enum aaUserInputAnimationLocalizedTypes
    {
        Message,
        TrueMessage,
        FalseMessage,
        TruePrompt,
        FalsePrompt
    }
}
