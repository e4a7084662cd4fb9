namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The translated texts of a pushbutton animation for one language.
    /// </summary>
    public class aaPushButtonAnimationLocalizations : aaLocalizations<aaPushButtonAnimationLocalizedTypes>
    {
    }
}
