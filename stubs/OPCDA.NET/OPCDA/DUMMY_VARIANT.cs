// Stand-in for the classic OPC DA client wrapper: OPCDA.Interface.DUMMY_VARIANT, the variant helper that names variant types.
namespace OPCDA.Interface
{
    using System.Runtime.InteropServices;

    public static class DUMMY_VARIANT
    {
        /// <summary>Name of a variant type, e.g. "VT_I4" or "VT_ARRAY|VT_R8".</summary>
        public static string VarEnumToString(VarEnum vt)
        {
            if ((vt & VarEnum.VT_ARRAY) != 0)
                return "VT_ARRAY|" + VarEnumToString(vt & ~VarEnum.VT_ARRAY);
            return vt.ToString();
        }
    }
}
