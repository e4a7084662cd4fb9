namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The translated texts of a user input animation for one language.
    /// </summary>
    public class aaUserInputAnimationLocalizations : aaLocalizations<aaUserInputAnimationLocalizedTypes>
    {
    }
}
