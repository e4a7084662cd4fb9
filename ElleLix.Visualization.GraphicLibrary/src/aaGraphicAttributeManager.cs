namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The custom properties of one element. For a graphic they are the definitions
    /// (Host Graphic); for a container such as an embedded symbol they are the overrides of the
    /// symbol's definitions (Host Container). Names are unique, case-insensitive.
    /// </summary>
    public class aaGraphicAttributeManager : IDisposable, IEnumerable<aaGraphicAttribute>
    {
        private const int MaxNameLength = 32;

        internal aaGraphicElement m_parentElement;

        private readonly List<aaGraphicAttribute> m_attributes = new List<aaGraphicAttribute>();
        private uint m_lastRegistrationID;

        public aaGraphicAttributeManager(aaGraphicElement parentElement)
        {
            m_parentElement = parentElement;
            Host = parentElement is aaEmbeddedSymbol ? aaGraphicManagerHost.Container : aaGraphicManagerHost.Graphic;
        }

        public aaGraphicElement ParentElement
        {
            get { return m_parentElement; }
        }

        public aaGraphicManagerHost Host { get; set; }

        public aaGraphicManagerMode Mode { get; set; } = aaGraphicManagerMode.Config;

        /// <summary>
        /// The compiler the custom properties are compiled with.
        /// </summary>
        public aaExpressionClientScriptCompiler Compiler { get; set; } = new aaExpressionClientScriptCompiler();

        /// <summary>
        /// The custom properties of the container the element lies in, if it has any.
        /// </summary>
        public aaGraphicAttributeManager ContainerAttributeMgr
        {
            get
            {
                for (aaGraphicContainer c = m_parentElement != null ? m_parentElement.m_container : null; c != null; c = c.m_container)
                {
                    if (c.HasGraphicAttributeMgr)
                        return c.GraphicAttributeMgr;
                }
                return this;
            }
        }

        /// <summary>
        /// How deep the element lies in its graphic (0 for the graphic itself).
        /// </summary>
        public int HierarchicalLevel
        {
            get
            {
                int level = 0;
                for (aaGraphicContainer c = m_parentElement != null ? m_parentElement.m_container : null; c != null; c = c.m_container)
                    level++;
                return level;
            }
        }

        public int Count
        {
            get { return m_attributes.Count; }
        }

        public aaGraphicAttribute this[string name]
        {
            get { return Get(name); }
        }

        public aaGraphicAttribute Get(string name)
        {
            return m_attributes.Find(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A new custom property of this element, not yet named nor added (the editor adds it and
        /// then has it named).
        /// </summary>
        public aaGraphicAttribute CreateAttribute()
        {
            return new aaGraphicAttribute(this);
        }

        /// <summary>
        /// Adds a custom property. Its name must be valid and unique; a new one may wait for its
        /// name (Rename gives it one).
        /// </summary>
        public void Add(aaGraphicAttribute attribute)
        {
            string error = string.Empty;
            if (!string.IsNullOrEmpty(attribute.Name) && (!ValidateName(attribute.Name, out error) || Get(attribute.Name) != null))
                throw new ArgumentException(string.IsNullOrEmpty(error) ? aaGraphicLibraryResource.GetString("GraphicAttributes.NameMustBeUnique") : error);
            m_attributes.Add(attribute);
            if (!attribute.IsOverride)
                attribute.RegistrationID = GetRegistrationID();
            MarkModified();
        }

        public void Remove(aaGraphicAttribute attribute)
        {
            if (m_attributes.Remove(attribute))
                MarkModified();
        }

        /// <summary>
        /// Gives the next registration number of this element's custom properties.
        /// </summary>
        public uint GetRegistrationID()
        {
            return ++m_lastRegistrationID;
        }

        /// <summary>
        /// A custom property name has 1 to 32 characters: letters, digits, '_', '$' or '#', with
        /// at least one letter, and does not start with a digit (expressions read it as a name).
        /// </summary>
        public bool ValidateName(string name, out string error)
        {
            error = string.Empty;
            if (string.IsNullOrEmpty(name))
                error = aaGraphicLibraryResource.GetString("InvalidGraphicElementNameBlank");
            else if (name.Length > MaxNameLength)
                error = string.Format(aaGraphicLibraryResource.GetString("INVALID_NAME_TOOLONG"), name);
            else if (char.IsDigit(name[0]))
                error = string.Format(aaGraphicLibraryResource.GetString("InvalidCustomPropertyName"), name);
            else
            {
                bool hasLetter = false;
                foreach (char c in name)
                {
                    if (char.IsLetter(c))
                        hasLetter = true;
                    else if (!char.IsDigit(c) && c != '_' && c != '$' && c != '#')
                    {
                        error = string.Format(aaGraphicLibraryResource.GetString("InvalidCustomPropertyName"), name);
                        return false;
                    }
                }
                if (!hasLetter)
                    error = string.Format(aaGraphicLibraryResource.GetString("InvalidGraphicElementNameMustContainOneLetter"), name);
            }
            return error.Length == 0;
        }

        /// <summary>
        /// True when this container holds an override of the given custom property.
        /// </summary>
        public bool IsOverridden(aaGraphicAttribute attribute)
        {
            aaGraphicAttribute own = Get(attribute.Name);
            return own != null && own.IsOverride;
        }

        /// <summary>
        /// Subscribes a custom property's value under a data source ID; returns the ID, or -1 when
        /// the graphic has no subscription manager.
        /// </summary>
        public int Subscribe(aaGraphicAttribute attribute, int dataSourceID, out string subscribedName)
        {
            subscribedName = attribute.HierarchicalName;
            aaGraphicContainer root = m_parentElement != null ? m_parentElement.RootContainer : null;
            if (root == null || root.m_subscriptionManager == null)
                return -1;
            return dataSourceID;
        }

        /// <summary>
        /// The definition an override was made from, found by its ID.
        /// </summary>
        public aaGraphicAttribute GetBaseAttribute(Guid id, string hierarchicalID)
        {
            bool duplicate = false;
            bool notFound = false;
            return GetBaseAttribute(id, hierarchicalID, ref duplicate, ref notFound);
        }

        public aaGraphicAttribute GetBaseAttribute(Guid id, string hierarchicalID, ref bool affectedByDuplicateID, ref bool symbolNotFound)
        {
            aaGraphicAttribute found = null;
            foreach (aaGraphicAttribute attribute in m_attributes)
            {
                if (attribute.ID == id)
                {
                    if (found != null)
                        affectedByDuplicateID = true;
                    else
                        found = attribute;
                }
            }
            aaEmbeddedSymbol symbol = m_parentElement as aaEmbeddedSymbol;
            if (found == null && symbol != null && symbol.EmbeddedSymbolLoadState == aaEmbeddedSymbolLoadState.Pending)
                symbolNotFound = true;
            return found;
        }

        /// <summary>
        /// A copy of the custom properties, each copied into the new manager.
        /// </summary>
        public aaGraphicAttributeManager Clone()
        {
            aaGraphicAttributeManager copy = new aaGraphicAttributeManager(m_parentElement)
            {
                Host = Host,
                Mode = Mode,
                Compiler = Compiler,
                m_lastRegistrationID = m_lastRegistrationID
            };
            foreach (aaGraphicAttribute attribute in m_attributes)
            {
                // Each copies as its own kind (a history summary stays one).
                aaGraphicAttribute attributeCopy = attribute.Clone();
                attributeCopy.Parent = copy;
                copy.m_attributes.Add(attributeCopy);
            }
            return copy;
        }

        /// <summary>
        /// The custom properties of the element: a graphic's definitions, a container's overrides.
        /// </summary>
        public aaGraphicAttributeArray GetAllAttributes()
        {
            return new aaGraphicAttributeArray(m_attributes);
        }

        /// <summary>
        /// The custom property of the given hierarchical name, or null.
        /// </summary>
        public aaGraphicAttribute GetFromHierarchical(string hierarchicalName)
        {
            return m_attributes.Find(a => string.Equals(a.HierarchicalName, hierarchicalName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Gives a custom property (a new one: the one without a name) another name; throws when
        /// the name is not valid or taken by another.
        /// </summary>
        public void Rename(string oldName, string newName)
        {
            aaGraphicAttribute attribute = string.IsNullOrEmpty(oldName) ? m_attributes.Find(a => string.IsNullOrEmpty(a.Name)) : Get(oldName);
            if (attribute == null)
                throw new ArgumentException(string.Format(aaGraphicLibraryResource.GetString("GraphicAttributes.NotFound"), oldName));
            string error;
            if (!ValidateName(newName, out error))
                throw new ArgumentException(error);
            aaGraphicAttribute other = Get(newName);
            if (other != null && other != attribute)
                throw new ArgumentException(aaGraphicLibraryResource.GetString("GraphicAttributes.NameMustBeUnique"));
            attribute.m_name = newName;
            MarkModified();
        }

        /// <summary>
        /// Overrides an inherited custom property here: a copy of it, marked as an override.
        /// </summary>
        public aaGraphicAttribute AddOverride(aaGraphicAttribute inherited)
        {
            aaGraphicAttribute own = Get(inherited.Name);
            if (own != null && own.IsOverride)
                return own;
            aaGraphicAttribute copy = inherited.Clone();
            copy.Parent = this;
            copy.IsOverride = true;
            if (own != null)
                m_attributes.Remove(own);
            m_attributes.Add(copy);
            MarkModified();
            return copy;
        }

        /// <summary>
        /// The value of the custom property an override is of (empty when it is not found).
        /// </summary>
        public string GetParentValue(aaGraphicAttribute attribute)
        {
            aaGraphicAttribute parent = attribute != null ? attribute.BaseAttribute : null;
            return parent != null ? parent.Value : string.Empty;
        }

        /// <summary>
        /// The type of the custom property an override is of (a constant when it is not found).
        /// </summary>
        public aaGraphicAttributeType GetParentType(aaGraphicAttribute attribute)
        {
            aaGraphicAttribute parent = attribute != null ? attribute.BaseAttribute : null;
            return parent != null ? parent.Type : aaGraphicAttributeType.Constant;
        }

        /// <summary>
        /// Compiles every custom property; returns false when one has errors.
        /// </summary>
        public bool Compile(ArrayList errorList)
        {
            bool success = true;
            foreach (aaGraphicAttribute attribute in m_attributes)
                success &= attribute.Compile(errorList);
            return success;
        }

        /// <summary>
        /// Finds a custom property by name from an element outwards: on the element, then on each
        /// container above it. A dotted name ("Group1.Speed") is looked up on the named element
        /// within the scope.
        /// </summary>
        public static aaGraphicAttribute ResolveScopedGraphicAttribute(aaGraphicElement scope, string name, bool searchEmbeddedSymbols)
        {
            if (scope == null || string.IsNullOrEmpty(name))
                return null;
            for (aaGraphicElement element = scope; element != null; element = element.m_container)
            {
                aaGraphicAttribute attribute = Resolve(element, name, searchEmbeddedSymbols);
                if (attribute != null)
                    return attribute;
            }
            return null;
        }

        private static aaGraphicAttribute Resolve(aaGraphicElement element, string name, bool searchEmbeddedSymbols)
        {
            int dot = name.LastIndexOf('.');
            if (dot < 0)
                return element.HasGraphicAttributeMgr ? element.GraphicAttributeMgr.Get(name) : null;
            aaGraphicContainer container = element as aaGraphicContainer;
            if (container == null)
                return null;
            aaGraphicElement owner = container.ResolveScopedElement(name.Substring(0, dot), aaCompileContext.ElementSearch, searchEmbeddedSymbols, false);
            if (owner == null || !owner.HasGraphicAttributeMgr)
                return null;
            return owner.GraphicAttributeMgr.Get(name.Substring(dot + 1));
        }

        /// <summary>
        /// Shuts the custom properties down with the subscription manager they were started
        /// with, before the graphic goes away.
        /// </summary>
        public void UnregisterGraphicAttributes()
        {
            foreach (aaGraphicAttribute attribute in m_attributes)
            {
                attribute.Shutdown();
                attribute.IsRegistered = false;
            }
        }

        public IEnumerator<aaGraphicAttribute> GetEnumerator()
        {
            return m_attributes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            foreach (aaGraphicAttribute attribute in m_attributes)
                attribute.Dispose();
            m_attributes.Clear();
        }

        private void MarkModified()
        {
            if (m_parentElement != null && m_parentElement.m_container != null)
                m_parentElement.m_container.IsModified = true;
        }
    }
}
