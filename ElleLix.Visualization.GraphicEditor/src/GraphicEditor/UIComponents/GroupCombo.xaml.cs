/*
 * A WPF user control that shows a searchable, grouped list of GroupNamedStyle items and reports
 * the one the user commits through the ItemSelectedionChanged delegate. The list view and popup
 * come from the control's resources, and the constructor puts the list either inside the popup or
 * straight into the panel. SetDataContext binds a list grouped by GroupName and remembers it as
 * Source. Typing in the search box rebinds a filtered copy of Source. The isLoading and
 * isKeyBoardMoving flags, shared by the handlers, keep reloads and arrow-key moves from committing
 * a selection, so only a plain selection change, or Enter after arrow keys, commits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using ElleLix.Visualization.GraphicEditor.PropertyEditors;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// Interaction logic for GroupCombo.xaml
    /// </summary>
    public partial class GroupCombo : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Fixed at construction. Decides whether the list lives in a popup and whether the Down
        /// key in the search box moves focus into the list.
        /// </summary>
        private readonly bool includePopUpControl;

        public delegate void ItemSelected(GroupNamedStyle e);
        /// <summary>
        /// Called with the committed style from lvUsers_SelectionChanged, after the popup has been
        /// closed.
        /// </summary>
        public ItemSelected ItemSelectedionChanged;
        GroupNamedStyle groupnamedtsy;
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(string), typeof(GroupCombo));
        /// <summary>
        /// While true, lvUsers_SelectionChanged ignores every event, so reloads and filtering don't
        /// commit a selection.
        /// </summary>
        bool isLoading = false;
        ListView lvUsers;
        Popup popUp;
        /// <summary>
        /// Set by Up and Down so that the selection change they cause is only recorded;
        /// lvUsers_SelectionChanged clears it on that next event.
        /// </summary>
        bool isKeyBoardMoving = false;
        /// <summary>
        /// The last selection change caused by an arrow key, which Enter replays to commit it. It
        /// is null until such a move happens, and while it is null Enter commits nothing.
        /// </summary>
        SelectionChangedEventArgs selectionChangedEventArgs;

        public GroupCombo() : this(false)
        {
        }

        /// <summary>
        /// With false, the list view sits directly in the panel, as with the constructor above,
        /// which comes here.
        /// </summary>
        public GroupCombo(Boolean IncludePopUpControl)
        {
            this.includePopUpControl = IncludePopUpControl;
            this.InitializeComponent();
            // Both lookups must yield the resources as a Popup and a ListView, because the
            // constructor uses them without null checks.
            Popup peripheralPopup = this.FindResource("popUp") as Popup;
            ListView listView = this.FindResource("lvUsers") as ListView;
            lvUsers = listView;
            popUp = peripheralPopup;
            // In popup mode the list is the popup's child, and opening the popup scrolls to and
            // focuses StyleSelected. Otherwise the list is always shown, and becoming visible
            // scrolls to the item named by SelectedItem.
            if (IncludePopUpControl == true)
            {
                peripheralPopup.Child = listView;
                this.stkpnlMain.Children.Add(peripheralPopup);
                lvUsers.Background = new SolidColorBrush(SystemColors.ControlColor);
                popUp.Opened += this.PopUp_Opened;
            }
            else
            {
                this.stkpnlMain.Children.Add(listView);
                lvUsers.Background = Brushes.White;
                this.IsVisibleChanged += GroupCombo_IsVisibleChanged;
            }
            lvUsers.Loaded += this.LvUsers_Loaded;
            this.lvUsers.PreviewKeyDown += LvUsers_PreviewKeyDown;
        }

        public string SelectedItem
        {
            get => (string)GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// Up on the first item and Down on the last are marked handled, so the key press doesn't
        /// leave the list. Any Up or Down sets isKeyBoardMoving so that the resulting selection is
        /// only recorded. Enter replays the recorded selection, which commits because the flag was
        /// cleared when it was recorded.
        /// </summary>
        private void LvUsers_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Up:
                    if (lvUsers.SelectedIndex == 0)
                    {
                        e.Handled = true;
                    }

                    isKeyBoardMoving = true;
                    break;
                case Key.Enter:
                    lvUsers_SelectionChanged(this, selectionChangedEventArgs);
                    e.Handled = true;
                    break;
                case Key.Down:
                    isKeyBoardMoving = true;
                    if (lvUsers.SelectedIndex == lvUsers.Items.Count - 1)
                    {
                        e.Handled = true;
                    }
                    break;
                default:
                    break;
            }
        }

        private void GroupCombo_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Takes keyboard focus on every visibility change, whether the control is shown or
            // hidden.
            this.Focusable = true;
            Keyboard.Focus(this);
            if (this.IsVisible)
            {
                // Matches by exact Name against SelectedItem and takes the first match; with no
                // match the scroll position is left alone.
                var clickedItem = this?.lvUsers?.Items?.Cast<GroupNamedStyle>()?.Where(a => a.Name == this.SelectedItem).FirstOrDefault();
                if (clickedItem != null)
                {
                    this.lvUsers?.ScrollIntoView(clickedItem);
                }
            }
        }

        private void PopUp_Opened(object sender, EventArgs e)
        {
            // With no selected style, neither the scroll position nor the focus is changed.
            if (this.StyleSelected != null)
            {
                this.lvUsers.ScrollIntoView(this.StyleSelected);
                this.lvUsers.Focus();

            }
        }
        private void LvUsers_Loaded(object sender, RoutedEventArgs e)
        {
            // Refresh and HighlightSelectedITem can raise selection changes, and the flag makes
            // lvUsers_SelectionChanged drop them.
            this.isLoading = true;

            this.lvUsers.Items.Refresh();
            this.HighlightSelectedITem();
            this.isLoading = false;
        }

        public void SetDataContext(List<GroupNamedStyle> empList)
        {
            // Source is the list of the latest call, so search and ShowDropDown use the items
            // shown.
            this.Source = empList;
            // Lets bindings inside the control resolve against the control's own properties.
            this.DataContext = this;
            // The view groups items by their GroupName value while keeping the order the list
            // already has; no sorting is added here.
            var collectionView = new ListCollectionView(empList);
            collectionView.GroupDescriptions.Add(new PropertyGroupDescription("GroupName"));
            this.lvUsers.ItemsSource = collectionView;
        }

        public GroupNamedStyle StyleSelected
        {
            get => groupnamedtsy;
            set
            {
                this.groupnamedtsy = value;
                // Raises PropertyChanged with the name "StyleSelected", taken from the caller's
                // member name.
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Sets StyleSelected to the first item whose Name equals SelectedItem, or to null when
        /// none matches. When SelectedItem is null, StyleSelected keeps its value.
        /// </summary>
        public void HighlightSelectedITem()
        {
            if (this.SelectedItem != null)
            {
                GroupNamedStyle stylenamed = this.lvUsers?.Items?.Cast<GroupNamedStyle>()?.Where(a => a.Name == this.SelectedItem).FirstOrDefault();
                this.StyleSelected = stylenamed;
            }
        }

        public List<GroupNamedStyle> NamedList { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Events

        public List<GroupNamedStyle> Source { get; set; }

        /// <summary>
        /// Rebinding the current Source also drops any search filter from the list before the popup
        /// opens.
        /// </summary>
        public void ShowDropDown(bool open)
        {
            this.SetDataContext(Source);
            this.popUp.IsOpen = true;
        }

        #endregion

        #region Events Handling
        /// <summary>
        /// Commits only when neither flag is set and at least one item was added. The first added
        /// item is cast to GroupNamedStyle, the popup closes and the delegate receives the item; an
        /// item of another type reaches the delegate as null.
        /// </summary>
        private void lvUsers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isLoading)
            {
                return;
            }

            if (isKeyBoardMoving)
            {
                // Clearing the flag here makes the next event, or the Enter replay of this one,
                // commit.
                isKeyBoardMoving = false;
                this.selectionChangedEventArgs = e;
                return;
            }

            if (e?.AddedItems?.Count > 0)
            {
                var style = e.AddedItems[0] as GroupNamedStyle;

                popUp.IsOpen = false;

                if (ItemSelectedionChanged != null)
                {
                    ItemSelectedionChanged(style);
                }
            }
        }

        private void SearchTxt_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.Source == null)
            {
                return;
            }

            this.isLoading = true;
            // Cleared under isLoading so that any selection change this causes doesn't commit.
            this.StyleSelected = null;
            this.isLoading = false;
            var selectedText = searchTxt.Text;
            List<GroupNamedStyle> filteredList = null;

            // Get the filtered list
            if (string.IsNullOrEmpty(selectedText))
            {
                filteredList = this.Source;
            }
            else
            {
                // Case-insensitive substring match: "al" keeps "Alarm1" and "Normal" but not
                // "Trend".
                filteredList = this.Source.Where(a => a.Name.ToLowerInvariant().Contains(selectedText.ToLowerInvariant())).ToList();
            }

            // When nothing matches, the list keeps its previous items and the popup's state is
            // unchanged.
            if (filteredList != null && filteredList.Any())
            {
                popUp.IsOpen = true;
                var collectionView = new ListCollectionView(filteredList);
                collectionView.GroupDescriptions.Add(new PropertyGroupDescription("GroupName"));
                this.lvUsers.ItemsSource = collectionView;
            }
        }

        private void searchTxt_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Down:
                    // Marked handled so the text box doesn't process Down. isKeyBoardMoving is
                    // held true only while StyleSelected and focus change, so any selection change
                    // raised in that window is recorded rather than committed.
                    e.Handled = true;
                    this.isKeyBoardMoving = true;
                    if (lvUsers.Items.Count > 0)
                    {
                        // The first item shown, which after a search is the first match.
                        this.StyleSelected = lvUsers.Items[0] as GroupNamedStyle;
                    }
                    if (this.includePopUpControl == true)
                    {
                        this.lvUsers.Focus();
                    }
                    this.isKeyBoardMoving = false;
                    break;
                default:
                    break;
            }
        }

        private void ClearButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Setting the text raises SearchTxt_TextChanged, which restores the full Source.
            this.searchTxt.Text = string.Empty;
        }
        #endregion
    }
}
