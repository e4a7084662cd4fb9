using System.Collections.ObjectModel;
using JaldeMex.Common.Util;

namespace ElleLix.Visualization.CommandSupport
{
    /// <summary>
    /// A menu: its items, in order.
    /// </summary>
    public class MenuViewModel : ObservableCollection<MenuItemViewModel>
    {
    }
}
