/*
 * Shows an Xi server's address space in a modal tree and records what the user picked. Each branch
 * node carries its path string in Tag, and each leaf node carries its ObjectAttributes. The
 * constructor gives the root an empty placeholder child, and BeforeExpand hands each opening
 * branch to Expand, which swaps that placeholder for the server's FindObjects results. On an OK
 * close, FormClosing copies the selection into fields that the getters read once the dialog has
 * closed.
 */
using System;
using System.Windows.Forms;
using Xi.Client.Base;
using Xi.Contracts.Data;
using XiAPI;

namespace Studio.Libraries
{
    /// <summary>
    /// Browses an Xi server's address space from a starting path, one level at a time as branches
    /// open, and lets the user pick an object (or, with folderOnly, a branch). After ShowDialog,
    /// GetSelectedNode gives the object's instance id and GetPath its path.
    /// </summary>
    public class BrowseDlg : Form
    {
        private readonly XiContext _context;
        private readonly bool _folderOnly;
        private readonly TreeView _tree = new TreeView();
        /// <summary>
        /// Only Expand sets this, and once it is InvalidConnection it stays so even if later
        /// expansions succeed.
        /// </summary>
        private XiError _lastError = XiError.XiSuccess;
        /// <summary>
        /// Cleared only on an OK close with a node selected, so any other way of closing counts as
        /// cancelled.
        /// </summary>
        private bool _cancelled = true;
        private string _selectedNode = "";
        private string _path = "";

        public BrowseDlg(string startBrowsePath, XiContext context, bool folderOnly)
        {
            _context = context;
            _folderOnly = folderOnly;

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            _tree.Dock = DockStyle.Fill;
            _tree.BeforeExpand += (sender, e) => Expand(e.Node);
            Controls.Add(_tree);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            Text = "Browse";

            // A null or empty start path browses from "/".
            string start = String.IsNullOrEmpty(startBrowsePath) ? "/" : startBrowsePath;
            TreeNode root = new TreeNode(start) { Tag = start };
            // The empty placeholder shows an expand glyph, and Expand recognises it by its null
            // Tag and empty Text.
            root.Nodes.Add(new TreeNode());
            _tree.Nodes.Add(root);
            // Opening the root runs Expand, so the first level is listed without a click.
            root.Expand();

            FormClosing += (sender, e) =>
            {
                if (DialogResult != DialogResult.OK || _tree.SelectedNode == null)
                    return;
                _cancelled = false;
                // A leaf takes its path from its parent branch, so a leaf "Temp" under "/Plant"
                // gives _path "/Plant".
                _path = (string)(_tree.SelectedNode.Tag is ObjectAttributes ? _tree.SelectedNode.Parent.Tag : _tree.SelectedNode.Tag);
                ObjectAttributes selected = _tree.SelectedNode.Tag as ObjectAttributes;
                // For a selected branch, the selected node is its path.
                _selectedNode = selected != null ? selected.InstanceId.FullyQualifiedId : _path;
            };
        }

        /// <summary>Lists the children of a branch the first time it opens.</summary>
        private void Expand(TreeNode node)
        {
            // Proceeds only while the placeholder is the sole child, so a listed or empty branch
            // is never fetched again.
            if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null || node.Nodes[0].Text != "")
                return;
            node.Nodes.Clear();
            string path = (string)node.Tag;
            try
            {
                FindCriteria criteria = new FindCriteria { StartingPath = new ObjectPath(path) };
                foreach (ObjectAttributes child in _context.FindObjects(criteria, 0))
                {
                    if (child.IsLeaf)
                    {
                        // With folderOnly set, leaves get no node at all.
                        if (!_folderOnly)
                            node.Nodes.Add(new TreeNode(child.Name) { Tag = child });
                        continue;
                    }
                    // Trailing slashes are trimmed first, so "/" and "A" give "/A".
                    TreeNode branch = new TreeNode(child.Name) { Tag = path.TrimEnd('/') + "/" + child.Name };
                    branch.Nodes.Add(new TreeNode());
                    node.Nodes.Add(branch);
                }
            }
            catch (Exception)
            {
                // The branch keeps any children added before the failure but loses its
                // placeholder, so it is not retried.
                _lastError = XiError.InvalidConnection;
            }
        }

        public XiError GetLastError()
        {
            return _lastError;
        }

        public string GetSelectedNode()
        {
            return _selectedNode;
        }

        public string GetPath()
        {
            return _path;
        }

        public bool HasCancelled()
        {
            return _cancelled;
        }
    }
}
