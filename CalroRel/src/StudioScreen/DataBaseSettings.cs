namespace StudioScreen {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DataBaseSettings {
        
        private string iDField;
        
        private string defaultField;
        
        private string hostNameField;
        
        private string userField;
        
        private string passwordField;
        
        private string retryIntervalField;
        
        private string saveMSecField;
        
        private string statusField;
        
        private string tCPPortField;
        
        private string disablePrimaryKeyField;
        
        private string disableDelimetersField;
        
        private string disableSQLVariablesField;
        
        private DataBaseTable tableField;
        
        private string reloadField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Default {
            get {
                return this.defaultField;
            }
            set {
                this.defaultField = value;
            }
        }
        
        public string HostName {
            get {
                return this.hostNameField;
            }
            set {
                this.hostNameField = value;
            }
        }
        
        public string User {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
        
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string RetryInterval {
            get {
                return this.retryIntervalField;
            }
            set {
                this.retryIntervalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string SaveMSec {
            get {
                return this.saveMSecField;
            }
            set {
                this.saveMSecField = value;
            }
        }
        
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string TCPPort {
            get {
                return this.tCPPortField;
            }
            set {
                this.tCPPortField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string DisablePrimaryKey {
            get {
                return this.disablePrimaryKeyField;
            }
            set {
                this.disablePrimaryKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string DisableDelimeters {
            get {
                return this.disableDelimetersField;
            }
            set {
                this.disableDelimetersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string DisableSQLVariables {
            get {
                return this.disableSQLVariablesField;
            }
            set {
                this.disableSQLVariablesField = value;
            }
        }
        
        public DataBaseTable Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        public string Reload {
            get {
                return this.reloadField;
            }
            set {
                this.reloadField = value;
            }
        }
    }
}
