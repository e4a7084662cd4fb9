/*
 * Edits a mobile access configuration through a WPF user control: an area tree, the alarm table
 * columns and the global settings, all held in one Configuration object. The Config getter creates
 * an empty Configuration on first read, and Load replaces it with the one read from disk. Both
 * paths build the custom widget manager and attach the change handler that sets HasChanged. Tree
 * selection flows through the SelectedArea setter, which updates the static context of the area
 * name validation rule and points AreaConfig at the chosen area. Save clears the widget manager
 * and AreaConfig, prunes screens, rejects empty tag names, writes the file and then calls Init on
 * both again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Controls;
using WPFDocument.GridHelpers;
using System.Windows;
using System.Windows.Media;
using System.Collections.ObjectModel;
using WPFDocument.Base;
using System.Windows.Input;
using System.Windows.Interop;
using System.IO;
using MobileAccessConfiguration;

namespace WPFDocument.MobileAccess
{
    public partial class MobileConfiguration : UserControl, IDocumentControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for SelectedArea; assign it through the property so the validation rule
        /// and AreaConfig stay in step.
        /// </summary>
        private AreaNode _selectedArea;
        /// <summary>
        /// Stays null until the Config getter first runs or Load assigns the loaded configuration.
        /// </summary>
        private Configuration _config;
        /// <summary>
        /// Set to true by any PropertyChanged raised by the configuration, and reset to false only
        /// after a successful Save.
        /// </summary>
        private bool _hasChanged;
        /// <summary>
        /// Wraps GlobalSettings.CustomWidgets and is rebuilt whenever a new Configuration is
        /// created or loaded; Save calls Clear on it before writing and Init after.
        /// </summary>
        private GridCollectionManagement<MobileAccessConfiguration.WidgetDefinition> _customWidgets;
        /// <summary>
        /// Stays true unless Load finds an existing file at the given path.
        /// </summary>
        private bool _isNewDocument = true;

        /// <summary>
        /// Menu visibility is held as the strings "Visible" and "Collapsed"; SwitchMenu_Click keeps
        /// exactly one of the two set to "Visible", and the web menu starts visible.
        /// </summary>
        private string _isWebMenuVisible = "Visible";
        private string _isAreaMenuVisible = "Collapsed";

        public MobileConfiguration()
        {
            // The key is added only when it is absent, because ResourceDictionary.Add throws on a
            // duplicate key when a second instance is created.
            if (!System.Windows.Application.Current.Resources.Contains("Telerik.Windows.Controls.Key"))
                System.Windows.Application.Current.Resources.Add("Telerik.Windows.Controls.Key", "Studio SCADA");

            this.InitializeComponent();
        }

        /// <summary>
        /// The arguments are ignored, and unlike the parameterless constructor this one does not
        /// add the application resource key.
        /// </summary>
        public MobileConfiguration(object[] args)
        {
            this.InitializeComponent();
        }

        //Enable the software render mode
        private void MobileConfiguration_Loaded(object sender, RoutedEventArgs e)
        {
            // Switches the HwndTarget of the window hosting this control to software-only
            // rendering; when the composition target is not an HwndTarget, nothing changes.
            PresentationSource source = PresentationSource.FromVisual(this);
            HwndTarget hwndTarget = source.CompositionTarget as HwndTarget;
            if (hwndTarget != null)
                hwndTarget.RenderMode = RenderMode.SoftwareOnly;
        }

        public Configuration Config
        {
            get
            {
                // Creates the configuration lazily. Load sets _config directly, so after a
                // successful load this branch does not run.
                if (this._config == null)
                {
                    this._config = new Configuration();
                    _customWidgets = new GridCollectionManagement<MobileAccessConfiguration.WidgetDefinition>(_config.GlobalSettings.CustomWidgets);
                    this._config.PropertyChanged += new PropertyChangedEventHandler(_config_PropertyChanged); 
                }

                return this._config;
            }
        }

        /// <summary>
        /// Any property change on the configuration marks the document dirty and announces
        /// HasChanged to listeners.
        /// </summary>
        private void _config_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this._hasChanged = true;
            SetChanged("HasChanged");
        }

        /// <summary>
        /// The setters raise no notification; SwitchMenu_Click raises both names itself after
        /// changing them.
        /// </summary>
        public string IsWebMenuVisible
        {
            get { return _isWebMenuVisible; }
            set { _isWebMenuVisible = value; }
        }

        public string IsAreaMenuVisible
        {
            get { return _isAreaMenuVisible; }
            set { _isAreaMenuVisible = value; }
        }

        private void SwitchMenu_Click(object sender, RoutedEventArgs e)
        {
            // Any value of IsAreaMenuVisible other than "Visible" takes the else branch and shows
            // the area menu.
            if (IsAreaMenuVisible.Equals("Visible"))
            {
                IsAreaMenuVisible = "Collapsed";
                IsWebMenuVisible = "Visible";
            }
            else
            {
                IsAreaMenuVisible = "Visible";
                IsWebMenuVisible = "Collapsed";
            }
            SetChanged("IsWebMenuVisible");
            SetChanged("IsAreaMenuVisible");
        }


        public AreaNode SelectedArea
        {
            get
            {
                return _selectedArea;
            }
            // Finds the tree container of the new area to learn its parent. A top-level node, such
            // as the root area, has no parent TreeViewItem, so the validation rule's statics are
            // set to null for it. Every non-null selection also points AreaConfig at the area and
            // the current configuration.
            set
            {
                this._selectedArea = value;

                TreeViewItem parentItem;
                // parentItem comes back null when the item is a top-level item of the TreeView
                // itself or has no generated container.
                var item = FindTreeItem(this.TreeView, this.SelectedArea, out parentItem);
                if (parentItem != null && item != null)
                {
                    AreaNodeValidationRule.SelectedArea = SelectedArea;
                    AreaNodeValidationRule.SelectedAreaParent = parentItem.DataContext as AreaNode;
                }
                else
                {
                    AreaNodeValidationRule.SelectedArea = null;
                    AreaNodeValidationRule.SelectedAreaParent = null;
                }

                this.AreaConfig.Area = this.SelectedArea;
                this.AreaConfig.Config = this.Config;

                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SelectedArea"));
            }
        }

        public ObservableCollection<AreaNode> TreeNodes
        {
            // Returns a new collection holding only the root area on every read, so bound views
            // refresh only after a TreeNodes notification, which Load and ContextMenu_Insert
            // raise.
            get
            {
                return new ObservableCollection<AreaNode> { this.Config.RootArea };
            }
        }

        #region Static utility functions
        //Steps through all the TreeView items and gets 
        //the TreeView item that corresponds to the given data.
        TreeViewItem FindTreeItem(ItemsControl root, object itemToSelect)
        {
            TreeViewItem parentItem;
            return FindTreeItem(root, itemToSelect, out parentItem);
        }


        /// <summary>
        /// Depth-first search through generated containers only; ContainerFromItem returns null for
        /// items whose containers have not been generated, so those branches are skipped. parent
        /// starts as root when root is a TreeViewItem, and on a match deeper down it takes the
        /// parent reported by the recursive call. Items are compared by reference.
        /// </summary>
        TreeViewItem FindTreeItem(ItemsControl root, object itemToSelect, out TreeViewItem parent)
        {
            parent = root as TreeViewItem;

            foreach (var item in root.Items)
            {
                //get the TreeViewItem
                var tvi = root.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;

                //found?
                if (item == itemToSelect && tvi != null)
                    return tvi;

                //non null? search recursively...
                if (tvi != null)
                {
                    TreeViewItem childParent;
                    var childTVI = this.FindTreeItem(tvi, itemToSelect, out childParent);
                    if (childTVI != null)
                    {
                        parent = childParent;
                        return childTVI;
                    }
                }
            }

            return null;
        }
        #region Utility controls functions

        /// <summary>
        /// Returns true when a container is found, whether it was selected or deselected; focus and
        /// scrolling apply only when selecting. Any exception is shown in a message box and yields
        /// false.
        /// </summary>
        bool SelectTreeItem(ItemsControl parent, object itemToSelect, bool select)
        {
            try
            {
                //find the TreeViewItem
                var itemToBeSelected = FindTreeItem(parent, itemToSelect);


                if (itemToBeSelected != null)
                {
                    //set its selected property to true.
                    itemToBeSelected.IsSelected = select;

                    if (select)
                    {
                        itemToBeSelected.BringIntoView();
                        itemToBeSelected.Focus();
                    }

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return false;
        }
        #endregion
        #endregion

        #region Bussiness logic
        /// <summary>
        /// Rejects a name already used by a child of the currently selected area, where the new
        /// area will be added. The comparison is case-sensitive: with a child named "Pumps", the
        /// value "pumps" passes.
        /// </summary>
        bool Validate_New_Area(string value, out string errorMsg)
        {
            if (!Validate_New_Common(value, out errorMsg))
                return false;

            var found = from a in SelectedArea.Children
                        where a.Name == value
                        select a;


            if (found.Count() > 0)
            {
                errorMsg = "There is already an Area with this name, please specify a different name";
                return false;
            }

            errorMsg = "";
            return true;
        }

        private void ContextMenu_Insert(object sender, RoutedEventArgs e)
        {
            if (SelectedArea == null)
            {
                MessageBox.Show("Please select an area first");
                return;
            }

            // The validation rule calls a static delegate, so it is pointed at the area check
            // before the dialog opens.
            MobileNewValidationRule.ValidateMethod = Validate_New_Area;

            var dlg = new DlgNew("Area");

            if (dlg.ShowDialog() == true)
            {
                var area = new AreaNode();
                area.Name = dlg.NewObjectName;

                area.IsExpanded = true;
                area.IsSelected = true;
                // The new child is added under the selected area with its expanded and selected
                // flags set on the node itself.
                this.SelectedArea.Children.Add(area);

                // Forces container generation so the SelectedArea setter can find the new node and
                // its parent in the tree.
                this.TreeView.UpdateLayout();
                SelectedArea = area;

                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("TreeNodes"));
            }
        }

        private void ContextMenu_Delete(object sender, RoutedEventArgs e)
        {
            if (SelectedArea == null || Config == null)
            {
                MessageBox.Show("Please select an area first");
                return;
            }

            // The root area is never removed; only areas below it can be deleted.
            if (SelectedArea == Config.RootArea)
            {
                MessageBox.Show("Root area cannot be removed");
                return;
            }

            var res = MessageBox.Show("Are you sure?", "Delete", MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (res == MessageBoxResult.Yes)
            {
                TreeViewItem parentItem;
                // Removal goes through the parent container's Items viewed as an
                // IEditableCollectionView, which removes the area from the collection behind that
                // item. Nothing is removed when the area has no generated container, has no parent
                // TreeViewItem, or the view reports CanRemove as false.
                var item = FindTreeItem(this.TreeView, this.SelectedArea);
                if (item != null)
                {
                    parentItem = ItemsControl.ItemsControlFromItemContainer(item) as TreeViewItem;
                    if (parentItem != null)
                    {
                        var ced = parentItem.Items as System.ComponentModel.IEditableCollectionView;
                        if (ced != null)
                        {
                            if (ced.CanRemove)
                                ced.Remove(this.SelectedArea);
                        }
                    }
                }
            }
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Any selection that is not an AreaNode sets SelectedArea to null.
            this.SelectedArea = this.TreeView.SelectedItem as AreaNode;
        }
        #endregion

        #region Validation
        /// <summary>
        /// Only null or "" fail here; a name made of spaces passes.
        /// </summary>
        bool Validate_New_Common(string value, out string errorMsg)
        {
            if (value == null || value.Length == 0)
            {
                errorMsg = "Name cannot be empty";
                return false;
            }

            errorMsg = "";
            return true;
        }

        /// <summary>
        /// Rejects a widget name equal to an existing custom widget key, compared case-sensitively.
        /// </summary>
        bool Validate_New_Widget(string value, out string errorMsg)
        {
            if (!Validate_New_Common(value, out errorMsg))
                return false;

            var found = from cw in Config.GlobalSettings.CustomWidgets
                        where cw.Key == value
                        select cw;


            if (found.Count() > 0)
            {
                errorMsg = "There is already a custom widget with this name, please specify a different name";
                return false;
            }

            errorMsg = null;
            return true;
        }



        #endregion



        #region Alarm Table
        private void AlarmAddColumn_Click(object sender, RoutedEventArgs e)
        {
            if (this.AlarmAvailableColumns.SelectedItem == null)
            {
                MessageBox.Show("Please select a column first");
                return;
            }

            // The selected available column is appended at the end of GlobalSettings.AlarmColumns.
            this.Config.GlobalSettings.AlarmColumns.Add(this.AlarmAvailableColumns.SelectedItem as AlarmColumn);
        }

        private void AlarmRemoveColumn_Click(object sender, RoutedEventArgs e)
        {
            if (this.AlarmColumns.SelectedItem == null)
                MessageBox.Show("Please select a column first");

            this.Config.GlobalSettings.AlarmColumns.Remove(AlarmColumns.SelectedItem as AlarmColumn);
        }

        /// <summary>
        /// The null check covers reads made before the named list has been assigned by
        /// InitializeComponent.
        /// </summary>
        public bool IsAddEnabled
        {
            get
            {
                if (this.AlarmAvailableColumns == null)
                    return false;

                return AlarmAvailableColumns.SelectedItem != null;
            }
        }

        public bool IsRemoveEnabled
        {
            get
            {
                if (this.AlarmColumns == null)
                    return false;

                return AlarmColumns.SelectedItem != null;
            }
        }

        /// <summary>
        /// Moves the selected column one place toward the front of the list.
        /// </summary>
        private void MoveUpAlarmColumn_Click(object sender, RoutedEventArgs e)
        {
            if (this.AlarmColumns.SelectedItem == null)
                MessageBox.Show("Please select a column first");

            var col = this.Config.GlobalSettings.AlarmColumns;
            var item = this.AlarmColumns.SelectedItem as AlarmColumn;
            var index = col.IndexOf(item);

            // Covers the first position (index 0) and a column not found in the list (index -1).
            if (index < 1)
                return;

            // Example: with the item at index 2, it is removed and reinserted at 1. It is then
            // reselected because removing it from the list drops the selection.
            col.RemoveAt(index);
            col.Insert(index - 1, item);

            this.AlarmColumns.SelectedItem = item;
        }

        private void MoveDownAlarmColumn_Click(object sender, RoutedEventArgs e)
        {
            if (this.AlarmColumns.SelectedItem == null)
            {
                MessageBox.Show("Please select a column first");
                return;
            }

            var col = this.Config.GlobalSettings.AlarmColumns;
            var item = this.AlarmColumns.SelectedItem as AlarmColumn;
            var index = col.IndexOf(item);

            // Example: with Count 4, index 3 is the last item and nothing happens; index 1 is
            // removed and reinserted at 2.
            if (index < 0 || index >= (col.Count - 1))
                return;

            col.RemoveAt(index);
            col.Insert(index + 1, item);

            this.AlarmColumns.SelectedItem = item;
        }

        public bool IsMoveUpEnabled
        {
            get
            {
                if (this.AlarmColumns.SelectedItem == null)
                    return false;

                var col = this.Config.GlobalSettings.AlarmColumns;
                var index = col.IndexOf(this.AlarmColumns.SelectedItem as AlarmColumn);
                // True only when the selected column sits after the first position.
                return index > 0;
            }
        }

        public bool IsMoveDownEnabled
        {
            get
            {
                if (this.AlarmColumns.SelectedItem == null)
                    return false;

                var col = this.Config.GlobalSettings.AlarmColumns;
                var index = col.IndexOf(this.AlarmColumns.SelectedItem as AlarmColumn);
                // Example: with Count 3, a selection at index 2 gives false and at index 1 gives
                // true.
                return index < (col.Count - 1);
            }
        }
        #endregion


        #region IDocumentControl Members

        /// <summary>
        /// The document is stored as a single file at the fixed relative path below.
        /// </summary>
        public bool IsSingleFile
        {
            get
            {
                return true;
            }
        }

        public string SingleFileRelativePath
        {
            get
            {
                return "Web\\MobileAccess.renmeno";
            }
        }

        public bool HasChanged
        {
            get { return _hasChanged; }
        }

        public bool IsNewDocument
        {
            get { return _isNewDocument; }
        }

        public bool Save(string path)
        {
            try
            {
                // The widget manager and AreaConfig are cleared before writing and re-initialised
                // after, so the saved configuration is written between the two steps.
                _customWidgets.Clear();

                this.AreaConfig.Clear();

                // Screens whose names are not in AreaConfig.Screens are pruned from the tree
                // before the empty tag name check and the write.
                RemoveDeletedScreens();

                // Check for Trend Process Values table and if has empty TagName cell in it.
                if (ProcessValuesHasEmptyTagName())
                {
                    MessageBox.Show("Mobile Access Configuration cannot be saved. There are one or more empty cells in the Tag Name column of the Trend and Process Values table.", "Mobile Access Configuration", MessageBoxButton.OK, MessageBoxImage.Error);
                    StudioTracer.Trace("Mobile Access Configuration", "Mobile Access Configuration cannot be saved. There are one or more empty cells in the Tag Name column of the Trend and Process Values table.");
                    return false;
                }

                // Any exception from the write is traced and makes Save return false, leaving
                // HasChanged unchanged.
                MobileAccessConfiguration.Configuration.Save(path, this.Config);

                _customWidgets.Init();

                this.AreaConfig.Init();

                _hasChanged = false;
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("HasChanged"));
            }
            catch (Exception ex)
            {
                StudioTracer.Trace("Mobile Access Configuration", "Error to save config file: " + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Walks the root area's screens and then each child area recursively. Errors are traced
        /// and swallowed, so Save continues even when pruning fails.
        /// </summary>
        private void RemoveDeletedScreens()
        {
            try
            {
                if (this._config != null)
                {
                    RemoveDeletedScreens(this._config.RootArea.Screens);
                    RemoveDeletedScreens(this._config.RootArea.Children);
                }
            }
            catch (Exception ex)
            {
                StudioTracer.Trace("Mobile Access Configuration", "Error to remove deleted screens from config file: " + ex.Message);
            }
        }

        private void RemoveDeletedScreens(ObservableCollection<AreaNode> areaList)
        {
            try
            {
                if (this._config != null)
                {
                    // Each area's screens are pruned before its children are visited, giving a
                    // depth-first walk through the whole tree.
                    foreach (AreaNode area in areaList)
                    {
                        RemoveDeletedScreens(area.Screens);
                        RemoveDeletedScreens(area.Children);
                    }
                }
            }
            catch (Exception ex)
            {
                StudioTracer.Trace("Mobile Access Configuration", "Error to remove deleted screens from config file: " + ex.Message);
            }
        }

        /// <summary>
        /// Keeps screens with an empty name and removes those whose name is not listed in
        /// AreaConfig.Screens, which Load fills from the files in the configuration folder.
        /// </summary>
        private void RemoveDeletedScreens(ObservableCollection<Screen> screenList)
        {
            try
            {
                // Removals are gathered first and applied afterwards, because changing an
                // ObservableCollection during its own foreach throws.
                List<Screen> toRemove = new List<Screen>();
                foreach (Screen s in screenList)
                {
                    if (!string.IsNullOrEmpty(s.Name) && !this.AreaConfig.Screens.Contains(s.Name))
                        toRemove.Add(s);
                }

                foreach (Screen s in toRemove)
                {
                    screenList.Remove(s);
                }
            }
            catch (Exception ex)
            {
                StudioTracer.Trace("Mobile Access Configuration", "Error to remove deleted screens from config file: " + ex.Message);
            }
        }

        public bool Load(string path)
        {
            try
            {
                // Collects screen names from the *.ssma files next to the configuration file,
                // without extension: for example "Pumps.ssma" becomes "Pumps". This list drives
                // the screen pruning below.
                var dirName = System.IO.Path.GetDirectoryName(path);
                string[] files = Directory.GetFiles(dirName, "*.ssma");

                if (files != null)
                {
                    var filesNames = from s in files select Path.GetFileNameWithoutExtension(s);
                    this.AreaConfig.Screens = new List<string>();
                    this.AreaConfig.Screens.AddRange(filesNames);
                }

                if (File.Exists(path))
                {
                    _isNewDocument = false;
                }

                // Pruning runs before the change handler is attached, so screens removed during
                // load cannot set HasChanged through that handler.
                _config = MobileAccessConfiguration.Configuration.Load(path);
                RemoveDeletedScreens();

                // When Load returns null, _config stays null and the Config getter later creates
                // an empty configuration.
                if (_config != null)
                {
                    _customWidgets = new GridCollectionManagement<MobileAccessConfiguration.WidgetDefinition>(_config.GlobalSettings.CustomWidgets);
                    this._config.PropertyChanged += new PropertyChangedEventHandler(_config_PropertyChanged);

                    this.AreaConfig.Config = _config;

                    // The root area has no parent TreeViewItem, so this selection clears the
                    // validation rule's statics and points AreaConfig at the root area.
                    this.SelectedArea = _config.RootArea;
                }

                SetChanged("Config");
                SetChanged("TreeNodes");
            }
            catch (Exception ex)
            {
                StudioTracer.Trace("Mobile Access Configuration", "Error to load config file: " + ex.Message);
                return false;
            }

            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name when any listener is attached.
        /// </summary>
        private void SetChanged(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
        #endregion

        /// <summary>
        /// When the sender is AlarmColumns, the available-columns selection is cleared; otherwise
        /// the AlarmColumns selection is cleared. The four enabled flags are computed from these
        /// selections, so all of them are announced again.
        /// </summary>
        private void AlarmColumns_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender == this.AlarmColumns)
                this.AlarmAvailableColumns.SelectedItem = null;
            else
                this.AlarmColumns.SelectedItem = null;

            SetChanged("IsMoveUpEnabled");
            SetChanged("IsMoveDownEnabled");
            SetChanged("IsAddEnabled");
            SetChanged("IsRemoveEnabled");
        }

        /// <summary>
        /// Delegates to Configuration.AddSearchParts with the current configuration and returns its
        /// result.
        /// </summary>
        public bool SaveSearchContent(string path)
        {
            return Configuration.AddSearchParts(path, this.Config);
        }

        public List<Replacement> ReplaceAll(string find_text, string replace_text)
        {
            // Converts each key/value pair returned by Configuration.ReplaceAll into a Replacement
            // with the same key and value.
            return Configuration.ReplaceAll(find_text, replace_text, this.Config).Select(kvp => new Replacement(kvp.Key, kvp.Value)).ToList();
        }

        private void GlobalSettings_KeyDown(object sender, KeyEventArgs e)
        {
            // Reads the current keyboard state rather than e.Key, so focus moves only while left
            // Ctrl, left Shift and U are all held.
            if (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.U))
                ComboBoxZoomMode.Focus();
        }

        private void ComboBoxZoomMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged can fire during InitializeComponent before later named elements
            // exist, so the styling waits until both are assigned.
            if (ComboBoxViewPortAlign == null || TextBlockViewPortAlign == null)
                return;

            // Reads GlobalSettings.EnableViewPortAlign rather than the combo box's selection, then
            // greys out and half-fades the viewport alignment controls when it is false.
            if (!Config.GlobalSettings.EnableViewPortAlign)
            {
                ComboBoxViewPortAlign.Foreground = Brushes.Gray;
                TextBlockViewPortAlign.Foreground = Brushes.Gray;
                ComboBoxViewPortAlign.Opacity = 0.5;
            }
            else
            {
                ComboBoxViewPortAlign.Foreground = Brushes.Black;
                TextBlockViewPortAlign.Foreground = Brushes.Black;
                ComboBoxViewPortAlign.Opacity = 1;
            }
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Applies the same viewport alignment styling when the tab changes, using the same
            // flag as ComboBoxZoomMode_SelectionChanged.
            if (ComboBoxViewPortAlign == null || TextBlockViewPortAlign == null)
                return;

            if (!Config.GlobalSettings.EnableViewPortAlign)
            {
                ComboBoxViewPortAlign.Foreground = Brushes.Gray;
                TextBlockViewPortAlign.Foreground = Brushes.Gray;
                ComboBoxViewPortAlign.Opacity = 0.5;
            }
            else
            {
                ComboBoxViewPortAlign.Foreground = Brushes.Black;
                TextBlockViewPortAlign.Foreground = Brushes.Black;
                ComboBoxViewPortAlign.Opacity = 1;
            }
        }

        /// <summary>
        /// Checks only the root area's ProcessValues and returns true at the first tag name that is
        /// null or empty.
        /// </summary>
        private bool ProcessValuesHasEmptyTagName()
        {
            foreach (ProcessValue p in Config.RootArea.ProcessValues)
            {
                if (String.IsNullOrEmpty(p.TagName))
                    return true;
            }

            return false;
        }
    }
}
