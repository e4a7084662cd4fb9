namespace StudioScreen {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LinkedPictureType : ObjectBase {
        private string picturePathField;
        
        private LinkedPictureTypeTransparentColor transparentColorField;
        
        private bool transparentColorFieldSpecified;
        
        private string transparentColorCodeField;
        
        private PointType transparentColorTrackerPointField;
        
        /// <remarks/>
        public string PicturePath {
            get {
                return this.picturePathField;
            }
            set {
                this.picturePathField = value;
            }
        }
        
        /// <remarks/>
        public LinkedPictureTypeTransparentColor TransparentColor {
            get {
                return this.transparentColorField;
            }
            set {
                this.transparentColorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TransparentColorSpecified {
            get {
                return this.transparentColorFieldSpecified;
            }
            set {
                this.transparentColorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string TransparentColorCode {
            get {
                return this.transparentColorCodeField;
            }
            set {
                this.transparentColorCodeField = value;
            }
        }
        
        /// <remarks/>
        public PointType TransparentColorTrackerPoint {
            get {
                return this.transparentColorTrackerPointField;
            }
            set {
                this.transparentColorTrackerPointField = value;
            }
        }
    }
}
