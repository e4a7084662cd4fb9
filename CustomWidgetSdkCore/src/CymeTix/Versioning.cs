/*
 * Holds build and component metadata as compile-time string constants in two internal sealed
 * classes, read through the class name without creating an instance.
 */
namespace CymeTix
{
    /// <summary>
    /// Groups the product-level constants; each member is a const string, so callers read it as,
    /// for example, Versioning.Configuration.
    /// </summary>
    internal sealed class Versioning
    {
        ///<summary>Company</summary>
        public const string Company = "Contoso Systems Inc.";
        ///<summary>Product</summary>
        public const string Product = "InTouch";
        ///<summary>Copyright</summary>
        public const string Copyright = "© 2021 Contoso Systems Inc. All rights reserved.";
        ///<summary>Trademark</summary>
        public const string Trademark = "Refer to: https://contoso.example/legal/trademarks";
        ///<summary>Configuration</summary>
        public const string Configuration = "Release";
        ///<summary>Build timestamp - YYWW</summary>
        public const string BuildNumber = "6200";
        ///<summary>Build timestamp - DDMM</summary>
        public const string BuildMaintenanceNumber = "1867";
        ///<summary>Build Revision</summary>
        public const string BldRevision = "1";

        /// <summary>
        /// The private constructor, together with sealed, blocks creating instances from outside
        /// the class and deriving from it.
        /// </summary>
        private Versioning() { }
    }

    /// <summary>
    /// Keeps the values that describe this component apart from the product-level values in
    /// Versioning.
    /// </summary>
    internal sealed class ComponentVersioning
    {
        ///<summary>Component Version</summary>
        public const string ComponentVersion = "0052";
        ///<summary>Component Maintenance Version</summary>
        public const string ComponentMaintenanceVersion = "0000";
        ///<summary>Component Name</summary>
        public const string ComponentName = "CustomWidgetSdkCore";

        /// <summary>
        /// Same pattern as Versioning: a private constructor, so no instance can be created from
        /// outside.
        /// </summary>
        private ComponentVersioning() { }
    }
}
