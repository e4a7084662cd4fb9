/*
 * Declares a COM-imported interface based on IUnknown, whose single method returns a platform id
 * through an out int.
 */
using System;
using System.Runtime.InteropServices;

namespace ElleLix.MessageExchange.Internal
{
    [Guid("E0AF1A65-F984-475A-9C1A-680F21DEFD82"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInternalAccessManagerHost
    {
        void GetPlatformId(out int platformId);
    }
}
