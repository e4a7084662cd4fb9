namespace ElleLix.Visualization.GraphicLibrary.Common
{
    using System.Collections;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// The saved form of a property of a hosted control: its name, its value as text, the type and
    /// assembly of an object that must be created again (a collection item), its child properties,
    /// and the items (and, for a dictionary, the keys) of a collection. The binary and XML forms
    /// hold the same tree.
    /// </summary>
    public class PropertyData
    {
        private const string m_xmlElm_Property = "Property";
        private const string m_xmlElm_Items = "Items";
        private const string m_xmlElm_Item = "Item";
        private const string m_xmlElm_Keys = "Keys";
        private const string m_xmlElm_Key = "Key";
        private const string m_xmlAttr_Name = "Name";
        private const string m_xmlAttr_Type = "Type";
        private const string m_xmlAttr_Assembly = "Assembly";
        private const string m_xmlAttr_Value = "Value";

        public string m_Name = string.Empty;
        public string m_Type = string.Empty;
        public string m_Assembly = string.Empty;
        public string m_Value = string.Empty;
        public ArrayList m_Children = new ArrayList();
        public ArrayList m_Items = new ArrayList();
        public ArrayList m_Keys = new ArrayList();

        public void Save(BinaryWriter w)
        {
            w.Write(m_Name ?? string.Empty);
            w.Write(m_Type ?? string.Empty);
            w.Write(m_Assembly ?? string.Empty);
            w.Write(m_Value ?? string.Empty);
            SaveList(w, m_Children);
            SaveList(w, m_Items);
            SaveList(w, m_Keys);
        }

        public void Load(BinaryReader r)
        {
            m_Name = r.ReadString();
            m_Type = r.ReadString();
            m_Assembly = r.ReadString();
            m_Value = r.ReadString();
            LoadList(r, m_Children);
            LoadList(r, m_Items);
            LoadList(r, m_Keys);
        }

        /// <summary>
        /// Writes the tree below this node into the given XML element, and with includeOwnAttributes
        /// this node's own name, type, assembly and value as its attributes.
        /// </summary>
        public void SaveChildren(XmlDocument doc, XmlElement node, bool includeOwnAttributes)
        {
            if (includeOwnAttributes)
            {
                SetAttribute(doc, node, m_xmlAttr_Name, m_Name);
                SetAttribute(doc, node, m_xmlAttr_Type, m_Type);
                SetAttribute(doc, node, m_xmlAttr_Assembly, m_Assembly);
                SetAttribute(doc, node, m_xmlAttr_Value, m_Value);
            }
            foreach (PropertyData child in m_Children)
            {
                XmlElement childNode = doc.CreateElement(m_xmlElm_Property);
                child.SaveChildren(doc, childNode, true);
                node.AppendChild(childNode);
            }
            SaveList(doc, node, m_Items, m_xmlElm_Items, m_xmlElm_Item);
            SaveList(doc, node, m_Keys, m_xmlElm_Keys, m_xmlElm_Key);
        }

        /// <summary>
        /// Reads the tree from an XML element written by SaveChildren; with childrenOnly the
        /// element's attributes are not this node's own (it is the element that holds the tree).
        /// </summary>
        public void Load(XmlNode node, bool childrenOnly)
        {
            if (!childrenOnly)
            {
                m_Name = GetAttribute(node, m_xmlAttr_Name);
                m_Type = GetAttribute(node, m_xmlAttr_Type);
                m_Assembly = GetAttribute(node, m_xmlAttr_Assembly);
                m_Value = GetAttribute(node, m_xmlAttr_Value);
            }
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == m_xmlElm_Property)
                    m_Children.Add(LoadNode(childNode));
                else if (childNode.Name == m_xmlElm_Items)
                    LoadList(childNode, m_Items);
                else if (childNode.Name == m_xmlElm_Keys)
                    LoadList(childNode, m_Keys);
            }
        }

        private static void SaveList(BinaryWriter w, ArrayList list)
        {
            w.Write(list.Count);
            foreach (PropertyData data in list)
                data.Save(w);
        }

        private static void LoadList(BinaryReader r, ArrayList list)
        {
            int count = r.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                PropertyData data = new PropertyData();
                data.Load(r);
                list.Add(data);
            }
        }

        private static void SaveList(XmlDocument doc, XmlElement node, ArrayList list, string listName, string itemName)
        {
            if (list.Count == 0)
                return;
            XmlElement listNode = doc.CreateElement(listName);
            foreach (PropertyData data in list)
            {
                XmlElement itemNode = doc.CreateElement(itemName);
                data.SaveChildren(doc, itemNode, true);
                listNode.AppendChild(itemNode);
            }
            node.AppendChild(listNode);
        }

        private static void LoadList(XmlNode listNode, ArrayList list)
        {
            foreach (XmlNode itemNode in listNode.ChildNodes)
            {
                if (itemNode.NodeType == XmlNodeType.Element)
                    list.Add(LoadNode(itemNode));
            }
        }

        private static PropertyData LoadNode(XmlNode node)
        {
            PropertyData data = new PropertyData();
            data.Load(node, false);
            return data;
        }

        private static void SetAttribute(XmlDocument doc, XmlElement node, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
                node.SetAttribute(name, value);
        }

        private static string GetAttribute(XmlNode node, string name)
        {
            XmlNode attr = node.Attributes != null ? node.Attributes.GetNamedItem(name) : null;
            return attr != null ? attr.Value : string.Empty;
        }
    }
}
