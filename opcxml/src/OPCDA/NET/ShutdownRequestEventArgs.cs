/*
 * Carries the reason text of a server shutdown request to event handlers.
 */
using System;

namespace OPCDA.NET
{
    class ShutdownRequestEventArgs : EventArgs
    {
        internal string shutdownReason;

        internal ShutdownRequestEventArgs(string shutdownReasonp)
        {
            shutdownReason = shutdownReasonp;
        }
    }
}
