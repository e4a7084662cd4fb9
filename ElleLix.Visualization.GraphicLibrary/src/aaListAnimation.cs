namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using ElleLix.Core;
    using ElleLix.Visualization.GraphicLibrary.CommonControls;
    using ElleLix.Visualization.GraphicLibraryInternal;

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
        private const string m_xmlAttribute_Sort = "Sort";

        private readonly List<aaListItem> m_items = new List<aaListItem>();
        private int m_newIndex = -1;

        private readonly aaExpression m_itemExpression = new aaExpression();

        protected aaListAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            m_animationDataType = aaAnimationDataType.StaticList;
            AddSetting("ItemExpression", m_itemExpression, OnArrayValue);
        }

        /// <summary>
        /// The array attribute an array list takes its items from.
        /// </summary>
        public aaExpression ItemExpression
        {
            get { return m_itemExpression; }
        }

        /// <summary>
        /// The data type and category of the attribute an array or enumeration list reads, as
        /// the editor found them.
        /// </summary>
        public MxDataType ItemDataType { get; set; } = MxDataType.MxUnknown;

        public MxAttributeCategory ItemDataCategory { get; set; } = MxAttributeCategory.MxCategoryUnknown;

        /// <summary>
        /// True when the attribute an array list reads is an array.
        /// </summary>
        public bool IsArray { get; set; }

        /// <summary>
        /// True to show an array list's values, written with the format string, as its captions.
        /// </summary>
        public bool UseValuesAsCaptions { get; set; }

        public string FormatString { get; set; } = string.Empty;

        /// <summary>
        /// True when a static list may hold the same caption more than once.
        /// </summary>
        public bool AllowDuplicates { get; set; }

        /// <summary>
        /// Shows the values of an array list's attribute as its items: each value with its
        /// configured caption, or written as caption with UseValuesAsCaptions.
        /// </summary>
        private void OnArrayValue(aaData data)
        {
            if (m_animationDataType != aaAnimationDataType.Array || !data.IsArray)
                return;
            List<aaListItem> items = new List<aaListItem>();
            for (int i = 0; i < data.ArraySize; i++)
            {
                object value = data.GetArrayElement(i);
                string caption = UseValuesAsCaptions || i >= m_items.Count ? aaWinCCTypeConverter.FormatValue(value, FormatString) : m_items[i].Caption;
                items.Add(new aaListItem(caption, value, i));
            }
            Items = items.ToArray();
        }

        /// <summary>
        /// Whether the configured list can be used: a static list always; an array or
        /// enumeration list when its attribute reference, data type and category are.
        /// </summary>
        public bool IsValidItemList(out string reason)
        {
            reason = string.Empty;
            if (m_animationDataType != aaAnimationDataType.Array && m_animationDataType != aaAnimationDataType.Enum)
                return true;
            aaExpression reference = m_animationDataType == aaAnimationDataType.Array ? m_itemExpression : m_valueExpression;
            return IsValidItemList(reference, m_animationDataType, ItemDataType, ItemDataCategory, IsArray, false, out reason);
        }

        public bool IsValidItemList()
        {
            string reason;
            return IsValidItemList(out reason);
        }

        /// <summary>
        /// Whether an attribute of the given type and category, named by the expression, gives
        /// the items of a list of the given kind: the reference must be valid, its type and
        /// category fit the list, an array list's attribute must be an array, and a template's
        /// attribute has no values to list.
        /// </summary>
        public static bool IsValidItemList(aaExpression expression, aaAnimationDataType listType, MxDataType dataType, MxAttributeCategory category,
                                           bool isArray, bool isTemplateReference, out string reason)
        {
            if (!IsValidAttributeReference(expression, out reason) || !IsValidDataType(listType, dataType, false, out reason)
                || !IsValidDataCategory(category, out reason))
                return false;
            if (listType == aaAnimationDataType.Array && !isArray)
            {
                reason = aaGraphicLibraryResource.GetString("ListAnimation.NotArray");
                return false;
            }
            if (isTemplateReference)
            {
                reason = aaGraphicLibraryResource.GetString("ListAnimation.TemplateReference");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Whether the expression is a single attribute reference.
        /// </summary>
        public static bool IsValidAttributeReference(aaExpression expression, out string reason)
        {
            reason = aaGraphicLibraryResource.GetString("ListAnimation.NoReference");
            if (expression == null || expression.ExpressionString.Trim().Length == 0)
                return false;
            if (expression.ExpressionType == GraphicLibraryPublic.aaExpressionType.Unknown)
            {
                string message;
                expression.Compile(null, null, aaCompileContext.Animation, false, null, out message);
            }
            if (!expression.IsReference)
                return false;
            reason = string.Empty;
            return true;
        }

        /// <summary>
        /// Whether an attribute of the data type can give a list's items: an enumeration list
        /// needs an enumeration, an array list a value type (numbers, text, times); an unknown
        /// type only when allowUnknown.
        /// </summary>
        public static bool IsValidDataType(aaAnimationDataType listType, MxDataType dataType, bool allowUnknown, out string reason)
        {
            reason = string.Empty;
            bool valid;
            if (dataType == MxDataType.MxUnknown)
                valid = allowUnknown;
            else if (listType == aaAnimationDataType.Enum)
                valid = dataType == MxDataType.MxQualifiedEnum;
            else
                valid = dataType != MxDataType.MxNoData && dataType != MxDataType.MxQualifiedEnum && dataType != MxDataType.Invalid;
            if (!valid)
                reason = string.Format(System.Globalization.CultureInfo.CurrentCulture, aaGraphicLibraryResource.GetString("ListAnimation.DataType"), dataType);
            return valid;
        }

        /// <summary>
        /// Whether an attribute of the category can be read for its values (its category is
        /// known).
        /// </summary>
        public static bool IsValidDataCategory(MxAttributeCategory category, out string reason)
        {
            reason = string.Empty;
            if (category != MxAttributeCategory.MxCategoryUnknown)
                return true;
            reason = aaGraphicLibraryResource.GetString("ListAnimation.Category");
            return false;
        }

        /// <summary>
        /// Splits a reference into the object and the attribute it names ("Me." stands for the
        /// given tagname; an array index or "[]" is dropped) and tells whether the object is a
        /// template; false when it has no attribute part or the object is not configured.
        /// </summary>
        public static bool ResolveReferenceString(IaaGalaxyConfiguration configuration, string reference, string tagName,
                                                  out string objectName, out string attributeName, out bool isTemplateReference)
        {
            objectName = attributeName = string.Empty;
            isTemplateReference = false;
            string text = (reference ?? string.Empty).Trim();
            if (text.EndsWith("[]", StringComparison.Ordinal))
                text = text.Substring(0, text.Length - 2);
            int dot = text.IndexOf('.');
            if (configuration == null || dot <= 0 || dot == text.Length - 1)
                return false;
            objectName = text.Substring(0, dot);
            attributeName = text.Substring(dot + 1);
            if (string.Equals(objectName, "Me", StringComparison.OrdinalIgnoreCase))
                objectName = tagName ?? string.Empty;
            ElleLix.Configuration.IGObjectInfo info = configuration.GetGObjectInfoFromName(objectName, ElleLix.Core.Namespace.Config);
            if (info == null)
                return false;
            isTemplateReference = info.IsTemplate;
            return true;
        }

        public static bool GetReferenceTypeAndCategory(IaaGalaxyConfiguration configuration, string objectName, string attributeName,
                                                       out MxDataType dataType, out MxAttributeCategory category)
        {
            object value;
            dataType = MxDataType.MxUnknown;
            category = MxAttributeCategory.MxCategoryUnknown;
            return configuration != null && configuration.GetAttributeValue(objectName, attributeName, out value, out dataType, out category);
        }

        /// <summary>
        /// The configured value of the attribute; null when it is not known.
        /// </summary>
        public static aaData GetReferenceValue(IaaGalaxyConfiguration configuration, string objectName, string attributeName)
        {
            object value;
            MxDataType dataType;
            MxAttributeCategory category;
            if (configuration == null || !configuration.GetAttributeValue(objectName, attributeName, out value, out dataType, out category))
                return null;
            return new aaData(value);
        }

        /// <summary>
        /// The names of an enumeration attribute's values, in their order (its ".Enum" array);
        /// the colors of the values are not configured, so both are 0. Null when the attribute
        /// has none.
        /// </summary>
        public static aaData GetEnumStrings(IaaGalaxyConfiguration configuration, string objectName, string attributeName, int element,
                                            out short color, out short patternColor)
        {
            color = patternColor = 0;
            aaData strings = GetReferenceValue(configuration, objectName, attributeName + ".Enum");
            return strings != null && strings.IsArray ? strings : null;
        }

        /// <summary>
        /// Reads an attribute of a data bus source: its values (array elements or enumeration
        /// names), data type, category and whether it is an array. The bus is reached through the
        /// galaxy configuration's data bus connection; without one the call fails with the reason.
        /// </summary>
        public static bool GetASBAttributeInfo(string galaxyName, string attributeName, out string[] values, out short dataType,
                                               out short category, out bool isArray, out string reason)
        {
            values = null;
            dataType = (short)MxDataType.MxUnknown;
            category = (short)MxAttributeCategory.MxCategoryUnknown;
            isArray = false;
            reason = string.Format(aaGraphicLibraryResource.GetString("ListAnimation.ASBNotAvailable"), galaxyName, attributeName);
            return false;
        }

        public event EventHandler ItemListChanged;

        /// <summary>
        /// The items in the order they were configured or added.
        /// </summary>
        /// <summary>
        /// The items as configured (unsorted).
        /// </summary>
        public aaListItem[] Items
        {
            get { return m_items.ToArray(); }
            set
            {
                m_items.Clear();
                if (value != null)
                    m_items.AddRange(value);
                OnItemListChanged();
            }
        }

        /// <summary>
        /// True to show the items sorted by caption.
        /// </summary>
        /// <summary>
        /// The order the items are shown in: as configured, or by caption up or down.
        /// </summary>
        public SortOrder Sort { get; set; }

        /// <summary>
        /// Whether the items are sorted, as the static list's check box has it: setting it sorts
        /// them by caption up, or not at all.
        /// </summary>
        public bool Sorted
        {
            get { return Sort != SortOrder.None; }
            set { Sort = value ? SortOrder.Ascending : SortOrder.None; }
        }

        /// <summary>
        /// The items in the order the control shows them.
        /// </summary>
        public aaListItem[] SortedItems
        {
            get
            {
                aaListItem[] items = m_items.ToArray();
                if (Sort == SortOrder.Ascending)
                    Array.Sort(items, (a, b) => string.Compare(a.Caption, b.Caption, StringComparison.CurrentCultureIgnoreCase));
                else if (Sort == SortOrder.Descending)
                    Array.Sort(items, (a, b) => string.Compare(b.Caption, a.Caption, StringComparison.CurrentCultureIgnoreCase));
                return items;
            }
        }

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
            w.Write((int)ItemDataType);
            w.Write((int)ItemDataCategory);
            w.Write(IsArray);
            w.Write(UseValuesAsCaptions);
            w.Write(FormatString ?? string.Empty);
            w.Write(AllowDuplicates);
            w.Write((int)Sort);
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
            ItemDataType = (MxDataType)r.ReadInt32();
            ItemDataCategory = (MxAttributeCategory)r.ReadInt32();
            IsArray = r.ReadBoolean();
            UseValuesAsCaptions = r.ReadBoolean();
            FormatString = r.ReadString();
            AllowDuplicates = r.ReadBoolean();
            Sort = (SortOrder)r.ReadInt32();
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
            items.SetAttribute(m_xmlAttribute_Sort, Sort.ToString());
            items.SetAttribute("ItemDataType", ItemDataType.ToString());
            items.SetAttribute("ItemDataCategory", ItemDataCategory.ToString());
            items.SetAttribute("IsArray", XmlConvert.ToString(IsArray));
            items.SetAttribute("UseValuesAsCaptions", XmlConvert.ToString(UseValuesAsCaptions));
            items.SetAttribute("FormatString", FormatString ?? string.Empty);
            items.SetAttribute("AllowDuplicates", XmlConvert.ToString(AllowDuplicates));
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
            Sort = items.HasAttribute(m_xmlAttribute_Sort) ? (SortOrder)Enum.Parse(typeof(SortOrder), items.GetAttribute(m_xmlAttribute_Sort), true) : SortOrder.None;
            if (items.HasAttribute("ItemDataType"))
            {
                ItemDataType = (MxDataType)Enum.Parse(typeof(MxDataType), items.GetAttribute("ItemDataType"), true);
                ItemDataCategory = (MxAttributeCategory)Enum.Parse(typeof(MxAttributeCategory), items.GetAttribute("ItemDataCategory"), true);
                IsArray = XmlConvert.ToBoolean(items.GetAttribute("IsArray"));
                UseValuesAsCaptions = XmlConvert.ToBoolean(items.GetAttribute("UseValuesAsCaptions"));
                FormatString = items.GetAttribute("FormatString");
                AllowDuplicates = XmlConvert.ToBoolean(items.GetAttribute("AllowDuplicates"));
            }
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
