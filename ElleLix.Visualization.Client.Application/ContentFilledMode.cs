namespace ElleLix.Visualization.Client.Application
{
    /// <summary>
    /// How a shown content fills its pane.
    /// </summary>
    public enum ContentFilledMode
    {
        FillContent
    }
}
