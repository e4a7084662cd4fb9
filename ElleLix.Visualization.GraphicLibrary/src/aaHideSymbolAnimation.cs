/*
 * Closes popup dialogs of type aaShowSymbolAnimationDialog when its element is clicked. Execute
 * either finds the popup hosting the element's root container, through that container's host
 * window handle, or gathers each open popup whose owning element has the configured name, then
 * closes what it found. Both settings, the CloseCurrent flag and the name expression, are saved
 * and loaded in binary and XML in matching order, and setting them through the properties marks
 * the container modified.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Closes popup symbols when its element is clicked: the popup the element is shown in, or
    /// the popups a show symbol animation of the named element opened.
    /// </summary>
    public class aaHideSymbolAnimation : aaClickAnimation
    {
        /// <summary>
        /// XML element names for the two settings, shared by the XML Save and Load so that what one
        /// writes the other finds.
        /// </summary>
        private const string m_xmlElement_CloseCurrent = "CloseCurrent";
        private const string m_xmlElement_ElementName = "ElementName";

        /// <summary>
        /// The name is a text expression and may be empty; with an empty name and CloseCurrent
        /// false, Execute closes nothing and returns false.
        /// </summary>
        private readonly aaExpression m_elementNameExpression = new aaExpression();
        private bool m_closeCurrent = true;

        internal aaHideSymbolAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            m_elementNameExpression.ExpectedExpressionType = GraphicLibraryPublic.aaExpressionType.Text;
            m_elementNameExpression.AllowEmpty = true;
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.HideSymbol; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("HideSymbolAnimation"); }
        }

        /// <summary>
        /// True to close the popup the element is in, false to close the popups of the named
        /// element.
        /// </summary>
        public bool CloseCurrent
        {
            get { return m_closeCurrent; }
            set { m_closeCurrent = value; MarkContainerAsModified(); }
        }

        /// <summary>
        /// The name of the element whose popups are closed.
        /// </summary>
        public aaExpression ElementNameExpression
        {
            get { return m_elementNameExpression; }
        }

        public string ElementName
        {
            get { return m_elementNameExpression.ExpressionString; }
            set { m_elementNameExpression.ExpressionString = value; MarkContainerAsModified(); }
        }

        public override aaExpression[] Expressions
        {
            get { return new[] { m_elementNameExpression }; }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaHideSymbolAnimation(m_graphicElement);
        }

        public override void ClearConfigurationAndResetDefaultValues()
        {
            base.ClearConfigurationAndResetDefaultValues();
            m_closeCurrent = true;
            m_elementNameExpression.ExpressionString = string.Empty;
        }

        /// <summary>
        /// Closes the popup window the element is shown in, or each open popup that an element
        /// of the given name opened.
        /// </summary>
        protected override bool Execute(Form parentForm)
        {
            List<aaShowSymbolAnimationDialog> popups = new List<aaShowSymbolAnimationDialog>();
            // CloseCurrent wins: when it is true, ElementName is not looked at even if it is set.
            if (m_closeCurrent)
            {
                aaGraphicContainer root = m_graphicElement != null ? m_graphicElement.RootContainer : null;
                // A zero handle means the root has no host window. Control.FromHandle gives null
                // for a handle that is not a Windows Forms control, and the form FindForm returns
                // counts only if it is a popup dialog.
                Control host = root != null && root.HostHwnd != System.IntPtr.Zero ? Control.FromHandle(root.HostHwnd) : null;
                aaShowSymbolAnimationDialog popup = host != null ? host.FindForm() as aaShowSymbolAnimationDialog : null;
                if (popup != null)
                    popups.Add(popup);
            }
            else if (ElementName.Length > 0)
            {
                // Closing a form removes it from Application.OpenForms, so matches are only
                // collected here and closed after the loop, leaving the enumeration untouched.
                foreach (Form form in Application.OpenForms)
                {
                    aaShowSymbolAnimationDialog popup = form as aaShowSymbolAnimationDialog;
                    // The name match ignores case: for ElementName Pump1, a popup opened by an
                    // element named PUMP1 is closed.
                    if (popup != null && popup.OwningElement != null && string.Equals(popup.OwningElement.Name, ElementName, System.StringComparison.OrdinalIgnoreCase))
                        popups.Add(popup);
                }
            }
            foreach (aaShowSymbolAnimationDialog popup in popups)
                popup.Close();
            // True when at least one popup was asked to close.
            return popups.Count > 0;
        }

        /// <summary>
        /// Binary layout after the base data is the flag, then the name expression; Load reads in
        /// the same order, so the two must change together.
        /// </summary>
        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            w.Write(m_closeCurrent);
            m_elementNameExpression.Save(w);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            m_closeCurrent = r.ReadBoolean();
            m_elementNameExpression.Load(r, graphicVersion, compiledBinaries);
        }

        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            // Settings go into the XML only when the format includes NonLocalizable; the same
            // check skips a null document or node.
            if (doc == null || node == null || (eFormat & aaXMLFormat.NonLocalizable) == 0)
                return;
            AppendValue(doc, node, m_xmlElement_CloseCurrent, XmlConvert.ToString(m_closeCurrent));
            SaveExpression(doc, node, m_xmlElement_ElementName, m_elementNameExpression, eFormat);
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            if (node == null)
                return;
            // A missing element leaves the flag at its current value, which is true on a new
            // animation.
            string value = ReadValue(node, m_xmlElement_CloseCurrent);
            if (value != null)
                m_closeCurrent = XmlConvert.ToBoolean(value);
            LoadExpression(node, m_xmlElement_ElementName, m_elementNameExpression, graphicVersion);
        }

        public override void Dispose()
        {
            m_elementNameExpression.Dispose();
            base.Dispose();
        }
    }
}
