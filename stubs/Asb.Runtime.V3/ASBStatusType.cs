// Stand-in for the data bus SDK: the kind of a word of an ASBStatus.
namespace ElleLixServices.Contract
{
    public enum ASBStatusType
    {
        Quality,
        Error,
    }
}
