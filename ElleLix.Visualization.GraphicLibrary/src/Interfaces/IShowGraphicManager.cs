namespace ElleLix.Visualization.GraphicLibrary.Interfaces
{
    /// <summary>
    /// The hosting program's side of the popup graphic windows: the windows pass the security
    /// checks of the graphics they show on to it.
    /// </summary>
    public interface IShowGraphicManager : IRuntimeContainerHostUI
    {
    }
}
