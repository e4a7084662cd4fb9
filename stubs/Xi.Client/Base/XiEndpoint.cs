// Stand-in for an opened endpoint of an Xi context (OPC Xi client: read, write, callback or poll).
namespace Xi.Client.Base
{
    using System;

    public class XiEndpoint : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
