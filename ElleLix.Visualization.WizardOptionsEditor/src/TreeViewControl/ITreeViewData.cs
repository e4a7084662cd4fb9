namespace ElleLix.Visualization.TreeViewControl
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The data and logic behind a <see cref="TreeViewBrowser"/>: the browser hands it the user's
    /// selection, label edits, context menu requests and drag and drop.
    /// </summary>
    public interface ITreeViewData
    {
        /// <summary>
        /// Gets the selected node(s), kept by the browser.
        /// </summary>
        List<TreeNode> SelectedNodes { get; }

        /// <summary>
        /// Updates the data after the selection changed to the node (null for none).
        /// </summary>
        /// <param name="currentSelectedNode">The selected node.</param>
        void UpdateCurrentSelectedNodeUIContents(TreeNode currentSelectedNode);

        /// <summary>
        /// Takes over the label the user typed.
        /// </summary>
        /// <param name="e">The label edit.</param>
        void OnAfterLabelEdit(NodeLabelEditEventArgs e);

        /// <summary>
        /// Shows the context menu at the location in tree coordinates.
        /// </summary>
        /// <param name="location">The location.</param>
        void ShowContextMenu(Point location);

        /// <summary>
        /// Tells whether the dragged node may be dropped on the target.
        /// </summary>
        /// <param name="dragNode">The dragged node.</param>
        /// <param name="targetNode">The node under the mouse.</param>
        /// <returns>The effect of the drop.</returns>
        DragDropEffects OnDragOver(TreeNode dragNode, TreeNode targetNode);

        /// <summary>
        /// Drops the dragged node on the target.
        /// </summary>
        /// <param name="dragNode">The dragged node.</param>
        /// <param name="targetNode">The node it is dropped on.</param>
        void OnDragDrop(TreeNode dragNode, TreeNode targetNode);
    }
}
