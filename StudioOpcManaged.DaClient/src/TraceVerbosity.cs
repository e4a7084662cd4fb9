namespace StudioOpcManaged
{
    /// <summary>
    /// The trace level from which the host writes a trace line: always, or from the minimum or the
    /// maximum verbosity.
    /// </summary>
    public enum TraceVerbosity
    {
        NO_VERBOSITY,
        MIN_VERBOSITY,
        MAX_VERBOSITY,
    }
}
