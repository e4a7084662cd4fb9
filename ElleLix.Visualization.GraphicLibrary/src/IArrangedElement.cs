namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Windows.Forms;

    /// <summary>
    /// An element its container lays out: docked to the container's edges, or kept at its
    /// distances to the edges it is anchored to.
    /// </summary>
    public interface IArrangedElement
    {
        aaRectangleStruct Bounds { get; }

        void SetBounds(aaRectangleStruct bounds, BoundsSpecified specified);

        bool ParticipatesInLayout { get; }

        /// <summary>
        /// The distances to the container's top, bottom, right and left edge.
        /// </summary>
        float[] AnchoredPixelsDistances { get; }
    }
}
