namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    /// <summary>
    /// Whether a control element has its control: OnLine when it has, NotFound when its control
    /// could not be made (an embedded control whose assembly or type is missing).
    /// </summary>
    public enum ControlState
    {
        OnLine,
        NotFound,

        // The names the common control pages use.
        CAF = OnLine,
        RunTime = OnLine,
        Runtime = OnLine
    }
}
