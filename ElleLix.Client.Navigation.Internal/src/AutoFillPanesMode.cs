namespace ElleLix.Client.Navigation.Internal
{
    /// <summary>
    /// Which items fill the panes that a navigated item's own actions leave empty: none, its ancestors (Up),
    /// its descendants (Down), or both.
    /// </summary>
    public enum AutoFillPanesMode
    {
        None,
        Up,
        Down,
        UpAndDown
    }
}
