namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The mode a graphic is shown in.
    /// </summary>
    public enum aaDesignMode
    {
        Design,
        DesignTime,
        DesignModeVisible,
        Edit,
        Preview,
        Runtime
    }
}
