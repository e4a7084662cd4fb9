namespace ElleLix
{
    /// <summary>
    /// Custom log categories that callers pass to <see cref="Diagnostics.Logger.LogCustom(System.Enum, System.Func{string})"/>.
    /// </summary>
    public enum CustomFlags
    {
        Navigation,
        SecurityChange
    }
}
