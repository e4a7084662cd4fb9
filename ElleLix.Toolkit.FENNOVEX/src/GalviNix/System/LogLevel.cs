namespace GalviNix.System
{
    /// <summary>
    /// Detail levels of the log: a message is written when its level is not above the configured one.
    /// </summary>
    public enum LogLevel
    {
        Disabled = 0,
        Level_1 = 1,
        Level_2 = 2,
        Level_3 = 3,
        Level_4 = 4,
        Level_5 = 5,
        Verbose = 6
    }
}
