namespace ElleLix.Visualization.TreeViewControl
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ElleLix.Visualization.CommonUtilities;

    /// <summary>
    /// A tree view that keeps its current node and the node being label-edited, and hands the user's
    /// selection, label edits, right clicks and drag and drop to its <see cref="ITreeViewData"/>.
    /// </summary>
    public class TreeViewBrowser : TreeView
    {
        private TreeNode currentlySelectedNode;

        /// <summary>
        /// Gets or sets the data behind the tree.
        /// </summary>
        public ITreeViewData TreeViewData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the tree may not be changed.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the node whose label is being edited.
        /// </summary>
        public TreeNode LabelEditingNode { get; set; }

        /// <summary>
        /// Gets or sets the current node. Setting it selects the node and updates the data.
        /// </summary>
        public TreeNode CurrentlySelectedNode
        {
            get
            {
                return this.currentlySelectedNode;
            }

            set
            {
                this.SetCurrentNode(value);
                this.SelectedNode = value;
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);

            // A selection made through CurrentlySelectedNode has already been handed on.
            if (e.Node != this.currentlySelectedNode)
            {
                this.SetCurrentNode(e.Node);
            }
        }

        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnBeforeLabelEdit(e);
            this.LabelEditingNode = e.Node;
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            try
            {
                this.TreeViewData.OnAfterLabelEdit(e);
            }
            catch (ArgumentException exception)
            {
                // The option refused the name: the label keeps the old name.
                e.CancelEdit = true;
                DialogService.ShowMessage(exception.Message);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right)
            {
                this.CurrentlySelectedNode = this.GetNodeAt(e.Location);
                this.TreeViewData.ShowContextMenu(e.Location);
            }
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            this.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            drgevent.Effect = this.TreeViewData.OnDragOver(GetDraggedNode(drgevent), this.GetTargetNode(drgevent));
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            this.TreeViewData.OnDragDrop(GetDraggedNode(drgevent), this.GetTargetNode(drgevent));
        }

        private static TreeNode GetDraggedNode(DragEventArgs drgevent)
        {
            return drgevent.Data.GetData(typeof(TreeNode)) as TreeNode;
        }

        private TreeNode GetTargetNode(DragEventArgs drgevent)
        {
            return this.GetNodeAt(this.PointToClient(new Point(drgevent.X, drgevent.Y)));
        }

        private void SetCurrentNode(TreeNode node)
        {
            this.currentlySelectedNode = node;
            this.TreeViewData.SelectedNodes.Clear();
            if (node != null)
            {
                this.TreeViewData.SelectedNodes.Add(node);
            }

            this.TreeViewData.UpdateCurrentSelectedNodeUIContents(node);
        }
    }
}
