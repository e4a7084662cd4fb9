namespace ElleLix.Visualization.Graphics.Model
{
    using System.Xml.Linq;

    /// <summary>
    /// An edit box control; a WCC animation sends it its plain value.
    /// </summary>
    public class EditBoxElement : GraphicElement
    {
        public EditBoxElement(XElement node)
            : base(ElementType.EditBox, node)
        {
        }
    }
}
