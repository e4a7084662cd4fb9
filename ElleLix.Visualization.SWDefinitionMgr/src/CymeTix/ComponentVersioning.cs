namespace CymeTix
{
    /// <summary>
    /// Revision history: 
    ///             3.1   3/26/10 Removed non-major component versions
    ///             3.2 10/26/23 Modified to comply with new Acme system verioning process 
    /// </summary> 
    internal sealed class ComponentVersioning
    {
        /// <summary>
        /// Kept as strings so the leading zeros of these four-digit values survive in any text
        /// built from them.
        /// </summary>
        public const string ComponentVersion = "0001";
        public const string ComponentMaintenanceVersion = "0000";
        public const string ComponentName = "SWDefinitionMgr";

        /// <summary>
        /// Declare constructor to make it private 
        /// </summary>
        private ComponentVersioning()
        {
        }
    }
}
