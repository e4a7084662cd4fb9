/*
 * Code-behind for editing one area's process values, index entries and screens in grids. Setting
 * Area removes the placeholder rows from the previous area's collections. It then wraps the new
 * area's three collections so each gets three placeholder rows, and adds the area's screen names
 * to Screens. The TagName column uses the shared tag manager both to browse on double-click and to
 * validate edits. Property changes are announced through PropertyChanged for data binding.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using Telerik.Windows;
using System.Collections.Generic;

namespace WPFDocument.MobileAccess
{
    using Telerik.Windows.Controls;
    using WPFDocument.Base;
    using WPFDocument.GridHelpers;
    using WPFDocument.MobileAccess;
    using MobileAccessConfiguration;

    public partial class AreaConfig : UserControl, INotifyPropertyChanged
    {
        private Configuration _config;
        private AreaNode _area;
        GridCollectionManagement<ProcessValue> _processValues;
        GridCollectionManagement<IndexEntry> _indexes;
        GridCollectionManagement<Screen> _screens;
        /// <summary>
        /// Names offered by Screens. The list is created lazily and is not reset by Clear, so names
        /// from earlier areas stay until the setter replaces the list.
        /// </summary>
        List<string> _screenList;

        public List<string> Screens
        {
            get
            {
                if (this._screenList == null)
                {
                    this._screenList = new List<string>();
                }
                return this._screenList;
            }
            set
            {
                this._screenList = value;
                SetChanged("Screens");
            }
        }

        public AreaNode Area
        {
            get
            {
                return _area;
            }
            set
            {
                try
                {
                    _area = value;
                    // Clear must run before Init. The old managers still hold the previous area's
                    // collections, so their placeholders are removed before new managers replace
                    // them.
                    this.Clear();
                    this.Init();

                    SetChanged("Area");
                }
                catch
                {
                    // Any failure while clearing or initialising leaves no area selected instead
                    // of propagating.
                    this._area = null;
                    SetChanged("Area");
                }
            }
        }

        public List<WidgetDefinition> Widgets
        {
            get
            {
                // Returns a fresh copy of the standard widget list on every read, and each read
                // also raises a change notification for Area.
                var list = new List<WidgetDefinition>();
                foreach (WidgetDefinition wd in GlobalSettings.StandardWidgets)
                    list.Add(wd);

                SetChanged("Area");
                return list;
            }
        }

        public Configuration Config
        {
            get
            {
                return this._config;
            }
            set
            {
                this._config = value;
                SetChanged("Config");
                // Area is announced too, so anything bound to Area re-reads it when the
                // configuration changes.
                SetChanged("Area");
            }
        }

        public AreaConfig()
        {
            InitializeComponent();
            // Adds the SkipHiddenColumns flag to the existing paste mode, so pasted clipboard data
            // skips hidden columns.
            ProcessValuesGrid.ClipboardPasteMode |= GridViewClipboardPasteMode.SkipHiddenColumns;
            ScreensGrid.ClipboardPasteMode |= GridViewClipboardPasteMode.SkipHiddenColumns;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void SetChanged(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }

        private void RadGridView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            RadGridView grid = (sender as RadGridView);
            if (grid == null)
                return;
            if (grid.CurrentCell == null)
                return;
            // Only cells in a column whose Tag is "TagName" open the tag browser.
            if (string.Compare(grid.CurrentCell.Column.Tag as string, "TagName") != 0)
                return;

            string tagName;
            if (TagBrowser.Browse(out tagName))
            {
                // A chosen tag is written only into ProcessValue rows; other row types are left
                // unchanged.
                ProcessValue pv = ((RadGridView)sender).CurrentCell.ParentRow.Item as ProcessValue;
                if (pv != null)
                    pv.TagName = tagName;
            }
        }

        private void RadGridView_CellValidating(object sender, GridViewCellValidatingEventArgs e)
        {
            RadGridView grid = (sender as RadGridView);
            if (grid.CurrentCell == null)
                return;
            if (string.Compare(grid.CurrentCell.Column.Tag as string, "TagName") != 0)
                return;

            // Requires Globals.TagManager to be set, since it is called here without a null check.
            e.IsValid = Globals.TagManager.ValidateTag(IntPtr.Zero, e.NewValue as string, true, true, false);
            if (!e.IsValid)
                e.ErrorMessage = "Invalid tag name, please enter a valid tag name or double click to browse";
        }

        public void Clear()
        {
            // Each manager is null until the first area with a value is set, hence the checks.
            if (this._processValues != null)
                this._processValues.Clear();
            if (this._indexes != null)
                this._indexes.Clear();
            if (this._screens != null)
                this._screens.Clear();
        }

        public string[] WidgetSizes
        {
            // A new three-entry array is returned on every read.
            get { return new string[] {"Small","Medium","Large"}; }
        }

        public void Init()
        {
            if (this._area != null)
            {
                // Each manager appends three placeholder rows to its area collection straight
                // away.
                this._processValues = new GridCollectionManagement<ProcessValue>(this._area.ProcessValues);
                this._indexes = new GridCollectionManagement<IndexEntry>(this._area.IndexEntries);
                this._screens = new GridCollectionManagement<Screen>(this._area.Screens);

                // The query is evaluated lazily while AddRange adds, so Contains sees names added
                // earlier in the same pass. For example, screens A, B, A add only A and B.
                var screenNames = from s in this._area.Screens
                            where !this.Screens.Contains(s.Name)
                            select s.Name;
                this.Screens.AddRange(screenNames);
            }
        }
    }
}
