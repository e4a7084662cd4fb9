namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A graphic of the configuration that changed, by its reference ("Type:Name").
    /// </summary>
    public class aaGraphicChangeItem
    {
        public aaGraphicChangeItem(string visualElementReference)
        {
            VisualElementReference = visualElementReference;
        }

        public string VisualElementReference { get; private set; }
    }
}
