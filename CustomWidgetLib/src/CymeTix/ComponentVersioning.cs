/*
 * Keeps this component's name and version as constants in a class that no code can instantiate.
 */
namespace CymeTix
{
    internal sealed class ComponentVersioning
    {
        /// <summary>
        /// Stored as a string, so the leading zeros in "0052" are kept.
        /// </summary>
        public const string ComponentVersion = "0052";
        public const string ComponentMaintenanceVersion = "0000";
        public const string ComponentName = "CustomWidgetLib";

        private ComponentVersioning()
        {
            // suppresses default constructor
        }
    }
}
