namespace ElleLix.UI.CommonControls
{
    /// <summary>
    /// How a new graphic is sized: to the screen (Greenfield) or to a resolution the user gives.
    /// </summary>
    public enum GraphicResolutionType
    {
        Greenfield = 0,
        Custom = 1
    }
}
