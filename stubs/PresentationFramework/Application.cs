// Stand-in for System.Windows.Application of WPF's PresentationFramework (Mono has none): no application runs, so
// Current stays null.
namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; set; }
    }
}
