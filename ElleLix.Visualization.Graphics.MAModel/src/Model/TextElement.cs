namespace ElleLix.Visualization.Graphics.Model
{
    using System.Xml.Linq;
    using ElleLix.Visualization.Graphics.CoreTypes;

    /// <summary>
    /// A text: its Text and TextFormat attributes; animations set its formatted text. A simple
    /// text (TextSimple) is a text of its own element type.
    /// </summary>
    public class TextElement : GraphicElement, ISupportText
    {
        public TextElement(XElement node)
            : this(ElementType.TextElement, node)
        {
        }

        public TextElement(ElementType graphicType, XElement node)
            : base(graphicType, node)
        {
            this.Text = (string)node.Attribute("Text") ?? string.Empty;
            this.TextFormat = (string)node.Attribute("TextFormat");
        }

        public string Text { get; set; }

        public string FormattedText { get; set; }

        public string TextFormat { get; set; }

        /// <summary>
        /// The scale that fits the text to its box; the text is drawn at its box's size, so none.
        /// </summary>
        public Matrix GetTextBoxScaleMatrix()
        {
            return new Matrix(1, 0, 0, 1, 0, 0);
        }

        public override object GetPropertyValue(string propertyName)
        {
            return string.Equals(propertyName, "Text", System.StringComparison.OrdinalIgnoreCase) ? this.Text : base.GetPropertyValue(propertyName);
        }
    }
}
