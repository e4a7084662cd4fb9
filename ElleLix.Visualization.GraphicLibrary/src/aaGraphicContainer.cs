namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ElleLix.Visualization.GraphicLibrary.SymbolWizard;
    using ElleLix.Visualization.GraphicLibraryPublic;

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

        internal readonly List<aaGraphicElement> m_graphicElementList = new List<aaGraphicElement>();
        private readonly Dictionary<string, string> m_overriddenWizardProperties = new Dictionary<string, string>();
        private uint m_lastElementID;
        private int m_layoutSuspendCount;
        private aaWizardManager m_wizardManager;

        public event aaGraphicElementAnimationStateChangedEventHandler GraphicElementAnimationStateChanged;

        /// <summary>
        /// Raised when a property of an element changed in the editor, with the new and the old
        /// value, so the editor can record the change for undo.
        /// </summary>
        public event Action<object, aaPropertyName, object, object> GraphicElementPropertyValueChanged;

        /// <summary>
        /// Raised when a property of an element's hosted control changed in the editor, with the
        /// property's name, the new and the old value.
        /// </summary>
        public event Action<object, aaPropertyName, string, object, object> GraphicElementNamedPropertyValueChanged;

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
            get { return m_graphicElementList.Count; }
        }

        public aaGraphicElement this[int index]
        {
            get { return m_graphicElementList[index]; }
        }

        public void Add(aaGraphicElement element)
        {
            if (element.m_container != null)
                element.m_container.Remove(element);
            m_graphicElementList.Add(element);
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
            if (m_graphicElementList.Remove(element))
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
            m_graphicElementList.Remove(element);
            m_graphicElementList.Insert(Math.Max(0, Math.Min(index, m_graphicElementList.Count)), element);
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
            return m_graphicElementList.IndexOf(element);
        }

        public IEnumerator<aaGraphicElement> GetEnumerator()
        {
            return m_graphicElementList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// True once the graphic was changed since it was loaded or saved.
        /// </summary>
        public bool IsModified { get; set; }

        /// <summary>
        /// True while the editor compiles a graphic only to list what is wrong in it: the
        /// animations keep their error state.
        /// </summary>
        public static bool IsPreviewValidation { get; set; }

        /// <summary>
        /// False while the user edits scripts (the script editor is open): the editor checks the
        /// graphic's references again once the scripts are taken or dropped.
        /// </summary>
        public static bool IsTagValidationRequired { get; set; } = true;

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
        public override aaGraphicElement ResolveScopedElement(string name, aaCompileContext context, bool searchEmbeddedSymbols, bool searchUp)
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
                foreach (aaGraphicElement element in scope.m_graphicElementList)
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

        #region Layout

        /// <summary>
        /// The area the container lays its docked and anchored elements out in.
        /// </summary>
        public aaRectangleStruct DisplayRectangle
        {
            get { return m_baseRect; }
        }

        /// <summary>
        /// Holds layout back until the matching ResumeLayout.
        /// </summary>
        public void SuspendLayout()
        {
            m_layoutSuspendCount++;
        }

        /// <summary>
        /// Ends a SuspendLayout; the last one lays the elements out when performLayout is set.
        /// </summary>
        public void ResumeLayout(bool performLayout)
        {
            if (m_layoutSuspendCount > 0)
                m_layoutSuspendCount--;
            if (m_layoutSuspendCount == 0 && performLayout)
                PerformLayout();
        }

        /// <summary>
        /// Docks the elements that take part in layout, in their order, each to the part of the
        /// display rectangle the ones before left free; an undocked anchored element keeps its
        /// distances to the edges it is anchored to (both edges of a side stretch it).
        /// </summary>
        public void PerformLayout()
        {
            aaRectangleStruct display = DisplayRectangle;
            aaRectangleStruct free = display;
            foreach (aaGraphicElement element in m_graphicElementList.ToArray())
            {
                IArrangedElement arranged = element as IArrangedElement;
                if (arranged == null || !arranged.ParticipatesInLayout)
                    continue;
                aaRectangleStruct bounds = arranged.Bounds;
                switch (element.Dock)
                {
                    case DockStyle.Top:
                        bounds = new aaRectangleStruct(free.X, free.Y, free.Width, bounds.Height);
                        free.Y += bounds.Height;
                        free.Height -= bounds.Height;
                        break;
                    case DockStyle.Bottom:
                        bounds = new aaRectangleStruct(free.X, free.Bottom - bounds.Height, free.Width, bounds.Height);
                        free.Height -= bounds.Height;
                        break;
                    case DockStyle.Left:
                        bounds = new aaRectangleStruct(free.X, free.Y, bounds.Width, free.Height);
                        free.X += bounds.Width;
                        free.Width -= bounds.Width;
                        break;
                    case DockStyle.Right:
                        bounds = new aaRectangleStruct(free.Right - bounds.Width, free.Y, bounds.Width, free.Height);
                        free.Width -= bounds.Width;
                        break;
                    case DockStyle.Fill:
                        bounds = free;
                        break;
                    default:
                        bounds = AnchoredBounds(bounds, element.Anchor, arranged.AnchoredPixelsDistances, display);
                        break;
                }
                arranged.SetBounds(bounds, BoundsSpecified.All);
            }
        }

        private static aaRectangleStruct AnchoredBounds(aaRectangleStruct bounds, AnchorStyles anchor, float[] distances, aaRectangleStruct display)
        {
            float top = distances[0], bottom = distances[1], right = distances[2], left = distances[3];
            if ((anchor & AnchorStyles.Left) != 0 && (anchor & AnchorStyles.Right) != 0)
            {
                bounds.X = display.X + left;
                bounds.Width = display.Right - right - bounds.X;
            }
            else if ((anchor & AnchorStyles.Right) != 0)
                bounds.X = display.Right - right - bounds.Width;
            else if ((anchor & AnchorStyles.Left) != 0)
                bounds.X = display.X + left;
            if ((anchor & AnchorStyles.Top) != 0 && (anchor & AnchorStyles.Bottom) != 0)
            {
                bounds.Y = display.Y + top;
                bounds.Height = display.Bottom - bottom - bounds.Y;
            }
            else if ((anchor & AnchorStyles.Bottom) != 0)
                bounds.Y = display.Bottom - bottom - bounds.Height;
            else if ((anchor & AnchorStyles.Top) != 0)
                bounds.Y = display.Y + top;
            return bounds;
        }

        /// <summary>
        /// An element of the container changed its place or size: a group takes the bounds of
        /// its elements, and the container is painted again.
        /// </summary>
        public void OnChildElementDimensionChanged()
        {
            if (this is aaGroup && m_graphicElementList.Count > 0)
            {
                aaRectangleStruct bounds = m_graphicElementList[0].m_baseRect;
                foreach (aaGraphicElement element in m_graphicElementList)
                    bounds.Union(element.m_baseRect);
                m_baseRect = bounds;
                m_boundingRect = bounds;
            }
            Invalidate();
        }

        /// <summary>
        /// The element of the given hierarchical name ("Group1.Rect1") in the container, or null.
        /// </summary>
        public aaGraphicElement GetElement(string hierarchicalName)
        {
            aaGraphicContainer container = this;
            aaGraphicElement found = null;
            foreach (string name in hierarchicalName.Split('.'))
            {
                found = null;
                if (container != null)
                    found = container.m_graphicElementList.Find(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
                if (found == null)
                    return null;
                container = found as aaGraphicContainer;
            }
            return found;
        }

        /// <summary>
        /// The element at the given point, the one on top where elements overlap; null on empty
        /// canvas. Hidden elements are found only with hitHidden.
        /// </summary>
        public aaGraphicElement ContainerHitTest(int x, int y, bool hitHidden)
        {
            for (int i = m_graphicElementList.Count - 1; i >= 0; i--)
            {
                aaGraphicElement element = m_graphicElementList[i];
                if ((hitHidden || element.Visible) && element.m_boundingRect.Contains(x, y))
                    return element;
            }
            return null;
        }

        #endregion

        #region Hosted client controls

        /// <summary>
        /// True for a graphic shown without its client and common controls.
        /// </summary>
        public bool SkipLoadingClientCommonControls { get; set; }

        /// <summary>
        /// The graphic's name as the window that hosts it at runtime knows it.
        /// </summary>
        public string WindowHostFullyQualifiedName { get; set; } = string.Empty;

        /// <summary>
        /// The reference ("Type:Name") of the graphic the container shows; empty for a container
        /// that shows no graphic of the configuration.
        /// </summary>
        public virtual string VisualElementReference
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The name of the symbol instance the container is or lies in; its own name when it lies
        /// in none.
        /// </summary>
        public string SymbolInstanceName
        {
            get
            {
                aaGraphicContainer symbol = this is aaEmbeddedSymbol ? this : ParentSymbolContainer;
                return symbol != null ? symbol.Name : Name;
            }
        }

        /// <summary>
        /// How deep the container lies in its graphic (0 for the graphic itself).
        /// </summary>
        public int HierarchicalLevel
        {
            get
            {
                int level = 0;
                for (aaGraphicContainer c = m_container; c != null; c = c.m_container)
                    level++;
                return level;
            }
        }

        /// <summary>
        /// A well-known client control is about to change one of its settings in the editor: the
        /// change becomes an undo step, unless it is the control undoing or redoing one.
        /// </summary>
        internal void OnWKCCPropertyChanging(aaGraphicElement element, object property, object value, string description,
                                             IUndoRedo undoRedoCallback, bool processingUndo)
        {
            if (!processingUndo)
                UndoManager.Add(new aaWKCCPropertyUndoUnit((aaEmbeddedClientControl)element, property, value, description, undoRedoCallback));
            IsModified = true;
        }

        #endregion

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

        internal void OnGraphicElementPropertyValueChanged(object element, aaPropertyName property, string propertyName, object newValue, object oldValue)
        {
            IsModified = true;
            Action<object, aaPropertyName, string, object, object> handler = GraphicElementNamedPropertyValueChanged;
            if (handler != null)
                handler(element, property, propertyName, newValue, oldValue);
        }

        public void OnGraphicElementAnimationStateChanged(aaGraphicElement element, aaAnimationsState newState)
        {
            aaGraphicElementAnimationStateChangedEventHandler handler = GraphicElementAnimationStateChanged;
            if (handler != null)
                handler(element, newState);
        }

        private readonly aaImageData m_imageData = new aaImageData();

        /// <summary>
        /// The picture of the graphic (the one shown for it where it is listed).
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return m_imageData.Image; }
            set { m_imageData.Image = value; IsModified = true; }
        }

        public void SetImageData(string name, System.Drawing.Image image, System.IO.MemoryStream stream)
        {
            m_imageData.Set(name, image, stream);
            IsModified = true;
        }

        public override void Dispose()
        {
            foreach (aaGraphicElement element in m_graphicElementList.ToArray())
                element.Dispose();
            m_graphicElementList.Clear();
            m_imageData.Dispose();
            base.Dispose();
        }
    }
}
