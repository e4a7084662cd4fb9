namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// The base of the elements that host a Windows Forms control in a graphic. Initialize creates
    /// the control (unless the element is used without a user interface) at the element's bounds;
    /// the element keeps the control's text and fill colors and saves the control's own
    /// properties through SaveControlProperties and LoadControlProperties.
    /// </summary>
    public abstract class aaControlBase : aaGraphicElement
    {
        private const string m_xmlAttribute_Bounds = "Bounds";

        protected Control m_control;
        /// <summary>
        /// The control placed in the graphic: the control itself, as this library wraps none.
        /// </summary>
        protected Control m_controlOuter;
        protected bool m_bLoaded;
        /// <summary>
        /// True while the element is being loaded; bounds set meanwhile are not pushed to the
        /// control.
        /// </summary>
        protected bool m_bLoading;
        protected aaGraphicElementType m_type = aaGraphicElementType.Unknown;
        protected ControlState m_stateControl = ControlState.OnLine;
        protected bool m_autoSize;
        protected AutoSizeMode m_autoSizeMode = AutoSizeMode.GrowOnly;
        /// <summary>
        /// The bounds the element had before layout changed them (docking, anchoring), and the
        /// bounds it had when it was docked.
        /// </summary>
        protected aaRectangleStruct m_originalBaseRect;
        protected aaRectangleStruct m_preDockingBaseRect;
        /// <summary>
        /// While true, a size the control takes on its own becomes the element's size.
        /// </summary>
        protected bool m_bSyncToInnerSize = true;
        protected bool m_supressAnchorDistanceUpdate;
        protected bool m_bGeneratingSnapShot;

        private aaFillStyle m_textColor = new aaFillStyle(aaColor.Black);
        private aaRuntimePropertyManager m_runtimePropertyMgr;
        private int m_sizeTrackingSuspendCount;
        private Bitmap m_snapShot;

        protected aaControlBase()
        {
            m_fillStyleData = new aaFillStyleData(new aaFillStyle(new aaColor(SystemColors.Window)));
        }

        public override aaGraphicElementType Type
        {
            get { return m_type; }
        }

        /// <summary>
        /// Creates the Windows Forms control the element shows.
        /// </summary>
        protected abstract Control CreateControl();

        /// <summary>
        /// The control the element shows; null before Initialize and for an element without a user
        /// interface.
        /// </summary>
        [Browsable(false)]
        public Control Control
        {
            get { return m_control; }
        }

        /// <summary>
        /// The animation an element of this kind always has.
        /// </summary>
        public virtual aaAnimationType RequiredAnimation
        {
            get { return aaAnimationType.None; }
        }

        /// <summary>
        /// The animations that may be added to the element.
        /// </summary>
        public virtual aaAnimationType SupportedAnimations
        {
            get { return RequiredAnimation | aaAnimationType.Visibility | aaAnimationType.Disable | aaAnimationType.Tooltip; }
        }

        /// <summary>
        /// Raised at runtime when the user changed the control's value.
        /// </summary>
        internal virtual event EventHandler ValueChanged;

        /// <summary>
        /// The control's value (checked state, selected item, text, date).
        /// </summary>
        [Browsable(false)]
        public virtual object Value { get; set; }

        #region Size and style

        protected virtual bool HasDefaultSize
        {
            get { return false; }
        }

        public virtual bool CanChangeSize
        {
            get { return true; }
        }

        public virtual bool CanChangeHeight
        {
            get { return CanChangeSize; }
        }

        protected virtual bool SupportsChangeSize
        {
            get { return CanChangeSize; }
        }

        /// <summary>
        /// Gives the element the control's preferred size.
        /// </summary>
        protected virtual void SetDefaultSize()
        {
            if (m_control != null)
                m_boundingRect.Size = m_control.PreferredSize;
        }

        /// <summary>
        /// Called after the control's font changed, so the element can adapt its size.
        /// </summary>
        protected virtual void PostFontChange()
        {
        }

        protected internal virtual bool SupportsTextColor
        {
            get { return true; }
        }

        protected internal virtual bool SupportsFillColor
        {
            get { return true; }
        }

        public new virtual aaFillStyle TextColor
        {
            get { return m_textColor; }
            set
            {
                m_textColor = value ?? new aaFillStyle(aaColor.Black);
                if (m_control != null && SupportsTextColor)
                    m_control.ForeColor = m_textColor.Color;
                OnPropsChanged();
            }
        }

        public new virtual aaFillStyle FillColor
        {
            get { return m_fillStyleData.m_fillStyle; }
            set
            {
                m_fillStyleData.m_fillStyle = value ?? new aaFillStyle(new aaColor(SystemColors.Window));
                if (m_control != null && SupportsFillColor)
                    m_control.BackColor = m_fillStyleData.m_fillStyle.Color;
                OnPropsChanged();
            }
        }

        /// <summary>
        /// True while the control is being created again, when the properties are loaded into a
        /// new control.
        /// </summary>
        protected bool IsRecreateControl { get; set; }

        /// <summary>
        /// Takes the control's size as the element's size, for controls that size themselves.
        /// </summary>
        protected void SyncSize()
        {
            if (m_control != null)
            {
                m_boundingRect.Size = m_control.Size;
                m_baseRect.Size = m_control.Size;
            }
        }

        /// <summary>
        /// Makes the property grid read the element's properties again.
        /// </summary>
        protected void ClearPropertyDescriptorsCache()
        {
            TypeDescriptor.Refresh(this);
        }

        /// <summary>
        /// Moves and sizes the element when its container is moved or scaled.
        /// </summary>
        internal virtual void ApplyContainerLocationSizeTransform(aaMatrix oldTransform, aaMatrix newTransform)
        {
            m_boundingRect = new aaRectangleStruct(newTransform.Transform(oldTransform.Inverse().Transform(m_boundingRect)));
            ApplyBounds();
        }

        /// <summary>
        /// Keeps the control's font as the element's default font.
        /// </summary>
        protected void UpdateDefaultFont()
        {
            if (m_control != null)
                m_control.Font = m_control.Font;
        }

        #endregion

        #region Life cycle

        /// <summary>
        /// Places the element in its containers and, unless it is used without a user interface,
        /// creates its control at the element's bounds.
        /// </summary>
        public virtual bool Initialize(aaGraphicContainer p_parentContainer, aaGraphicContainer p_owningContainer,
                                       aaSharedAmbientData p_sharedAmbientData, bool p_UILess)
        {
            if (m_container == null)
                m_container = p_owningContainer ?? p_parentContainer;
            if (!p_UILess && m_control == null)
            {
                m_control = CreateControl();
                if (m_control == null)
                    return false;
                if (HasDefaultSize && m_boundingRect.HasZeroSize)
                    SetDefaultSize();
                ApplyBounds();
                if (SupportsTextColor)
                    m_control.ForeColor = m_textColor.Color;
                if (SupportsFillColor)
                    m_control.BackColor = m_fillStyleData.m_fillStyle.Color;
            }
            OnAfterInitialize();
            return true;
        }

        protected virtual void OnAfterInitialize()
        {
        }

        public virtual void Uninitialize()
        {
            if (m_control != null)
            {
                m_control.Dispose();
                m_control = null;
            }
            if (m_snapShot != null)
            {
                m_snapShot.Dispose();
                m_snapShot = null;
            }
        }

        public override void Dispose()
        {
            Uninitialize();
            base.Dispose();
        }

        #endregion

        #region Runtime properties

        public bool HasRuntimePropertyMgr
        {
            get { return m_runtimePropertyMgr != null; }
        }

        /// <summary>
        /// Tells scripts watching the element's runtime properties about changes; created when
        /// first asked for.
        /// </summary>
        public aaRuntimePropertyManager RuntimePropertyMgr
        {
            get
            {
                if (m_runtimePropertyMgr == null)
                    m_runtimePropertyMgr = new aaRuntimePropertyManager(this);
                return m_runtimePropertyMgr;
            }
        }

        /// <summary>
        /// The properties the property grid shows for the element.
        /// </summary>
        public virtual PropertyDescriptorCollection GetCurrentProperties(Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(this, attributes, true);
        }

        /// <summary>
        /// Tells the container that the element's properties changed.
        /// </summary>
        protected void OnPropsChanged()
        {
            if (PropertyChangeEventsSuspended)
                return;
            if (m_container != null)
                m_container.IsModified = true;
            Invalidate();
        }

        #endregion

        #region References and localization

        internal virtual void GetConfiguredReferences(ref aaReferenceList ReferenceList)
        {
            foreach (aaAnimation animation in Animations.Values)
                animation.GetConfiguredReferences(ref ReferenceList, this);
        }

        internal virtual bool HasLocalizableText
        {
            get { return false; }
        }

        #endregion

        #region Persistence

        /// <summary>
        /// Writes the element's name, bounds and colors, then the control's own properties.
        /// </summary>
        public virtual void Save(BinaryWriter w)
        {
            w.Write(Name);
            w.Write(m_boundingRect.X);
            w.Write(m_boundingRect.Y);
            w.Write(m_boundingRect.Width);
            w.Write(m_boundingRect.Height);
            m_textColor.Save(w);
            m_fillStyleData.m_fillStyle.Save(w);
            SaveControlProperties(w);
        }

        /// <summary>
        /// Reads what Save wrote, at the version this library writes.
        /// </summary>
        public void Load(BinaryReader r)
        {
            Load(r, CurrentGraphicVersion);
        }

        internal virtual void Load(BinaryReader r, uint graphicVersion)
        {
            LoadControl(r, graphicVersion);
        }

        protected virtual void LoadControl(BinaryReader r, uint graphicVersion)
        {
            Name = r.ReadString();
            m_boundingRect = new aaRectangleStruct(new RectangleF(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()));
            m_baseRect = m_boundingRect;
            m_textColor.Load(r, graphicVersion);
            m_fillStyleData.m_fillStyle.Load(r, graphicVersion);
            m_bLoaded = true;
            ApplyBounds();
            LoadControlProperties(r, graphicVersion);
        }

        public virtual void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
            {
                XmlAttribute attr = doc.CreateAttribute("Name");
                attr.Value = Name;
                node.Attributes.SetNamedItem(attr);
                attr = doc.CreateAttribute(m_xmlAttribute_Bounds);
                attr.Value = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2},{3}",
                    m_boundingRect.X, m_boundingRect.Y, m_boundingRect.Width, m_boundingRect.Height);
                node.Attributes.SetNamedItem(attr);
            }
            SaveControlProperties(doc, node, eFormat);
        }

        public virtual void Load(XmlNode node, uint graphicVersion)
        {
            LoadControl(node, graphicVersion);
        }

        protected virtual void LoadControl(XmlNode node, uint graphicVersion)
        {
            XmlNode attr = node.Attributes.GetNamedItem("Name");
            if (attr != null)
                Name = attr.Value;
            attr = node.Attributes.GetNamedItem(m_xmlAttribute_Bounds);
            if (attr != null)
            {
                string[] parts = attr.Value.Split(',');
                m_boundingRect = new aaRectangleStruct(new RectangleF(
                    float.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture),
                    float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture),
                    float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture),
                    float.Parse(parts[3], System.Globalization.CultureInfo.InvariantCulture)));
                m_baseRect = m_boundingRect;
                ApplyBounds();
            }
            m_bLoaded = true;
            LoadControlProperties(node, graphicVersion);
        }

        protected virtual void SaveControlProperties(BinaryWriter w)
        {
        }

        protected virtual void LoadControlProperties(BinaryReader r, uint graphicVersion)
        {
        }

        /// <summary>
        /// Reads the control properties of graphics saved at version 99, which began with the
        /// element's text color.
        /// </summary>
        protected virtual void LoadControlVersion99(BinaryReader r, uint graphicVersion)
        {
            m_textColor.Load(r, graphicVersion);
        }

        protected virtual void SaveControlProperties(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
        }

        protected virtual void LoadControlProperties(XmlNode node, uint graphicVersion)
        {
        }

        #endregion

        #region Hosted control

        protected aaGraphicContainer m_owningContainer
        {
            get { return OwningContainer; }
        }

        /// <summary>
        /// True when the element belongs to a graphic loaded from a graphic package, whose saved
        /// settings are kept as they are.
        /// </summary>
        protected bool IsLoadedInPackage
        {
            get { aaGraphicContainer root = RootContainer; return root != null && root.LoadedFromGraphicPackage; }
        }

        /// <summary>
        /// True when the control draws with a transparent background.
        /// </summary>
        public virtual bool SupportsTransparencyEx
        {
            get { return false; }
        }

        public virtual object InnerControl
        {
            get { return m_control; }
        }

        public virtual Type InnerControlType
        {
            get { return m_control != null ? m_control.GetType() : null; }
        }

        /// <summary>
        /// True for an element whose configuration is checked when the graphic is validated.
        /// </summary>
        protected virtual bool SupportsValidation
        {
            get { return false; }
        }

        /// <summary>
        /// Creates the control, places it at the element's bounds when p_useBounds is set (its own
        /// size is taken otherwise), and from then on takes a size the control gives itself as
        /// the element's size. False when no control could be created.
        /// </summary>
        protected bool InitializeControl(bool p_useBounds)
        {
            if (m_control == null)
            {
                m_control = CreateControl();
                if (m_control == null)
                    return false;
            }
            m_controlOuter = m_control;
            if (p_useBounds && !m_baseRect.HasZeroSize)
                m_control.Bounds = (Rectangle)m_baseRect;
            else
                m_baseRect.Size = m_control.Size;
            m_boundingRect = m_baseRect;
            ISite site = this as ISite;
            if (site != null)
                m_control.Site = site;
            m_control.SizeChanged += OnControlSizeChanged;
            OnAfterInitialize();
            return true;
        }

        /// <summary>
        /// Lets go of the control, so a new one can be created.
        /// </summary>
        protected void DisposeControl()
        {
            if (m_control != null)
                m_control.SizeChanged -= OnControlSizeChanged;
            Uninitialize();
            m_controlOuter = null;
        }

        protected void CreateControlHandle()
        {
            if (m_control != null && !m_control.IsHandleCreated)
                m_control.CreateControl();
        }

        /// <summary>
        /// Ends loading or creating the element.
        /// </summary>
        protected void OnEndInit()
        {
            m_bLoaded = true;
        }

        protected void SetControlVisible(bool visible)
        {
            if (m_controlOuter != null)
                m_controlOuter.Visible = visible;
        }

        /// <summary>
        /// The picture of the control the editor shows the element with.
        /// </summary>
        [Browsable(false)]
        public Image SnapShot
        {
            get { return m_snapShot; }
        }

        /// <summary>
        /// Takes a new picture of the control; the control's repaints meanwhile are not changes.
        /// </summary>
        protected void ReGenerateSnapshot()
        {
            if (m_controlOuter == null || m_controlOuter.Width <= 0 || m_controlOuter.Height <= 0)
                return;
            m_bGeneratingSnapShot = true;
            try
            {
                Bitmap snapShot = new Bitmap(m_controlOuter.Width, m_controlOuter.Height);
                m_controlOuter.DrawToBitmap(snapShot, new Rectangle(Point.Empty, m_controlOuter.Size));
                if (m_snapShot != null)
                    m_snapShot.Dispose();
                m_snapShot = snapShot;
            }
            finally
            {
                m_bGeneratingSnapShot = false;
            }
            Invalidate();
        }

        /// <summary>
        /// Hands the control's scaling to the container control it is shown in; a plain control
        /// has none.
        /// </summary>
        protected virtual void ApplyAutoScaleMode(ContainerControl containerControl)
        {
        }

        /// <summary>
        /// The properties the element offers (to the property grid and to scripts).
        /// </summary>
        public virtual PropertyDescriptorCollection GetSupportedProperties()
        {
            return TypeDescriptor.GetProperties(this, new Attribute[] { BrowsableAttribute.Yes }, true);
        }

        /// <summary>
        /// The object a property of the element is read from and written to.
        /// </summary>
        public virtual object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// The methods scripts may call on the element at runtime.
        /// </summary>
        public virtual MethodInfo[] GetRuntimeMethods()
        {
            List<MethodInfo> methods = new List<MethodInfo>();
            foreach (MethodInfo method in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                aaRuntimeMethodAttribute attribute = (aaRuntimeMethodAttribute)Attribute.GetCustomAttribute(method, typeof(aaRuntimeMethodAttribute));
                if (attribute != null && attribute.IsRuntimeMethod)
                    methods.Add(method);
            }
            return methods.ToArray();
        }

        #endregion

        #region Layout

        public virtual bool CanChangeWidth
        {
            get { return CanChangeSize; }
        }

        public virtual bool AutoSize
        {
            get { return m_autoSize; }
            set
            {
                m_autoSize = value;
                if (m_control != null)
                    m_control.AutoSize = value;
            }
        }

        public virtual AutoSizeMode AutoSizeMode
        {
            get { return m_autoSizeMode; }
            set { m_autoSizeMode = value; }
        }

        public aaRectangleStruct Bounds
        {
            get { return m_baseRect; }
        }

        /// <summary>
        /// True for an element its container docks and anchors.
        /// </summary>
        public virtual bool ParticipatesInLayout
        {
            get { return false; }
        }

        /// <summary>
        /// The distances to the container's top, bottom, right and left edge the element keeps.
        /// </summary>
        public virtual float[] AnchoredPixelsDistances
        {
            get { return new float[4]; }
        }

        /// <summary>
        /// Takes the distances to the anchored edges from the element's place; a plain element
        /// keeps none.
        /// </summary>
        public virtual void UpdateAnchorDistances(AnchorStyles anchor)
        {
        }

        public override void SetBounds(aaRectangleStruct bounds, BoundsSpecified specified)
        {
            m_baseRect = bounds;
            RecalculateBounds(false, true);
            SetControlSize(false);
            ApplyBounds();
        }

        public void SetSize(SizeF size)
        {
            SetBounds(new aaRectangleStruct(m_baseRect.X, m_baseRect.Y, size.Width, size.Height), BoundsSpecified.Size);
        }

        /// <summary>
        /// The bounds the element would get for the asked ones; a plain element takes any.
        /// </summary>
        public virtual Rectangle TrySetBounds(Rectangle p_newRect)
        {
            return p_newRect;
        }

        public virtual Size GetPreferredSize(Size proposedSize)
        {
            return m_control != null ? m_control.GetPreferredSize(proposedSize) : m_baseRect.Size_Rounded;
        }

        /// <summary>
        /// Gives the control the element's size; true when that changed the control's size.
        /// </summary>
        protected virtual bool SetControlSize(bool p_recalculateBounds)
        {
            if (m_controlOuter == null)
                return false;
            Size size = m_baseRect.Size_Rounded;
            if (m_controlOuter.Size == size)
                return false;
            m_controlOuter.Size = size;
            if (p_recalculateBounds)
                RecalculateBounds(false, true);
            return true;
        }

        /// <summary>
        /// Makes the element's bounds follow its base rectangle.
        /// </summary>
        protected void RecalculateBaseRect_Local()
        {
            m_boundingRect = m_baseRect;
        }

        /// <summary>
        /// Makes the element's bounds follow its base rectangle, tells the owning container when
        /// asked and paints the element again when asked.
        /// </summary>
        public override void RecalculateBounds(bool p_notifyOwningContainer, bool p_invalidate)
        {
            RecalculateBaseRect_Local();
            if (p_notifyOwningContainer)
                NotifyDimensionChangeToOwningContainer();
            if (p_invalidate)
                Invalidate();
        }

        protected void NotifyDimensionChangeToOwningContainer()
        {
            if (m_owningContainer != null)
                m_owningContainer.OnChildElementDimensionChanged();
        }

        protected void SuppressSizeTracking()
        {
            m_sizeTrackingSuspendCount++;
        }

        protected void ResumeSizeTracking()
        {
            if (m_sizeTrackingSuspendCount > 0)
                m_sizeTrackingSuspendCount--;
        }

        private void OnControlSizeChanged(object sender, EventArgs e)
        {
            if (m_sizeTrackingSuspendCount > 0 || !m_bSyncToInnerSize || m_controlOuter == null)
                return;
            m_baseRect.Width = m_controlOuter.Width;
            m_baseRect.Height = m_controlOuter.Height;
            RecalculateBaseRect_Local();
        }

        #endregion

        /// <summary>
        /// Puts the control at the element's bounds.
        /// </summary>
        protected void ApplyBounds()
        {
            if (m_control != null && !m_boundingRect.HasZeroSize)
                m_control.Bounds = (Rectangle)m_boundingRect;
        }

        /// <summary>
        /// Moves and sizes the element and its control with it, as when its container is scaled.
        /// </summary>
        public override void SetDimension_Internal(float x, float y, float width, float height)
        {
            base.SetDimension_Internal(x, y, width, height);
            ApplyBounds();
        }
    }
}
