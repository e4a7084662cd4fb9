namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    /// <summary>
    /// A control whose text can be translated and substituted like an element's text.
    /// </summary>
    public interface ITextElement
    {
        string Text { get; set; }

        bool IsTextValueChanged { get; set; }
    }
}
