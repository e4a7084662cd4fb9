using System;

namespace StudioScreen
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlType(IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        BuiltInScript,

        SetTag,

        ToggleTag,

        OpenScreen,

        ResetTag,

        CloseScreen,

        VBScript,
    }
}
