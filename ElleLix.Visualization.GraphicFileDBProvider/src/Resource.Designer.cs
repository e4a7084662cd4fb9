namespace ElleLix.Visualization.GraphicFileDBProvider.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ElleLix.Visualization.GraphicFileDBProvider.Resources.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AlarmClientVisualElementDef {
            get {
                return ResourceManager.GetString("AlarmClientVisualElementDef", resourceCulture);
            }
        }
        
        internal static string AlarmClientWKCCInfo {
            get {
                return ResourceManager.GetString("AlarmClientWKCCInfo", resourceCulture);
            }
        }
        
        internal static string CircularRef {
            get {
                return ResourceManager.GetString("CircularRef", resourceCulture);
            }
        }
        
        internal static string data4_txt {
            get {
                return ResourceManager.GetString("data4_txt", resourceCulture);
            }
        }
        
        internal static string data5_txt {
            get {
                return ResourceManager.GetString("data5_txt", resourceCulture);
            }
        }
        
        internal static string data6_txt {
            get {
                return ResourceManager.GetString("data6_txt", resourceCulture);
            }
        }
        
        internal static string data7_txt {
            get {
                return ResourceManager.GetString("data7_txt", resourceCulture);
            }
        }
        
        internal static string DefaultAlarmPriorityStylesXmlData {
            get {
                return ResourceManager.GetString("DefaultAlarmPriorityStylesXmlData", resourceCulture);
            }
        }
        
        internal static string DefaultElementStyleBytes {
            get {
                return ResourceManager.GetString("DefaultElementStyleBytes", resourceCulture);
            }
        }

        internal static string DefaultElementStylesXmlData {
            get {
                return ResourceManager.GetString("DefaultElementStylesXmlData", resourceCulture);
            }
        }
        
        internal static string DefaultFormatStylesXmlData {
            get {
                return ResourceManager.GetString("DefaultFormatStylesXmlData", resourceCulture);
            }
        }
        
        internal static string DefaultQSXmlData {
            get {
                return ResourceManager.GetString("DefaultQSXmlData", resourceCulture);
            }
        }
        
        internal static string DuplicateNameErrorMessage {
            get {
                return ResourceManager.GetString("DuplicateNameErrorMessage", resourceCulture);
            }
        }
        
        internal static string ElementStyleConfig_xml {
            get {
                return ResourceManager.GetString("ElementStyleConfig_xml", resourceCulture);
            }
        }
        
        internal static string IDS_FAILEDTO_ADD_FOLDER_EXCEED_MAX_DEPTH {
            get {
                return ResourceManager.GetString("IDS_FAILEDTO_ADD_FOLDER_EXCEED_MAX_DEPTH", resourceCulture);
            }
        }
        
        internal static string IDS_FAILEDTO_DELETE_FOLDER_HAS_OBJECTS {
            get {
                return ResourceManager.GetString("IDS_FAILEDTO_DELETE_FOLDER_HAS_OBJECTS", resourceCulture);
            }
        }
        
        internal static string IDS_IMPORT_WIDGET {
            get {
                return ResourceManager.GetString("IDS_IMPORT_WIDGET", resourceCulture);
            }
        }
        
        internal static string IDS_IMPORT_WIDGET_COMPLETE {
            get {
                return ResourceManager.GetString("IDS_IMPORT_WIDGET_COMPLETE", resourceCulture);
            }
        }
        
        internal static string IDS_IMPORT_WIDGET_FAILED {
            get {
                return ResourceManager.GetString("IDS_IMPORT_WIDGET_FAILED", resourceCulture);
            }
        }
        
        internal static string IDS_RENAME_FOLDER_FAILED {
            get {
                return ResourceManager.GetString("IDS_RENAME_FOLDER_FAILED", resourceCulture);
            }
        }
        
        internal static string IDS_RESOLVE_REFERENCE {
            get {
                return ResourceManager.GetString("IDS_RESOLVE_REFERENCE", resourceCulture);
            }
        }
        
        internal static string IDS_VALID_PACKAGE_FILE {
            get {
                return ResourceManager.GetString("IDS_VALID_PACKAGE_FILE", resourceCulture);
            }
        }
        
        internal static string IDS_VALIDATING_SYMBOL {
            get {
                return ResourceManager.GetString("IDS_VALIDATING_SYMBOL", resourceCulture);
            }
        }
        
        internal static string IDS_VALIDATING_SYMBOLS {
            get {
                return ResourceManager.GetString("IDS_VALIDATING_SYMBOLS", resourceCulture);
            }
        }
        
        internal static string ImportClientFail {
            get {
                return ResourceManager.GetString("ImportClientFail", resourceCulture);
            }
        }
        
        internal static string InitialElementStyleBytes {
            get {
                return ResourceManager.GetString("InitialElementStyleBytes", resourceCulture);
            }
        }
        
        internal static string InvalidChar {
            get {
                return ResourceManager.GetString("InvalidChar", resourceCulture);
            }
        }
        
        internal static string InvalidName {
            get {
                return ResourceManager.GetString("InvalidName", resourceCulture);
            }
        }
        
        internal static string InvalidNameCharacterNotAllowed {
            get {
                return ResourceManager.GetString("InvalidNameCharacterNotAllowed", resourceCulture);
            }
        }
        
        internal static string InvalidNameCharacterRequired {
            get {
                return ResourceManager.GetString("InvalidNameCharacterRequired", resourceCulture);
            }
        }
        
        internal static string LongNameValidation {
            get {
                return ResourceManager.GetString("LongNameValidation", resourceCulture);
            }
        }
        
        internal static string NameInvalidCharacter {
            get {
                return ResourceManager.GetString("NameInvalidCharacter", resourceCulture);
            }
        }
        
        internal static string NameTooLong {
            get {
                return ResourceManager.GetString("NameTooLong", resourceCulture);
            }
        }
        
        internal static string NoGraphicElement {
            get {
                return ResourceManager.GetString("NoGraphicElement", resourceCulture);
            }
        }
        
        internal static string ObjCreate {
            get {
                return ResourceManager.GetString("ObjCreate", resourceCulture);
            }
        }
        
        internal static string ObjectInUse {
            get {
                return ResourceManager.GetString("ObjectInUse", resourceCulture);
            }
        }
        
        internal static string QualityStyleConfig_xml {
            get {
                return ResourceManager.GetString("QualityStyleConfig_xml", resourceCulture);
            }
        }
        
        internal static string RenameFail {
            get {
                return ResourceManager.GetString("RenameFail", resourceCulture);
            }
        }
        
        internal static string Success {
            get {
                return ResourceManager.GetString("Success", resourceCulture);
            }
        }
        
        internal static string Successful {
            get {
                return ResourceManager.GetString("Successful", resourceCulture);
            }
        }
        
        internal static string TrendClientWKCCInfo {
            get {
                return ResourceManager.GetString("TrendClientWKCCInfo", resourceCulture);
            }
        }
        
        internal static string TrendClinetVisualElementDef {
            get {
                return ResourceManager.GetString("TrendClinetVisualElementDef", resourceCulture);
            }
        }
        
        internal static string ValidationSuccess {
            get {
                return ResourceManager.GetString("ValidationSuccess", resourceCulture);
            }
        }
        
        internal static byte[] wwcabfilelib {
            get {
                object obj = ResourceManager.GetObject("wwcabfilelib", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
