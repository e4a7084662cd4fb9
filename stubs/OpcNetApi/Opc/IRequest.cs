// Stand-in for Opc.IRequest (OPC Foundation .NET API): an asynchronous request, by its handle.
namespace Opc
{
    public interface IRequest
    {
        object Handle { get; }
    }
}
