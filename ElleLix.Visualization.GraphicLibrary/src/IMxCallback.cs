namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Receives the values of old-style custom properties at runtime.
    /// </summary>
    public interface IMxCallback
    {
        void OnDataChange(string attributeName, aaData value, aaQuality quality);
    }
}
