// Stand-in for StudioToolkitWrapper.Helpers (the missing C++/CLI wrapper): fetches the messages the application sends.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace StudioToolkitWrapper
{
    public class Helpers
    {
        int _lastSequence;

        /// <summary>The messages sent since the last call, read on the calling thread's current connection.</summary>
        public List<HelperMessage> GetHelperMessages()
        {
            List<HelperMessage> messages = new List<HelperMessage>();
            List<string[]> records = Channel.Call(IntPtr.Zero, "HELPERMSGS", _lastSequence);
            if (records == null)
                return messages;
            foreach (string[] r in records)
            {
                _lastSequence = int.Parse(r[0], CultureInfo.InvariantCulture);
                messages.Add(new HelperMessage { TimeStamp = new DateTime(long.Parse(r[1], CultureInfo.InvariantCulture)), Message = r[2] });
            }
            return messages;
        }
    }
}
