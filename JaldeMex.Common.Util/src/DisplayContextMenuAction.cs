/*
 * Shows a context menu through an IContextMenuService when its trigger fires. The menu comes
 * either from a fixed Menu or from a MenuProvider that builds one on demand. Invoke first settles
 * placement: unless PlacementMode was set locally, a ContextMenuEventArgs parameter opens the menu
 * at the cursor, translated into the associated element. It then picks the menu source, passes
 * menu, associated element, placement and offsets to the service, and marks the routed event
 * handled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using ElleLix.Visualization.CommandSupport;

namespace JaldeMex.Common.Util
{
    public class DisplayContextMenuAction : TriggerAction<FrameworkElement>
    {
        #region Fields
        /// <summary>
        /// Without a service Invoke does nothing at all.
        /// </summary>
        public static readonly DependencyProperty MenuServiceProperty =
                DependencyProperty.Register(
                        "MenuService",
                        typeof(IContextMenuService),
                        typeof(DisplayContextMenuAction),
                        new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Typed only when Invoke runs: an IContextMenuProvider is tried before an
        /// IAsyncContextMenuProvider, and an object of neither kind shows no menu.
        /// </summary>
        public static readonly DependencyProperty MenuProviderProperty =
                DependencyProperty.Register(
                        "MenuProvider",
                        typeof(object),
                        typeof(DisplayContextMenuAction),
                        new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Used only while MenuProvider is null.
        /// </summary>
        public static readonly DependencyProperty MenuProperty =
                DependencyProperty.Register(
                        "Menu",
                        typeof(MenuViewModel),
                        typeof(DisplayContextMenuAction),
                        new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Defaults to MousePoint; any locally set value, even MousePoint, turns off the
        /// cursor-relative placement in Invoke.
        /// </summary>
        public static readonly DependencyProperty PlacementModeProperty =
                DependencyProperty.Register(
                        "PlacementMode",
                        typeof(PlacementMode),
                        typeof(DisplayContextMenuAction),
                        new FrameworkPropertyMetadata(PlacementMode.MousePoint));
        /// <summary>
        /// Passed to the service as set, unless Invoke replaces it with the translated cursor
        /// position.
        /// </summary>
        public static readonly DependencyProperty HorizontalOffsetProperty =
                DependencyProperty.Register(
                        "HorizontalOffset",
                        typeof(double),
                        typeof(DisplayContextMenuAction),
                        new FrameworkPropertyMetadata(0.0));
        public static readonly DependencyProperty VerticalOffsetProperty =
                DependencyProperty.Register(
                        "VerticalOffset",
                        typeof(double),
                        typeof(DisplayContextMenuAction),
                        new FrameworkPropertyMetadata(0.0));
        #endregion

        #region Public Properties
        public IContextMenuService MenuService
        {
            get
            {
                return (IContextMenuService)GetValue(MenuServiceProperty);
            }

            set
            {
                SetValue(MenuServiceProperty, value);
            }
        }

        public object MenuProvider
        {
            get
            {
                return GetValue(MenuProviderProperty);
            }

            set
            {
                SetValue(MenuProviderProperty, value);
            }
        }

        public MenuViewModel Menu
        {
            get
            {
                return (MenuViewModel)GetValue(MenuProperty);
            }

            set
            {
                SetValue(MenuProperty, value);
            }
        }

        public PlacementMode PlacementMode
        {
            get
            {
                return (PlacementMode)GetValue(PlacementModeProperty);
            }

            set
            {
                SetValue(PlacementModeProperty, value);
            }
        }

        public double HorizontalOffset
        {
            get
            {
                return (double)GetValue(HorizontalOffsetProperty);
            }

            set
            {
                SetValue(HorizontalOffsetProperty, value);
            }
        }

        public double VerticalOffset
        {
            get
            {
                return (double)GetValue(VerticalOffsetProperty);
            }

            set
            {
                SetValue(VerticalOffsetProperty, value);
            }
        }
        #endregion

        #region Methods

        protected override void Invoke(object parameter)
        {
            if (MenuService == null)
            {
                // Returning here also leaves the routed event unhandled.
                return;
            }

            // ReadLocalValue returns UnsetValue unless the property was set directly on this
            // action; a style value or the default does not count.
            bool hasUserPlacementMode = ReadLocalValue(PlacementModeProperty) != DependencyProperty.UnsetValue;
            PlacementMode placementMode = PlacementMode;
            double horizontalOffset = HorizontalOffset;
            double verticalOffset = VerticalOffset;
            ContextMenuEventArgs contextMenuArgs = parameter as ContextMenuEventArgs;

            if (!hasUserPlacementMode && contextMenuArgs != null)
            {
                UIElement source = contextMenuArgs.OriginalSource as UIElement;

                if (source != null)
                {
                    // Cursor coordinates are relative to the element that raised the event; for
                    // example, cursor (10,5) in a child placed at (100,40) inside the associated
                    // element gives offsets (110,45) with Relative placement.
                    Point relativePosition = source.TranslatePoint(
                        new Point(
                            contextMenuArgs.CursorLeft,
                            contextMenuArgs.CursorTop),
                        AssociatedObject);

                    horizontalOffset = relativePosition.X;
                    verticalOffset = relativePosition.Y;
                    placementMode = PlacementMode.Relative;
                }
            }

            // A provider takes precedence over Menu even when Menu is also set.
            if (MenuProvider == null)
            {
                if (Menu != null)
                {
                    MenuService.DisplayMenu(Menu, AssociatedObject, placementMode, horizontalOffset, verticalOffset);
                }
            }
            else
            {
                IAsyncContextMenuProvider asyncProvider = MenuProvider as IAsyncContextMenuProvider;
                IContextMenuProvider provider = MenuProvider as IContextMenuProvider;

                if (provider != null)
                {
                    // A null menu from either provider means nothing is displayed.
                    MenuViewModel menu = provider.BuildContextMenu();

                    if (menu != null)
                    {
                        MenuService.DisplayMenu(menu, AssociatedObject, placementMode, horizontalOffset, verticalOffset);
                    }
                }
                else if (asyncProvider != null)
                {
                    IAsyncMenu asyncMenu = asyncProvider.BuildContextMenu();

                    if (asyncMenu != null)
                    {
                        MenuService.DisplayMenu(asyncMenu, AssociatedObject, placementMode, horizontalOffset, verticalOffset);
                    }
                }
            }

            // The event is marked handled whenever a parameter is present, even if no menu was
            // shown; a non-null parameter that is not a RoutedEventArgs fails the cast.
            if (parameter != null)
            {
                ((RoutedEventArgs)parameter).Handled = true;
            }
        }
        #endregion
    }
}
