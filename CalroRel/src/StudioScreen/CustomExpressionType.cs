namespace StudioScreen {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CustomExpressionType {
        
        private string nameField;
        
        private string expressionField;
        
        private bool writableField;
        
        private string securityField;
        
        private bool isStringExpressionField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Expression {
            get {
                return this.expressionField;
            }
            set {
                this.expressionField = value;
            }
        }
        
        public bool Writable {
            get {
                return this.writableField;
            }
            set {
                this.writableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Security {
            get {
                return this.securityField;
            }
            set {
                this.securityField = value;
            }
        }
        
        public bool IsStringExpression {
            get {
                return this.isStringExpressionField;
            }
            set {
                this.isStringExpressionField = value;
            }
        }
    }
}
