namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A display opened in a hosting program, as a graphic container host finds it by name.
    /// </summary>
    public class aaDisplayHolder
    {
    }
}
