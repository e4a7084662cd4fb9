using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The tree of the elements page of the galaxy browser: the graphic (under the symbol's name)
    /// and its elements, those of groups and symbols beneath them.
    /// </summary>
    public class aaElementBrowserTreeControl : TreeView
    {
        private aaGraphicContainer m_baseContainer;

        public aaElementBrowserTreeControl(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// The number of elements listed.
        /// </summary>
        public int ElementCount { get; private set; }

        /// <summary>
        /// Lists the container (named as the symbol) and its elements.
        /// </summary>
        public void PopulateNamespaceBrowser(string symbolName, aaGraphicContainer baseContainer, aaElementBrowserDisplayType displayType)
        {
            Nodes.Clear();
            ElementCount = 0;
            m_baseContainer = baseContainer;
            if (baseContainer == null)
                return;
            TreeNode root = Nodes.Add(symbolName ?? string.Empty);
            root.Tag = baseContainer;
            AddElements(root, baseContainer);
            root.Expand();
        }

        private void AddElements(TreeNode parent, aaGraphicContainer container)
        {
            foreach (aaGraphicElement element in container)
            {
                TreeNode node = parent.Nodes.Add(element.Name);
                node.Tag = element;
                ElementCount++;
                aaGraphicContainer inner = element as aaGraphicContainer;
                if (inner != null)
                    AddElements(node, inner);
            }
        }

        /// <summary>
        /// The element of the selected node; setting it selects its node.
        /// </summary>
        public aaGraphicElement SelectedElement
        {
            get { return SelectedNode != null ? SelectedNode.Tag as aaGraphicElement : null; }
            set { SelectedNode = value != null ? FindNode(Nodes, value) : null; }
        }

        public string SelectedName
        {
            get { return SelectedNode != null ? SelectedNode.Text : string.Empty; }
        }

        /// <summary>
        /// The selected element's name seen from the graphic, e.g. "Group1.Rect1"; empty for the
        /// graphic itself.
        /// </summary>
        public string SelectedHierarchicalName
        {
            get
            {
                string name = string.Empty;
                for (TreeNode node = SelectedNode; node != null && node.Parent != null; node = node.Parent)
                    name = name.Length > 0 ? node.Text + "." + name : node.Text;
                return name;
            }
        }

        private static TreeNode FindNode(TreeNodeCollection nodes, aaGraphicElement element)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == element)
                    return node;
                TreeNode found = FindNode(node.Nodes, element);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
