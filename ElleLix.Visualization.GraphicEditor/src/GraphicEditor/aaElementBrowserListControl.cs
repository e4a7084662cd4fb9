using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The property list of the elements page of the galaxy browser: the custom properties of an
    /// element and, for its graphic properties, the properties a reference can read (the simple
    /// browsable ones, or all with "show all").
    /// </summary>
    public class aaElementBrowserListControl : ListView
    {
        private static readonly Type[] s_simpleTypes = { typeof(bool), typeof(int), typeof(float), typeof(double), typeof(string), typeof(DateTime), typeof(Color) };

        public aaElementBrowserListControl()
        {
            FullRowSelect = true;
            Columns.Add("Name", 160);
            Columns.Add("Type", 100);
        }

        /// <summary>
        /// Whether the names can be edited in place.
        /// </summary>
        public bool ItemEdit
        {
            get { return LabelEdit; }
            set { LabelEdit = value; }
        }

        public int PropertyCount
        {
            get { return Items.Count; }
        }

        /// <summary>
        /// The name of the selected property; setting it selects the property of that name.
        /// </summary>
        public string SelectedProperty
        {
            get { return SelectedItems.Count > 0 ? SelectedItems[0].Text : string.Empty; }
            set
            {
                foreach (ListViewItem item in Items)
                    item.Selected = string.Equals(item.Text, value, StringComparison.OrdinalIgnoreCase);
            }
        }

        public aaElementBrowserListControlType SelectedType
        {
            get { return SelectedItems.Count > 0 ? (aaElementBrowserListControlType)SelectedItems[0].Tag : aaElementBrowserListControlType.GraphicAttribute; }
        }

        public void Sort(int column, SortOrder order)
        {
            Sorting = order;
            Sort();
        }

        /// <summary>
        /// Lists the element's custom properties and, for graphic properties, the properties of
        /// the element a reference can read; only browsable ones unless all are asked for.
        /// </summary>
        public void LoadGraphicProperties(aaGraphicElement element, aaElementBrowserDisplayType displayType, aaCompileContext compileContext, bool browsableOnly)
        {
            BeginUpdate();
            Items.Clear();
            if (element != null && element.GraphicAttributeMgr != null)
            {
                foreach (aaGraphicAttribute attribute in element.GraphicAttributeMgr)
                    Add(attribute.Name, attribute.DataType.ToString(), aaElementBrowserListControlType.GraphicAttribute);
            }
            if (element != null && displayType == aaElementBrowserDisplayType.GraphicProperties)
            {
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(element))
                {
                    if (Array.IndexOf(s_simpleTypes, property.PropertyType) >= 0 && (property.IsBrowsable || !browsableOnly))
                        Add(property.Name, property.PropertyType.Name, aaElementBrowserListControlType.GraphicProperty);
                }
            }
            EndUpdate();
        }

        private void Add(string name, string type, aaElementBrowserListControlType kind)
        {
            ListViewItem item = Items.Add(name);
            item.SubItems.Add(type);
            item.Tag = kind;
        }
    }
}
