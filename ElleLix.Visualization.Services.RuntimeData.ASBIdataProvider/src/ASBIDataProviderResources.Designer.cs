namespace ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ASBIDataProviderResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ASBIDataProviderResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider.ASBIDataProviderResources", typeof(ASBIDataProviderResources).Assembly);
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
        ///   Looks up a localized string similar to Adding {0} monitored items to subscription {1} failed with error {2} ({3:D})..
        /// </summary>
        internal static string ID_ADD_MONITED_ITEMS_TO_SUB_ERR {
            get {
                return ResourceManager.GetString("ID_ADD_MONITED_ITEMS_TO_SUB_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adding {0} monitored items to subscription {1} failed for want of a licence: {2} {3}.
        /// </summary>
        internal static string ID_ADD_MONITED_ITEMS_TO_SUB_ERR_LIC {
            get {
                return ResourceManager.GetString("ID_ADD_MONITED_ITEMS_TO_SUB_ERR_LIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating a subscription failed with error {0}..
        /// </summary>
        internal static string ID_ADD_SUBSCRIPTION_ERR {
            get {
                return ResourceManager.GetString("ID_ADD_SUBSCRIPTION_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} caught an exception: {1}.
        /// </summary>
        internal static string ID_CAUGHT_EXCEPTION_COMMON {
            get {
                return ResourceManager.GetString("ID_CAUGHT_EXCEPTION_COMMON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connected to '{0}' (connection {1})..
        /// </summary>
        internal static string ID_CONNECTION_ESTABLISHED {
            get {
                return ResourceManager.GetString("ID_CONNECTION_ESTABLISHED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not connect to '{0}': {1}.
        /// </summary>
        internal static string ID_CONNECTION_FAILED {
            get {
                return ResourceManager.GetString("ID_CONNECTION_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting subscription {0} failed with error {1} ({2:D})..
        /// </summary>
        internal static string ID_DELSUBSCRIPTION_CLOSE_ERR {
            get {
                return ResourceManager.GetString("ID_DELSUBSCRIPTION_CLOSE_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting monitored items of subscription {0} failed with error {1} ({2:D})..
        /// </summary>
        internal static string ID_DEL_MONITED_ITEMS_ERR {
            get {
                return ResourceManager.GetString("ID_DEL_MONITED_ITEMS_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting monitored items failed for want of a licence: {0} {1}.
        /// </summary>
        internal static string ID_DEL_MONITED_ITEMS_ERR_LIC {
            get {
                return ResourceManager.GetString("ID_DEL_MONITED_ITEMS_ERR_LIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disconnected from '{0}' (connection {1})..
        /// </summary>
        internal static string ID_DISCONNECTED {
            get {
                return ResourceManager.GetString("ID_DISCONNECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} failed with error {1} ({2:D})..
        /// </summary>
        internal static string ID_ELLELIX_ERROR {
            get {
                return ResourceManager.GetString("ID_ELLELIX_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} failed for want of a licence: {1} {2}.
        /// </summary>
        internal static string ID_ELLELIX_ERROR_LIC {
            get {
                return ResourceManager.GetString("ID_ELLELIX_ERROR_LIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}: there is no data connection..
        /// </summary>
        internal static string ID_NO_CONNECTION_ERR {
            get {
                return ResourceManager.GetString("ID_NO_CONNECTION_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Publishing updates failed: {0} {1}.
        /// </summary>
        internal static string ID_PUBLISH_UPDATES_ERR {
            get {
                return ResourceManager.GetString("ID_PUBLISH_UPDATES_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {1} of subscription {0} failed with error {2} ({3:D})..
        /// </summary>
        internal static string ID_PUBLISH_UPDATE_ERR {
            get {
                return ResourceManager.GetString("ID_PUBLISH_UPDATE_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {1} of subscription {0} failed for want of a licence: {2} {3}.
        /// </summary>
        internal static string ID_PUBLISH_UPDATE_ERR_LIC {
            get {
                return ResourceManager.GetString("ID_PUBLISH_UPDATE_ERR_LIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}: {1}.
        /// </summary>
        internal static string ID_PUBLISH_UPDATE_INFO {
            get {
                return ResourceManager.GetString("ID_PUBLISH_UPDATE_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} failed with error {1} ({2:D})..
        /// </summary>
        internal static string ID_WRITE_ERROR {
            get {
                return ResourceManager.GetString("ID_WRITE_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} failed for want of a licence: {1} {2}.
        /// </summary>
        internal static string ID_WRITE_ERROR_LIC {
            get {
                return ResourceManager.GetString("ID_WRITE_ERROR_LIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The data connection is read-only; the write was not sent..
        /// </summary>
        internal static string ID_WRITE_ERROR_READONLY {
            get {
                return ResourceManager.GetString("ID_WRITE_ERROR_READONLY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No InTouch data service is registered, so InTouch connections cannot be made..
        /// </summary>
        internal static string InTouchNotSupported_ErrorMessage {
            get {
                return ResourceManager.GetString("InTouchNotSupported_ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The write to '{0}' completed with status {1}.{2}.
        /// </summary>
        internal static string WriteComplete_ErrorMessage {
            get {
                return ResourceManager.GetString("WriteComplete_ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  The user may not write to this item..
        /// </summary>
        internal static string WriteComplete_ErrorMessage_NoPermission {
            get {
                return ResourceManager.GetString("WriteComplete_ErrorMessage_NoPermission", resourceCulture);
            }
        }
    }
}
