// Stand-in for System.Windows.Application of WPF's PresentationFramework (Mono has none): Current is the application
// made last (none until a host or test makes one), tied to the dispatcher of the thread that made it.
using System.Windows.Threading;

namespace System.Windows
{
    public class Application : DispatcherObject
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; set; }
    }
}
