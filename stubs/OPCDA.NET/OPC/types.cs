// Stand-in for the classic OPC DA client wrapper: OPC.types, conversions between COM variant types and .NET types.
namespace OPC
{
    using System;
    using System.Runtime.InteropServices;

    public static class types
    {
        /// <summary>
        /// The .NET type of a variant type; VT_ARRAY with an element type gives the array type,
        /// an unknown code gives typeof(object).
        /// </summary>
        public static Type ConvertToSystemType(short vt)
        {
            VarEnum v = (VarEnum)vt;
            if ((v & VarEnum.VT_ARRAY) != 0)
            {
                Type element = ConvertToSystemType((short)(v & ~VarEnum.VT_ARRAY));
                return element == typeof(void) ? typeof(object[]) : element.MakeArrayType();
            }
            switch (v)
            {
                case VarEnum.VT_EMPTY: return typeof(void);
                case VarEnum.VT_I1: return typeof(sbyte);
                case VarEnum.VT_UI1: return typeof(byte);
                case VarEnum.VT_I2: return typeof(short);
                case VarEnum.VT_UI2: return typeof(ushort);
                case VarEnum.VT_I4:
                case VarEnum.VT_INT: return typeof(int);
                case VarEnum.VT_UI4:
                case VarEnum.VT_UINT: return typeof(uint);
                case VarEnum.VT_I8: return typeof(long);
                case VarEnum.VT_UI8: return typeof(ulong);
                case VarEnum.VT_R4: return typeof(float);
                case VarEnum.VT_R8: return typeof(double);
                case VarEnum.VT_CY:
                case VarEnum.VT_DECIMAL: return typeof(decimal);
                case VarEnum.VT_BOOL: return typeof(bool);
                case VarEnum.VT_DATE: return typeof(DateTime);
                case VarEnum.VT_BSTR: return typeof(string);
                default: return typeof(object);
            }
        }

        /// <summary>The variant type of a .NET type; arrays get VT_ARRAY, unknown types VT_VARIANT.</summary>
        public static VarEnum ConvertToVarType(Type type)
        {
            if (type == null || type == typeof(void))
                return VarEnum.VT_EMPTY;
            if (type.IsArray)
                return VarEnum.VT_ARRAY | ConvertToVarType(type.GetElementType());
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte: return VarEnum.VT_I1;
                case TypeCode.Byte: return VarEnum.VT_UI1;
                case TypeCode.Int16: return VarEnum.VT_I2;
                case TypeCode.UInt16: return VarEnum.VT_UI2;
                case TypeCode.Int32: return VarEnum.VT_I4;
                case TypeCode.UInt32: return VarEnum.VT_UI4;
                case TypeCode.Int64: return VarEnum.VT_I8;
                case TypeCode.UInt64: return VarEnum.VT_UI8;
                case TypeCode.Single: return VarEnum.VT_R4;
                case TypeCode.Double: return VarEnum.VT_R8;
                case TypeCode.Decimal: return VarEnum.VT_CY;
                case TypeCode.Boolean: return VarEnum.VT_BOOL;
                case TypeCode.DateTime: return VarEnum.VT_DATE;
                case TypeCode.String: return VarEnum.VT_BSTR;
                default: return VarEnum.VT_VARIANT;
            }
        }
    }
}
