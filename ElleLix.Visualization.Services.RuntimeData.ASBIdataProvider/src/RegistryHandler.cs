namespace ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider
{
    using Microsoft.Win32;

    /// <summary>
    /// Reads the runtime settings kept in the registry.
    /// </summary>
    internal static class RegistryHandler
    {
        private const string SolutionKey = @"SOFTWARE\ElleLix\Solution";
        private const string DefaultSolutionValue = "DefaultSolutionName";

        /// <summary>
        /// The name of the default solution; null when none is set.
        /// </summary>
        public static void GetDefaultSolutionName(out string solutionName)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(SolutionKey))
            {
                solutionName = key?.GetValue(DefaultSolutionValue) as string;
            }
        }
    }
}
