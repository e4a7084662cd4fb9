// Stand-in for the platform's object-toolkit SDK: the data types of an object's attributes.
namespace ElleLix.Core
{
    public enum MxDataType
    {
        MxUnknown = -1,
        MxNoData,
        MxBoolean,
        MxInteger,
        MxFloat,
        MxDouble,
        MxString,
        MxTime,
        MxElapsedTime,
        MxQualifiedEnum,
        MxInternationalizedString,
        Invalid
    }
}
