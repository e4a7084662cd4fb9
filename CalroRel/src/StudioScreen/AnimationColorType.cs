namespace StudioScreen {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AnimationColorType : AnimationBase {
        
        private AnimationColorTypeType typeField;
        
        private bool typeFieldSpecified;
        
        private string limitExprField;
        
        private ColorLimitType[] limitsField;
        
        public AnimationColorTypeType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
        
        public string LimitExpr {
            get {
                return this.limitExprField;
            }
            set {
                this.limitExprField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ChangeLimit", IsNullable=false)]
        public ColorLimitType[] Limits {
            get {
                return this.limitsField;
            }
            set {
                this.limitsField = value;
            }
        }
    }
}
