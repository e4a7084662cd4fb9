namespace ElleLix.RuntimeData.RuntimeDataContracts
{
    using System;

    /// <summary>
    /// A provider of runtime data over one connection, as the subscription manager holds it.
    /// </summary>
    public interface IRuntimeClientDataProvider
    {
        event EventHandler Connected;

        bool IsConnected { get; }
    }
}
