// Stand-in for the galaxy proxy, which is not part of this repository: the configuration repository's objects (with their attributes), graphics and symbol overrides, kept in memory.
namespace GalaxyProxy
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using ElleLix.Configuration;
    using ElleLix.Configuration.ObjectWizard;
    using ElleLix.Core;
    using ElleLix.Visualization.GraphicLibraryInternal;

    /// <summary>
    /// The objects of a configuration and their visual elements, found by ID or by name ("Me."
    /// names seen from the reference's object), with the elements they embed; and the symbol
    /// overrides objects set. Counts the fetches it serves.
    /// </summary>
    public class GalaxyRepository : IaaGalaxyGraphics, IaaGalaxyConfiguration
    {
        private readonly List<GalaxyObject> m_objects = new List<GalaxyObject>();
        private readonly List<VisualElement> m_elements = new List<VisualElement>();
        private readonly List<byte[]> m_symbolSettings = new List<byte[]>();

        /// <summary>
        /// The objects, in the order they were added.
        /// </summary>
        public IList<GalaxyObject> Objects
        {
            get { return m_objects.AsReadOnly(); }
        }

        /// <summary>
        /// The visual elements, in the order they were added.
        /// </summary>
        public IList<VisualElement> VisualElements
        {
            get { return m_elements.AsReadOnly(); }
        }

        /// <summary>
        /// The number of GetVisualElementData calls served.
        /// </summary>
        public int FetchCount { get; private set; }

        public GalaxyObject AddObject(string tagName, string hierarchicalName, GalaxyObject derivedFrom)
        {
            int dot = hierarchicalName.LastIndexOf('.');
            GalaxyObject o = new GalaxyObject
            {
                Id = m_objects.Count + 1,
                TagName = tagName,
                HierarchicalName = hierarchicalName,
                ContainedName = dot >= 0 ? hierarchicalName.Substring(dot + 1) : hierarchicalName,
                DerivedFromObjectID = derivedFrom != null ? derivedFrom.Id : 0
            };
            m_objects.Add(o);
            return o;
        }

        /// <summary>
        /// Adds a visual element of an object (owner null: of the library), embedding the given
        /// "Type:Name" references.
        /// </summary>
        public VisualElement AddVisualElement(string type, string name, GalaxyObject owner, byte[] definition, params string[] embedded)
        {
            VisualElement element = new VisualElement { Id = 100 + m_elements.Count, Name = name, Type = type, Owner = owner, Definition = definition };
            foreach (string reference in embedded)
            {
                int colon = reference.IndexOf(':');
                element.m_embedded.Add(new VisualElementReference { Type = reference.Substring(0, colon), Name = reference.Substring(colon + 1), ContextObject = owner != null ? owner.TagName : string.Empty });
            }
            m_elements.Add(element);
            return element;
        }

        /// <summary>
        /// Stores that the object overrides its symbol of the given name, made for the symbol of
        /// the given hash.
        /// </summary>
        public void AddSymbolOverride(string objectTagName, string symbolName, long hashCode)
        {
            MemoryStream stream = new MemoryStream();
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(objectTagName);
                writer.Write(symbolName);
                writer.Write(hashCode);
            }
            m_symbolSettings.Add(stream.ToArray());
        }

        public IaaVisualElementReference CreateVisualElementReference()
        {
            return new VisualElementReference();
        }

        public IaaVisualElementData[] GetVisualElementData(IaaVisualElementReference[] references, bool includeDependencies, bool getLatest,
                                                           bool getCheckedOutVersion, out ERRORCODE error, out string errorMessage)
        {
            FetchCount++;
            List<IaaVisualElementData> found = new List<IaaVisualElementData>();
            foreach (IaaVisualElementReference reference in references)
            {
                VisualElement element = Find(reference);
                if (element != null && !found.Contains(element))
                    found.Add(element);
            }
            if (includeDependencies)
            {
                for (int i = 0; i < found.Count; i++)
                {
                    foreach (VisualElementReference embedded in ((VisualElement)found[i]).m_embedded)
                    {
                        VisualElement element = Find(embedded);
                        if (element != null && !found.Contains(element))
                            found.Add(element);
                    }
                }
            }
            error = found.Count > 0 ? ERRORCODE.ERRORCODE_SUCCESS : ERRORCODE.NotFound;
            errorMessage = found.Count > 0 ? string.Empty : "No visual element found.";
            return found.ToArray();
        }

        public bool WillEmbedCauseCircularReference(IaaVisualElementReference containing, IaaVisualElementReference embedded,
                                                    out string message, out ERRORCODE error, out string errorMessage)
        {
            VisualElement outer = Find(containing);
            VisualElement inner = Find(embedded);
            error = outer != null && inner != null ? ERRORCODE.ERRORCODE_SUCCESS : ERRORCODE.NotFound;
            errorMessage = error == ERRORCODE.ERRORCODE_SUCCESS ? string.Empty : "No visual element found.";
            bool circular = outer != null && inner != null && Embeds(inner, outer, new List<VisualElement>());
            message = circular ? inner.FullName + " embeds " + outer.FullName + "." : string.Empty;
            return circular;
        }

        public IEnumerable<byte[]> GetVisualElementObjectOverrides(ObjectWizardInfo[] objectInfos)
        {
            List<byte[]> results = new List<byte[]>();
            foreach (ObjectWizardInfo info in objectInfos)
            {
                foreach (byte[] setting in m_symbolSettings)
                {
                    using (BinaryReader reader = new BinaryReader(new MemoryStream(setting)))
                    {
                        string reference = reader.ReadString() + "." + reader.ReadString();
                        if (string.Equals(reference, info.SymbolReference, StringComparison.OrdinalIgnoreCase))
                            results.Add(setting);
                    }
                }
            }
            return results;
        }

        public IGObjectInfo GetGObjectInfoFromID(ref int objectId)
        {
            int id = objectId;
            return m_objects.Find(o => o.Id == id);
        }

        /// <summary>
        /// The repository is the configuration object the hosted client controls get.
        /// </summary>
        public object GalaxyConfiguration
        {
            get { return this; }
        }

        public IGObjectInfo GetGObjectInfoFromName(string tagName, Namespace nameSpace)
        {
            return m_objects.Find(o => string.Equals(o.TagName, tagName, StringComparison.OrdinalIgnoreCase)
                                     || string.Equals(o.HierarchicalName, tagName, StringComparison.OrdinalIgnoreCase));
        }

        public bool GetAttributeValue(string tagName, string attributeName, out object value, out MxDataType dataType, out MxAttributeCategory category)
        {
            GalaxyObject o = (GalaxyObject)GetGObjectInfoFromName(tagName, Namespace.Config);
            Tuple<object, MxDataType, MxAttributeCategory> attribute;
            if (o == null || !o.m_attributes.TryGetValue(attributeName, out attribute))
            {
                value = null;
                dataType = MxDataType.MxUnknown;
                category = MxAttributeCategory.MxCategoryUnknown;
                return false;
            }
            value = attribute.Item1;
            dataType = attribute.Item2;
            category = attribute.Item3;
            return true;
        }

        /// <summary>
        /// Finds the object of a reference ("Me." standing for the context object) and its
        /// attribute (an array index or "[]" left out).
        /// </summary>
        public IMxReference ResolveReference(string reference, string context)
        {
            string text = (reference ?? string.Empty).Trim();
            int bracket = text.IndexOf('[');
            if (bracket >= 0)
                text = text.Substring(0, bracket);
            int dot = text.IndexOf('.');
            string objectName = dot > 0 ? text.Substring(0, dot) : text;
            if (string.Equals(objectName, "Me", StringComparison.OrdinalIgnoreCase))
                objectName = context ?? string.Empty;
            GalaxyObject o = (GalaxyObject)GetGObjectInfoFromName(objectName, Namespace.Config);
            bool attributeFound = o != null && dot > 0 && o.m_attributes.ContainsKey(text.Substring(dot + 1));
            return new MxReference(o != null ? MxResolutionStatus.Resolved : MxResolutionStatus.Unresolved,
                                   attributeFound ? MxResolutionStatus.Resolved : MxResolutionStatus.Unresolved);
        }

        private class MxReference : IMxReference
        {
            public MxReference(MxResolutionStatus objectStatus, MxResolutionStatus attributeStatus)
            {
                AutomationObjectResolutionStatus = objectStatus;
                AttributeResolutionStatus = attributeStatus;
            }

            public MxResolutionStatus AutomationObjectResolutionStatus { get; private set; }

            public MxResolutionStatus AttributeResolutionStatus { get; private set; }
        }

        /// <summary>
        /// The element a reference names: by ID, or by type and name, a "Me." name taken from the
        /// reference's object.
        /// </summary>
        private VisualElement Find(IaaVisualElementReference reference)
        {
            if (reference.Id > 0)
                return m_elements.Find(e => e.Id == reference.Id);
            string name = reference.Name ?? string.Empty;
            if (name.StartsWith("me.", StringComparison.OrdinalIgnoreCase))
                name = reference.ContextObject + name.Substring(2);
            return m_elements.Find(e => string.Equals(e.FullName, name, StringComparison.OrdinalIgnoreCase)
                                        && (string.IsNullOrEmpty(reference.Type) || string.Equals(e.Type, reference.Type, StringComparison.OrdinalIgnoreCase)));
        }

        private bool Embeds(VisualElement element, VisualElement target, List<VisualElement> seen)
        {
            if (element == target)
                return true;
            if (seen.Contains(element))
                return false;
            seen.Add(element);
            foreach (VisualElementReference reference in element.m_embedded)
            {
                VisualElement inner = Find(reference);
                if (inner != null && Embeds(inner, target, seen))
                    return true;
            }
            return false;
        }
    }
}
