namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// A panel showing a graphic that touch can zoom: its zoom transform, its graphic and its
    /// screen coordinates.
    /// </summary>
    public interface ISupportTouch
    {
        Matrix ZoomMatrix { get; }

        /// <summary>
        /// A copy of the zoom transform, which the caller owns.
        /// </summary>
        Matrix GetZoomTransform();

        void SetZoomTransform(Matrix transform);

        Point ScreenPointToClient(Point screenPoint);

        aaGraphicContainer DisplayContainer { get; }
    }
}
