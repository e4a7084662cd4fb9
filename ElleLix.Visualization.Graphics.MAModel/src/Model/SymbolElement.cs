namespace ElleLix.Visualization.Graphics.Model
{
    using System.Xml.Linq;

    /// <summary>
    /// An embedded symbol: the display file its Symbol attribute names, loaded into a container of its own.
    /// </summary>
    public class SymbolElement : GraphicElement
    {
        public SymbolElement(XElement node)
            : base(ElementType.SymbolElement, node)
        {
            this.SymbolName = (string)node.Attribute("Symbol");
        }

        public string SymbolName { get; }

        public GraphicContainer SymbolContainer { get; internal set; }
    }
}
