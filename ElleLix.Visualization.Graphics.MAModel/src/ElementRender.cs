namespace ElleLix.Visualization.Graphics.MAModel
{
    using ElleLix.Visualization.Graphics.Model;

    /// <summary>
    /// The renderer of an element with no renderer of its own kind: it sends the element's
    /// geometry, style and status changes to the client.
    /// </summary>
    public class ElementRender : VirtualElementRender
    {
        public ElementRender(GraphicElement ge, MADisplayContainer displayContainer)
            : base(ge, displayContainer)
        {
        }
    }
}
