namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The handle of a selected element the user drags: Move takes the whole element along.
    /// </summary>
    public enum aaGrabHandle
    {
        Move
    }
}
