namespace StudioScreen {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GeometryPointType {
        
        private double xField;
        
        private double yField;
        
        public double X {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        public double Y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GeometryInstructionType {
        
        private InstructionType instructionField;
        
        private bool instructionFieldSpecified;
        
        private GeometryPointType[] pointsField;
        
        private string startAngleField;
        
        private string sweepAngleField;
        
        private string geometryHeightField;
        
        private string geometryWidthField;
        
        public InstructionType Instruction {
            get {
                return this.instructionField;
            }
            set {
                this.instructionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstructionSpecified {
            get {
                return this.instructionFieldSpecified;
            }
            set {
                this.instructionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("GeometryPoint", IsNullable=false)]
        public GeometryPointType[] Points {
            get {
                return this.pointsField;
            }
            set {
                this.pointsField = value;
            }
        }
        
        public string StartAngle {
            get {
                return this.startAngleField;
            }
            set {
                this.startAngleField = value;
            }
        }
        
        public string SweepAngle {
            get {
                return this.sweepAngleField;
            }
            set {
                this.sweepAngleField = value;
            }
        }
        
        public string GeometryHeight {
            get {
                return this.geometryHeightField;
            }
            set {
                this.geometryHeightField = value;
            }
        }
        
        public string GeometryWidth {
            get {
                return this.geometryWidthField;
            }
            set {
                this.geometryWidthField = value;
            }
        }
    }
}
