namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using ElleLix.Visualization.GraphicLibrary.CommonControls;

    /// <summary>
    /// The item list of a list box, combo box or radio button group and the binding of the
    /// selected value. The configured items are saved with the graphic; at runtime scripts add,
    /// insert, change and remove items, and save or load the captions to a text file (one caption
    /// a line). Every change raises ItemListChanged so the control shows the new list.
    /// </summary>
    public abstract class aaListAnimation : aaCommonControlAnimation
    {
        private const string m_xmlElement_Items = "Items";
        private const string m_xmlElement_Item = "Item";
        private const string m_xmlAttribute_Caption = "Caption";
        private const string m_xmlAttribute_Value = "Value";
        private const string m_xmlAttribute_Sorted = "Sorted";

        private readonly List<aaListItem> m_items = new List<aaListItem>();
        private int m_newIndex = -1;

        protected aaListAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            m_animationDataType = aaAnimationDataType.String;
        }

        public event EventHandler ItemListChanged;

        /// <summary>
        /// The items in the order they were configured or added.
        /// </summary>
        public List<aaListItem> Items
        {
            get { return m_items; }
        }

        /// <summary>
        /// True to show the items sorted by caption.
        /// </summary>
        public bool Sorted { get; set; }

        /// <summary>
        /// The items in the order the control shows them.
        /// </summary>
        public aaListItem[] SortedItems
        {
            get
            {
                aaListItem[] items = m_items.ToArray();
                if (Sorted)
                    Array.Sort(items, (a, b) => string.Compare(a.Caption, b.Caption, StringComparison.CurrentCultureIgnoreCase));
                return items;
            }
        }

        /// <summary>
        /// The index the last added or inserted item got; -1 before any.
        /// </summary>
        public int NewIndex
        {
            get { return m_newIndex; }
        }

        /// <summary>
        /// Adds an item whose value is its caption; returns its index in the shown list.
        /// </summary>
        public int AddItem(string caption)
        {
            return InsertItem(m_items.Count, caption);
        }

        /// <summary>
        /// Inserts an item before the given index (at the end for an index past it).
        /// </summary>
        public int InsertItem(int index, string caption)
        {
            aaListItem item = new aaListItem(caption, caption, m_items.Count);
            m_items.Insert(Math.Max(0, Math.Min(index, m_items.Count)), item);
            m_newIndex = Array.IndexOf(SortedItems, item);
            OnItemListChanged();
            return m_newIndex;
        }

        public void DeleteItem(int index)
        {
            aaListItem item = ShownItem(index);
            if (item != null)
            {
                m_items.Remove(item);
                OnItemListChanged();
            }
        }

        public void Clear()
        {
            m_items.Clear();
            m_newIndex = -1;
            OnItemListChanged();
        }

        /// <summary>
        /// The index of the first item with the caption in the shown list, or -1.
        /// </summary>
        public int FindItem(string caption, bool ignoreCase)
        {
            aaListItem[] items = SortedItems;
            for (int i = 0; i < items.Length; i++)
            {
                if (string.Compare(items[i].Caption, caption, ignoreCase, CultureInfo.CurrentCulture) == 0)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The caption of the item at the index of the shown list, or an empty string.
        /// </summary>
        public string GetItem(int index)
        {
            aaListItem item = ShownItem(index);
            return item != null ? item.Caption : string.Empty;
        }

        public object GetItemData(int index)
        {
            aaListItem item = ShownItem(index);
            return item != null ? item.Value : string.Empty;
        }

        public void SetItemData(int index, object data)
        {
            aaListItem item = ShownItem(index);
            if (item != null)
            {
                item.Value = data;
                OnItemListChanged();
            }
        }

        /// <summary>
        /// Replaces the items by the lines of a text file.
        /// </summary>
        public void LoadList(string filename)
        {
            string[] lines = File.ReadAllLines(filename);
            m_items.Clear();
            foreach (string line in lines)
                m_items.Add(new aaListItem(line, line, m_items.Count));
            OnItemListChanged();
        }

        /// <summary>
        /// Writes the captions of the shown list to a text file, one a line.
        /// </summary>
        public void SaveList(string filename)
        {
            List<string> captions = new List<string>();
            foreach (aaListItem item in SortedItems)
                captions.Add(item.Caption);
            File.WriteAllLines(filename, captions.ToArray());
        }

        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            w.Write(Sorted);
            w.Write(m_items.Count);
            foreach (aaListItem item in m_items)
            {
                w.Write(item.Caption ?? string.Empty);
                w.Write(Convert.ToString(item.Value, CultureInfo.InvariantCulture) ?? string.Empty);
            }
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            Sorted = r.ReadBoolean();
            m_items.Clear();
            int count = r.ReadInt32();
            for (int i = 0; i < count; i++)
                m_items.Add(new aaListItem(r.ReadString(), r.ReadString(), i));
            OnItemListChanged();
        }

        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            if ((eFormat & aaXMLFormat.NonLocalizable) == 0)
                return;
            XmlElement items = doc.CreateElement(m_xmlElement_Items);
            items.SetAttribute(m_xmlAttribute_Sorted, XmlConvert.ToString(Sorted));
            foreach (aaListItem item in m_items)
            {
                XmlElement element = doc.CreateElement(m_xmlElement_Item);
                element.SetAttribute(m_xmlAttribute_Caption, item.Caption ?? string.Empty);
                element.SetAttribute(m_xmlAttribute_Value, Convert.ToString(item.Value, CultureInfo.InvariantCulture) ?? string.Empty);
                items.AppendChild(element);
            }
            node.AppendChild(items);
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            XmlElement items = node.SelectSingleNode(m_xmlElement_Items) as XmlElement;
            if (items == null)
                return;
            Sorted = items.HasAttribute(m_xmlAttribute_Sorted) && XmlConvert.ToBoolean(items.GetAttribute(m_xmlAttribute_Sorted));
            m_items.Clear();
            foreach (XmlElement element in items.SelectNodes(m_xmlElement_Item))
                m_items.Add(new aaListItem(element.GetAttribute(m_xmlAttribute_Caption), element.GetAttribute(m_xmlAttribute_Value), m_items.Count));
            OnItemListChanged();
        }

        private aaListItem ShownItem(int index)
        {
            aaListItem[] items = SortedItems;
            return index >= 0 && index < items.Length ? items[index] : null;
        }

        /// <summary>
        /// At runtime the control is given the items directly; in the editor it listens to
        /// ItemListChanged.
        /// </summary>
        private void OnItemListChanged()
        {
            MarkContainerAsModified();
            EventHandler handler = ItemListChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
            IaaItemListControl control = m_graphicElement as IaaItemListControl;
            if (control != null && m_graphicElement.m_container != null && m_graphicElement.m_container.DesignMode == aaDesignMode.Runtime)
                control.UpdateItems(SortedItems);
        }

        internal override void Startup(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicContainer aaParentContainer,
                                       aaGraphicContainer aaOwningContainer, aaGraphicElement aaOwningElement, string owningObject)
        {
            base.Startup(aaSubscriptionManager, aaParentContainer, aaOwningContainer, aaOwningElement, owningObject);
            IaaItemListControl control = m_graphicElement as IaaItemListControl;
            if (control != null)
                control.UpdateItems(SortedItems);
        }
    }
}
