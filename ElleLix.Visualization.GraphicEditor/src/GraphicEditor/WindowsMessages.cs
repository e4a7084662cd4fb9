namespace ElleLix.Visualization.GraphicElement
{
    /// <summary>
    /// The Windows messages the editor makes up to route keys through message preprocessing.
    /// </summary>
    public static class WindowsMessages
    {
        public const int WM_KEYDOWN = 0x0100;
    }
}
