// Stand-in for System.Windows.FrameworkElement of WPF's PresentationFramework (Mono has none): an element with its own resources.
namespace System.Windows
{
    public class FrameworkElement : DependencyObject
    {
        private ResourceDictionary resources;

        public ResourceDictionary Resources
        {
            get { return resources ?? (resources = new ResourceDictionary()); }
            set { resources = value; }
        }
    }
}
