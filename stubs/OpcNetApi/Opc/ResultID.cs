// Stand-in for Opc.ResultID (OPC Foundation .NET API): the qualified name of a call's result.
namespace Opc
{
    using System.Xml;

    public struct ResultID
    {
        public static readonly ResultID S_OK = new ResultID("S_OK");
        public static readonly ResultID E_FAIL = new ResultID("E_FAIL");

        /// <summary>
        /// Unlike the library's ResultID, a result here holds only a name, with no numeric code.
        /// </summary>
        public ResultID(string name)
        {
            Name = new XmlQualifiedName(name);
        }

        public XmlQualifiedName Name { get; }

        public static bool operator ==(ResultID a, ResultID b)
        {
            return a.Name == b.Name;
        }

        public static bool operator !=(ResultID a, ResultID b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is ResultID && this == (ResultID)obj;
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name == null ? "" : Name.Name;
        }

        /// <summary>Results of the Data Access specification.</summary>
        public class Da
        {
            public static readonly ResultID E_UNKNOWN_ITEM_NAME = new ResultID("E_UNKNOWN_ITEM_NAME");
        }
    }
}
