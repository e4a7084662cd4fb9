// Stand-in for an asynchronous request of an Opc.Da subscription (OPC Foundation .NET API): its handle, and whether it was cancelled.
namespace Opc.Da
{
    internal class Request : IRequest
    {
        internal volatile bool Cancelled;

        internal Request(object handle)
        {
            Handle = handle;
        }

        public object Handle { get; }
    }
}
