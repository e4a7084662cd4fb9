/*
 * Gives click-style animations shared mouse, keyboard and persistence behavior; subclasses supply
 * only Execute. While the animation is active, a left-button release or a key press matching the
 * stored shortcut calls Execute. Startup registers the shortcut with the element and Shutdown
 * removes it. The shortcut is saved after the base data in binary form and, for the NonLocalizable
 * format, in XML.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// The base of the animations that act when their element is clicked or their shortcut key
    /// is pressed (hyperlink, show symbol, hide symbol). The shortcut is saved with the
    /// animation and registered with the element while it runs.
    /// </summary>
    public abstract class aaClickAnimation : aaAnimation
    {
        protected aaClickAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        /// <summary>
        /// Does what the animation does on a click.
        /// </summary>
        protected abstract bool Execute(Form parentForm);

        public override bool SupportsMouseEvents
        {
            get { return true; }
        }

        public override bool SupportsKeyboardEvents
        {
            get { return true; }
        }

        /// <summary>
        /// Short-circuits, so Execute is not called for an inactive animation or a button other
        /// than the left one; the result of Execute becomes the handler's result.
        /// </summary>
        internal override bool OnMouseUp(aaGraphicContainer p_container, aaGraphicElement ge, Form parentForm, MouseEventArgs e)
        {
            return IsActive && e.Button == MouseButtons.Left && Execute(parentForm);
        }

        /// <summary>
        /// KeyData includes modifiers, so a shortcut of Control plus S matches only when Control is
        /// held. With no shortcut set, the animation never acts on keys.
        /// </summary>
        internal override bool OnKeyDown(aaGraphicContainer p_container, aaGraphicElement ge, Form parentForm, KeyEventArgs e)
        {
            return IsActive && m_shortcutKey != Keys.None && e.KeyData == m_shortcutKey && Execute(parentForm);
        }

        internal override void Startup(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicContainer aaParentContainer,
                                       aaGraphicContainer aaOwningContainer, aaGraphicElement aaOwningElement, string owningObject)
        {
            if (IsActive && m_shortcutKey != Keys.None && m_graphicElement != null)
                m_graphicElement.AddShortcut(m_shortcutKey);
        }

        /// <summary>
        /// Removes the shortcut whenever one is set, without checking IsActive as Startup does.
        /// </summary>
        internal override void Shutdown(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicElement aaOwningElement)
        {
            if (m_shortcutKey != Keys.None && m_graphicElement != null)
                m_graphicElement.RemoveShortcut(m_shortcutKey);
        }

        public override void Save(System.IO.BinaryWriter w)
        {
            base.Save(w);
            w.Write((int)m_shortcutKey);
        }

        /// <summary>
        /// Reads the shortcut as an Int32 right after the base data, in the order Save writes it.
        /// </summary>
        public override void Load(System.IO.BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            m_shortcutKey = (Keys)r.ReadInt32();
        }

        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            if (doc != null && node != null && (eFormat & aaXMLFormat.NonLocalizable) != 0)
                SaveShortcut(doc, node);
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            if (node != null)
                LoadShortcut(node, graphicVersion);
        }
    }
}
