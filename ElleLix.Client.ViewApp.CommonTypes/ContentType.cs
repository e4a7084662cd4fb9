namespace ElleLix.Client.ViewApp.CommonTypes
{
    /// <summary>
    /// What a <see cref="Content"/> shows: None until a kind is set, Embedded for a symbol shown in a pane, Widget for a widget.
    /// </summary>
    public enum ContentType
    {
        None,
        Embedded,
        Widget
    }
}
