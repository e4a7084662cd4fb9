namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using ElleLix.Visualization.GraphicLibrary.SymbolWizard;

    /// <summary>
    /// An element that holds other elements. A container at the top of the tree stands for a whole
    /// graphic: it holds the shared settings, the locale manager, the subscription manager, the
    /// design mode and the window the graphic is shown in.
    /// </summary>
    public partial class aaGraphicContainer : aaGraphicElement, IEnumerable<aaGraphicElement>
    {
        /// <summary>
        /// The namespace prefix of the application's references, removed when references are
        /// listed.
        /// </summary>
        public static string AppNamespaceString = string.Empty;

        private static DefaultNamespaces appNamespace;

        /// <summary>
        /// The namespace the application's graphics are kept in; setting it sets <see cref="AppNamespaceString"/>.
        /// </summary>
        public static DefaultNamespaces AppNamespace
        {
            get { return appNamespace; }
            set
            {
                appNamespace = value;
                AppNamespaceString = value.ToNamespaceString();
            }
        }

        /// <summary>
        /// The log flag under which the symbol overrides read from the configuration are traced.
        /// </summary>
        internal static readonly int LogObjectOverrides = ElleLix.Diagnostics.Logger.LogRegisterCustomFlag("ObjectOverrides");

        internal bool m_isLibraryVisualElement;
        internal aaSharedAmbientData m_sharedAmbientData = new aaSharedAmbientData();
        internal aaLocaleManager m_localeManager = new aaLocaleManager();
        internal aaDataSubscriptionManager m_subscriptionManager;
        internal IGraphicContainerHost m_graphicContainerHost;

        private readonly List<aaGraphicElement> m_elements = new List<aaGraphicElement>();
        private readonly Dictionary<string, string> m_overriddenWizardProperties = new Dictionary<string, string>();
        private uint m_lastElementID;
        private aaWizardManager m_wizardManager;

        public event aaGraphicElementAnimationStateChangedEventHandler GraphicElementAnimationStateChanged;

        /// <summary>
        /// Raised when a property of an element changed in the editor, with the new and the old
        /// value, so the editor can record the change for undo.
        /// </summary>
        public event Action<object, aaPropertyName, object, object> GraphicElementPropertyValueChanged;

        /// <summary>
        /// Raised when a user input animation hands its input to the hosting program.
        /// </summary>
        public event Action<aaUserInputLink> ExecuteUserInputLink;

        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.Group; }
        }

        public int Count
        {
            get { return m_elements.Count; }
        }

        public aaGraphicElement this[int index]
        {
            get { return m_elements[index]; }
        }

        public void Add(aaGraphicElement element)
        {
            if (element.m_container != null)
                element.m_container.Remove(element);
            m_elements.Add(element);
            element.m_container = this;
            aaGraphicContainer root = RootContainer;
            if (element.ElementID == 0)
                element.ElementID = ++root.m_lastElementID;
            else if (element.ElementID > root.m_lastElementID)
                root.m_lastElementID = element.ElementID;
            IsModified = true;
        }

        public void Remove(aaGraphicElement element)
        {
            if (m_elements.Remove(element))
            {
                element.m_container = null;
                IsModified = true;
            }
        }

        /// <summary>
        /// Puts an element at the given place among the container's elements (the end for a
        /// place beyond it); a connection point rejoins its element. markModified false adds it
        /// without marking the graphic changed, as when a graphic is put together for showing.
        /// </summary>
        public void AddGraphicElement(aaGraphicElement element, int index, bool markModified)
        {
            bool wasModified = IsModified;
            Add(element);
            m_elements.Remove(element);
            m_elements.Insert(Math.Max(0, Math.Min(index, m_elements.Count)), element);
            aaConnectionPoint cp = element as aaConnectionPoint;
            if (cp != null && cp.OwnerElement != null)
            {
                if (cp.OwnerElement.BaseConnectionPoints == null)
                    cp.OwnerElement.BaseConnectionPoints = new List<aaConnectionPoint>();
                if (!cp.OwnerElement.BaseConnectionPoints.Contains(cp))
                    cp.OwnerElement.BaseConnectionPoints.Add(cp);
            }
            if (!markModified)
                IsModified = wasModified;
        }

        /// <summary>
        /// Takes an element out of the container; a connection point also leaves the list of
        /// its element.
        /// </summary>
        public void RemoveGraphicElement(aaGraphicElement element)
        {
            Remove(element);
            aaConnectionPoint cp = element as aaConnectionPoint;
            if (cp != null && cp.OwnerElement != null && cp.OwnerElement.BaseConnectionPoints != null)
                cp.OwnerElement.BaseConnectionPoints.Remove(cp);
        }

        public int IndexOf(aaGraphicElement element)
        {
            return m_elements.IndexOf(element);
        }

        public IEnumerator<aaGraphicElement> GetEnumerator()
        {
            return m_elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// True once the graphic was changed since it was loaded or saved.
        /// </summary>
        public bool IsModified { get; set; }

        public aaDesignMode DesignMode { get; set; } = aaDesignMode.Edit;

        /// <summary>
        /// The object whose graphic this is.
        /// </summary>
        public string OwningObjectTagname { get; set; } = string.Empty;

        public aaHostingAssembly HostingAssembly { get; set; }

        /// <summary>
        /// The handle of the window the graphic is shown in.
        /// </summary>
        public IntPtr HostHwnd { get; set; }

        public bool LoadedFromGraphicPackage { get; set; }

        /// <summary>
        /// True for a graphic opened only for viewing; its elements' properties cannot be edited.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// The graphics the embedded symbols of this graphic refer to.
        /// </summary>
        public aaVisualElementReference[] EmbeddedVisualElementsIdMap { get; set; } = new aaVisualElementReference[0];

        /// <summary>
        /// The wizard options a symbol sets other than its default, by option name.
        /// </summary>
        public Dictionary<string, string> OverriddenWizardProperties
        {
            get { return new Dictionary<string, string>(m_overriddenWizardProperties); }
        }

        /// <summary>
        /// Sets wizard options of the symbol; with replace the options not given go back to their
        /// defaults.
        /// </summary>
        public void OverrideSymbolWizardOptions(Dictionary<string, string> options, bool replace)
        {
            if (replace)
                m_overriddenWizardProperties.Clear();
            if (options != null)
            {
                foreach (KeyValuePair<string, string> option in options)
                    m_overriddenWizardProperties[option.Key] = option.Value;
            }
            IsModified = true;
        }

        /// <summary>
        /// Takes a replaced set of custom properties into use.
        /// </summary>
        public void UpdateGraphicAttributeProperties()
        {
            if (HasGraphicAttributeMgr)
                GraphicAttributeMgr.m_parentElement = this;
            IsModified = true;
        }

        /// <summary>
        /// The wizard (options and layers) of the graphic, kept by its root container.
        /// </summary>
        public aaWizardManager GraphicWizardManager
        {
            get
            {
                aaGraphicContainer root = RootContainer;
                if (root.m_wizardManager == null)
                    root.m_wizardManager = new aaWizardManager(root);
                return root.m_wizardManager;
            }
        }

        /// <summary>
        /// The undo and redo steps of the graphic.
        /// </summary>
        public aaUndoManager UndoManager { get; } = new aaUndoManager();

        public aaDataSubscriptionManager SubscriptionManager
        {
            get { return m_subscriptionManager; }
            set { m_subscriptionManager = value; }
        }

        #region Dialog captions in the graphic's language

        public string UserInputCurrentValueString { get; set; } = "Current Value";

        public string UserInputNewValueString { get; set; } = "New Value";

        public string UserInputMinValueString { get; set; } = "Minimum";

        public string UserInputMaxValueString { get; set; } = "Maximum";

        public string DialogOKButtonString { get; set; } = "OK";

        public string DialogCancelButtonString { get; set; } = "Cancel";

        public string LoginDialogUserNameString { get; set; } = "User Name";

        public string LoginDialogPasswordString { get; set; } = "Password";

        public string LoginDialogVerifiedUserNameString { get; set; } = "Verifier User Name";

        public string LoginDialogVerifiedPasswordString { get; set; } = "Verifier Password";

        #endregion

        /// <summary>
        /// Finds an element by its name relative to this container, e.g. "Group1.Rect1".
        /// </summary>
        public aaGraphicElement ResolveScopedElement(string name, aaCompileContext context, bool searchEmbeddedSymbols, bool searchUp)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            aaGraphicContainer scope = this;
            aaGraphicElement found = null;
            foreach (string part in name.Split('.'))
            {
                found = null;
                if (scope == null)
                    return null;
                foreach (aaGraphicElement element in scope.m_elements)
                {
                    if (string.Equals(element.Name, part, StringComparison.OrdinalIgnoreCase))
                    {
                        found = element;
                        break;
                    }
                }
                if (found == null)
                    break;
                scope = found as aaGraphicContainer;
                if (scope is aaEmbeddedSymbol && !searchEmbeddedSymbols)
                    scope = null;
            }
            if (found == null && searchUp && m_container != null)
                return m_container.ResolveScopedElement(name, context, searchEmbeddedSymbols, true);
            return found;
        }

        internal void OnExecuteUserInputLink(aaUserInputLink userInputLink)
        {
            Action<aaUserInputLink> handler = ExecuteUserInputLink;
            if (handler != null)
                handler(userInputLink);
        }

        internal void OnGraphicElementPropertyValueChanged(object element, aaPropertyName property, object newValue, object oldValue)
        {
            IsModified = true;
            Action<object, aaPropertyName, object, object> handler = GraphicElementPropertyValueChanged;
            if (handler != null)
                handler(element, property, newValue, oldValue);
        }

        public void OnGraphicElementAnimationStateChanged(aaGraphicElement element, aaAnimationsState newState)
        {
            aaGraphicElementAnimationStateChangedEventHandler handler = GraphicElementAnimationStateChanged;
            if (handler != null)
                handler(element, newState);
        }

        public override void Dispose()
        {
            foreach (aaGraphicElement element in m_elements.ToArray())
                element.Dispose();
            m_elements.Clear();
            base.Dispose();
        }
    }
}
