namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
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
        protected bool m_bLoaded;
        protected aaGraphicElementType m_type = aaGraphicElementType.Unknown;

        private aaFillStyle m_textColor = new aaFillStyle(aaColor.Black);
        private aaRuntimePropertyManager m_runtimePropertyMgr;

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

        public virtual aaFillStyle TextColor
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

        public virtual aaFillStyle FillColor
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
                m_boundingRect.Size = m_control.Size;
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

        internal virtual void Load(BinaryReader r, uint graphicVersion)
        {
            Name = r.ReadString();
            m_boundingRect = new aaRectangleStruct(new RectangleF(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()));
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

        /// <summary>
        /// Puts the control at the element's bounds.
        /// </summary>
        protected void ApplyBounds()
        {
            if (m_control != null && !m_boundingRect.HasZeroSize)
                m_control.Bounds = (Rectangle)m_boundingRect;
        }
    }
}
