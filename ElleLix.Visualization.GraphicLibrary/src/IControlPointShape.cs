namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;

    /// <summary>
    /// An element whose shape is given by a list of points the user can move.
    /// </summary>
    public interface IControlPointShape
    {
        PointF[] ControlPoints { get; set; }
    }
}
