namespace StudioScreen {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TrendPoint {
        
        private string pointLabelField;
        
        private string pointColorField;
        
        private string pointDataSourceField;
        
        private string pointTagFieldField;
        
        private string pointMinScaleField;
        
        private string pointMaxScaleField;
        
        private string pointOptionCursorValueField;
        
        private string pointHideField;
        
        public string PointLabel {
            get {
                return this.pointLabelField;
            }
            set {
                this.pointLabelField = value;
            }
        }
        
        public string PointColor {
            get {
                return this.pointColorField;
            }
            set {
                this.pointColorField = value;
            }
        }
        
        public string PointDataSource {
            get {
                return this.pointDataSourceField;
            }
            set {
                this.pointDataSourceField = value;
            }
        }
        
        public string PointTagField {
            get {
                return this.pointTagFieldField;
            }
            set {
                this.pointTagFieldField = value;
            }
        }
        
        public string PointMinScale {
            get {
                return this.pointMinScaleField;
            }
            set {
                this.pointMinScaleField = value;
            }
        }
        
        public string PointMaxScale {
            get {
                return this.pointMaxScaleField;
            }
            set {
                this.pointMaxScaleField = value;
            }
        }
        
        public string PointOptionCursorValue {
            get {
                return this.pointOptionCursorValueField;
            }
            set {
                this.pointOptionCursorValueField = value;
            }
        }
        
        public string PointHide {
            get {
                return this.pointHideField;
            }
            set {
                this.pointHideField = value;
            }
        }
    }
}
