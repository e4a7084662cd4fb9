namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The translated text of a tooltip animation.
    /// </summary>
    public enum aaTooltipAnimationLocalizedTypes
    {
        TooltipString
    }
}
