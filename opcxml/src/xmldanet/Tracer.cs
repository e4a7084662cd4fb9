/*
 * Forwards each trace message, tagged with an area and a severity, to the handler stored in the
 * static delegate, and silently drops messages while no handler is assigned.
 */
namespace StudioOpcManaged.XmlClient
{
    public static class Tracer
    {
        /// <summary>
        /// Shared process-wide; assigning replaces any earlier handler rather than adding to it.
        /// </summary>
        public static TraceProc TracerDel { get; set; }

        public static void Trace(TraceOption traceOpt, TraceVerbosity verbosity, string msg)
        {
            if (TracerDel != null) TracerDel(traceOpt, verbosity, msg);
        }
    }
    public delegate void TraceProc(TraceOption traceOpt, TraceVerbosity verbosity, string msg);

    public enum TraceOption
    {
        connection,
        subscription,
        read,
        write,
    }

    public enum TraceVerbosity
    {
        traceError,
        traceWarning,
        traceInfo,
    }
}
