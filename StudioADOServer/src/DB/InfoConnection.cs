using System;

namespace Studio.ADOServer.DB
{
    /// <summary>
    /// A copy of one connection's state: its ID, open and last-use times and open query handles.
    /// </summary>
    internal class InfoConnection
    {
        internal int ID;
        internal DateTime TimeOpen;
        internal DateTime LastTimeUsed;
        internal int[] QueryIDs;
    }
}
