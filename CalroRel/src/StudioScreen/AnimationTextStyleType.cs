namespace StudioScreen {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AnimationTextStyleType : AnimationBase {
        
        private AnimationTextStyleTypeType typeField;
        
        private bool typeFieldSpecified;
        
        private string limitExprField;
        
        private TextStyleChangeLimitType[] limitsField;
        
        public AnimationTextStyleTypeType Type {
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
        public TextStyleChangeLimitType[] Limits {
            get {
                return this.limitsField;
            }
            set {
                this.limitsField = value;
            }
        }
    }
}
