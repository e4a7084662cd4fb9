namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    /// <summary>
    /// The base of the elements that host a Windows Forms control in a graphic.
    /// </summary>
    public abstract class aaControlBase : aaGraphicElement
    {
    }
}
