namespace GalviNix.System
{
    /// <summary>
    /// Kinds of log message, each with its own switch in <see cref="LogSystem"/>.
    /// </summary>
    public enum LogType
    {
        Error,
        Warning,
        Info
    }
}
