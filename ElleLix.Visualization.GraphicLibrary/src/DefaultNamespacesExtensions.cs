namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Extension methods for the known default namespaces used for HMI graphics
    /// </summary>
    public static class DefaultNamespacesExtensions
    {
        /// <summary>
        /// A convenience method for getting the string value associated with the default namespace
        /// </summary>
        /// <param name="ns">The default namespace</param>
        /// <returns>The string value associated with the default namespace</returns>
        public static string ToNamespaceString(this DefaultNamespaces ns)
        {
            // None maps to an empty string. Values with no special case fall back to the enum
            // member's name.
            switch(ns)
            {
                case DefaultNamespaces.None:
                    return string.Empty;
                case DefaultNamespaces.Edge:
                    return "HMI";
                case DefaultNamespaces.PlantScada:
                    return "scada";
                default:
                    return ns.ToString();
            }
        }
    }
}
