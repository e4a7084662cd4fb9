using System;

namespace StudioScreen
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ScreenLogicType
    {
        private bool enableField;
        private bool enableFieldSpecified;
        private BuiltInCommandLineType[] builtInScriptField;
        private string triggerField;

        public bool Enable
        {
            get { return enableField; }
            set { enableField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableSpecified
        {
            get { return enableFieldSpecified; }
            set { enableFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Line", IsNullable = false)]
        public BuiltInCommandLineType[] BuiltInScript
        {
            get { return builtInScriptField; }
            set { builtInScriptField = value; }
        }

        public string Trigger
        {
            get { return triggerField; }
            set { triggerField = value; }
        }
    }
}
