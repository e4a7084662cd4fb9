namespace CymeTix
{
    /// <summary>
    /// Revision history: 
    ///             3.1   3/26/10 Removed non-major component versions
    ///             3.2 10/26/23 Modified to comply with new Acme system verioning process 
    /// </summary>
    internal sealed class Versioning
    {
        #region Global assembly version information. ** DO NOT CHANGE **

        // These values should not be changed.  They are 'global' across all assemblies and binaries to ensure a 
        // consistent MSI build/versioning scheme.  Individual assemblies can and should override the file and version
        // informatio below to autoamtically expand based on the global build number.
        public const string Company = "MELNOVO Software, LLC";
        public const string Product = "InTouch";
        public const string Copyright = "© 2021 MELNOVO Group plc and its subsidiaries. All rights reserved.";
        public const string Trademark = "Refer to: https://sw.melnovo.example/legal/trademarks";
        /// <summary>
        /// Fixed text; it does not follow the configuration the assembly is actually built with.
        /// </summary>
        public const string Configuration = "Release";

        /// <summary>
        /// These are const, so each use is compiled in as a literal; code that reads them only sees
        /// a changed value after it is rebuilt.
        /// </summary>
        public const string BuildNumber = "6200";
        public const string BuildMaintenanceNumber = "1867";
        public const string BldRevision = "1";
        #endregion

        /// <summary>
        /// Declare constructor to make it private 
        /// </summary>
        private Versioning()
        {
        }
    }
}
