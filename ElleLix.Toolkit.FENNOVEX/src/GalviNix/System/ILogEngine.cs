namespace GalviNix.System
{
    /// <summary>
    /// Writes the messages that <see cref="LogSystem"/> lets through, for the object it names.
    /// </summary>
    public interface ILogEngine
    {
        string GetObjectName();

        void LogError(string message);

        void LogWarning(string message);

        void LogInfo(string message);
    }
}
