namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A call posted to a hosted control's thread after the control repainted.
    /// </summary>
    public delegate void SnapShotDelegate();
}
