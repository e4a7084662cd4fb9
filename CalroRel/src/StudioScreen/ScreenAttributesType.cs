namespace StudioScreen {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ScreenAttributesType {
        
        private ScreenLogicType logicOnOpenField;
        
        private ScreenLogicType logicWhileOpenField;
        
        private ScreenLogicType logicOnCloseField;
        
        private string onWhileTriggerField;
        
        public ScreenLogicType LogicOnOpen {
            get {
                return this.logicOnOpenField;
            }
            set {
                this.logicOnOpenField = value;
            }
        }
        
        public ScreenLogicType LogicWhileOpen {
            get {
                return this.logicWhileOpenField;
            }
            set {
                this.logicWhileOpenField = value;
            }
        }
        
        public ScreenLogicType LogicOnClose {
            get {
                return this.logicOnCloseField;
            }
            set {
                this.logicOnCloseField = value;
            }
        }
        
        public string OnWhileTrigger {
            get {
                return this.onWhileTriggerField;
            }
            set {
                this.onWhileTriggerField = value;
            }
        }
    }
}
