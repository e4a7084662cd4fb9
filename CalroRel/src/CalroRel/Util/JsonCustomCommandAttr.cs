using System.Runtime.Serialization;

namespace CalroRel.Util
{
    /// <summary>
    /// The ids of a custom widget event: its command, its security and its Disable expression.
    /// </summary>
    [DataContract]
    public class JsonCustomCommandAttr
    {
        [DataMember(Order = 0)]
        public int id;
        [DataMember(Order = 1)]
        public int security;
        [DataMember(Order = 2)]
        public int disableId;
    }
}
