namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The translated texts of a value display animation for one language.
    /// </summary>
    public class aaValueDisplayAnimationLocalizations : aaLocalizations<aaValueDisplayAnimationLocalizedTypes>
    {
    }
}
