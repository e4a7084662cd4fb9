namespace ElleLix.Visualization.Graphics.Model
{
    /// <summary>
    /// An element that shows text: the text, the text as formatted for display, and the format.
    /// </summary>
    public interface ISupportText
    {
        string Text { get; set; }

        string FormattedText { get; set; }

        string TextFormat { get; set; }
    }
}
