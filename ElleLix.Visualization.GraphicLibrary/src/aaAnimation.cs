namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// The base of every animation of a graphic element. It holds the element, the state (enabled
    /// or not), the configured data type and a custom name, saves these to the binary and XML forms,
    /// compiles the animation's expressions and reports compile errors with the element's name.
    /// </summary>
    public abstract class aaAnimation : IDisposable, IExpressionDataChange, ISubscriberClient
    {
        private const string m_xmlAttribute_Description = "Description";
        private const string m_xmlAttribute_State = "State";
        private const string m_xmlElement_Shortcut = "Shortcut";

        protected internal aaGraphicElement m_graphicElement;
        protected aaAnimationState m_animationState = aaAnimationState.Enabled;
        protected aaAnimationDataType m_animationDataType = aaAnimationDataType.None;
        protected bool m_hasErrors;
        protected Keys m_shortcutKey = Keys.None;

        private string m_customName = string.Empty;
        private bool m_isActive = true;

        protected aaAnimation(aaGraphicElement graphicElement)
        {
            m_graphicElement = graphicElement;
        }

        #region Abstract and virtual members

        /// <summary>
        /// Creates an empty animation of the same type for the same element.
        /// </summary>
        protected abstract aaAnimation CreateAnimation();

        public abstract aaAnimationType Type { get; }

        public abstract string DisplayName { get; }

        /// <summary>
        /// The expressions the animation is configured with.
        /// </summary>
        public virtual aaExpression[] Expressions
        {
            get { return new aaExpression[0]; }
        }

        /// <summary>
        /// A sentence that tells how the animation is configured; the animations add their details.
        /// </summary>
        public virtual string DescriptionText
        {
            get { return string.IsNullOrEmpty(m_customName) ? DisplayName + ":" : m_customName + ":"; }
        }

        public virtual void ClearConfigurationAndResetDefaultValues()
        {
            m_hasErrors = false;
            m_shortcutKey = Keys.None;
        }

        public virtual void Dispose()
        {
            m_graphicElement = null;
            GC.SuppressFinalize(this);
        }

        public virtual aaDataValueUpdateStatus Evaluate()
        {
            return aaDataValueUpdateStatus.NoChange;
        }

        public virtual void Apply()
        {
        }

        public virtual void SetupTestCode(string p_tagString)
        {
        }

        internal virtual void Startup(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicContainer aaParentContainer,
                                      aaGraphicContainer aaOwningContainer, aaGraphicElement aaOwningElement, string owningObject)
        {
        }

        internal virtual void Shutdown(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicElement aaOwningElement)
        {
        }

        internal virtual void OnShow(aaDataSubscriptionManager aaSubscriptionManager)
        {
        }

        internal virtual void OnHide(aaDataSubscriptionManager aaSubscriptionManager)
        {
        }

        internal virtual void GetConfiguredReferences(ref aaReferenceList ReferenceList, aaGraphicElement OwningElement)
        {
        }

        public virtual bool SupportsMouseEvents
        {
            get { return false; }
        }

        public virtual bool SupportsMouseDownEvents
        {
            get { return false; }
        }

        public virtual bool SupportsKeyboardEvents
        {
            get { return false; }
        }

        internal virtual bool OnMouseDown(aaGraphicContainer p_container, aaGraphicElement ge, Form parentForm, MouseEventArgs e)
        {
            return false;
        }

        internal virtual bool OnMouseUp(aaGraphicContainer p_container, aaGraphicElement ge, Form parentForm, MouseEventArgs e)
        {
            return false;
        }

        internal virtual bool OnKeyDown(aaGraphicContainer p_container, aaGraphicElement ge, Form parentForm, KeyEventArgs e)
        {
            return false;
        }

        internal virtual bool OnKeyUp(aaGraphicContainer p_container, aaGraphicElement ge, Form parentForm, KeyEventArgs e)
        {
            return false;
        }

        #endregion

        #region Localization

        internal virtual bool HasLocalizableText
        {
            get { return false; }
        }

        internal virtual void GetLocalizedText(aaLocalizedElementLocale localizedLocale)
        {
        }

        internal virtual void SetLocalizedText(aaLocalizedElementLocale localizedLocale)
        {
        }

        internal virtual void ResyncLocale(aaLocalizedElement localizedElement)
        {
        }

        internal virtual bool CheckLocalizedContent(aaLocalizedElementLocale localizedLocale)
        {
            return false;
        }

        #endregion

        #region Properties

        public aaGraphicElement GraphicElement
        {
            get { return m_graphicElement; }
        }

        /// <summary>
        /// A name the user gave the animation; empty for the display name.
        /// </summary>
        public string CustomName
        {
            get { return m_customName; }
            set { m_customName = value ?? string.Empty; MarkContainerAsModified(); }
        }

        public aaAnimationState State
        {
            get { return m_animationState; }
            set { m_animationState = value; MarkContainerAsModified(); }
        }

        /// <summary>
        /// True when the animation takes part at runtime.
        /// </summary>
        public bool IsActive
        {
            get { return m_isActive && m_animationState != aaAnimationState.Inactive; }
            set { m_isActive = value; }
        }

        public virtual aaAnimationDataType AnimationDataType
        {
            get { return m_animationDataType; }
            set { m_animationDataType = value; MarkContainerAsModified(); }
        }

        public bool HasErrors
        {
            get { return m_hasErrors; }
        }

        public Keys ShortcutKey
        {
            get { return m_shortcutKey; }
            set { m_shortcutKey = value; MarkContainerAsModified(); }
        }

        #endregion

        #region Compile

        /// <summary>
        /// Compiles each configured expression. Each failure is added to the error list (or kept as
        /// the expression's error) and the animation is marked as having errors, unless the compile
        /// only previews a validation of the graphic.
        /// </summary>
        public virtual bool Compile(aaExpressionClientScriptCompiler compiler, aaGraphicElement hostingElement, bool ignoreConstants, aaCompiledData compiledData)
        {
            bool success = true;
            m_hasErrors = false;
            foreach (aaExpression expression in Expressions)
            {
                if (expression == null)
                    continue;
                string message;
                if (!expression.Compile(compiler, hostingElement, aaCompileContext.Animation, ignoreConstants, compiledData, out message))
                {
                    success = false;
                    if (compiledData != null && compiledData.Errors != null)
                        compiledData.Errors.Add(FormatErrorMessage(message));
                }
            }
            if (!aaGraphicContainer.IsPreviewValidation)
                m_hasErrors = !success;
            return success;
        }

        /// <summary>
        /// Puts the element's name and the animation's name before an error text.
        /// </summary>
        protected string FormatErrorMessage(string message)
        {
            string elementName = m_graphicElement != null ? m_graphicElement.Name : string.Empty;
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}: {2}", elementName, DisplayName, message);
        }

        #endregion

        #region Persistence

        public virtual void Save(BinaryWriter w)
        {
            w.Write(m_customName);
            w.Write((int)m_animationState);
            w.Write((int)m_animationDataType);
        }

        public virtual void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            m_customName = r.ReadString();
            m_animationState = (aaAnimationState)r.ReadInt32();
            m_animationDataType = (aaAnimationDataType)r.ReadInt32();
        }

        /// <summary>
        /// Writes the custom name and the state as attributes of the animation's node.
        /// </summary>
        public virtual void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            if (doc == null || node == null)
                return;
            XmlAttribute attr = doc.CreateAttribute(m_xmlAttribute_Description);
            attr.Value = m_customName;
            node.Attributes.SetNamedItem(attr);
            attr = doc.CreateAttribute(m_xmlAttribute_State);
            attr.Value = m_animationState.ToString();
            node.Attributes.SetNamedItem(attr);
        }

        public virtual void Load(XmlNode node, uint graphicVersion)
        {
            if (node == null || node.Attributes == null)
                return;
            XmlNode attr = node.Attributes.GetNamedItem(m_xmlAttribute_Description);
            if (attr != null)
                m_customName = attr.Value;
            attr = node.Attributes.GetNamedItem(m_xmlAttribute_State);
            if (attr != null)
                m_animationState = (aaAnimationState)Enum.Parse(typeof(aaAnimationState), attr.Value, true);
        }

        /// <summary>
        /// Writes the shortcut key as a child node.
        /// </summary>
        protected void SaveShortcut(XmlDocument doc, XmlNode node)
        {
            XmlElement shortcut = doc.CreateElement(m_xmlElement_Shortcut);
            shortcut.InnerText = m_shortcutKey.ToString();
            node.AppendChild(shortcut);
        }

        protected void LoadShortcut(XmlNode node, uint graphicVersion)
        {
            XmlNode shortcut = node.SelectSingleNode(m_xmlElement_Shortcut);
            if (shortcut != null && shortcut.InnerText.Length > 0)
                m_shortcutKey = (Keys)Enum.Parse(typeof(Keys), shortcut.InnerText, true);
        }

        /// <summary>
        /// Starts the expressions and subscribes those that read data; their data changes go to
        /// dataChange (none for expressions whose values are only read when needed).
        /// </summary>
        protected void StartupExpressions(aaExpression[] expressions, IExpressionDataChange dataChange, aaDataSubscriptionManager subscriptionManager,
                                          aaGraphicContainer parentContainer, aaGraphicContainer owningContainer, aaGraphicElement owningElement, string owningObject)
        {
            foreach (aaExpression expression in expressions)
            {
                expression.Startup(subscriptionManager, parentContainer, owningContainer, owningElement, owningObject);
                if (subscriptionManager != null && expression.HasExternalDataSources)
                    subscriptionManager.SubscribeExpression(expression, owningElement, dataChange, this, owningObject);
            }
        }

        protected void ShutdownExpressions(aaExpression[] expressions, aaDataSubscriptionManager subscriptionManager, aaGraphicElement owningElement)
        {
            if (subscriptionManager == null)
                return;
            foreach (aaExpression expression in expressions)
                subscriptionManager.UnsubscribeExpression(expression, owningElement, this);
        }

        /// <summary>
        /// Writes a value as the text of a child node of the given name.
        /// </summary>
        protected static void AppendValue(XmlDocument doc, XmlNode node, string name, string value)
        {
            node.AppendChild(doc.CreateElement(name)).InnerText = value;
        }

        /// <summary>
        /// The text of the child node of the given name, or null.
        /// </summary>
        protected static string ReadValue(XmlNode node, string name)
        {
            XmlNode child = node.SelectSingleNode(name);
            return child != null ? child.InnerText : null;
        }

        /// <summary>
        /// Writes an expression into a child node of the given name.
        /// </summary>
        protected static void SaveExpression(XmlDocument doc, XmlNode node, string name, aaExpression expression, aaXMLFormat eFormat)
        {
            expression.Save(doc, node.AppendChild(doc.CreateElement(name)), eFormat);
        }

        /// <summary>
        /// Loads an expression from the child node of the given name, when there is one.
        /// </summary>
        protected static void LoadExpression(XmlNode node, string name, aaExpression expression, uint graphicVersion)
        {
            XmlNode child = node.SelectSingleNode(name);
            if (child != null)
                expression.Load(child, graphicVersion);
        }

        #endregion

        /// <summary>
        /// A copy of this animation for the same element, made through its binary form.
        /// </summary>
        public virtual aaAnimation Clone()
        {
            aaAnimation copy = CreateAnimation();
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryWriter w = new BinaryWriter(stream);
                Save(w);
                w.Flush();
                stream.Position = 0;
                copy.Load(new BinaryReader(stream), aaGraphicElement.CurrentGraphicVersion, null);
            }
            return copy;
        }

        public virtual void Register(ref aaExpression p_aaExpression)
        {
        }

        public virtual void Unregister(ref aaExpression p_aaExpression)
        {
        }

        /// <summary>
        /// Tells the element's container that the graphic has changed.
        /// </summary>
        protected void MarkContainerAsModified()
        {
            if (m_graphicElement != null && m_graphicElement.m_container != null)
                m_graphicElement.m_container.IsModified = true;
        }

        /// <summary>
        /// Maps a value from the range [start, end] to [scaledStart, scaledEnd].
        /// </summary>
        public static double wwScaledValue(double value, double start, double end, double scaledStart, double scaledEnd)
        {
            if (end == start)
                return scaledStart;
            return scaledStart + (value - start) * (scaledEnd - scaledStart) / (end - start);
        }

        public static float wwScaledValue(float value, float start, float end, float scaledStart, float scaledEnd)
        {
            return (float)wwScaledValue((double)value, start, end, scaledStart, scaledEnd);
        }
    }
}
