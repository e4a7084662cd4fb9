// Stand-in for System.Windows.ResourceDictionary of WPF's PresentationFramework (Mono has none): the source it would
// load from and the dictionaries merged into it (nothing is loaded: there is no XAML reader).
using System.Collections.ObjectModel;

namespace System.Windows
{
    public class ResourceDictionary
    {
        public Uri Source { get; set; }

        public Collection<ResourceDictionary> MergedDictionaries { get; } = new Collection<ResourceDictionary>();
    }
}
