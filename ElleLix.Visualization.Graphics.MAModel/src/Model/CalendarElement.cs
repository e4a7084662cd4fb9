/*
 * Models a calendar control from its display node, reading no attributes of its own.
 */
namespace ElleLix.Visualization.Graphics.Model
{
    using System.Xml.Linq;

    /// <summary>
    /// A calendar control.
    /// </summary>
    public class CalendarElement : GraphicElement
    {
        public CalendarElement(XElement node)
            : base(ElementType.CalendarElement, node)
        {
        }
    }
}
