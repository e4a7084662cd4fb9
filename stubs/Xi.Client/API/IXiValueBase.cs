// Stand-in for Xi.Client.Base.API.IXiValueBase (OPC Xi client): a value of a list, by its instance id, with the server's result.
namespace Xi.Client.Base.API
{
    public interface IXiValueBase
    {
        uint ResultCode { get; }

        string InstanceIdAsString();
    }
}
