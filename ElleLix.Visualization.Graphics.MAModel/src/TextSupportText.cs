namespace ElleLix.Visualization.Graphics.MAModel
{
    using System;
    using ElleLix.Visualization.Graphics.Model;

    /// <summary>
    /// A copy of the text properties of an element, which an animation can be applied to without
    /// changing the element.
    /// </summary>
    public sealed class TextSupportText : ISupportText, IDisposable
    {
        public TextSupportText(ISupportText source)
        {
            this.Text = source.Text;
            this.FormattedText = source.FormattedText;
            this.TextFormat = source.TextFormat;
        }

        public string Text { get; set; }

        public string FormattedText { get; set; }

        public string TextFormat { get; set; }

        public void Dispose()
        {
            this.Text = null;
            this.FormattedText = null;
            this.TextFormat = null;
        }
    }
}
