// Stand-in for the vendor's CIP connection components: what the controller tells of a variable.
namespace OMRON.Compolet.CIP
{
    public enum VariableType
    {
        BOOL, SINT, INT, DINT, LINT, USINT, UINT, UDINT, ULINT, BYTE, WORD, DWORD, LWORD,
        REAL, LREAL, STRING, TIME, DATE, TOD, DT, UNION, ENUM, STRUCT
    }

    /// <summary>
    /// A variable or structure member. An array tells its element type, the element count and the
    /// first index of each dimension; a structure (STRUCT) its data type name and members.
    /// </summary>
    public class VariableInfo
    {
        public string Name { get; set; }
        public VariableType Type { get; set; }
        public string TypeName { get; set; }
        public bool IsArray { get; set; }
        public int[] NumberOfElements { get; set; }
        public int[] StartArrayElements { get; set; }
        public VariableInfo[] StructVariableInfos { get; set; }
    }
}
