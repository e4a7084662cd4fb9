namespace ElleLix.Visualization.Graphics.Model
{
    using ElleLix.Visualization.Graphics.Common;

    /// <summary>
    /// The renderer of a graphic element, told of the element's changes.
    /// </summary>
    public interface IElementRender
    {
        /// <summary>
        /// Gets the object that renders the element.
        /// </summary>
        object GetRenderElement { get; }

        void ElementChanged(RenderFrequency renderFrequency, ElementPropertyIdentity elementPropertyChangeType);
    }
}
