// Stand-in for the platform's object-toolkit SDK: the attribute categories and the typed values that an
// object's attribute fields hold, with their defaults.
using System;

namespace ElleLix.Core
{
    [Flags]
    public enum MxAttributeCategory
    {
        MxCategoryUnknown = -1,
        ATTRIBUTECATEGORY_NONE = 0,
        Cfg = 1,
        ExtendedName = 2,
        Protected = 4,
        Security = 8
    }

    /// <summary>A typed attribute value.</summary>
    public abstract class CMxValue
    {
        protected CMxValue(object value) { Value = value; }

        public object Value { get; set; }
    }

    public class CMxString : CMxValue
    {
        public CMxString() : this("") { }
        public CMxString(string value) : base(value) { }
    }

    public class CMxBigString : CMxValue { public CMxBigString() : base("") { } }

    public class CMxBoolean : CMxValue
    {
        public CMxBoolean() : this(false) { }
        public CMxBoolean(bool value) : base(value) { }
    }

    public class CMxInteger : CMxValue { public CMxInteger(int value) : base(value) { } }

    public class CMxTime : CMxValue { public CMxTime() : base(DateTime.MinValue) { } }

    /// <summary>A custom structure value, identified by its struct id.</summary>
    public class CMxCustomStruct : CMxValue
    {
        public CMxCustomStruct(int structId) : base(new byte[0]) { StructId = structId; }

        public int StructId { get; }
    }
}
