using System;
using System.Collections;
using ElleLix.Configuration;
using ElleLix.GalaxyBrowser;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Tells the script text box of an element's script which names are references: those the
    /// script already lists, the custom properties of the element's graphic, and the objects of
    /// the galaxy (the part before the first dot).
    /// </summary>
    internal class aaClientScriptReferenceManager : EllelixEditorFramework.ReferenceManager
    {
        private readonly ArrayList m_references;
        private readonly aaGraphicElement m_graphicElement;
        private readonly IGalaxyConfiguration m_configuration;

        internal aaClientScriptReferenceManager(ArrayList references, aaGraphicElement graphicElement, aaCompileContext compileContext,
            object context, IGalaxyConfiguration configuration, IBrowserSupport browserSupport)
        {
            m_references = references ?? new ArrayList();
            m_graphicElement = graphicElement;
            CompileContext = compileContext;
            m_configuration = configuration;
        }

        /// <summary>The kind of script the names are read for.</summary>
        internal aaCompileContext CompileContext { get; private set; }

        public override bool IsKnownReference(string reference)
        {
            if (string.IsNullOrEmpty(reference))
                return false;
            foreach (object known in m_references)
            {
                if (string.Equals(Convert.ToString(known), reference, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            string head = reference.Split('.')[0];
            aaGraphicElement root = m_graphicElement == null ? null : m_graphicElement.RootContainer;
            if (root != null && root.HasGraphicAttributeMgr && root.GraphicAttributeMgr[head] != null)
                return true;
            return reference.Contains(".") && m_configuration != null && m_configuration.GetGObjectInfoFromName(head, ElleLix.Core.Namespace.Config) != null;
        }
    }
}
