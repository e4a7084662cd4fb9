using System.Collections.ObjectModel;

namespace ElleLix.Client.Navigation.Action
{
    /// <summary>
    /// A read-only view of navigation actions that follows the collection it wraps.
    /// </summary>
    public class ReadOnlyObservableActionCollection : ReadOnlyObservableCollection<NavigationAction>
    {
        public ReadOnlyObservableActionCollection(ObservableCollection<NavigationAction> actions)
            : base(actions)
        {
        }
    }
}
