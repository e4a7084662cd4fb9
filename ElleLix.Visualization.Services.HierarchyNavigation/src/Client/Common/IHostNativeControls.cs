namespace ElleLix.Visualization.Client.Common
{
    /// <summary>
    /// An element that can host native (Win32) controls.
    /// </summary>
    public interface IHostNativeControls
    {
        bool HasNativeControl { get; }
    }
}
