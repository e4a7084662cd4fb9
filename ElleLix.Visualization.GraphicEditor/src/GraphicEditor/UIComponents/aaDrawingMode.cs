namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// What a click on the design surface does.
    /// </summary>
    public enum aaDrawingMode
    {
        /// <summary>
        /// A click selects the element under the mouse.
        /// </summary>
        Selection
    }
}
