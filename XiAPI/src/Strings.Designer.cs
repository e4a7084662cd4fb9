namespace XiAPI {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("XiAPI.Strings", typeof(Strings).Assembly);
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
        ///   Looks up a localized string similar to Callback endpoint.
        /// </summary>
        internal static string CallbackEndpoint {
            get {
                return ResourceManager.GetString("CallbackEndpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection endpoint.
        /// </summary>
        internal static string ConnectionEndpoint {
            get {
                return ResourceManager.GetString("ConnectionEndpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection name.
        /// </summary>
        internal static string ConnectionName {
            get {
                return ResourceManager.GetString("ConnectionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Discovery server.
        /// </summary>
        internal static string DiscoveryServer {
            get {
                return ResourceManager.GetString("DiscoveryServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Got the endpoints of the server..
        /// </summary>
        internal static string GetEndPoints {
            get {
                return ResourceManager.GetString("GetEndPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Context initiated..
        /// </summary>
        internal static string Initiate {
            get {
                return ResourceManager.GetString("Initiate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server configuration file is missing or invalid..
        /// </summary>
        internal static string InvalidConfigurationFile {
            get {
                return ResourceManager.GetString("InvalidConfigurationFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not connect to the Xi server..
        /// </summary>
        internal static string InvalidConnection {
            get {
                return ResourceManager.GetString("InvalidConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not get the endpoints of the Xi server..
        /// </summary>
        internal static string InvalidServerConnection {
            get {
                return ResourceManager.GetString("InvalidServerConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item {0} is not writable..
        /// </summary>
        internal static string ItemNotWritebleWarning {
            get {
                return ResourceManager.GetString("ItemNotWritebleWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xi Client.
        /// </summary>
        internal static string OpcDotNet {
            get {
                return ResourceManager.GetString("OpcDotNet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Callback endpoint opened..
        /// </summary>
        internal static string OpenCallback {
            get {
                return ResourceManager.GetString("OpenCallback", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Poll endpoint opened..
        /// </summary>
        internal static string OpenPolling {
            get {
                return ResourceManager.GetString("OpenPolling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read and write endpoints opened..
        /// </summary>
        internal static string OpenReadWrite {
            get {
                return ResourceManager.GetString("OpenReadWrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Poll endpoint.
        /// </summary>
        internal static string PollEndpoint {
            get {
                return ResourceManager.GetString("PollEndpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read endpoint.
        /// </summary>
        internal static string ReadEndpoint {
            get {
                return ResourceManager.GetString("ReadEndpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server.
        /// </summary>
        internal static string Server {
            get {
                return ResourceManager.GetString("Server", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Polling started..
        /// </summary>
        internal static string StartPolling {
            get {
                return ResourceManager.GetString("StartPolling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Write completed..
        /// </summary>
        internal static string WriteComplete {
            get {
                return ResourceManager.GetString("WriteComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Write endpoint.
        /// </summary>
        internal static string WriteEndpoint {
            get {
                return ResourceManager.GetString("WriteEndpoint", resourceCulture);
            }
        }
    }
}
