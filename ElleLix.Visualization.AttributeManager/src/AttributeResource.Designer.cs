namespace ElleLix.Visualization.AttributeManager {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AttributeResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AttributeResource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElleLix.Visualization.AttributeManager.AttributeResource", typeof(AttributeResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value is not a valid {0}..
        /// </summary>
        internal static string ID_FORMATMESSAGE {
            get {
                return ResourceManager.GetString("ID_FORMATMESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value must lie between {1} and {0}..
        /// </summary>
        internal static string ID_MINMAXMESSAGE {
            get {
                return ResourceManager.GetString("ID_MINMAXMESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The name must not be empty..
        /// </summary>
        internal static string ID_NAME_EMPTY {
            get {
                return ResourceManager.GetString("ID_NAME_EMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The name may not contain '{0}': use letters, digits and '_'..
        /// </summary>
        internal static string ID_NAME_INVALID_CHARACTERS {
            get {
                return ResourceManager.GetString("ID_NAME_INVALID_CHARACTERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An attribute named '{0}' already exists in this group..
        /// </summary>
        internal static string ID_NAME_NOT_UNIQUE {
            get {
                return ResourceManager.GetString("ID_NAME_NOT_UNIQUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to '{0}' is a reserved word..
        /// </summary>
        internal static string ID_NAME_RESERVED {
            get {
                return ResourceManager.GetString("ID_NAME_RESERVED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The name may have at most {0} characters..
        /// </summary>
        internal static string ID_NAME_TOO_LONG {
            get {
                return ResourceManager.GetString("ID_NAME_TOO_LONG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The text may have at most 1024 characters..
        /// </summary>
        internal static string ID_STRINGMESSAGE {
            get {
                return ResourceManager.GetString("ID_STRINGMESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The year must be 1601 or later..
        /// </summary>
        internal static string ID_YEAR_ERROR {
            get {
                return ResourceManager.GetString("ID_YEAR_ERROR", resourceCulture);
            }
        }
    }
}
