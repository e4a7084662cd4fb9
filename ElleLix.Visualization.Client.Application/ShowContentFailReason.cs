namespace ElleLix.Visualization.Client.Application
{
    /// <summary>
    /// Why a content could not be shown.
    /// </summary>
    public enum ShowContentFailReason
    {
        ContentNotFound,
        RecursiveLayout
    }
}
