namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The translated texts of a tooltip animation for one language.
    /// </summary>
    public class aaTooltipAnimationLocalizations : aaLocalizations<aaTooltipAnimationLocalizedTypes>
    {
    }
}
