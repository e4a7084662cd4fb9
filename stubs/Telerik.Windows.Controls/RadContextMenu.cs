// Stand-in for Telerik.Windows.Controls.RadContextMenu (Telerik UI for WPF): a WPF context menu attached to an element
// through RadContextMenu.ContextMenu, which remembers what was right-clicked and reports item clicks as ItemClick.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public class RadContextMenu : ContextMenu
    {
        public static new readonly DependencyProperty ContextMenuProperty = DependencyProperty.RegisterAttached(
            "ContextMenu", typeof(RadContextMenu), typeof(RadContextMenu), new PropertyMetadata(OnContextMenuChanged));

        private DependencyObject _clickedSource;

        public static RadContextMenu GetContextMenu(DependencyObject element)
        {
            return (RadContextMenu)element.GetValue(ContextMenuProperty);
        }

        public static void SetContextMenu(DependencyObject element, RadContextMenu value)
        {
            element.SetValue(ContextMenuProperty, value);
        }

        /// <summary>
        /// Raised when a menu item (or an item below it) is clicked; OriginalSource is the item.
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> ItemClick;

        public RadContextMenu()
        {
            AddHandler(MenuItem.ClickEvent, new RoutedEventHandler((s, e) =>
            {
                if (ItemClick != null)
                    ItemClick(this, new RadRoutedEventArgs(e.RoutedEvent, e.OriginalSource));
            }));
        }

        /// <summary>
        /// The nearest T at or above the element right-clicked to open the menu, or null.
        /// </summary>
        public T GetClickedElement<T>() where T : DependencyObject
        {
            for (DependencyObject d = _clickedSource; d != null; d = d is Visual ? VisualTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d))
            {
                if (d is T)
                    return (T)d;
            }
            return null;
        }

        private static void OnContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            var menu = e.NewValue as RadContextMenu;
            if (element == null)
                return;
            element.ContextMenu = menu;
            if (menu != null)
                element.PreviewMouseRightButtonDown += (s, args) => menu._clickedSource = args.OriginalSource as DependencyObject;
        }
    }
}
