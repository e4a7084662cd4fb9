using System;
using System.Xml.Serialization;

namespace StudioScreen
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    public enum FillRuleType
    {
        nonzero,

        evenodd,
    }
}
