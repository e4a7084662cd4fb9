namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using ElleLix.Configuration;
    using ElleLix.Visualization.GraphicLibrary.SymbolWizard;
    using ElleLix.Visualization.GraphicLibraryInternal;

    /// <summary>
    /// A symbol placed in a graphic; it holds the elements of the graphic it refers to once that
    /// is loaded from the graphic container host. The stored form of a symbol is XML: a root
    /// node with the symbol's Width and Height, holding one node per element, named after the
    /// element type (Rectangle, TextBox, Text, Group) with Name, X, Y, Width and Height
    /// attributes (relative to the symbol's corner), a group holding its elements, and an
    /// element's animations in an Animations node, each named after its animation type. A hosted
    /// client control is an EmbeddedClientControl node in the form the element saves itself in.
    /// The symbol's wizard layers are in a WizardLayers node, a WizardLayer node each in the form
    /// the layer saves itself in.
    /// </summary>
    public class aaEmbeddedSymbol : aaGraphicContainer
    {
        private const string XmlAnimations = "Animations";
        private const string XmlWizardLayers = "WizardLayers";

        /// <summary>
        /// The compile context the custom property values given at runtime are compiled in.
        /// </summary>
        internal aaCompileContext m_runtimeCompileContext = aaCompileContext.CustomPropertyOverride;

        private aaSymbolInfo m_symbolInfo = new aaSymbolInfo();
        private int m_storedLocaleID;

        public aaEmbeddedSymbol()
        {
        }

        /// <summary>
        /// A symbol of the given reference placed at x, y; with loadSymbol its graphic is loaded
        /// at once from the host of the owning container's graphic. An element ID of -1 lets the
        /// container number the symbol.
        /// </summary>
        public aaEmbeddedSymbol(string name, float x, float y, string symbolReference, int visualElementId,
                                aaGraphicContainer parentContainer, aaGraphicContainer owningContainer, bool loadSymbol, int elementID)
        {
            Name = name;
            SymbolReference = symbolReference ?? string.Empty;
            VisualElementId = visualElementId;
            if (elementID >= 0)
                ElementID = (uint)elementID;
            m_baseRect = new aaRectangleStruct(x, y, 0, 0);
            m_boundingRect = m_baseRect;
            if (owningContainer != null)
                OwningObjectTagname = owningContainer.OwningObjectTagname;
            if (loadSymbol)
                LoadSymbol(parentContainer, owningContainer ?? parentContainer);
        }

        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.EmbeddedSymbol; }
        }

        /// <summary>
        /// The reference of the graphic the symbol shows.
        /// </summary>
        public string SymbolReference { get; set; } = string.Empty;

        public override string VisualElementReference
        {
            get { return SymbolReference; }
        }

        /// <summary>
        /// The object the symbol ran for as loaded, before it was changed in the editor.
        /// </summary>
        public string OwningObjectOriginal
        {
            get { return m_symbolInfo.OwningAutomationObjectName ?? string.Empty; }
        }

        /// <summary>
        /// The ID of the graphic in the configuration; 0 while it is known by reference only.
        /// </summary>
        public int VisualElementId { get; set; }

        public aaEmbeddedSymbolLoadState EmbeddedSymbolLoadState { get; set; } = aaEmbeddedSymbolLoadState.Pending;

        /// <summary>
        /// Whether the graphic belongs to an object or to the library of visual elements.
        /// </summary>
        public aaGraphicLocation SymbolLocation
        {
            get { return string.IsNullOrEmpty(m_symbolInfo.OwningAutomationObjectName) ? aaGraphicLocation.VisualElementLibrary : aaGraphicLocation.Object; }
        }

        private void LoadSymbol(aaGraphicContainer parentContainer, aaGraphicContainer owningContainer)
        {
            for (aaGraphicContainer c = parentContainer; c != null; c = c.m_container)
            {
                aaEmbeddedSymbol outer = c as aaEmbeddedSymbol;
                if (outer != null && string.Equals(outer.SymbolReference, SymbolReference, StringComparison.OrdinalIgnoreCase))
                {
                    EmbeddedSymbolLoadState = aaEmbeddedSymbolLoadState.SymbolHasCircularReference;
                    return;
                }
            }

            IGraphicContainerHost host = owningContainer != null ? owningContainer.RootContainer.GraphicContainerHost : null;
            Stream stream = null;
            aaVisualElementReference[] embeddedReferences = null;
            if (host != null)
            {
                aaVisualElementReference reference = new aaVisualElementReference(VisualElementId, SymbolReference, OwningObjectTagname, aaPackageSupport.SymbolTypeName);
                stream = host.GetGraphic(reference, out embeddedReferences, out m_symbolInfo);
                VisualElementId = reference.VisualElementId;
            }
            if (stream == null)
            {
                m_symbolInfo = m_symbolInfo ?? new aaSymbolInfo();
                EmbeddedSymbolLoadState = aaEmbeddedSymbolLoadState.SymbolNotFound;
                return;
            }
            if (!string.IsNullOrEmpty(m_symbolInfo.OwningAutomationObjectName))
                OwningObjectTagname = m_symbolInfo.OwningAutomationObjectName;
            EmbeddedVisualElementsIdMap = embeddedReferences ?? new aaVisualElementReference[0];

            try
            {
                LoadDefinition(this, stream, host);
            }
            catch (XmlException ex)
            {
                ElleLix.Diagnostics.Logger.LogWarning(string.Format(CultureInfo.CurrentCulture, "Symbol '{0}' could not be read: {1}", SymbolReference, ex.Message));
                EmbeddedSymbolLoadState = aaEmbeddedSymbolLoadState.SymbolLoadedEmpty;
                return;
            }
            EmbeddedSymbolLoadState = Count > 0 ? aaEmbeddedSymbolLoadState.SymbolLoaded : aaEmbeddedSymbolLoadState.SymbolLoadedEmpty;
        }

        /// <summary>
        /// Reads a symbol's stored form into the container: its size, its elements placed from
        /// the container's corner, and, when the container is a graphic of its own, the symbol's
        /// wizard layers. Throws XmlException when the stream holds no XML.
        /// </summary>
        public static void LoadDefinition(aaGraphicContainer container, Stream stream, IGraphicContainerHost host)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            XmlElement root = doc.DocumentElement;
            container.m_baseRect = new aaRectangleStruct(container.m_baseRect.X, container.m_baseRect.Y, ReadFloat(root, "Width"), ReadFloat(root, "Height"));
            container.m_boundingRect = container.m_baseRect;
            LoadElements(container, root, container.m_baseRect.X, container.m_baseRect.Y, host);
            XmlNode layers = root.SelectSingleNode(XmlWizardLayers);
            if (layers != null && container.RootContainer == container)
            {
                aaWizardManager wizard = container.GraphicWizardManager;
                foreach (XmlNode layerNode in layers.ChildNodes)
                {
                    if (!(layerNode is XmlElement))
                        continue;
                    aaWizardLayer layer = new aaWizardLayer(wizard);
                    layer.Load(layerNode, CurrentGraphicVersion);
                    wizard.WizardLayerList.Add(layer);
                }
            }
        }

        private static void LoadElements(aaGraphicContainer container, XmlNode node, float originX, float originY, IGraphicContainerHost host)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                XmlElement elementNode = child as XmlElement;
                if (elementNode == null || elementNode.Name == XmlAnimations || elementNode.Name == XmlWizardLayers)
                    continue;
                float x = originX + ReadFloat(elementNode, "X");
                float y = originY + ReadFloat(elementNode, "Y");
                float width = ReadFloat(elementNode, "Width");
                float height = ReadFloat(elementNode, "Height");
                aaGraphicElement element;
                switch (elementNode.Name)
                {
                    case "Rectangle": element = new aaRectangle(x, y, width, height); break;
                    case "TextBox": element = new aaTextBox(x, y, width, height); break;
                    case "Text": element = new aaText(x, y, width, height); break;
                    case "Group": element = new aaGroup(); break;
                    case "EmbeddedClientControl": element = new aaEmbeddedClientControl(host); break;
                    default:
                        ElleLix.Diagnostics.Logger.LogWarning("Element type '" + elementNode.Name + "' is not known; it is left out of the symbol.");
                        continue;
                }
                element.Name = elementNode.GetAttribute("Name");
                container.Add(element);
                if (element is aaGroup)
                {
                    element.m_baseRect = new aaRectangleStruct(x, y, width, height);
                    element.m_boundingRect = element.m_baseRect;
                    LoadElements((aaGroup)element, elementNode, originX, originY, host);
                }
                aaEmbeddedClientControl clientControl = element as aaEmbeddedClientControl;
                if (clientControl != null)
                {
                    clientControl.Load(elementNode, CurrentGraphicVersion);
                    aaRectangleStruct bounds = clientControl.Bounds;
                    clientControl.SetBounds(new aaRectangleStruct(originX + bounds.X, originY + bounds.Y, bounds.Width, bounds.Height), System.Windows.Forms.BoundsSpecified.Location);
                }
                XmlNode animations = elementNode.SelectSingleNode(XmlAnimations);
                if (animations != null)
                {
                    foreach (XmlNode animationNode in animations.ChildNodes)
                    {
                        if (!(animationNode is XmlElement))
                            continue;
                        aaAnimationType type = (aaAnimationType)Enum.Parse(typeof(aaAnimationType), animationNode.Name, true);
                        element.Animations.Add(type).Load(animationNode, CurrentGraphicVersion);
                    }
                }
            }
        }

        private static float ReadFloat(XmlElement node, string attribute)
        {
            string value = node.GetAttribute(attribute);
            return value.Length > 0 ? float.Parse(value, CultureInfo.InvariantCulture) : 0;
        }

        /// <summary>
        /// Gives the symbol and the containers in it the object they run for.
        /// </summary>
        public void SetOwningObject(string owningObject, bool recursive)
        {
            OwningObjectTagname = owningObject ?? string.Empty;
            if (!recursive)
                return;
            foreach (aaGraphicElement element in this)
            {
                aaEmbeddedSymbol inner = element as aaEmbeddedSymbol;
                if (inner != null)
                    inner.SetOwningObject(owningObject, true);
            }
        }

        /// <summary>
        /// The tagname of the object with the given hierarchical name: the symbol's own object,
        /// or the one the configuration service names; the name itself when neither knows it.
        /// </summary>
        public string GetTagnameFromHierarchicalName(string hierarchicalName)
        {
            if (string.Equals(hierarchicalName, m_symbolInfo.HierarchicalName, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(m_symbolInfo.Tagname))
                return m_symbolInfo.Tagname;
            IGraphicContainerHost host = RootContainer.GraphicContainerHost;
            IaaGalaxyConfiguration configuration = host != null && host.Services != null ? host.Services[typeof(IaaGalaxyConfiguration)] as IaaGalaxyConfiguration : null;
            IGObjectInfo info = configuration != null ? configuration.GetGObjectInfoFromName(hierarchicalName, ElleLix.Core.Namespace.Config) : null;
            return info != null ? info.TagName : hierarchicalName;
        }

        /// <summary>
        /// The ID of a library symbol this symbol embeds, by name; 0 when it embeds none of that
        /// name.
        /// </summary>
        public int GetEmbeddedLibrarySymbolVisualElementId(string symbolName)
        {
            string name = aaPackageSupport.GetGraphicReference(symbolName);
            foreach (aaVisualElementReference reference in EmbeddedVisualElementsIdMap)
            {
                if (string.Equals(aaPackageSupport.GetGraphicReference(reference.VisualElementReference), name, StringComparison.OrdinalIgnoreCase))
                    return reference.VisualElementId;
            }
            return 0;
        }

        /// <summary>
        /// Remembers the language the symbol shows, to go back to it.
        /// </summary>
        public void StoreEmbeddedSymbolLocale()
        {
            m_storedLocaleID = LocaleID;
        }

        /// <summary>
        /// Shows the symbol's elements in another language; 0 goes back to the stored one.
        /// </summary>
        public void SwitchEmbeddedSymbolLocale(int localeID)
        {
            if (localeID == 0)
                localeID = m_storedLocaleID;
            if (localeID != 0)
                SetLocale(this, localeID);
        }

        private static void SetLocale(aaGraphicElement element, int localeID)
        {
            element.LocaleID = localeID;
            aaGraphicContainer container = element as aaGraphicContainer;
            if (container != null)
            {
                foreach (aaGraphicElement child in container)
                    SetLocale(child, localeID);
            }
        }

        /// <summary>
        /// Gives a custom property of the symbol the value a ShowGraphic call passes: a constant,
        /// or an expression compiled in the runtime compile context. A property the symbol does
        /// not define becomes an override of it.
        /// </summary>
        public void ShowGraphicSetCustomPropertyValue(string name, string value, bool isConstant)
        {
            aaGraphicAttributeManager attributes = GraphicAttributeMgr;
            aaGraphicAttribute attribute = attributes[name];
            if (attribute == null)
            {
                attribute = new aaGraphicAttribute(attributes) { IsOverride = true };
                attribute.m_name = name;
                attributes.Add(attribute);
            }
            attribute.Value = value ?? string.Empty;
            if (isConstant)
            {
                attribute.Expression.SetCompiledConstant(attribute.Value);
                return;
            }
            string message;
            if (!attribute.Expression.Compile(attributes.Compiler, this, m_runtimeCompileContext, false, new aaCompiledData(true), out message))
                ElleLix.Diagnostics.Logger.LogWarning(string.Format(CultureInfo.CurrentCulture, "Custom property '{0}' of symbol '{1}': {2}", name, Name, message));
        }
    }
}
