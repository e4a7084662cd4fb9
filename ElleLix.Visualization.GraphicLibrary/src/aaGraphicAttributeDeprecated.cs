/*
 * Holds one old-form custom property and moves it through storage, compiling and runtime. The
 * binary and XML Save/Load pairs each write and read the name, the kind, InternalId and the
 * default value in matching form, and GraphicAttributesXML reuses the XML Save to produce a
 * standalone node. Compile checks the name through the owning collection, skips properties the
 * container overrides, compiles the default value and appends the property to the given list.
 * Startup starts the default value and then pushes its current value once through the callback;
 * Shutdown drops the callback.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Xml;
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// A custom property in the form graphics were saved with before aaGraphicAttribute: a name,
    /// a kind, a default value expression and, for a display reference, the index of the display
    /// in the graphic's reference map.
    /// </summary>
    public class aaGraphicAttributeDeprecated : IDisposable
    {
        /// <summary>
        /// Save and Load share these XML names, so renaming one stops graphics already saved from
        /// loading their values.
        /// </summary>
        private const string m_xmlAttribute_Name = "Name";
        private const string m_xmlAttribute_Type = "Type";
        private const string m_xmlAttribute_InternalId = "InternalId";
        private const string m_xmlElement_DefaultValue = "DefaultValue";

        /// <summary>
        /// Startup sets this and Shutdown clears it; it is used only to push the default value
        /// during Startup.
        /// </summary>
        private IMxCallback m_mxCallback;

        public string Name { get; set; } = string.Empty;

        public aaGraphicAttributeDeprecatedType AttributeType { get; set; }

        /// <summary>
        /// The index of the referenced display in the graphic's reference map; -1 for none.
        /// </summary>
        public int InternalId { get; set; } = -1;

        public aaExpression DefaultValue { get; set; } = new aaExpression();

        /// <summary>
        /// The property written as an aaGraphicAttribute XML node, for graphics being converted.
        /// </summary>
        public string GraphicAttributesXML
        {
            get
            {
                // The document only serves to create elements and the node is never appended to
                // it, so OuterXml is just this element with its DefaultValue child.
                XmlDocument doc = new XmlDocument();
                XmlElement node = doc.CreateElement("GraphicAttribute");
                Save(doc, node, aaXMLFormat.LocalizableProperties);
                return node.OuterXml;
            }
        }

        /// <summary>
        /// A name is valid when it is a single reference name for the compiler.
        /// </summary>
        public static bool IsValidName(string name, aaExpressionClientScriptCompiler compiler, out string errorMsg)
        {
            // A null name is checked as an empty one, and the name counts as valid when the
            // validator returns an empty message.
            errorMsg = FormatStyleXmlValidator.ValidateName(name ?? string.Empty);
            return errorMsg.Length == 0;
        }

        public aaGraphicAttributeDeprecated Clone()
        {
            // MemberwiseClone copies the fields and shares the callback, so the default value is
            // replaced with its own clone. Disposing the copy then does not dispose the original's
            // expression.
            aaGraphicAttributeDeprecated copy = (aaGraphicAttributeDeprecated)MemberwiseClone();
            copy.DefaultValue = (aaExpression)DefaultValue.Clone();
            return copy;
        }

        public void Dispose()
        {
            if (DefaultValue != null)
                DefaultValue.Dispose();
        }

        /// <summary>
        /// The fields are written in the order Name, kind as Int32, InternalId, then the default
        /// value, and the binary Load reads them back in that same order. The two methods must
        /// change together.
        /// </summary>
        public void Save(BinaryWriter w)
        {
            w.Write(Name);
            w.Write((int)AttributeType);
            w.Write(InternalId);
            DefaultValue.Save(w);
        }

        public void Load(BinaryReader r, uint graphicVersion)
        {
            Name = r.ReadString();
            AttributeType = (aaGraphicAttributeDeprecatedType)r.ReadInt32();
            InternalId = r.ReadInt32();
            DefaultValue.Load(r, graphicVersion, null);
        }

        public void Save(XmlDocument doc, XmlElement node, aaXMLFormat eFormat)
        {
            node.SetAttribute(m_xmlAttribute_Name, Name);
            node.SetAttribute(m_xmlAttribute_Type, AttributeType.ToString());
            // InternalId is written with the invariant culture so that Load, which also parses it
            // with the invariant culture, reads the same number under any locale.
            node.SetAttribute(m_xmlAttribute_InternalId, InternalId.ToString(System.Globalization.CultureInfo.InvariantCulture));
            XmlElement value = doc.CreateElement(m_xmlElement_DefaultValue);
            DefaultValue.Save(doc, value, eFormat);
            node.AppendChild(value);
        }

        public void Load(XmlNode node, uint graphicVersion)
        {
            XmlElement element = (XmlElement)node;
            Name = element.GetAttribute(m_xmlAttribute_Name);
            // When the Type or InternalId attribute is missing, the current value stays, which is
            // Value and -1 on a new instance. The kind's text is matched without regard to case.
            if (element.HasAttribute(m_xmlAttribute_Type))
                AttributeType = (aaGraphicAttributeDeprecatedType)Enum.Parse(typeof(aaGraphicAttributeDeprecatedType), element.GetAttribute(m_xmlAttribute_Type), true);
            if (element.HasAttribute(m_xmlAttribute_InternalId))
                InternalId = int.Parse(element.GetAttribute(m_xmlAttribute_InternalId), System.Globalization.CultureInfo.InvariantCulture);
            DefaultValue.Load(node.SelectSingleNode(m_xmlElement_DefaultValue), graphicVersion);
        }

        /// <summary>
        /// Checks the name and compiles the default value; a display reference is taken as text.
        /// A property the container overrides is skipped. The compiled property is added to the
        /// attribute list.
        /// </summary>
        public bool Compile(bool isObjectSymbolConfiguration, aaGraphicAttributesDeprecated ownAttributes,
                            aaGraphicAttributesDeprecated containerAttributes, aaExpressionClientScriptCompiler compiler,
                            ArrayList attributes, out string errorMsg)
        {
            if (!ownAttributes.ValidateName(Name, this, compiler, out errorMsg))
                return false;
            // When the container has a property of the same name, for example "Speed", this one
            // returns true without compiling and is not added to the list. In object symbol
            // configuration it is compiled anyway.
            if (containerAttributes != null && containerAttributes[Name] != null && !isObjectSymbolConfiguration)
                return true;
            // A display reference keeps the display's name as text, so its default value must
            // compile to a string constant.
            if (AttributeType == aaGraphicAttributeDeprecatedType.Display)
                DefaultValue.ExpectedExpressionType = aaExpressionType.ConstString;
            if (!DefaultValue.Compile(compiler, null, aaCompileContext.CustomPropertyBase, false, null, out errorMsg))
            {
                // The property name is put in front of the message, for example "Speed: " followed
                // by the compiler's text.
                errorMsg = Name + ": " + errorMsg;
                return false;
            }
            if (attributes != null)
                attributes.Add(this);
            return true;
        }

        internal void Startup(aaDataSubscriptionManager subscriptionManager, aaGraphicContainer parentContainer, aaGraphicContainer owningContainer,
                              aaGraphicElement owningElement, IMxCallback mxCallback, string owningObject)
        {
            m_mxCallback = mxCallback;
            DefaultValue.Startup(subscriptionManager, parentContainer, owningContainer, owningElement, owningObject);
            // The current value is pushed with a new aaQuality only when a callback was given and
            // the default value already has a value.
            if (m_mxCallback != null && DefaultValue.m_expressionValue != null)
                m_mxCallback.OnDataChange(Name, DefaultValue.m_expressionValue, new aaQuality());
        }

        internal void Shutdown(aaDataSubscriptionManager subscriptionManager)
        {
            m_mxCallback = null;
        }

        internal bool GetStatus(ref aaErrorStatus errorStatus, bool simple, string hierarchicalName, string owningObjectName, string animationType)
        {
            // The status of the default value is reported under this property's name.
            return DefaultValue.GetStatus(ref errorStatus, simple, Name, hierarchicalName, animationType);
        }

        internal bool GetExpressionStatus(ref aaExpressionStatus expressionStatus, bool simple, string hierarchicalName, string owningObjectName, string animationType)
        {
            return DefaultValue.GetExpressionStatus(ref expressionStatus, simple, Name, hierarchicalName, animationType);
        }
    }
}
