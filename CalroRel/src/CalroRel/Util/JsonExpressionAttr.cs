using System.Runtime.Serialization;

namespace CalroRel.Util
{
    /// <summary>
    /// The {"id":n,"isExp":true} stub that stands in an attribute for a registered expression.
    /// </summary>
    [DataContract]
    public class JsonExpressionAttr
    {
        [DataMember(Order = 0)]
        public int id;
        [DataMember(Order = 1)]
        public bool isExp;
        [DataMember(Order = 2, EmitDefaultValue = false)]
        public int security;
    }
}
