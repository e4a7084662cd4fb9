namespace ElleLix.Visualization.Graphics.Animator
{
    /// <summary>
    /// What a push button writes to its reference.
    /// </summary>
    public enum PushButtonAction
    {
        Set,
        Reset,
        Toggle,
    }
}
