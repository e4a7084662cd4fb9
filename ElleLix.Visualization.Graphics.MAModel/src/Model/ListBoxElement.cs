namespace ElleLix.Visualization.Graphics.Model
{
    using System.Xml.Linq;

    /// <summary>
    /// A list box control.
    /// </summary>
    public class ListBoxElement : WCCListTypeElementBase
    {
        public ListBoxElement(XElement node)
            : base(ElementType.ListBox, node)
        {
        }
    }
}
