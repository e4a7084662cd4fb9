namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Elapsed time animation panel: the time panel's layout, the expression field above the
    /// splitter and the bottom host panel below it.
    /// </summary>
    public class aaElapsedTimeControl : aaTimeControl
    {
    }
}
