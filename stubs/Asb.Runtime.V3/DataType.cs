// Stand-in for the data bus SDK: the type of a value a Variant carries.
namespace ElleLixServices.Contract
{
    public enum DataType
    {
        Empty,
        Boolean,
        Int16,
        UInt16,
        Int32,
        UInt32,
        Int64,
        UInt64,
        Float,
        Double,
        String,
        DateTime,
    }
}
