// Stand-in for StudioToolkitWrapper.HelperMessage (the missing C++/CLI wrapper): a message the application sent to its clients.
using System;

namespace StudioToolkitWrapper
{
    public class HelperMessage
    {
        public DateTime TimeStamp { get; set; }
        public string Message { get; set; }
    }
}
