namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    using System.Windows.Forms;

    /// <summary>
    /// Tells which keys a hosted control handles itself, so the graphic window does not use them
    /// for navigation.
    /// </summary>
    public interface IKeyFilter
    {
        bool IsInputKey(Keys keydata, Keys modifiers);
    }
}
