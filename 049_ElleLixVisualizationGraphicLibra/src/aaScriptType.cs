namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// When a script runs: with its graphic (Startup, Shutdown, LoadTime), on a data change, on a
    /// period or at a time of day (Clock), on a mouse action on its element, or when called
    /// (Execute); Local, Global and Library are scripts run by name.
    /// </summary>
    public enum aaScriptType
    {
        Unknown,
        Startup,
        Shutdown,
        Execute,
        LoadTime,
        DataChange,
        Period,
        Clock,
        MouseDown,
        MouseUp,
        MouseDblClick,
        MouseEnter,
        MouseLeave,
        MouseMove,
        Local,
        Global,
        Library
    }
}
