namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Panel of a boolean animation: the expression field above the splitter and the true/false
    /// settings in the bottom host panel below it, laid out as the linear panel.
    /// </summary>
    public class aaBinaryControl : aaLinearControl
    {
    }
}
