/*
 * Builds a one-line machine description from the Windows product name in the registry, the
 * processor architecture environment variable and the running CLR version.
 */
namespace ElleLix
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    /// <summary>
    /// Extracts the local AppServer attributes.
    /// </summary>
    public static class ExtractMachineInfo
    {
        private const string KEY_PATH = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
        private const string PRODUCT_NAME = "ProductName";
        private const string PROCESSOR_ARCHITECTURE = "PROCESSOR_ARCHITECTURE";

        /// <summary>
        /// Gets OS name	
        /// </summary>
        /// <returns>OS name</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "a method is more appropriate")]
        public static string GetOSName()
        {            
            // The result reads "name (arch) (major.minor.build.revision)". The last group is
            // Environment.Version, the runtime's version rather than the OS build. The name comes
            // from the registry view that matches the OS bitness.
            return string.Format(CultureInfo.CurrentCulture,"{0} ({1}) ({2}.{3}.{4}.{5})", RegistryHelper.GetRegistryValue(KEY_PATH, PRODUCT_NAME).ToString(),
                Environment.GetEnvironmentVariable(PROCESSOR_ARCHITECTURE),
                Environment.Version.Major, Environment.Version.Minor, Environment.Version.Build, Environment.Version.Revision);            
        }
    }
}
