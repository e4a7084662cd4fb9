namespace ElleLix.Visualization.Graphics.Model
{
    using System.Xml.Linq;

    /// <summary>
    /// A drop-down list control.
    /// </summary>
    public class ComboBoxElement : WCCListTypeElementBase
    {
        public ComboBoxElement(XElement node)
            : base(ElementType.ComboBox, node)
        {
        }
    }
}
