namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// The data binding animation of an embedded client control: the control's properties bound
    /// to references, one binding item each. It is saved as a DataBindings node with one Binding
    /// node per item.
    /// </summary>
    public class aaDataBindingAnimation : aaAnimation
    {
        private const string m_xmlElement_DataBindings = "DataBindings";
        private const string m_xmlElement_Binding = "Binding";

        private readonly List<aaBindingItem> m_bindingItems = new List<aaBindingItem>();

        internal aaDataBindingAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaDataBindingAnimation(m_graphicElement);
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.DataBinding; }
        }

        public override string DisplayName
        {
            get { return "Data Binding"; }
        }

        public List<aaBindingItem> BindingItems
        {
            get { return m_bindingItems; }
        }

        /// <summary>
        /// Drops the values the items took from the control they were bound to, keeping what each
        /// item binds, so they can be bound to a new control.
        /// </summary>
        public void DisposeBindingItems()
        {
            foreach (aaBindingItem item in m_bindingItems)
                item.Value = null;
        }

        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            XmlElement bindings = doc.CreateElement(m_xmlElement_DataBindings);
            base.Save(doc, bindings, eFormat);
            foreach (aaBindingItem item in m_bindingItems)
            {
                XmlElement binding = doc.CreateElement(m_xmlElement_Binding);
                binding.SetAttribute("Name", item.Name);
                binding.SetAttribute("Type", item.Type);
                binding.SetAttribute("Direction", item.Direction.ToString());
                binding.SetAttribute("Reference", item.Reference);
                bindings.AppendChild(binding);
            }
            node.AppendChild(bindings);
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            m_bindingItems.Clear();
            foreach (XmlNode binding in node.SelectNodes(m_xmlElement_Binding))
            {
                XmlElement element = (XmlElement)binding;
                m_bindingItems.Add(new aaBindingItem
                {
                    Name = element.GetAttribute("Name"),
                    Type = element.GetAttribute("Type"),
                    Direction = (aaBindingDirection)Enum.Parse(typeof(aaBindingDirection), element.GetAttribute("Direction")),
                    Reference = element.GetAttribute("Reference")
                });
            }
        }
    }
}
