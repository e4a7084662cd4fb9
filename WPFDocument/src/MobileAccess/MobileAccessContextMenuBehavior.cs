/*
 * An attached behavior that gives a RadGridView a context menu with Insert, Edit and Delete
 * commands. Setting the ContextMenu attached property on a grid creates an instance that
 * subscribes to the menu's Opened and ItemClick events, and those subscriptions keep the instance
 * alive. Opening the menu selects the clicked row and cell. A click dispatches on the grid's
 * ItemsSource type to the generic handler for ProcessValue or Screen collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace WPFDocument.MobileAccess
{
    using MobileAccessConfiguration;
    using Telerik.Windows.Controls.GridView;

    public class MobileAccessContextMenuBehavior : ViewModelBase
    {
        private readonly RadGridView gridView;
        private readonly FrameworkElement contextMenu;


        #region properties

        /// <summary>
        /// Registered under the name ContextMenu; SetContextMenu and GetContextMenu are its
        /// accessors.
        /// </summary>
        public static readonly DependencyProperty ContextmenuPropery = DependencyProperty.RegisterAttached("ContextMenu", typeof(FrameworkElement), typeof(MobileAccessContextMenuBehavior),
            new PropertyMetadata(OnContextMenuPropertyChanged));

        public static void SetContextMenu(DependencyObject dependencyObject, FrameworkElement contextmenu)
        {
            dependencyObject.SetValue(ContextmenuPropery, contextmenu);
        }
        public static FrameworkElement GetContextMenu(DependencyObject dependencyObject)
        {
            return (FrameworkElement)dependencyObject.GetValue(ContextmenuPropery);
        }

        #endregion

        public static void OnContextMenuPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            RadGridView radGrid = dependencyObject as RadGridView;
            if (radGrid != null)
            {
                // Only a RadGridView with a non-null menu gets a behavior, and each new value
                // creates a new instance.
                FrameworkElement contextmenu = e.NewValue as FrameworkElement;
                if (contextmenu != null)
                    new MobileAccessContextMenuBehavior(radGrid, contextmenu);
            }
        }
        /// <summary>
        /// The menu must be a RadContextMenu, because its events are reached through an as-cast to
        /// that type.
        /// </summary>
        public MobileAccessContextMenuBehavior(RadGridView grid, FrameworkElement contextMenu)
        {
            gridView = grid;
            this.contextMenu = contextMenu;
            (this.contextMenu as RadContextMenu).Opened += RadContextMenu_Opened;
            (this.contextMenu as RadContextMenu).ItemClick += RadContextMenu_ItemClick;
        }
        private void ItemClick<T>(object sender, RadRoutedEventArgs e) where T : class, new()
        {
            var menu = (RadContextMenu)sender;
            var menuItem = e.OriginalSource as RadMenuItem;
            GridViewRow row = menu.GetClickedElement<GridViewRow>();
            if (menuItem != null && row != null)
            {
                // The menu item's header text selects the command, so headers must read exactly
                // Insert, Edit or Delete.
                string commandName = Convert.ToString(menuItem.Header);
                var sourceCollection = this.gridView.ItemsSource as ObservableCollection<T>;
                if (sourceCollection == null)
                    return;

                int insertIndex = 0;
                switch (commandName)
                {
                    case "Insert":
                        {
                            var selectedRow = this.gridView.SelectedItem as T;
                            if (selectedRow == null)
                                return;

                            // Inserts a new blank T at the selected item's index and pushes that
                            // item down. With the selection at index 2, the new item takes index 2
                            // and the old one moves to 3.
                            insertIndex = sourceCollection.IndexOf(selectedRow);
                            var newItem = new T();
                            sourceCollection.Insert(insertIndex, newItem);
                        }
                        break;
                    case "Edit":
                        {
                            this.gridView.BeginEdit();
                        }
                        break;
                    case "Delete":
                        {
                            // Takes the distinct items behind all selected cells, so a row with
                            // several selected cells is removed once.
                            var dataRows = this.gridView.SelectedCells.Select(i => i.Item).Distinct();

                            // The items are copied into an array before removal because removing
                            // rows changes the selection that the query reads. insertIndex is
                            // reused here as the array position.
                            var rowItems = new T[dataRows.Count()];
                            foreach (T dataRow in dataRows)
                            {
                                rowItems[insertIndex] = dataRow;
                                insertIndex++;
                            }
                            foreach (var rowItem in rowItems)
                                sourceCollection.Remove(rowItem);
                        }
                        break;
                }
            }
        }

        private void RadContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            // Only ProcessValue and Screen collections get commands; any other ItemsSource is
            // ignored.
            var ProcessValues = this.gridView.ItemsSource as ObservableCollection<ProcessValue>;
            if (ProcessValues != null)
            {
                this.ItemClick<ProcessValue>(sender, e);
                return;
            }
            var Screens = this.gridView.ItemsSource as ObservableCollection<Screen>;
            if (Screens != null)
            {
                this.ItemClick<Screen>(sender, e);
                return;
            }
        }

        private void RadContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            RadContextMenu menu = (RadContextMenu)sender;
            // A right-click outside any row closes the menu at once. On a row, it makes that row
            // selected and current and the clicked cell current, so the commands act on it.
            GridViewRow row = menu.GetClickedElement<GridViewRow>();
            if (row != null)
            {
                row.IsSelected = row.IsCurrent = true;
                GridViewCell cell = menu.GetClickedElement<GridViewCell>();
                if (cell != null)
                {
                    cell.IsCurrent = true;
                }
            }
            else
            {
                menu.IsOpen = false;
            }
        }
    }
}
