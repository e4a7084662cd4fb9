namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// When a script runs: with its graphic (Startup, Shutdown, LoadTime), on a data change, on a
    /// period or at a time of day (Clock), on a mouse action on its element, or when called
    /// (Execute); Local, Global and Library are scripts run by name. A named script runs while its
    /// expression is true or false, when it turns true or false, on its data change or on a period.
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
        Library,
        WhileTrue,
        WhileFalse,
        OnTrue,
        OnFalse
    }
}
