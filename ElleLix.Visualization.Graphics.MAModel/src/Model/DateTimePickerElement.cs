/*
 * Models a date-time picker from its display node. Format and FormattedText come from the node's
 * attributes, while Text and TextFormat, from ISupportText, start unset.
 */
namespace ElleLix.Visualization.Graphics.Model
{
    using System;
    using System.Xml.Linq;

    /// <summary>
    /// A date-time picker: its Format, and for the Custom format the pattern in FormattedText.
    /// </summary>
    public class DateTimePickerElement : GraphicElement, ISupportText
    {
        public DateTimePickerElement(XElement node)
            : base(ElementType.DateTimePickerElement, node)
        {
            string format = (string)node.Attribute("Format");
            // A missing Format means DateTime. A name not in DateTimePickerFormat throws
            // ArgumentException, and its case must match.
            this.Format = format == null ? DateTimePickerFormat.DateTime : (DateTimePickerFormat)Enum.Parse(typeof(DateTimePickerFormat), format);
            this.FormattedText = (string)node.Attribute("FormattedText");
        }

        public DateTimePickerFormat Format { get; }

        public string Text { get; set; }

        public string FormattedText { get; set; }

        public string TextFormat { get; set; }
    }
}
