namespace ElleLix.Visualization.WizardOptionsEditor
{
    using System.Windows.Forms;
    using ElleLix.Visualization.TreeViewControl;
    using ElleLix.Visualization.WizardOptions;

    /// <summary>
    /// The options tree of the wizard options editor: a <see cref="TreeViewBrowser"/> with the
    /// <see cref="aaWizardOptionTreeViewData"/> behind it and the undo manager of its changes.
    /// </summary>
    public class WizardOptionTreeControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardOptionTreeControl"/> class.
        /// </summary>
        public WizardOptionTreeControl()
        {
            this.TreeViewData = new aaWizardOptionTreeViewData();
            this.TreeViewBrowser = new TreeViewBrowser { Dock = DockStyle.Fill, TreeViewData = this.TreeViewData };
            this.WizardOptionUndoManager = new WizardOptionUndoManager(this.TreeViewData);
            this.Controls.Add(this.TreeViewBrowser);

            this.TreeViewData.SetUIContext(this);
            this.TreeViewData.BindTreeViewControl(this.TreeViewBrowser);
            this.TreeViewData.InitializeTreeBrowser();
            this.TreeViewData.InitializeContextMenu();
        }

        /// <summary>
        /// Gets the tree.
        /// </summary>
        public TreeViewBrowser TreeViewBrowser { get; private set; }

        /// <summary>
        /// Gets the data and operations behind the tree.
        /// </summary>
        public aaWizardOptionTreeViewData TreeViewData { get; private set; }

        /// <summary>
        /// Gets the undo manager of the tree's changes.
        /// </summary>
        public WizardOptionUndoManager WizardOptionUndoManager { get; private set; }

        /// <summary>
        /// Gets the options shown in the tree.
        /// </summary>
        public aaWizardOptionList WizardOptionList { get; private set; }

        /// <summary>
        /// Shows the options of a symbol in the tree.
        /// </summary>
        /// <param name="wizardOptionList">The options.</param>
        /// <param name="wizardExpressionList">The rules of the options.</param>
        public void LoadWizardOptions(aaWizardOptionList wizardOptionList, aaWizardExpressionList wizardExpressionList)
        {
            this.WizardOptionList = wizardOptionList;
            this.TreeViewData.PopulateOptionsView(wizardOptionList, wizardExpressionList);
            this.TreeViewData.UpdateToolBarStatus(false);
        }

        protected override void Dispose(bool disposing)
        {
            this.TreeViewData.Dispose(disposing);
            base.Dispose(disposing);
        }
    }
}
