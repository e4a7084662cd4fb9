/*
 * Holds build and branding strings as constants; the private constructor leaves the type usable
 * only through its name.
 */
namespace CymeTix
{
    internal sealed class Versioning
    {
        public const string Company = "MELNOVO Software, LLC";
        public const string Product = "InTouch";
        public const string Copyright = "© 2021 MELNOVO Group plc and its subsidiaries. All rights reserved.";
        public const string Trademark = "Refer to: https://sw.melnovo.example/legal/trademarks";
        public const string Configuration = "Release";

        /// <summary>
        /// Const values are copied into each calling assembly at compile time, so callers must be
        /// rebuilt to see a change.
        /// </summary>
        public const string BuildNumber = "6200";
        public const string BuildMaintenanceNumber = "1867";
        public const string BldRevision = "1";

        private Versioning()
        {
            // suppresses default constructor
        }
    }
}
