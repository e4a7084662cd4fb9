namespace StudioOpcManaged
{
    /// <summary>
    /// Where the host writes a trace line of the OPC driver: nowhere, to the debug output, to the
    /// trace file or to both.
    /// </summary>
    public enum TraceOption
    {
        DO_NOT_TRACE,
        DO_TO_DEBUG,
        DO_TO_FILE,
        DO_TO_FILE_AND_DEBUG,
    }
}
