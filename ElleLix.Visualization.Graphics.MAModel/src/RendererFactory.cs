/*
 * Chooses an element's renderer from its GraphicType: alarm clients, trend pens and trend clients
 * have their own, each built from the element and the display container.
 */
namespace ElleLix.Visualization.Graphics.MAModel
{
    using ElleLix.Visualization.Graphics.Model;

    /// <summary>
    /// Makes the renderer of each element of a model's display, by the element's kind.
    /// </summary>
    public static class RendererFactory
    {
        public static IElementRender Create(GraphicElement element, MADisplayContainer container)
        {
            switch (element.GraphicType)
            {
                case ElementType.AlarmClientElement:
                    return new AlarmControlRenderer((AlarmClientElement)element, container);
                case ElementType.TrendPenElement:
                    return new TrendPenRenderer(element, container);
                case ElementType.TrendClientElement:
                    return new TrendControlRender(element, container);
                // Every other element type, including any added to ElementType later, gets the
                // general ElementRender.
                default:
                    return new ElementRender(element, container);
            }
        }
    }
}
