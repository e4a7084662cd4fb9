namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using ElleLix.Diagnostics;
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// Opens a web address in the browser when its element is clicked. An address without a
    /// protocol gets http:// or, with IshttpsProtocol, https:// in front.
    /// </summary>
    public class aaHyperlinkAnimation : aaClickAnimation
    {
        /// <summary>
        /// XML element names for the expression and the flag, shared by the XML Save and Load.
        /// </summary>
        private const string m_xmlElement_Expression = "Expression";
        private const string m_xmlElement_HttpsProtocol = "IshttpsProtocol";
        private const string HTTP = "http://";
        private const string HTTPS = "https://";

        private readonly aaExpression m_expression = new aaExpression();
        private bool m_ishttpsProtocol;

        internal aaHyperlinkAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            m_expression.ExpectedExpressionType = aaExpressionType.Text;
            // The animation's data is a string, the address.
            m_animationDataType = aaAnimationDataType.String;
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.Hyperlink; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("HyperlinkAnimation"); }
        }

        /// <summary>
        /// The web address.
        /// </summary>
        public aaExpression Expression
        {
            get { return m_expression; }
        }

        public bool IshttpsProtocol
        {
            get { return m_ishttpsProtocol; }
            set { m_ishttpsProtocol = value; MarkContainerAsModified(); }
        }

        public override aaExpression[] Expressions
        {
            get { return new[] { m_expression }; }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaHyperlinkAnimation(m_graphicElement);
        }

        public override void ClearConfigurationAndResetDefaultValues()
        {
            base.ClearConfigurationAndResetDefaultValues();
            m_expression.ExpressionString = string.Empty;
            m_ishttpsProtocol = false;
        }

        /// <summary>
        /// The address to open, with its protocol.
        /// </summary>
        internal string Url
        {
            get
            {
                string url = (m_expression.m_expressionValue != null ? m_expression.m_expressionValue.String : m_expression.ExpressionString).Trim();
                if (url.Length == 0 || url.StartsWith(HTTP, StringComparison.OrdinalIgnoreCase) || url.StartsWith(HTTPS, StringComparison.OrdinalIgnoreCase))
                    return url;
                return (m_ishttpsProtocol ? HTTPS : HTTP) + url;
            }
        }

        internal override void Startup(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicContainer aaParentContainer,
                                       aaGraphicContainer aaOwningContainer, aaGraphicElement aaOwningElement, string owningObject)
        {
            base.Startup(aaSubscriptionManager, aaParentContainer, aaOwningContainer, aaOwningElement, owningObject);
            // The expressions subscribe only when the animation is active, while Shutdown releases
            // them in every case.
            if (IsActive)
                StartupExpressions(Expressions, null, aaSubscriptionManager, aaParentContainer, aaOwningContainer, aaOwningElement, owningObject);
        }

        internal override void Shutdown(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicElement aaOwningElement)
        {
            base.Shutdown(aaSubscriptionManager, aaOwningElement);
            ShutdownExpressions(Expressions, aaSubscriptionManager, aaOwningElement);
        }

        protected override bool Execute(Form parentForm)
        {
            string url = Url;
            // An empty address opens nothing and returns false without starting a process.
            if (url.Length == 0)
                return false;
            try
            {
                // Process.Start with an address opens it with the shell's default handler. Any
                // exception is logged and reported as false.
                Process.Start(url);
                return true;
            }
            catch (Exception e)
            {
                Logger.LogError(string.Format("Error: '{0}' could not open '{1}': {2}", GetType().FullName, url, e.Message));
                return false;
            }
        }

        /// <summary>
        /// Binary layout after the base data is the expression, then the flag, the reverse of the
        /// hide symbol animation. Load reads in this order, so both must change together.
        /// </summary>
        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            m_expression.Save(w);
            w.Write(m_ishttpsProtocol);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            m_expression.Load(r, graphicVersion, compiledBinaries);
            m_ishttpsProtocol = r.ReadBoolean();
        }

        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            // Written to XML only when the format includes NonLocalizable, and never with a null
            // document or node.
            if (doc == null || node == null || (eFormat & aaXMLFormat.NonLocalizable) == 0)
                return;
            SaveExpression(doc, node, m_xmlElement_Expression, m_expression, eFormat);
            AppendValue(doc, node, m_xmlElement_HttpsProtocol, XmlConvert.ToString(m_ishttpsProtocol));
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            if (node == null)
                return;
            LoadExpression(node, m_xmlElement_Expression, m_expression, graphicVersion);
            // A missing flag element keeps the current value.
            string value = ReadValue(node, m_xmlElement_HttpsProtocol);
            if (value != null)
                m_ishttpsProtocol = XmlConvert.ToBoolean(value);
        }

        /// <summary>
        /// The expression is released before the base animation.
        /// </summary>
        public override void Dispose()
        {
            m_expression.Dispose();
            base.Dispose();
        }
    }
}
