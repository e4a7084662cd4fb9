namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A script of a graphic, run by the script engine: its trigger name, whether it belongs to
    /// the client (an action script, a symbol's script) rather than to an event, the compiled
    /// script the engine runs and whether it is running.
    /// </summary>
    public class aaScript
    {
        private readonly string m_triggerName;

        /// <summary>
        /// The compiled script the engine runs for it.
        /// </summary>
        internal object m_ClientScript;

        internal bool m_scriptRunning;

        public aaScript(string triggerName)
        {
            m_triggerName = triggerName ?? string.Empty;
        }

        public bool IsClientScript { get; set; }

        public override string ToString()
        {
            return m_triggerName;
        }
    }
}
