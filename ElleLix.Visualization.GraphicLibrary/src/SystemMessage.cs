namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Windows message numbers the library's windows react to.
    /// </summary>
    internal static class SystemMessage
    {
        internal const int WM_THEMECHANGED = 0x031A;
    }
}
