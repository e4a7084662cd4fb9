// Stand-in for Opc.Server (OPC Foundation .NET API): a server the client holds. The stand-in's servers run in this
// process, so a server is connected from its creation until Dispose.
namespace Opc
{
    using System;

    public class Server : IDisposable
    {
        public bool IsConnected { get; private set; } = true;

        public virtual void Dispose()
        {
            IsConnected = false;
        }

        /// <summary>The text of a result: its name.</summary>
        public string GetErrorText(string locale, ResultID resultID)
        {
            return resultID.ToString();
        }
    }
}
