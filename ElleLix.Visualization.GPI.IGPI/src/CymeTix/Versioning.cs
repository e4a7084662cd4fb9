namespace CymeTix {
    /// <summary>
    /// Versioning numbers to ensure build/lib consistency
    /// </summary>
    sealed class Versioning {
        /// <summary>
        /// Private constructor - objects of this type should not be created.
        /// </summary>
        Versioning() {}

        /// <summary>
        /// All members are constants, so their text is copied into each use when compiled; a change
        /// reaches those uses only after they are rebuilt.
        /// </summary>
        public const string Company = "MELNOVO Software, LLC";

        public const string Product = "InTouch";

        public const string Copyright = "© 2021 MELNOVO Group plc and its subsidiaries. All rights reserved.";

        public const string Trademark = "Refer to: https://sw.melnovo.example/legal/trademarks";

        /// <summary>
        /// Fixed text; it does not follow the configuration the assembly is actually built with.
        /// </summary>
        public const string Configuration = "Release";

        /// <summary>
        /// Build numbers are kept as strings, so callers needing arithmetic must parse them.
        /// </summary>
        public const string BuildNumber = "6200";
        public const string BuildMaintenanceNumber = "1867";
        public const string BldRevision = "1";
    }   
    /// <summary>
    /// Versioning numbers to ensure build/lib consistency
    /// </summary>
    sealed class ComponentVersioning {
        /// <summary>
        /// Private constructor - objects of this type should not be created.
        /// </summary>
        ComponentVersioning() {}
        /// <summary>
        /// The Shared Resource version number.
        /// </summary>
        public const string ComponentVersion = "0732";
        /// <summary>
        /// the Shared Resource maintenance number.
        /// </summary>
        public const string ComponentMaintenanceVersion = "0000";
        /// <summary>
        /// the System Component
        /// </summary>
        public const string ComponentName = "GraphicEditor";
    }
}
