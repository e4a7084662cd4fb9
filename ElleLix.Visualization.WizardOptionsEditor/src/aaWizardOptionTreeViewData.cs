/*
 * Connects a tree browser control to a list of wizard options (top-level choice groups and
 * options, plus the choices inside groups). It keeps three structures in step: the TreeNode
 * hierarchy, the options' own Parent and ChildNodes links, and a table from hierarchical name to
 * TreeNode that nearly every method uses to find its node. Setup needs BindTreeViewControl first,
 * then InitializeTreeBrowser, which empties that table, then PopulateOptionsView, and SetUIContext
 * before any user edit. Menu clicks, label edits and drag and drop call the same name-based add,
 * delete, rename and move methods that the undo manager replays with fromUndoManager set, and only
 * the user path records undo steps. Option property changes come back through
 * Options_PropertyChanged, while toolbar flags, tooltips and the property-grid object follow the
 * current selection.
 */
namespace ElleLix.Visualization.WizardOptionsEditor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using ElleLix.Diagnostics;
    using ElleLix.Visualization.CommonUtilities;
    using ElleLix.Visualization.TreeViewControl;
    using ElleLix.Visualization.WizardOptions;

    /// <summary>
    /// Class implements WizardOption TreeView Control Data Interface.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "The object returned by this property (WizardOptionGridProperties) represents one of the properties of a component, and will be disposed when the grid is disposed.")]
    public class aaWizardOptionTreeViewData : ITreeViewData, INotifyPropertyChanged, IWizardOperations
    {
        #region Private Members

        #region Commonly used private members

        /// <summary>
        /// The browser control every tree operation acts on, set by BindTreeViewControl. Most
        /// methods dereference it without a check, so binding must happen before
        /// InitializeTreeBrowser, PopulateOptionsView or any add, delete, move, rename or menu
        /// call.
        /// </summary>
        private TreeViewBrowser treeViewControl;

        /// <summary>
        /// Owning control, set through SetUIContext. Its WizardOptionUndoManager receives every
        /// undo record a user-initiated change produces, and its WizardOptionList is the collection
        /// the move methods reorder for top-level entries.
        /// </summary>
        private WizardOptionTreeControl uiContext;

        /// <summary>
        /// Read by SelectionCount, OnRenameItem_Click and the hover handler; a rename from the menu
        /// only starts when it holds exactly one node.
        /// </summary>
        private List<TreeNode> selectedNodes = new List<TreeNode>();

        /// <summary>
        /// Top-level option collection handed over by PopulateOptionsView. New non-choice options
        /// are added here, top-level deletes remove from it, and GetNodeName searches it and each
        /// entry's children for names already in use.
        /// </summary>
        private aaWizardOptionList wizardOptionList;

        /// <summary>
        /// Emptied in Dispose.
        /// </summary>
        private Dictionary<string, aaWizardOption> wizardOptionTreeNodes = new Dictionary<string, aaWizardOption>();

        /// <summary>
        /// Expression manager that AddWizardOption attaches to each option it creates.
        /// </summary>
        private aaWizardExpressionList wizardExpressionList;

        /// <summary>
        /// Lookup from hierarchical name to TreeNode, for example "Group1" for a top-level entry
        /// and "Group1.Choice2" for a choice. Every add, delete, rename and drag must keep its keys
        /// matching the options' names, or later name-based calls find nothing. Keys use the
        /// Hashtable default comparer, which is case-sensitive.
        /// </summary>
        private Hashtable nodesList = new Hashtable();

        /// <summary>
        /// Starts enabled, like optionsButtonEnabled; the other four toolbar flags start disabled
        /// until EnableDisableIcons runs.
        /// </summary>
        private bool choiceGroupButtonEnabled = true;

        private bool optionsButtonEnabled = true;

        /// <summary>
        /// Property-grid object for the current selection, rebuilt on each selection change and
        /// cleared when nothing is selected.
        /// </summary>
        private WizardOptionGridProperties wizardOptionGridProperties;

        /// <summary>
        /// Menu shown when a node is selected. InitializeContextMenu fills it in the order New,
        /// Rename, Delete, and ShowContextMenu switches those entries by position 0, 1 and 2, so
        /// that order must be kept.
        /// </summary>
        private ContextMenu optionsBrowserContextMenu;

        /// <summary>
        /// Menu shown when nothing is selected; its New entry creates top-level choice groups and
        /// options.
        /// </summary>
        private ContextMenu contextMenu;

        private MenuItem newMenuItem;

        private MenuItem choiceItem;

        private MenuItem renameMenuItem;

        private MenuItem deleteMenuItem;

        private MenuItem newMenu;

        private MenuItem choiceGroupMenu;

        private MenuItem choiceMenu;

        /// <summary>
        /// Backing text for CommonToolTip; starts empty.
        /// </summary>
        private string toolTip = string.Empty;

        private bool moveDownButtonEnabled;

        private bool moveUpButtonEnabled;

        private bool choiceButtonEnabled;

        private bool deleteButtonEnabled;

        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="aaWizardOptionTreeViewData"/> class.
        /// </summary>
        public aaWizardOptionTreeViewData()
        {
        }

        #endregion

        #region Public Events
        /// <summary>
        /// Event handler to UIContext. This event will get fire when node are disabled\enabled.  
        /// </summary>
        public event EventHandler ToolTipChangedHandler;

        /// <summary>
        /// Event handler to UIContext. This event will get fire when node are disabled\enabled.  
        /// </summary>
        public event EventHandler StatusChangeHandler;
        #endregion

        #region Properties Implementation of ITreeViewData Interface
        /// <summary>
        /// Gets a value indicating whether MoveDown Button is enabled.
        /// </summary>
        public bool IsMoveDownButtonEnable
        {
            get
            {
                return this.moveDownButtonEnabled;
            }

            // The setter only stores a changed value and raises nothing, so code that changes the
            // flags raises ToolBarStatusChange itself, as UpdateCurrentSelectedNodeUIContents and
            // UpdateToolBarStatus do.
            set
            {
                if (value != this.moveDownButtonEnabled)
                {
                    this.moveDownButtonEnabled = value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether MoveUp button is enabled.
        /// </summary>
        public bool IsMoveUpButtonEnable
        {
            get
            {
                return this.moveUpButtonEnabled;
            }

            set
            {
                if (value != this.moveUpButtonEnabled)
                {
                    this.moveUpButtonEnabled = value;
                }
            }
        }

        /// <summary>
        /// Sets the UIContext.
        /// </summary>
        /// <param name="asscociatedUIContext">UIContext.</param>
        public void SetUIContext(WizardOptionTreeControl asscociatedUIContext)
        {
            // Must be set before any user-initiated add, delete, rename, move or drag, because
            // each of those records its undo step through this context.
            this.uiContext = asscociatedUIContext;
        }

        /// <summary>
        /// Gets a value indicating whether choice button is enabled.
        /// </summary>
        public bool IsChoiceButtonEnable
        {
            get
            {
                return this.choiceButtonEnabled;
            }

            set
            {
                // Like the other toolbar flags, an equal value is ignored and no notification
                // follows.
                if (value != this.choiceButtonEnabled)
                {
                    this.choiceButtonEnabled = value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether choice group button is enabled.
        /// </summary>
        public bool IsChoiceGroupButtonEnable
        {
            get
            {
                return this.choiceGroupButtonEnabled;
            }

            set
            {
                if (value != this.choiceGroupButtonEnabled)
                {
                    this.choiceGroupButtonEnabled = value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether options button is enabled.
        /// </summary>
        public bool IsOptionsButtonEnable
        {
            get
            {
                return this.optionsButtonEnabled;
            }

            set
            {
                if (value != this.optionsButtonEnabled)
                {
                    this.optionsButtonEnabled = value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether delete button is enabled.
        /// </summary>
        public bool IsDeleteButtonEnable
        {
            get
            {
                return this.deleteButtonEnabled;
            }

            set
            {
                if (value != this.deleteButtonEnabled)
                {
                    this.deleteButtonEnabled = value;
                }
            }
        }
        #endregion

        #region Common Tooltip Implementation of TreeControlEditor Interface

        /// <summary>
        /// This Event will Notify the Options Tree browser that the items
        /// have been modified in the tree view control.
        /// </summary>
        /// <exclude/>
        public event EventHandler TreeViewItemChange;

        /// <summary>
        /// This Event will Notify the Options Tree browser that the toolbar status has 
        /// been modified in the tree view.
        /// </summary>
        /// <exclude/>
        public event EventHandler ToolBarStatusChange;

        /// <summary>
        /// Gets or sets ToolTip in to order to enable the tree browser to display current tooltip of selected node.
        /// This ensures help for the end user.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string CommonToolTip
        {
            get
            {
                return this.toolTip;
            }

            set
            {
                // Every assignment notifies, even one that repeats the current text: the tooltip
                // listener receives the new text inside WizardToolTipEventArgs, then
                // PropertyChanged fires with the property name taken from resources.
                this.toolTip = value;
                if (this.ToolTipChangedHandler != null)
                {
                    WizardToolTipEventArgs context = new WizardToolTipEventArgs(this.toolTip);

                    this.ToolTipChangedHandler(this, context);
                }

                this.OnPropertyChanged(Properties.Resources.CommonToolTip);
            }
        }
        #endregion

        #region Selection Related Implementaion of TreeControlEditor Interface
        /// <summary>
        /// The selected node(s)
        /// </summary>
        public List<TreeNode> SelectedNodes
        {
            // The list itself is returned, so callers see and can change the same instance that
            // SelectionCount counts.
            get { return this.selectedNodes; }
        }

        /// <summary>
        /// Number of selections currently in the view.
        /// </summary>
        public int SelectionCount
        {
            get { return this.selectedNodes.Count; }
        }
        #endregion

        /// <summary>
        /// Gets the wizardOptionGridProperties in to order to enable\disable the options browser context menus.
        /// </summary>
        public WizardOptionGridProperties WizardOptionGridProperties
        {
            get
            {
                return this.wizardOptionGridProperties;
            }
        }

        #region Context menu clicks
        /// <summary>
        /// This function will handle click event of 'Choice Group' menu item under 'New' context menu.
        /// </summary>
        /// <param name="sender">Event originator object.</param>
        /// <param name="e">Event argument.</param>
        [ExcludeFromCodeCoverage]
        private void OnChoiceGroupMenu_Click(
                                  object sender,
                                  EventArgs e)
        {
            // New choice groups become top-level nodes; the selected node's hierarchical name is
            // passed along but only a Choice uses it to find a parent. The resource text is a base
            // name that GetNodeName numbers.
            this.AddWizardOption(
                                      NodeType.ChoiceGroup,
                                      Properties.Resources.ChoiceGroup);
        }

        /// <summary>
        /// This function will handle click event of 'Option' menu item under 'New' context menu.
        /// </summary>
        /// <param name="sender">Event originator object.</param> 
        /// <param name="e">Event argument.</param>
        [ExcludeFromCodeCoverage]
        private void OnOptionMenu_Click(
                                 object sender,
                                 EventArgs e)
        {
            // New options are also created at top level, after the existing top-level nodes.
            this.AddWizardOption(
                                      NodeType.Option,
                                      Properties.Resources.Option);
        }

        /// <summary>
        /// This function will handle click event of 'Choice' menu item under 'New' context menu.
        /// </summary>
        /// <param name="sender">Event originator object.</param>
        /// <param name="e">Event argument.</param>
        [ExcludeFromCodeCoverage]
        private void OnChoiceItem_Click(
                                 object sender,
                                 EventArgs e)
        {
            // A new choice finds its group through the current selection; this handler is reached
            // from the New submenu, which ShowContextMenu only shows while a choice group is
            // selected.
            this.AddWizardOption(
                                      NodeType.Choice,
                                      Properties.Resources.Choice);
        }
        #endregion

        /// <summary>
        /// This method will bind the tree view control into the ui context.
        /// </summary>
        /// <param name="treeView">Instance of tree view control.</param>
        public void BindTreeViewControl(
                                     TreeView treeView)
        {
            // A control that is not a TreeViewBrowser leaves the field null, and the subscription
            // on the next line then throws NullReferenceException.
            this.treeViewControl = treeView as TreeViewBrowser;
            // Hovering over the tree raises StatusChangeHandler through
            // TreeViewControl_MouseHover.
            this.treeViewControl.MouseHover += this.TreeViewControl_MouseHover;
        }

        /// <summary>
        /// This function will initialize the options tree browser. 
        /// </summary>
        public void InitializeTreeBrowser()
        {
            // Selection stays visible when focus leaves, labels can be edited in place, which
            // leads to OnAfterLabelEdit, and drops are accepted so OnDragOver and OnDragDrop can
            // run.
            this.treeViewControl.HideSelection = false;
            this.treeViewControl.LabelEdit = true;
            this.treeViewControl.AllowDrop = true;
            // Replacing the table discards every registered name, so this must run before
            // PopulateOptionsView; running it afterwards leaves all name lookups empty.
            this.nodesList = new Hashtable();
            string key = Properties.Resources.ChoiceGroup;
            // Images get positions in the order they are added: 0 collapsed group, 1 option, 2
            // choice, and 3 expanded group under key "ChoiceGroupOpen". GetImageIndex returns
            // these positions, so reordering the adds changes every node's icon.
            this.treeViewControl.ImageList = new ImageList();
            Image iconImage = aaWizardOptionEditorResource.GetImageResource("GroupCollapsed.ico");
            this.treeViewControl.ImageList.Images.Add(key, iconImage);
            key = Properties.Resources.Option;
            iconImage = aaWizardOptionEditorResource.GetImageResource("TreeOption.ico");
            this.treeViewControl.ImageList.Images.Add(key, iconImage);
            key = Properties.Resources.Choice;
            iconImage = aaWizardOptionEditorResource.GetImageResource("TreeChoice.ico");
            this.treeViewControl.ImageList.Images.Add(key, iconImage);
            // Each node sets its own ImageIndex when AddNode or PopulateOptionsView creates it.
            this.treeViewControl.ImageIndex = -1;
            key = "ChoiceGroupOpen";
            iconImage = aaWizardOptionEditorResource.GetImageResource("GroupExpanded.ico");
            this.treeViewControl.ImageList.Images.Add(key, iconImage);
        }

        /// <summary>
        /// This function adds new Wizard option.
        /// </summary>        
        /// <param name="nodeType">Option type.</param>     
        /// <param name="name">New Option Name.</param>
        /// <returns>Returns `true` if wizard otion is added properly or returns `false` when exception is occures.</returns>
        public bool AddWizardOption(
                                NodeType nodeType,
                                string name)
        {
            // The selected node supplies the context for the new option: its hierarchical name is
            // passed on so that a new Choice can find its group. With "Group1.Choice2" selected,
            // the overload below takes "Group1" as the parent; with nothing selected the name
            // stays empty.
            TreeNode currentNode = this.treeViewControl.CurrentlySelectedNode;
            string hierarchicalName = string.Empty;
            if (currentNode != null)
            {
                aaWizardOption currentAAWizardOption = currentNode.Tag as aaWizardOption;
                if (currentAAWizardOption != null)
                {
                    hierarchicalName = currentAAWizardOption.HierarchicalName;
                }
            }

            // Only the base name is filled in here; the overload below numbers it and copies the
            // option's resulting values back into this object for the undo record.
            aaWizardOptionPropertyData propData = new aaWizardOptionPropertyData();
            propData.WizardOptionName = name;
            return this.AddWizardOption(nodeType, propData, hierarchicalName, false);
        }

        /// <summary>
        /// Copies an option's current state into property data so the undo manager can recreate it:
        /// description, name, defaults, expression, layers, id and the given node index. When
        /// either argument is null nothing is copied.
        /// </summary>
        private static void PrepareWizardOptionPropertyData(aaWizardOptionPropertyData propData, aaWizardOption wizardOption, int nodeIndex)
        {
            if (wizardOption != null && propData != null)
            {
                // UndoRedoManager for added node related data to be stored for undo action
                propData.WizardDescription = wizardOption.WizardDescription;
                propData.WizardOptionName = wizardOption.Name;
                propData.DefaultValue = wizardOption.DefaultValueForOption;
                propData.WizardExpressionString = wizardOption.WizardExpressionString;
                propData.DefaultValueForChoiceGroupSet = wizardOption.DefaultValueForChoiceGroupSet;
                propData.AssociatedLayers = wizardOption.AssociatedLayers;
                propData.WizardOptionId = wizardOption.OptionId;
                propData.WizardOptionNodeIndex = nodeIndex;
                // The parent's selected choice is copied only when there is a parent; for an
                // option without one, SelectedChoiceID keeps whatever the data already held.
                aaWizardOption parentWizardOption = wizardOption.Parent;
                if (parentWizardOption != null)
                {
                    propData.SelectedChoiceID = parentWizardOption.SelectedChoiceId;
                }
            }
        }

        /// <summary>
        /// Applies stored property data to an option, the reverse of
        /// PrepareWizardOptionPropertyData. Expression, name, description and option default are
        /// assigned while SuspendPropertyChangeEvents is set; the flag is cleared before the
        /// choice-group default flag and layers are assigned. Returns false only when either
        /// argument is null, and callers in this class ignore the result.
        /// </summary>
        private static bool CopyWizardOptionPropertyData(aaWizardOption target,
                                                          aaWizardOptionPropertyData source)
        {
            if (target != null && source != null)
            {
                target.SuspendPropertyChangeEvents = true;
                target.WizardExpressionString = source.WizardExpressionString;
                target.Name = source.WizardOptionName;
                target.WizardDescription = source.WizardDescription;
                target.DefaultValueForOption = source.DefaultValue;
                target.SuspendPropertyChangeEvents = false;
                target.DefaultValueForChoiceGroupSet = source.DefaultValueForChoiceGroupSet;
                target.AssociatedLayers = source.AssociatedLayers;
                // The parent's selected choice is restored only if Parent is already set, so
                // callers must assign Parent first; AddWizardOption does so for choices before
                // calling here.
                aaWizardOption parentWizardOption = target.Parent;
                if (parentWizardOption != null)
                {
                    parentWizardOption.SelectedChoiceId = source.SelectedChoiceID;
                }

                // A choice whose data marks it as its group's default is made that group's
                // DefaultValueForChoiceGroup, with the group's events suspended during the
                // assignment.
                if ((target.Type == NodeType.Choice) && (target.DefaultValueForChoiceGroupSet))
                {
                    // Find the parent choice group of the target option
                    // and set the target as its default selected choice
                    aaWizardOption parent = target.Parent;
                    if ((parent != null) && (parent.Type == NodeType.ChoiceGroup))
                    {
                        parent.SuspendPropertyChangeEvents = true;
                        parent.DefaultValueForChoiceGroup = target;
                        parent.SuspendPropertyChangeEvents = false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds a name-to-node entry unless the name is already present. A duplicate leaves the
        /// first node registered and returns false, and callers here ignore the result.
        /// </summary>
        private bool AddToNodesList(string hierarchicalName, TreeNode treeNode)
        {
            if (this.nodesList != null && !this.nodesList.ContainsKey(hierarchicalName))
            {
                this.nodesList.Add(hierarchicalName, treeNode);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes an entry if present; a missing name is not an error and simply returns false.
        /// </summary>
        private bool RemoveFronNodesList(string hierarchicalName)
        {
            if (this.nodesList != null && this.nodesList.ContainsKey(hierarchicalName))
            {
                this.nodesList.Remove(hierarchicalName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// This function will add a new wizard option with details available in argument of `WizardOptionPropertyData`.
        /// </summary>        
        /// <param name="nodeType">Node type.</param>
        /// <param name="wizardOptionData">Wizard Option.</param>
        /// <param name="hierarchicalName">Hierarchical Name.</param>
        /// <param name="fromUndoManager">Boolean holds, this function is called from undo/redo manager.</param>
        /// <returns>Returns `true` unless found new wizard option is not valid.</returns>
        public bool AddWizardOption(
                                NodeType nodeType,
                                aaWizardOptionPropertyData wizardOptionData,
                                string hierarchicalName,
                                bool fromUndoManager)
        {
            // A null data object adds nothing and returns false; otherwise the method returns
            // true.
            if (wizardOptionData != null)
            {
                TreeNode selectedTreeNode = null;
                string name = string.Empty;

                string wizardOptionName = wizardOptionData.WizardOptionName;
                // The trace message is formatted from resources with the base name and the node
                // type.
                Logger.LogTrace(string.Format(
                                    CultureInfo.CurrentCulture,
                                    Properties.Resources.AddingNode,
                                    wizardOptionName,
                                    nodeType.ToString()));

                aaWizardOption newWizardOption = null;
                // An undo replay rebuilds the option with its recorded OptionId, so the recreated
                // option carries the same id it had before; a fresh add lets the constructor
                // assign one.
                if (fromUndoManager)
                {
                    newWizardOption = new aaWizardOption(
                                                         this.wizardOptionList,
                                                         wizardOptionData.WizardOptionId);
                }
                else
                {
                    newWizardOption = new aaWizardOption(
                                                    this.wizardOptionList);
                }

                // The expression manager is attached before any property is copied onto the
                // option.
                newWizardOption.WizardExpressionManager = this.wizardExpressionList;

                ////New Node creation from outside. 
                ////Discover the appropriate name(name with increased count)            
                name = wizardOptionName;
                // Only fresh adds are numbered; a replay keeps the recorded name. With base
                // "Option" and "Option1" in use, the name becomes "Option2".
                if (!fromUndoManager)
                {
                    name = this.GetNodeName(wizardOptionName);
                }

                // The three lists form the undo record in parallel: entry i of each describes the
                // same option.
                ArrayList wizardOptionDataArray = new ArrayList();
                ArrayList hierarchicalNames = new ArrayList();
                ArrayList nodeTypes = new ArrayList();

                newWizardOption.Type = nodeType;
                // A choice needs a non-empty context name to reach its group; a choice without one
                // falls to the else branch and is added like a top-level entry.
                if (((newWizardOption.Type == NodeType.Choice) && (!string.IsNullOrEmpty(hierarchicalName))))
                {
                    // Only the first dotted segment is used, so a selected group "Group1" and a
                    // selected choice "Group1.Choice2" both resolve to the group "Group1".
                    string[] splitNames = hierarchicalName.Split('.');
                    if (splitNames != null && splitNames.Length != 0)
                    {
                        selectedTreeNode = this.GetTreeNodeFromHierarchicalName(splitNames[0]);
                    }

                    if (selectedTreeNode != null)
                    {
                        aaWizardOption parentWizardOption = selectedTreeNode.Tag as aaWizardOption;
                        if (parentWizardOption != null)
                        {
                            // Parent is set before the name and property copy so that
                            // CopyWizardOptionPropertyData can restore the parent's selected
                            // choice and default, and so AddNode can find the parent's tree node
                            // through the parent's hierarchical name.
                            newWizardOption.Parent = parentWizardOption;
                            newWizardOption.Name = name;
                            // The final name is written back so the undo record holds the name
                            // actually used.
                            wizardOptionData.WizardOptionName = newWizardOption.Name;
                            CopyWizardOptionPropertyData(newWizardOption, wizardOptionData);
                            // Refreshes the data from the option just built while keeping the
                            // caller's node index, so a later undo can put the option back at the
                            // same position.
                            PrepareWizardOptionPropertyData(wizardOptionData, newWizardOption, wizardOptionData.WizardOptionNodeIndex);
                            this.AddNode(nodeType, newWizardOption, wizardOptionData.WizardOptionNodeIndex);
                            if (parentWizardOption.ChildNodes == null)
                            {
                                parentWizardOption.ChildNodes = new List<aaWizardOption>();
                            }

                            // A negative index appends and any other index inserts at that
                            // position, matching where AddNode put the tree node so the tree and
                            // ChildNodes keep the same order.
                            if (wizardOptionData.WizardOptionNodeIndex < 0)
                            {
                                parentWizardOption.ChildNodes.Add(newWizardOption);
                            }
                            else
                            {
                                parentWizardOption.ChildNodes.Insert(wizardOptionData.WizardOptionNodeIndex, newWizardOption);
                            }
                        }
                    }
                }
                else
                {
                    newWizardOption.Name = name;
                    wizardOptionData.WizardOptionName = newWizardOption.Name;
                    CopyWizardOptionPropertyData(newWizardOption, wizardOptionData);
                    PrepareWizardOptionPropertyData(wizardOptionData, newWizardOption, wizardOptionData.WizardOptionNodeIndex);
                    this.AddNode(nodeType, newWizardOption, wizardOptionData.WizardOptionNodeIndex);
                    // Appended after AddNode has placed the tree node; the block below moves the
                    // entry when a position was recorded.
                    this.wizardOptionList.Add(newWizardOption);
                    // The node went back to its index (undo of a delete): the option takes the same place in the list.
                    if (wizardOptionData.WizardOptionNodeIndex >= 0)
                    {
                        // The just-appended entry is moved from the end to the recorded position:
                        // with [A, B] and index 1, [A, B, X] becomes [A, X, B], matching the tree.
                        this.wizardOptionList.RemoveAt(this.wizardOptionList.Count - 1);
                        this.wizardOptionList.Insert(wizardOptionData.WizardOptionNodeIndex, newWizardOption);
                    }
                }

                if (newWizardOption != null)
                {
                    wizardOptionDataArray.Add(wizardOptionData);
                    hierarchicalNames.Add(newWizardOption.HierarchicalName);
                    nodeTypes.Add(newWizardOption.Type);

                    // Listeners on the option manager are told an option was created, with a flag
                    // saying whether this is an undo replay.
                    newWizardOption.WizardOptionManager.OnOptionChange(newWizardOption, new WizardOptions.WizardOptionEventArgs(
                                                                                        fromUndoManager,
                                                                                        newWizardOption.Name,
                                                                                        WizardOptionCommon.OptionNameState.CreatedWizardOption,
                                                                                        true));
                }

                // A user-initiated add records one undo step and then opens the new node's label
                // for editing; AddNode has just made the new node the current selection, so the
                // edit starts on it.
                if (!fromUndoManager)
                {
                    // The step name is a fixed prefix plus the node type, for example
                    // "Undo.AddChoice".
                    this.uiContext.WizardOptionUndoManager.AddWizardOperationToUndoRedo(
                                                                       "Undo.Add" + newWizardOption.Type.ToString(),
                                                                       wizardOptionDataArray,
                                                                       hierarchicalNames,
                                                                       nodeTypes,
                                                                       WizardOpertaionType.AddWizardOption);

                    // UndoRedoManager to store label change for "Add WizardOption" process.
                    this.treeViewControl.LabelEditingNode = this.treeViewControl.CurrentlySelectedNode;
                    this.treeViewControl.LabelEditingNode.BeginEdit();
                }

                return true;
            }

            return false;
        }
        #region ContextMenu Initialization and handling
        /// <summary>
        /// This function will setup the Context menu for the current Options browser.
        /// </summary>
        public void InitializeContextMenu()
        {
            // Creating Context menu for Options browser
            this.optionsBrowserContextMenu = new ContextMenu();
            // Rename and Delete get click handlers; New only opens a submenu whose single item
            // creates a choice inside the selected group.
            this.newMenuItem = new MenuItem(Properties.Resources.New);
            this.newMenuItem.Enabled = true;
            this.renameMenuItem = new MenuItem(Properties.Resources.Rename, this.OnRenameItem_Click);
            this.renameMenuItem.Enabled = true;
            this.deleteMenuItem = new MenuItem(Properties.Resources.Delete, this.OnDeleteItem_Click);
            this.deleteMenuItem.Enabled = true;

            // Items are added in the order New, Rename, Delete; ShowContextMenu depends on these
            // positions.
            this.optionsBrowserContextMenu.MenuItems.Add(this.newMenuItem);
            this.optionsBrowserContextMenu.MenuItems.Add(this.renameMenuItem);
            this.optionsBrowserContextMenu.MenuItems.Add(this.deleteMenuItem);
            this.newMenuItem.MenuItems.Add(Properties.Resources.Choice, new EventHandler(this.OnChoiceItem_Click));

            // Second menu, used when nothing is selected, for creating top-level entries.
            this.contextMenu = new ContextMenu();
            this.newMenu = new MenuItem(Properties.Resources.New);
            this.newMenu.Enabled = true;

            this.contextMenu.MenuItems.Add(this.newMenu);
            // The submenu offers a choice group and an option, each created through
            // AddWizardOption with its resource base name.
            this.newMenu.MenuItems.Add(Properties.Resources.Choice_Group, new EventHandler(this.OnChoiceGroupMenu_Click));
            this.newMenu.MenuItems.Add(Properties.Resources.Option, new EventHandler(this.OnOptionMenu_Click));
        }

        /// <summary>
        /// This function will handle click event of 'Rename' menu item context menu.
        /// </summary>
        /// <param name="sender">Event originator object.</param>
        /// <param name="e">Event argument.</param>
        private void OnRenameItem_Click(
                                 object sender,
                                 EventArgs e)
        {
            // Rename only starts for a single selection and uses the same label-edit path as a
            // fresh add, which ends in OnAfterLabelEdit and from there in Options_PropertyChanged.
            if (this.SelectionCount == 1)
            {
                this.treeViewControl.LabelEditingNode = this.treeViewControl.CurrentlySelectedNode;
                this.treeViewControl.LabelEditingNode.BeginEdit();
            }
        }

        /// <summary>
        /// This function will handle click event of 'Delete' menu item context menu.
        /// </summary>
        /// <param name="sender">Event originator object.</param>
        /// <param name="e">Event argument.</param>
        private void OnDeleteItem_Click(
                                 object sender,
                                 EventArgs e)
        {
            // Deleting goes through DeleteNode, which prepares the undo data and raises
            // TreeViewItemChange.
            this.DeleteNode(this.treeViewControl.CurrentlySelectedNode);
        }

        /// <summary>
        /// This function will dispose all unmanaged resources. 
        /// </summary>
        /// <param name="disposing"><see langword="true"/> to release both managed and unmanaged resources;
        /// <see langword="false"/> to release only unmanaged resources</param>
        /// <exclude/>
        public void Dispose(
                                  bool disposing)
        {
            // Only the managed path does any work; with false nothing is released. Menu items are
            // disposed through their fields, then the remaining items of the selection menu, then
            // the menus themselves.
            if (disposing)
            {
                if (this.newMenuItem != null)
                {
                    this.newMenuItem.Dispose();
                }

                if (this.renameMenuItem != null)
                {
                    this.renameMenuItem.Dispose();
                }

                if (this.deleteMenuItem != null)
                {
                    this.deleteMenuItem.Dispose();
                }

                if (this.choiceGroupMenu != null)
                {
                    this.choiceGroupMenu.Dispose();
                }

                if (this.choiceMenu != null)
                {
                    this.choiceMenu.Dispose();
                }

                if (this.newMenu != null)
                {
                    this.newMenu.Dispose();
                }

                if (this.contextMenu != null)
                {
                    this.contextMenu.Dispose();
                }

                if (this.choiceItem != null)
                {
                    this.choiceItem.Dispose();
                }

                if (this.choiceGroupMenu != null)
                {
                    this.choiceGroupMenu.Dispose();
                }

                if (this.choiceMenu != null)
                {
                    this.choiceMenu.Dispose();
                }

                if (this.optionsBrowserContextMenu != null)
                {
                    foreach (MenuItem menuItem in this.optionsBrowserContextMenu.MenuItems)
                    {
                        menuItem.Dispose();
                    }

                    this.optionsBrowserContextMenu.Dispose();
                }

                // The option-node map is emptied last, after the menus.
                this.wizardOptionTreeNodes.Clear();
            }
        }

        /// <summary>
        /// This function will show the context menu at the currently selected node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void ShowContextMenu()
        {
            // Opens the menu just inside the selected node, 10 pixels right of and 5 below its
            // top-left corner: a node at (40, 60) gives (50, 65). Nothing opens when no node is
            // selected.
            if (this.treeViewControl.CurrentlySelectedNode != null)
            {
                this.ShowContextMenu(
                                   new Point(
                                                 this.treeViewControl.CurrentlySelectedNode.Bounds.X + 10,
                                                 this.treeViewControl.CurrentlySelectedNode.Bounds.Y + 5));
            }
        }

        /// <summary>
        /// This function will show the context menu at the given location.
        /// </summary>
        /// <param name="location">Location on screen.</param>
        /// <exclude/>
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public void ShowContextMenu(Point location)
        {
            // A read-only browser never shows either menu.
            if (this.treeViewControl.ReadOnly)
            {
                return;
            }

            if (this.treeViewControl.CurrentlySelectedNode != null)
            {
                // Entries are switched by position: 0 is New, 1 Rename, 2 Delete. New is shown
                // only for a choice group, because its single item creates a choice inside that
                // group; Rename and Delete are shown for every selected node.
                if ((this.treeViewControl.CurrentlySelectedNode.Tag as aaWizardOption).Type != NodeType.ChoiceGroup)
                {
                    this.optionsBrowserContextMenu.MenuItems[0].Visible = false;
                    this.optionsBrowserContextMenu.MenuItems[1].Visible = true;
                    this.optionsBrowserContextMenu.MenuItems[2].Visible = true;
                }
                else
                {
                    this.optionsBrowserContextMenu.MenuItems[0].Visible = true;
                    this.optionsBrowserContextMenu.MenuItems[1].Visible = true;
                    this.optionsBrowserContextMenu.MenuItems[2].Visible = true;
                }

                // Menus are shown relative to the tree control, so the location is in the
                // control's client coordinates.
                this.optionsBrowserContextMenu.Show(this.treeViewControl, location);

                return;
            }

            // With no selection the top-level New menu appears instead.
            this.contextMenu.Show(this.treeViewControl, location);
        }
        #endregion

        #region Options Tree Browser Events

        /// <summary>
        /// Name-change values arrive as one string of the form name*hierarchicalName; this returns
        /// the second star-separated part, so "Choice2*Group1.Choice2" gives "Group1.Choice2". A
        /// value without a star gives an empty string.
        /// </summary>
        private static string GetHierarchicalNameFromPropertyCahngedEventArgs(object args)
        {
            string[] tokens = (args as string).Split('*');
            if (tokens.Length > 1)
            {
                return tokens[1];
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the first star-separated part, so "Choice2*Group1.Choice2" gives "Choice2"; a
        /// value without a star gives an empty string rather than the whole value.
        /// </summary>
        private static string GetNameFromPropertyChangedEventArgs(object args)
        {
            string[] tokens = (args as string).Split('*');
            if (tokens.Length > 1)
            {
                return tokens[0];
            }

            return string.Empty;
        }

        /// <summary>
        /// This is Event Handler for options property grid entries.
        /// </summary>
        /// <param name="sender">Sender event for property `Object`.</param>
        /// <param name="e">Event argument `Args`.</param>
        private void Options_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Handles PropertyChanged from each option that UpdateCurrentSelectedNodeUIContents
            // subscribed. The property name is forwarded to this object's listeners, then mapped
            // to an undo step name and operation type; a property outside the five handled names
            // is forwarded but records nothing.
            WizardOptionPropertyChangedEventArgs args = (WizardOptionPropertyChangedEventArgs)e;

            if (args != null)
            {
                this.OnPropertyChanged(args.PropertyName);

                aaWizardOption optionSender = sender as aaWizardOption;
                string undoRedoActionName = string.Empty;
                string propertyName = args.PropertyName;
                WizardOpertaionType type = WizardOpertaionType.NoOperation;

                if (optionSender != null && propertyName != null)
                {
                    switch (propertyName)
                    {
                        case "Name":
                            undoRedoActionName = "Undo.WizardOptionRename";
                            type = WizardOpertaionType.RenameWizardOption;

                            // The text and key of the currently selected node are set from the
                            // option's new name; the node is not looked up by name here.
                            this.treeViewControl.CurrentlySelectedNode.Text = this.treeViewControl.CurrentlySelectedNode.Name = optionSender.Name;
                            string strNewHierarchicalName = string.Empty;
                            string strOldHierarchicalName = string.Empty;
                            // Both hierarchical names are read from the star-separated event
                            // values rather than from the option itself.
                            strNewHierarchicalName = GetHierarchicalNameFromPropertyCahngedEventArgs(args.NewValue);
                            strOldHierarchicalName = GetHierarchicalNameFromPropertyCahngedEventArgs(args.OldValue);
                            // An option without children has one lookup entry, which is moved
                            // between the two names; an option with children has its own entry and
                            // each child's entry rewritten in the loop below.
                            if (!optionSender.HasChildNodes)
                            {
                                this.RemoveFronNodesList(strNewHierarchicalName);
                                this.AddToNodesList(strOldHierarchicalName, this.treeViewControl.CurrentlySelectedNode);
                            }
                            else
                            {
                                // Get Parent name
                                string newParentName = strNewHierarchicalName.Split('.')[0];
                                // Only the first dotted segment of each name is used as the group
                                // part.
                                string oldParentName = strOldHierarchicalName.Split('.')[0];

                                string[] keyArray;
                                if (this.nodesList != null && this.nodesList.Count > 0)
                                {
                                    // Keys are copied to an array first because entries are
                                    // removed and added inside the loop, and changing a Hashtable
                                    // while enumerating its Keys throws InvalidOperationException.
                                    keyArray = new string[this.nodesList.Count];
                                    this.nodesList.Keys.CopyTo(keyArray, 0);

                                    foreach (string key in keyArray)
                                    {
                                        // The test matches the group name exactly or followed by a
                                        // dot, so "Group1" matches "Group1" and "Group1.Choice2"
                                        // but not "Group10". The part after the group is kept:
                                        // with newParentName "Group1" and oldParentName "Colors",
                                        // key "Group1.Choice2" becomes "Colors.Choice2".
                                        if ((!string.IsNullOrEmpty(newParentName)) && (key == newParentName || key.StartsWith(newParentName + ".", StringComparison.Ordinal)))
                                        {
                                            TreeNode treeNode = this.GetTreeNodeFromHierarchicalName(key);

                                            if (treeNode != null)
                                            {
                                                this.RemoveFronNodesList(key);
                                                string newKey = oldParentName + key.Substring(newParentName.Length);
                                                this.AddToNodesList(newKey, treeNode);
                                            }
                                        }
                                    }
                                }
                            }

                            // The tree listeners are told after the lookup table has been rekeyed.
                            this.OnTreeViewItemChange();
                            break;

                        // Other handled properties only choose the step name, with the node type
                        // appended where the step depends on it, for example
                        // "Undo.WizardDescriptionOption".
                        case "WizardDescription":
                            undoRedoActionName = "Undo.WizardDescription" + optionSender.Type.ToString();
                            type = WizardOpertaionType.ModifyWizardDescription;
                            break;
                        case "WizardExpressionString":
                            undoRedoActionName = "Undo.WizardExpressionString" + optionSender.Type.ToString();
                            type = WizardOpertaionType.ModifyWizardExpressionString;
                            break;
                        case "DefaultValueForOption":
                            undoRedoActionName = "Undo.DefaultValueForOption";
                            type = WizardOpertaionType.ModifyDefaultValueForWizardOption;
                            break;
                        case "DefaultValueForChoiceGroup":
                            undoRedoActionName = "Undo.DefaultValueForChoiceGroup";
                            type = WizardOpertaionType.ModifyDefaultValueForWizardChoice;
                            break;
                    }
                }

                // A record is made only for a handled property whose old value arrived as a
                // string; the recorded name and hierarchical name are taken from that old value.
                if (optionSender != null && !string.IsNullOrEmpty(undoRedoActionName) && args.OldValue is string)
                {
                    string name = GetNameFromPropertyChangedEventArgs(args.OldValue);
                    string hierarchicalName = GetHierarchicalNameFromPropertyCahngedEventArgs(args.OldValue);
                    // Other steps record one hierarchical name; a rename records the old and the
                    // new one, and its step name gets the node type appended, such as
                    // "Undo.WizardOptionRenameChoice".
                    if (type != WizardOpertaionType.RenameWizardOption)
                    {
                        this.uiContext.WizardOptionUndoManager.AddWizardOperationToUndoRedo(
                                                  undoRedoActionName,
                                                  name,
                                                  hierarchicalName,
                                                  optionSender.Type,
                                                  type);
                    }
                    else
                    {
                        string newHierarchicalName = GetHierarchicalNameFromPropertyCahngedEventArgs(args.NewValue);
                        this.uiContext.WizardOptionUndoManager.AddWizardOperationToUndoRedo(
                                                  undoRedoActionName + optionSender.Type.ToString(),
                                                  name,
                                                  hierarchicalName,
                                                  newHierarchicalName,
                                                  optionSender.Type,
                                                  type);
                    }
                }
            }
        }

        /// <summary>
        /// This function will fire the delegate to notify that the item in the treeview are changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void OnTreeViewItemChange()
        {
            // Most structural changes in this class end by calling this, so listeners can refresh
            // after adds, deletes, renames and moves.
            if (this.TreeViewItemChange != null)
            {
                this.TreeViewItemChange(this, EventArgs.Empty);
            }
        }
        #endregion

        #region DragDrop Events


        /// <summary>
        /// This function will copy dragged nodes to the droppable nodes.
        /// </summary>
        /// <param name="sourceItem">Dragged node.</param>
        /// <param name="destItem">Droppable node.</param>
        [ExcludeFromCodeCoverage]
        private void DragDropWithinChoiceGroup(
                                          TreeNode sourceItem,
                                          TreeNode destItem)
        {
            // Reorders a choice inside its own group. The same source and destination positions
            // are applied to the tree nodes and to the parent option's ChildNodes, so both lists
            // must already be in the same order. With [A, B, C], dragging A onto C removes
            // position 0 to leave [B, C] and inserts at 2 to give [B, C, A].
            int sourceItemIndex = -1;
            int destItemIndex = -1;
            TreeNode parentItem = sourceItem.Parent;

            // A top-level node has no group to reorder within.
            if (parentItem == null)
            {
                return;
            }

            sourceItemIndex = parentItem.Nodes.IndexOf(sourceItem);
            destItemIndex = parentItem.Nodes.IndexOf(destItem);
            // If either node is not a child of the source's parent, nothing moves.
            if ((sourceItemIndex != -1) && (destItemIndex != -1))
            {
                parentItem.Nodes.RemoveAt(sourceItemIndex);
                parentItem.Nodes.Insert(destItemIndex, sourceItem);

                aaWizardOption parentWizardOption = parentItem.Tag as aaWizardOption;
                aaWizardOption sourceWizardOption = sourceItem.Tag as aaWizardOption;
                // The tree has already moved at this point; only the option list update is skipped
                // when a Tag is not an option.
                if ((parentWizardOption == null) || (sourceWizardOption == null))
                {
                    return;
                }

                parentWizardOption.ChildNodes.RemoveAt(sourceItemIndex);
                parentWizardOption.ChildNodes.Insert(destItemIndex, sourceWizardOption);
                // Move buttons follow the new position: last disables Move Down, first disables
                // Move Up, anything else enables both. In the example above A ends at position 2
                // of 3, so only Move Up stays enabled. The flags change without a toolbar event.
                if (destItemIndex == parentItem.Nodes.Count - 1)
                {
                    this.IsMoveDownButtonEnable = false;
                    this.IsMoveUpButtonEnable = true;
                }
                else if (destItemIndex == 0)
                {
                    this.IsMoveUpButtonEnable = false;
                    this.IsMoveDownButtonEnable = true;
                }
                else
                {
                    this.IsMoveDownButtonEnable = true;
                    this.IsMoveUpButtonEnable = true;
                }
            }
        }

        /// <summary>
        /// This function will set the effect of dragging.
        /// </summary>
        /// <param name="dragNode">Dragged node.</param>
        /// <param name="targetNode">Droppable node.</param>
        /// <returns>It returns effect of dragging.
        /// None in cases when it is not possible to drag.
        /// Move when it is possible to drag.</returns>
        [ExcludeFromCodeCoverage]
        public DragDropEffects OnDragOver(TreeNode dragNode, TreeNode targetNode)
        {
            // A drag with no node or no target never shows a move cursor.
            if ((dragNode == null) || (targetNode == null))
            {
                return DragDropEffects.None;
            }

            aaWizardOption targetOption = targetNode.Tag as aaWizardOption;
            aaWizardOption draggedOption = dragNode.Tag as aaWizardOption;

            // A move is offered only when the target is not the dragged node, its parent or its
            // child; when neither the target nor the target's parent already holds a node with the
            // dragged node's Name; and when neither end is a plain Option. Dropping a choice onto
            // a sibling in its own group therefore shows no move, because the target's parent
            // holds the dragged node.
            if (targetNode != dragNode && targetNode != dragNode.Parent
                    && dragNode != targetNode.Parent && !ContainsNode(targetNode, dragNode)
                    && !ContainsNode(targetNode.Parent, dragNode)
                         && targetOption.Type != NodeType.Option && draggedOption.Type != NodeType.Option)
            {
                return DragDropEffects.Move;
            }

            return DragDropEffects.None;
        }

        /// <summary>
        /// This function will check whether the node belong to TreeControl
        /// </summary>
        /// <param name="destNode">Treenode of destination where we can drop</param>
        /// <param name="sourceNode">Treenode that has to dragged</param>
        /// <returns>It return weather node belong to tree control, Returns `true` if Node is within treecontrol.</returns>
        internal static bool ContainsNode(TreeNode destNode, TreeNode sourceNode)
        {
            // Matches by the Name key, so any child with that name counts, not only the same node.
            // A null destination, such as a top-level target's parent, gives false.
            if (destNode != null && destNode.Nodes.ContainsKey(sourceNode.Name))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This function will handle Drag & Drop operation for the wizard options.
        /// </summary>
        /// <param name="dragNode">Dragged node.</param>
        /// <param name="targetNode">Droppable node.</param>
        public void OnDragDrop(
                         TreeNode dragNode,
                         TreeNode targetNode)
        {
            // The drop is turned into hierarchical names so user drops and undo replays go through
            // the same DragDropNode path; a node whose Tag is null is ignored.
            aaWizardOption dragWizardOption = dragNode != null ? (aaWizardOption)dragNode.Tag : null;
            aaWizardOption targetWizardOption = targetNode != null ? (aaWizardOption)targetNode.Tag : null;
            if (dragWizardOption == null || targetWizardOption == null)
            {
                return;
            }           

            this.DragDropNode(dragWizardOption.HierarchicalName, targetWizardOption.HierarchicalName, false);
        }

        /// <summary>
        /// This function is used for drag and drop.
        /// </summary>
        /// <param name="dragNodeObjetHierarchialName">Drag Node.</param>
        /// <param name="targetNodeObjectHierarchialName">Target Node.</param>
        /// <param name="fromUndoManager">Boolean holds, this function is called from undo/redo manager.</param>
        /// <returns>Return `true` when wizard option is dargged and dropped as per expectation.</returns>
        public bool DragDropNode(string dragNodeObjetHierarchialName, string targetNodeObjectHierarchialName, bool fromUndoManager)
        {  
            // Both nodes are resolved through the lookup table, so names that are not registered
            // make the move fail with false.
            TreeNode dragNode = this.GetTreeNodeFromHierarchicalName(dragNodeObjetHierarchialName);
            TreeNode targetNode = this.GetTreeNodeFromHierarchicalName(targetNodeObjectHierarchialName);
            if (dragNode == null || targetNode == null)
            {
                return false;
            }

            // The dragged node must have a parent: top-level nodes fail the null check below and
            // return false, so only nodes inside a group can be moved this way. The parent option
            // is captured before the move because the undo record needs the group the node came
            // from.
            TreeNode parentNode = dragNode.Parent;
            aaWizardOption draggedOption = dragNode != null ? (aaWizardOption)dragNode.Tag : null;
            aaWizardOption targetOption = targetNode != null ? (aaWizardOption)targetNode.Tag : null;
            aaWizardOption parentOption = parentNode != null ? (aaWizardOption)parentNode.Tag : null;
            if ((draggedOption == null) || (targetOption == null) || (parentOption == null))
            {
                return false;
            }

            // An option referenced by expressions cannot move; the user gets a message and false
            // is returned.
            if (draggedOption.RefExpressionList.Count > 0)
            {
                DialogService.ShowMessage(Properties.Resources.INVALID_DRAGANDDROP_RULE);
                return false;
            }

            // Only a choice dropped on a group or on another choice moves; any other pairing
            // returns false with no change.
            if (draggedOption.Type == NodeType.Choice && targetOption.Type != NodeType.Option)
            {
                this.OnTreeViewItemChange();
                // The same parent means a reorder inside the group. Otherwise a choice target is
                // replaced by its group, so the dragged choice joins that group, and the group
                // becomes the selection.
                if (dragNode.Parent == targetNode.Parent)
                {
                    this.DragDropWithinChoiceGroup(dragNode, targetNode);
                }
                else
                {
                    if ((targetNode.Tag as aaWizardOption).Type == NodeType.Choice)
                    {
                        targetNode = targetNode.Parent;
                    }

                    this.CopyDragedItem(dragNode, targetNode);
                    this.treeViewControl.CurrentlySelectedNode = targetNode;
                }
                // The undo record takes the dragged option's hierarchical name read after the
                // move, together with the name of the group it came from.
                if (!fromUndoManager)
                {
                    // UndoRedoManager for Drag and Drop WizardOption
                    dragNodeObjetHierarchialName = draggedOption.HierarchicalName;
                    this.uiContext.WizardOptionUndoManager.AddWizardOperationToDragDropUndoRedo(
                                                                 "Undo.DragDropWizardOption",                                                                 
                                                                 dragNodeObjetHierarchialName,
                                                                 parentOption.HierarchicalName,
                                                                 WizardOpertaionType.DragDropWizardOption);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// This function will move dragged node to the droppable node.
        /// </summary>
        /// <param name="sourceItem">Dragged node.</param>
        /// <param name="targetItem">Droppable node.</param>
        private void CopyDragedItem(
                             TreeNode sourceItem,
                             TreeNode targetItem)
        {
            try
            {
                // A target group already holding a child with the same name, compared
                // case-insensitively in the current culture, refuses the drop silently, so two
                // children of one group never share a name.
                if ((targetItem.Tag as aaWizardOption).ChildNodes != null && (targetItem.Tag as aaWizardOption).ChildNodes.Count > 0)
                {
                    foreach (aaWizardOption optionNode in (targetItem.Tag as aaWizardOption).ChildNodes)
                    {
                        if (optionNode.Name.Equals((sourceItem.Tag as aaWizardOption).Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            return;
                        }
                    }
                }

                // If drag dest item is valid visual layer from which option can be removed?
                if ((sourceItem.Tag is aaWizardOption) && (sourceItem.Tag as aaWizardOption).RefExpressionList.Count > 0)
                {
                    DialogService.ShowMessage(Properties.Resources.INVALID_DRAGANDDROP_RULE);
                    return;
                }

                this.AddDragedChild(sourceItem, targetItem);
            }
            catch (ArgumentNullException argNullExc)
            {
                // An ArgumentNullException raised during the move is logged and swallowed; any
                // other exception passes to the caller.
                Logger.LogError(string.Format(
                                            CultureInfo.InvariantCulture,
                                            Properties.Resources.DragDropFailed,
                                            argNullExc.ToString()));
            }
        }

        /// <summary>
        /// This function will add dragged node to the droppable node.
        /// </summary>
        /// <param name="sourceItem">Dragged node.</param>
        /// <param name="targetItem">Droppable node.</param>
        private void AddDragedChild(
                             TreeNode sourceItem,
                             TreeNode targetItem)
        {
            // Moves a choice to another group while keeping four structures in step: the manager's
            // WizardOptionMap, this class's lookup table, both groups' ChildNodes, and the tree
            // nodes. Moving Choice2 from Group1 to Group2 removes key "Group1.Choice2" and adds
            // "Group2.Choice2".
            string oldName = string.Empty;
            string newName = string.Empty;
            aaWizardOption targetOption = targetItem.Tag as aaWizardOption;
            aaWizardOption sourceOption = sourceItem.Tag as aaWizardOption;

            if (targetOption == null || sourceOption == null)
            {
                return;
            }

            if (targetOption != null && targetOption.ChildNodes == null)
            {
                targetOption.ChildNodes = new List<aaWizardOption>();
            }

            // Condition added for item to track map. 
            oldName = sourceOption.Parent.Name + "." + sourceOption.Name;
            if (!string.IsNullOrEmpty(oldName))
            {
                sourceOption.WizardOptionManager.WizardOptionMap.Remove(oldName);
                this.RemoveFronNodesList(oldName);
            }

            // The option joins the target's ChildNodes and its Parent is repointed here; the old
            // group's ChildNodes entry is removed further down, through the old tree parent's Tag.
            targetOption.ChildNodes.Add(sourceOption);
            sourceOption.Parent = targetOption;
            newName = sourceOption.Parent.Name + "." + sourceOption.Name;
            // The map entry is added only when no option already uses the new key, so an existing
            // entry is never overwritten.
            if ((!string.IsNullOrEmpty(newName)) && (!sourceOption.WizardOptionManager.WizardOptionMap.ContainsKey(newName)))
            {
                sourceOption.WizardOptionManager.WizardOptionMap.Add(newName, sourceOption);
            }

            this.AddToNodesList(newName, sourceItem);
            // The tree node is detached from its old place, top-level collection or old group,
            // before being appended under the target, because a WinForms TreeNode cannot be added
            // while it still belongs to another collection.
            TreeNode treeNodeParent = sourceItem.Parent;
            if (treeNodeParent == null)
            {
                this.treeViewControl.Nodes.Remove(sourceItem);
            }
            else
            {
                if (treeNodeParent.Tag is aaWizardOption && (treeNodeParent.Tag as aaWizardOption).ChildNodes != null)
                {
                    (treeNodeParent.Tag as aaWizardOption).ChildNodes.Remove(sourceItem.Tag as aaWizardOption);
                }
                
                treeNodeParent.Nodes.Remove(sourceItem);                
            }

            targetItem.Nodes.Add(sourceItem);

            // Listeners learn of the option under its name as a created option once it is in its
            // new group.
            sourceOption.WizardOptionManager.OnOptionChange(sourceOption, new WizardOptions.WizardOptionEventArgs(
                                                                        sourceOption.Name,
                                                                        WizardOptionCommon.OptionNameState.CreatedWizardOption,
                                                                        true));
        }

        /// <summary>
        /// This function will rename node's label in the tree.
        /// </summary>
        /// <param name="e">Componenet related to label changes.</param>
        public void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            // A null argument is ignored.
            if (e == null)
            {
                return;
            }

            aaWizardOption currentWizardOption = this.treeViewControl.LabelEditingNode.Tag as aaWizardOption;
            // A null label means the edit was cancelled and an empty label is refused; in both
            // cases the name stays. Text equal to the current name, compared case-sensitively, is
            // skipped so no empty undo step is made. Assigning Name raises PropertyChanged, which
            // Options_PropertyChanged turns into lookup updates and the undo record.
            if ((currentWizardOption != null) && (e.Label != null) && (e.Label.Length > 0))
            { 
                if (!currentWizardOption.Name.Equals(e.Label))
                {
                    currentWizardOption.Name = e.Label;

                    // UndoRedoManager is implemented in Options_PropertyChanged callback
                }
            }
        }

        /// <summary>
        /// This method set new label for the node in tree.
        /// </summary>
        /// <param name="wizardOptionName">New name for the wizard - option.</param>
        /// <param name="hierarchialName">Hierarchical name.</param>
        /// <param name="fromUndoManager">Boolean holds, this function is called from undo/redo manager.</param>
        /// <returns>Returns `true` if the wizard option is renamed else returns `false`.</returns>
        public bool RenameWizardOption(string wizardOptionName, string hierarchialName, bool fromUndoManager)
        {
            // Renames the option found under its current hierarchical name and rekeys the lookup
            // table. Property-change events are suspended around the change only when replaying
            // from the undo manager; for other callers the change also reaches
            // Options_PropertyChanged.
            TreeNode treeNode = this.GetTreeNodeFromHierarchicalName(hierarchialName);
            if (treeNode != null)
            {
                aaWizardOption option = treeNode.Tag as aaWizardOption;
                if (option != null)
                {
                    if (fromUndoManager)
                    {
                        option.SuspendPropertyChangeEvents = true;
                    }

                    string strOldHierarchicalName = option.HierarchicalName;
                    option.Name = wizardOptionName;
                    // The node's text and key are read back from the option after the assignment.
                    treeNode.Text = treeNode.Name = option.Name;
                    this.OnTreeViewItemChange();

                    string strNewHierarchicalName = option.HierarchicalName;
                    if ((!string.IsNullOrEmpty(hierarchialName)) && (!string.IsNullOrEmpty(strNewHierarchicalName)))
                    {
                        // Get Parent name
                        string oldParentHierarchicalName = hierarchialName.Split('.')[0];
                        string newParentHierarchicalName = strNewHierarchicalName.Split('.')[0];
                        // For an option without children only its own entry moves: renaming
                        // Choice2 in Group1 to Choice9 replaces key "Group1.Choice2" with
                        // "Group1.Choice9".
                        if (!option.HasChildNodes)
                        {
                            this.RemoveFronNodesList(strOldHierarchicalName);
                            this.AddToNodesList(strNewHierarchicalName, treeNode);
                        }
                        else if (this.nodesList != null && this.nodesList.Count > 0)
                        {
                            // For a group, the group's own key and its choices' keys are rebuilt with
                            // only its first segment renamed. With Group1 renamed to Colors,
                            // "Group1.Choice2" becomes "Colors.Choice2". The key array is copied
                            // because the table is modified inside the loop.
                            string[] keyArray = new string[this.nodesList.Count];
                            this.nodesList.Keys.CopyTo(keyArray, 0);
                            foreach (string key in keyArray)
                            {
                                if ((!string.IsNullOrEmpty(oldParentHierarchicalName)) && (key == oldParentHierarchicalName || key.StartsWith(oldParentHierarchicalName + ".", StringComparison.Ordinal)))
                                {
                                    TreeNode node = this.GetTreeNodeFromHierarchicalName(key);
                                    if (node != null)
                                    {
                                        this.RemoveFronNodesList(key);
                                        string[] splitKeyName = key.Split('.');
                                         // The group part is swapped and at most one further
                                         // segment is appended, so each rebuilt key has one or two
                                         // dotted segments.
                                         string newKey = splitKeyName[0].Replace(oldParentHierarchicalName, newParentHierarchicalName);
                                        if (splitKeyName.Length > 1)
                                        {
                                            newKey = newKey + "." + splitKeyName[1];
                                        }
                                        this.AddToNodesList(newKey, node);
                                    }
                                }
                            }
                        }
                    }

                    // The flag is cleared on the same condition it was set, so a user rename never
                    // leaves events suspended.
                    if (fromUndoManager)
                    {
                        option.SuspendPropertyChangeEvents = false;
                    }

                    // The result is true whenever the node and its option are found.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This method deletes the label from the tree.
        /// </summary>
        /// <param name="wizardOptionData">Wizard option data.</param>
        /// <param name="hierarchicalName">Hierarchical name.</param>
        /// <param name="fromUndoManager">Boolean holds, this function is called from undo/redo manager.</param>
        /// <returns>Returns `true` if the wizard is deleted else returns `false`.</returns>
        public bool DeleteWizardOption(aaWizardOptionPropertyData wizardOptionData, string hierarchicalName, bool fromUndoManager)
        {
            // Deletes the option under hierarchicalName, filling wizardOptionData and the parallel
            // undo lists, then picks the next selection. An empty name returns false; an
            // unregistered name or null data changes nothing and returns true.
            if (!string.IsNullOrEmpty(hierarchicalName))
            {
                TreeNode selectedTreeNode = this.GetTreeNodeFromHierarchicalName(hierarchicalName);
                if (selectedTreeNode != null)
                {
                    if (wizardOptionData != null)
                    {
                        aaWizardOption selectedWizardOption = selectedTreeNode.Tag as aaWizardOption;
                        ArrayList wizardOptionDataArray = new ArrayList();
                        ArrayList hierarchicalNames = new ArrayList();
                        ArrayList nodeTypes = new ArrayList();

                        if (selectedWizardOption != null)
                        {
                            int parentIndex = 0;
                            int optionIndex = 0;
                            Logger.LogTrace(string.Format(CultureInfo.CurrentCulture, "Deleting Item {0}",selectedWizardOption.Name));

                            // An option with expression references is deleted only when
                            // BuildOptionReferencesString returns nothing; otherwise the
                            // references are listed to the user and false is returned. When the
                            // string is empty, listeners are first told of the deletion so
                            // dependents can drop the expression.
                            if (selectedWizardOption.RefExpressionList.Count > 0)
                            {
                                string references = selectedWizardOption.BuildOptionReferencesString();
                                if (!string.IsNullOrEmpty(references))
                                {
                                    DialogService.ShowMessage(string.Format(CultureInfo.CurrentCulture, "{0} \n{1}", Properties.Resources.INVALID_DELETE_OPTION, references));
                                    return false;
                                }

                                // Raise event to remove expression from the dependent visual layer models
                                selectedWizardOption.WizardOptionManager.OnOptionChange(selectedWizardOption, new WizardOptions.WizardOptionEventArgs(
                                                               selectedWizardOption.Name,
                                                               WizardOptionCommon.OptionNameState.DeletedWizardOption,
                                                               true));
                            }

                            // The position is taken while the node is still in the tree and
                            // overwrites any index the caller put in the data, so an undo re-adds
                            // the option where it was.
                            PrepareWizardOptionPropertyData(wizardOptionData, selectedWizardOption, GetWizardOptionNodeIndex(selectedWizardOption.HierarchicalName));
                            if (selectedWizardOption.Type == NodeType.Choice)
                            {
                                // A choice's group is read from its tree parent, whose Tag holds
                                // the group option.
                                aaWizardOption parentOption = selectedTreeNode.Parent.Tag as aaWizardOption;

                                if ((parentOption != null) && (parentOption.ChildNodes != null))
                                {
                                    // Removing a group's only choice moves the selection to the
                                    // group itself.
                                    if (parentOption.ChildNodes.Count == 1)
                                    {
                                        parentOption.ChildNodes.Remove(selectedWizardOption);

                                        // UndoRedoManager populates the datastructs in respective action 
                                        //    i.e wizardOptionData, hierarchicalName and OptionType
                                        this.RemoveFronNodesList(selectedWizardOption.HierarchicalName);
                                        wizardOptionDataArray.Add(wizardOptionData);
                                        hierarchicalNames.Add(selectedWizardOption.HierarchicalName);
                                        nodeTypes.Add(selectedWizardOption.Type);

                                        // The hierarchical name is recorded and unregistered
                                        // before Dispose, while the option can still produce it.
                                        selectedWizardOption.Dispose();
                                        parentIndex = selectedTreeNode.Parent.Index;
                                        if (selectedTreeNode.IsEditing)
                                        {
                                            selectedTreeNode.EndEdit(false);
                                        }

                                        // The choice is removed through the top-level collection
                                        // at its group's index, which is the group node.
                                        this.treeViewControl.Nodes[parentIndex].Nodes.Remove(selectedTreeNode);
                                        this.treeViewControl.CurrentlySelectedNode = this.treeViewControl.Nodes[parentIndex];
                                    }
                                    else
                                    {
                                        parentOption.ChildNodes.Remove(selectedWizardOption);

                                        // UndoRedoManager populates the datastructs in respective action 
                                        //    i.e wizardOptionData, hierarchicalName and OptionType
                                        this.RemoveFronNodesList(selectedWizardOption.HierarchicalName);
                                        wizardOptionDataArray.Add(wizardOptionData);
                                        hierarchicalNames.Add(selectedWizardOption.HierarchicalName);
                                        nodeTypes.Add(selectedWizardOption.Type);

                                        selectedWizardOption.Dispose();
                                        parentIndex = selectedTreeNode.Parent.Index;
                                        optionIndex = selectedTreeNode.Index;
                                        if (selectedTreeNode.IsEditing)
                                        {
                                            selectedTreeNode.EndEdit(false);
                                        }

                                        this.treeViewControl.Nodes[parentIndex].Nodes.Remove(selectedTreeNode);

                                        // Delete Choice below Root node(Options or ChoiceGroup)
                                        if (optionIndex != 0)
                                        {
                                            // With choices [A, B, C], deleting B at position 1
                                            // selects A; deleting A at position 0 selects B, which
                                            // has moved into position 0.
                                            this.treeViewControl.CurrentlySelectedNode = this.treeViewControl.Nodes[parentIndex].Nodes[optionIndex - 1];
                                        }
                                        else
                                        {
                                            this.treeViewControl.CurrentlySelectedNode = this.treeViewControl.Nodes[parentIndex].Nodes[optionIndex];
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A top-level entry leaves the option list. For a group, each
                                // child still registered is unregistered and added to the undo
                                // lists after the group's own entry, each with its position inside
                                // the group from GetWizardOptionNodeIndex.
                                this.wizardOptionList.Remove(selectedWizardOption);                                                             
                                //// UndoRedoManager populates the datastructs in respective action 
                                ////    i.e wizardOptionData, hierarchicalName and OptionType     
                                this.RemoveFronNodesList(selectedWizardOption.HierarchicalName);
                                wizardOptionDataArray.Add(wizardOptionData);
                                hierarchicalNames.Add(selectedWizardOption.HierarchicalName);
                                nodeTypes.Add(selectedWizardOption.Type);
                                if (selectedWizardOption.HasChildNodes)
                                {
                                    foreach (aaWizardOption node in selectedWizardOption.ChildNodes)
                                    {
                                         if ((node != null) &&(this.nodesList.ContainsKey(node.HierarchicalName)))
                                        {
                                            this.RemoveFronNodesList(node.HierarchicalName);
                                            aaWizardOptionPropertyData childOptionPropData = new aaWizardOptionPropertyData();
                                            PrepareWizardOptionPropertyData(childOptionPropData, node, GetWizardOptionNodeIndex(node.HierarchicalName));                                            
                                            wizardOptionDataArray.Add(childOptionPropData);
                                            hierarchicalNames.Add(node.HierarchicalName);
                                            nodeTypes.Add(node.Type);
                                        }
                                    }
                                }

                                // Layers are copied again from the option just before it is
                                // disposed.
                                wizardOptionData.AssociatedLayers = selectedWizardOption.AssociatedLayers;
                                selectedWizardOption.Dispose();
                                parentIndex = selectedTreeNode.Index;
                                // The node is fetched again from the top-level collection at its
                                // own index, which yields the same node.
                                selectedTreeNode = this.treeViewControl.Nodes[selectedTreeNode.Index];
                                if (selectedTreeNode.IsEditing)
                                {
                                    selectedTreeNode.EndEdit(false);
                                }

                                this.treeViewControl.Nodes.Remove(selectedTreeNode);

                                //// Delete first ChoiceGroup node in case of more than 1 wizard options are available.
                                if (optionIndex != 0)
                                {
                                    this.treeViewControl.CurrentlySelectedNode = this.treeViewControl.Nodes[parentIndex - 1];
                                }
                                else if (this.treeViewControl.Nodes.Count != 0)
                                {
                                    //// Delete last item, then shift selection to previous item
                                    if (parentIndex == this.treeViewControl.Nodes.Count)
                                    {
                                        // With three top-level nodes, deleting position 2 leaves
                                        // Count 2, so parentIndex equals Count and drops to 1, the
                                        // new last node. Deleting position 0 selects the node that
                                        // moved into position 0.
                                        parentIndex--;
                                    }
                                    //// Delete ChoiceGroup Node or Option, then shift selection to next item                                    
                                    this.treeViewControl.CurrentlySelectedNode = this.treeViewControl.Nodes[parentIndex];
                                }
                                else
                                {
                                    // Deleting the last remaining node leaves nothing selected.
                                    this.treeViewControl.CurrentlySelectedNode = null;
                                }
                            }

                            if (!fromUndoManager)
                            {
                                // The step name is a fixed prefix plus the type, such as
                                // "Undo.DeleteChoiceGroup".
                                this.uiContext.WizardOptionUndoManager.AddWizardOperationToUndoRedo(
                                                           "Undo.Delete" + selectedWizardOption.Type.ToString(),
                                                           wizardOptionDataArray,
                                                           hierarchicalNames,
                                                           nodeTypes,
                                                           WizardOpertaionType.RemoveWizardOption);
                            }
                        }
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a node's position among its siblings: the top-level index for a root, the index
        /// inside its group for a choice, or -1 if absent. Names compare case-insensitively in the
        /// invariant culture, and each root is checked before its children. With roots [Group1
        /// holding A and B, Option1], "Group1.B" gives 1 and "Option1" also gives 1, so the number
        /// only makes sense together with the node type.
        /// </summary>
        private int GetWizardOptionNodeIndex(string hierarchicalName)
        {
            if (!string.IsNullOrEmpty(hierarchicalName))
            {
                int rootIndex = 0;
                int totalRootNodes = this.treeViewControl.Nodes.Count;
                for (; rootIndex < totalRootNodes; rootIndex++)
                {
                    TreeNode parentTreeNode = this.treeViewControl.Nodes[rootIndex];
                    if (parentTreeNode != null)
                    {
                        aaWizardOption parentOption = parentTreeNode.Tag as aaWizardOption;
                        if (parentOption != null && 
                                    string.Compare(parentOption.HierarchicalName, hierarchicalName, true, CultureInfo.InvariantCulture) == 0)
                        {
                            return rootIndex;
                        }

                        if (parentTreeNode.Nodes != null && parentTreeNode.Nodes.Count > 0)
                        {
                            int choiceIndex = 0;
                            int totalChoiceNodes = parentTreeNode.Nodes.Count;
                            for (; choiceIndex < totalChoiceNodes; choiceIndex++)
                            {
                                aaWizardOption childOption = parentTreeNode.Nodes[choiceIndex].Tag as aaWizardOption;
                                if (childOption != null &&
                                            string.Compare(childOption.HierarchicalName, hierarchicalName, true, CultureInfo.InvariantCulture) == 0)
                                {
                                    return choiceIndex;
                                }
                            }
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// This method Modifies the wizard description.
        /// </summary>
        /// <param name="wizardDescription">Modified wizard description.</param>
        /// <param name="hierarchicalName">Hierarchial name.</param>
        /// <param name="fromUndoManager">Boolean holds, this function is called from undo/redo manager.</param>
        /// <returns>Return `true` when wizard description is modifed else `false`.</returns>
        public bool ModifyWizardDescription(string wizardDescription, string hierarchicalName, bool fromUndoManager)
        {
            // Applies an undo or redo value with the option's property-change events suspended,
            // then clears the flag; false only when the name is not in the lookup table. The three
            // methods after this one work the same way.
            aaWizardOption currentOption = this.GetCurrentWizardOption(hierarchicalName);
            if (currentOption != null)
            {
                currentOption.SuspendPropertyChangeEvents = true;
                currentOption.WizardDescription = wizardDescription;
                currentOption.SuspendPropertyChangeEvents = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// This function modifies the wizard expression string.
        /// </summary>
        /// <param name="wizardExpressionString">Modified expression.</param>
        /// <param name="hierarchicalName">Hierarchical name.</param>
        /// <param name="fromUndoManager">Boolean holds, this function is called from undo/redo manager.</param>
        /// <returns>Returns `true` if wizard expression string is changed else returns `false`.</returns>
        public bool ModifyWizardExpressionString(string wizardExpressionString, string hierarchicalName, bool fromUndoManager)
        {
            // The expression text is stored as given, with events suspended just as for the
            // description.
            aaWizardOption currentOption = this.GetCurrentWizardOption(hierarchicalName);
            if (currentOption != null)
            {
                currentOption.SuspendPropertyChangeEvents = true;
                currentOption.WizardExpressionString = wizardExpressionString;
                currentOption.SuspendPropertyChangeEvents = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// This function will set the default value for the wizard option.
        /// </summary>
        /// <param name="defaultValueForOption">Default value.</param>
        /// <param name="hierarchicalName">Hierarchical name.</param>
        /// <param name="fromUndoManager">Boolean holds, this function is called from undo/redo manager.</param>
        /// <returns>Returns `true` when default value is set for wizard option.</returns>
        public bool ModifyDefaultValueForOption(bool defaultValueForOption, string hierarchicalName, bool fromUndoManager)
        {
            aaWizardOption currentOption = this.GetCurrentWizardOption(hierarchicalName);
            if (currentOption != null)
            {
                currentOption.SuspendPropertyChangeEvents = true;
                // The flag is set around the assignment so the value changes without the
                // notification a user edit would raise.
                currentOption.DefaultValueForOption = defaultValueForOption;
                currentOption.SuspendPropertyChangeEvents = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The function is set the default value for the specific choice.
        /// </summary>
        /// <param name="defaultValueForChoiceGroup">Name of the Choice.</param>
        /// <param name="hierarchicalName">Hierarchical name for the Choice.</param>
        /// <param name="fromUndoManager">Boolean holds, this function is called from undo/redo manager.</param>
        /// <returns>Returns `true` when the default value is set for the choice.</returns>
        public bool ModifyDefaultValueForChoiceGroup(string defaultValueForChoiceGroup, string hierarchicalName, bool fromUndoManager)
        {
            // The new default arrives as a choice's hierarchical name, resolved through the same
            // table; an unknown name sets the group's default to null.
            aaWizardOption currentOption = this.GetCurrentWizardOption(hierarchicalName);
            if (currentOption != null)
            {
                currentOption.SuspendPropertyChangeEvents = true;
                currentOption.DefaultValueForChoiceGroup = this.GetCurrentWizardOption(defaultValueForChoiceGroup);
                currentOption.SuspendPropertyChangeEvents = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// This function will move the tree node up.
        /// </summary>
        /// <param name="hierarchicalName">Hierarchical Name.</param>
        /// <param name="fromUndoManager">Boolean holds, this function is called from undo/redo manager.</param>
        /// <returns>It returns true if current tree node can be moved up. It returns false in case of first tree node.</returns>
        public bool MoveUpTreeNode(string hierarchicalName, bool fromUndoManager)
        {
            // Moves a node one place up in both the tree and its backing list. A choice moves
            // within its group's nodes and the parent's ChildNodes; a top-level entry moves within
            // the control's nodes and the context's WizardOptionList. Tree position and list
            // position are looked up separately, and each collection is moved at its own position.
            TreeNode currentSelectedNode = this.GetTreeNodeFromHierarchicalName(hierarchicalName);
            int optionIndex = 0;

            // validate treenode reference and continue to next step
            if (currentSelectedNode != null)
            {
                int currentNodeIndex = currentSelectedNode.Index;
                aaWizardOption option = currentSelectedNode.Tag as aaWizardOption;
                if (option != null)
                {
                    if (option.Type == NodeType.Choice)
                    {
                        TreeNode parentNode = currentSelectedNode.Parent;
                        // A choice already first in its group stays where it is.
                        if (parentNode != null && currentNodeIndex != 0)
                        {
                            {
                                parentNode.Nodes.RemoveAt(currentNodeIndex);
                                parentNode.Nodes.Insert(currentNodeIndex - 1, currentSelectedNode);

                                // Wizard Option's collection Move process - Rearranging UI nodes only rearranging actual data
                                aaWizardOption parentOption = option.Parent;
                                // With ChildNodes [A, B, C] and B moving up, IndexOf gives 1,
                                // removal leaves [A, C] and inserting at 0 gives [B, A, C].
                                optionIndex = parentOption.ChildNodes.IndexOf(option);
                                parentOption.ChildNodes.RemoveAt(optionIndex);
                                parentOption.ChildNodes.Insert(optionIndex - 1, option);
                                this.treeViewControl.CurrentlySelectedNode = parentNode.Nodes[currentNodeIndex - 1];
                                }
                            }
                        }
                    else
                    {
                        optionIndex = this.uiContext.WizardOptionList.IndexOf(option);
                        // A top-level entry already first in the option list stays where it is.
                        if (optionIndex != 0)
                        {
                            this.treeViewControl.Nodes.RemoveAt(currentNodeIndex);
                            this.treeViewControl.Nodes.Insert(currentNodeIndex - 1, currentSelectedNode);
                            // Wizard Option's collection Move process - Rearranging UI nodes only rearranging actual data
                            this.uiContext.WizardOptionList.RemoveAt(optionIndex);
                            this.uiContext.WizardOptionList.Insert(optionIndex - 1, option);
                            this.treeViewControl.CurrentlySelectedNode = this.treeViewControl.Nodes[currentNodeIndex - 1];
                        }
                    }
                    }

                // These steps run whenever the node was found, even when it stayed in place. The
                // undo record uses the current selection's Name and NodeType.Choice for every kind
                // of node.
                this.OnTreeViewItemChange();
                NativeMethods.Scroll(this.uiContext);
                if (!fromUndoManager)
                {
                    this.uiContext.WizardOptionUndoManager.AddWizardOperationToUndoRedo(
                                                           "Undo.MoveUpTreeNode",
                                                           this.treeViewControl.CurrentlySelectedNode.Name,
                                                           hierarchicalName,
                                                           NodeType.Choice,
                                                           WizardOpertaionType.MoveUpTreeNode);
                }

                // The result is true whenever the node was found.
                return true;
            }

            return false;
        }

        /// <summary>
        /// This function will move the tree node down.
        /// </summary>
        /// <param name="hierarchicalName">Hierarchical Name.</param>
        /// <param name="fromUndoManager">Boolean holds, this function is called from undo/redo manager.</param>
        /// <returns>It returns true if current node can be moved down. It returns false in case of last tree node.  </returns> 
        public bool MoveDownTreeNode(string hierarchicalName, bool fromUndoManager)
        {
            TreeNode currentSelectedNode = this.GetTreeNodeFromHierarchicalName(hierarchicalName);
            if (currentSelectedNode != null)
            {
                int optionIndex = 0;
                int currentNodeIndex = currentSelectedNode.Index;
                aaWizardOption option = currentSelectedNode.Tag as aaWizardOption;
                if (option != null)
                {
                    if (option.Type == NodeType.Choice)
                    {
                        TreeNode parentNode = currentSelectedNode.Parent;
                        // A choice that is last in its group stays where it is. With [A, B, C] and
                        // B moving down, removal leaves [A, C] and inserting at 2 gives [A, C, B].
                        if (parentNode != null && currentNodeIndex != parentNode.Nodes.Count - 1)
                        {
                            {
                                parentNode.Nodes.RemoveAt(currentNodeIndex);
                                parentNode.Nodes.Insert(currentNodeIndex + 1, currentSelectedNode);

                                // Wizard Option's collection Move process - Rearranging UI nodes only rearranging actual data
                                aaWizardOption parentOption = option.Parent;
                                optionIndex = parentOption.ChildNodes.IndexOf(option);
                                parentOption.ChildNodes.RemoveAt(optionIndex);
                                parentOption.ChildNodes.Insert(optionIndex + 1, option);
                                this.treeViewControl.CurrentlySelectedNode = parentNode.Nodes[currentNodeIndex + 1];
                            }
                        }
                    }
                    else
                    {
                        // A top-level entry that is last in the tree stays put; its list position
                        // is looked up after the tree change.
                        if (currentNodeIndex != this.treeViewControl.Nodes.Count - 1)
                        {
                            this.treeViewControl.Nodes.RemoveAt(currentNodeIndex);
                            this.treeViewControl.Nodes.Insert(currentNodeIndex + 1, currentSelectedNode);
                            // Wizard Option's collection Move process - Rearranging UI nodes only rearranging actual data
                            optionIndex = this.uiContext.WizardOptionList.IndexOf(option);
                            this.uiContext.WizardOptionList.RemoveAt(optionIndex);
                            this.uiContext.WizardOptionList.Insert(optionIndex + 1, option);
                            this.treeViewControl.CurrentlySelectedNode = this.treeViewControl.Nodes[currentNodeIndex + 1];
                        }
                    }
                }

                // As in MoveUpTreeNode, these steps and the undo record follow whenever the node
                // was found.
                this.OnTreeViewItemChange();
                NativeMethods.Scroll(this.uiContext);
                if (!fromUndoManager)
                {
                    this.uiContext.WizardOptionUndoManager.AddWizardOperationToUndoRedo(
                                                           "Undo.MoveDownTreeNode",
                                                           this.treeViewControl.CurrentlySelectedNode.Name,
                                                           hierarchicalName,
                                                           NodeType.Choice,
                                                           WizardOpertaionType.MoveDownTreeNode);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// This function will Delete the Node
        /// </summary>
        /// <param name="currentSelectionNode">currentSelectionNode holds currently Selected node in tree view.</param>
        public void DeleteNode(
                          TreeNode currentSelectionNode)
        {
            // Builds undo data with index -1, which DeleteWizardOption then overwrites with the
            // node's real position before recording. TreeViewItemChange is raised even when the
            // deletion was refused.
            if (currentSelectionNode != null)
            {
                aaWizardOption option = currentSelectionNode.Tag as aaWizardOption;

                // UndoRedoManager stores values prior to delete operation.
                aaWizardOptionPropertyData wizardOptionData = new aaWizardOptionPropertyData();
                PrepareWizardOptionPropertyData(wizardOptionData, option, -1);
                this.DeleteWizardOption(wizardOptionData, option.HierarchicalName, false);
                this.OnTreeViewItemChange();
            }
        }

        /// <summary>
        /// This function will create the Options Pane view with initial data.
        /// </summary>
        /// <param name="wizardOptionList">aaWizardOptionList.</param>
        /// <param name="wizardExpressionList">aaWizardExpressionManager.</param>
        internal void PopulateOptionsView(
                                aaWizardOptionList wizardOptionList,
                                aaWizardExpressionList wizardExpressionList)
        {
            // Builds the tree from the given lists: one top-level node per non-null option and a
            // lookup entry per node keyed by hierarchical name. Nodes are added to those already
            // in the control, and InitializeTreeBrowser must have run first because it replaces
            // the lookup table.
            this.wizardOptionList = wizardOptionList;
            this.wizardExpressionList = wizardExpressionList;
            foreach (aaWizardOption option in this.wizardOptionList)
            {
                if (option != null)
                {
                    TreeNode rootNode = new TreeNode();

                    rootNode.Text = rootNode.Name = option.Name;
                    rootNode.Tag = option;
                    rootNode.ImageIndex = GetImageIndex(option.Type);
                    // Only choice groups get child nodes here; children of other entry types are
                    // not shown.
                    if ((option.Type == NodeType.ChoiceGroup) &&
                            (option.ChildNodes != null && option.ChildNodes.Count > 0))
                    {
                        foreach (aaWizardOption childOption in option.ChildNodes)
                        {
                            TreeNode childNode = new TreeNode();
                            childNode.Text = childNode.Name = childOption.Name;
                            childNode.Tag = childOption;

                            childNode.ImageIndex = GetImageIndex(childOption.Type);
                            rootNode.Nodes.Add(childNode);
                            // Children are registered before their group; the order does not
                            // matter because the keys differ.
                            this.AddToNodesList(childOption.HierarchicalName, childNode);
                        }
                    }

                    this.treeViewControl.Nodes.Add(rootNode);
                    this.AddToNodesList(option.HierarchicalName, rootNode);
                }
            }    
        }

        /// <summary>
        /// this function will upate the UI of the Options pane.
        /// </summary>
        /// <param name="currentSelectedNode">Current selected node.</param>
        public void UpdateCurrentSelectedNodeUIContents(TreeNode currentSelectedNode)
        {
            // Refreshes everything tied to the selection: hooks the option's PropertyChanged once,
            // recomputes toolbar flags, brings the node into view, builds new grid properties with
            // the read-only state, sets the tooltip and raises ToolBarStatusChange.
            if (currentSelectedNode != null)
            {
                string commonTooltipString = Properties.Resources.WizardOptionsToolTip;

                aaWizardOption currentWizardOption = currentSelectedNode.Tag as aaWizardOption;
                // The option's PropertyChageEventAdded flag stops a second subscription each time
                // the same node is selected again, which would otherwise make
                // Options_PropertyChanged run, and record undo steps, more than once per change.
                if (currentWizardOption != null && !currentWizardOption.PropertyChageEventAdded)
                {
                    currentWizardOption.PropertyChanged += this.Options_PropertyChanged;
                    currentWizardOption.PropertyChageEventAdded = true;
                }

                this.EnableDisableIcons(currentSelectedNode);
                currentSelectedNode.EnsureVisible();
                // Each selection creates a new grid-properties object; the previous one is no
                // longer referenced here.
                this.wizardOptionGridProperties = new WizardOptionGridProperties(currentWizardOption, this.treeViewControl.ReadOnly);
                // The tooltip resource is a format string filled with the option's name; setting
                // CommonToolTip also notifies the tooltip listener.
                this.CommonToolTip = string.Format(CultureInfo.CurrentCulture, commonTooltipString, currentWizardOption.Name);
                if (this.ToolBarStatusChange != null)
                {
                    // Raise Toolbarstatus change event
                    this.ToolBarStatusChange(this, EventArgs.Empty);
                }
            }
            else
            {
                this.EnableDisableIcons(currentSelectedNode);
                if (this.ToolBarStatusChange != null)
                {
                    // Raise Toolbarstatus change event
                    this.ToolBarStatusChange(this, EventArgs.Empty);
                }

                // With no selection the tooltip falls back to the ready text and the grid object
                // is cleared.
                this.CommonToolTip = Properties.Resources.ReadyToolTip;
                this.wizardOptionGridProperties = null;
            }
        }

        /// <summary>
        /// This function will Update Toolbar
        /// </summary>
        /// <param name="isEditable">This determines whether we can edit the wizard option.</param>
        public void UpdateToolBarStatus(bool isEditable)
        {
            // When the browser is read-only or isEditable is true, all six toolbar flags are
            // switched off; otherwise they are recomputed for the current selection.
            // ToolBarStatusChange is raised in both cases.
            if (this.treeViewControl.ReadOnly || isEditable)
            {
                this.IsOptionsButtonEnable = false;
                this.IsChoiceGroupButtonEnable = false;
                this.IsChoiceButtonEnable = false;
                this.IsMoveDownButtonEnable = false;
                this.IsMoveUpButtonEnable = false;
                this.IsDeleteButtonEnable = false;
            }
            else
            {
                this.EnableDisableIcons(this.treeViewControl.CurrentlySelectedNode);
            }

            if (this.ToolBarStatusChange != null)
            {
                // Raise Toolbarstatus change event
                this.ToolBarStatusChange(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This function will Enable the Disable the Toolbar icons for Options pane.
        /// </summary>
        /// <param name="currentSelectedNode">Current Selected node.</param>
        public void EnableDisableIcons(
                                TreeNode currentSelectedNode)
        {
            // Starts from the no-selection state, with only the Options and Choice Group buttons
            // enabled, then refines it for the node. A choice at position 2 of three in its group
            // ends with Move Up on, Move Down off, Delete on and Choice off.
            this.IsOptionsButtonEnable = true;
            this.IsChoiceGroupButtonEnable = true;
            this.IsChoiceButtonEnable = false;
            this.IsMoveDownButtonEnable = false;
            this.IsMoveUpButtonEnable = false;
            this.IsDeleteButtonEnable = false;

            // Case for the selection wizard option call back in vizlayer control
            if (currentSelectedNode == null)
            {
                return;
            }

            aaWizardOption currentOption = currentSelectedNode.Tag as aaWizardOption;
            int currentNodeIndex = currentSelectedNode.Index;
            // start of MovingUp Nodes
            if (currentNodeIndex == 0)
            {
                this.IsMoveUpButtonEnable = false;
            }
            else
            {
                this.IsMoveUpButtonEnable = true;
            }

            // Start of MovingDown Nodes
            if ((currentSelectedNode.Parent != null && currentSelectedNode.Parent.Nodes != null && currentNodeIndex == currentSelectedNode.Parent.Nodes.Count - 1) ||
                this.treeViewControl.CurrentlySelectedNode.NextNode == null)
            {
                this.IsMoveDownButtonEnable = false;
            }
            else
            {
                this.IsMoveDownButtonEnable = true;
            }

            ////End of MovingDown Nodes

            ////Start of Delete State
            this.IsDeleteButtonEnable = true;
            ////End of Delete State

            // Events Button

            if (currentOption.Type == NodeType.ChoiceGroup)
            {
                this.IsOptionsButtonEnable = true;
                this.IsChoiceGroupButtonEnable = true;
                this.IsChoiceButtonEnable = true;
                if (currentSelectedNode.Parent != null && currentSelectedNode.Parent.Nodes.Count == 1)
                {
                    this.IsMoveDownButtonEnable = false;
                    this.IsMoveUpButtonEnable = false;
                }
            }
            else
                if (currentOption.Type == NodeType.Choice)
                {
                    this.IsOptionsButtonEnable = true;
                    this.IsChoiceGroupButtonEnable = true;
                    this.IsChoiceButtonEnable = false;
                    TreeNode parentNode = currentSelectedNode.Parent;
                    if (parentNode != null)
                    {
                        // For a choice, the position is measured again within its parent before
                        // the first and last checks.
                        currentNodeIndex = parentNode.Nodes.IndexOf(currentSelectedNode);
                        if (currentNodeIndex == 0)
                        {
                            this.IsMoveUpButtonEnable = false;
                        }

                        if (currentNodeIndex == parentNode.Nodes.Count - 1)
                        {
                            this.IsMoveDownButtonEnable = false;
                        }
                    }
                }
                else
                    if (currentOption.Type == NodeType.Option)
                    {
                        this.IsChoiceButtonEnable = false;
                        this.IsOptionsButtonEnable = true;
                        this.IsChoiceGroupButtonEnable = true;
                    }
        }

        /// <summary>
        /// Gets the Current Wizard option based HierarchicalName.
        /// </summary>
        /// <param name="hierarchicalName">Hierarchical Name.</param>
        /// <returns><see cref="aaWizardOption"/></returns>
        public aaWizardOption GetCurrentWizardOption(string hierarchicalName)
        {
            // Resolves a hierarchical name to its option via the lookup table; an unknown name
            // gives null.
            TreeNode treeNode = this.GetTreeNodeFromHierarchicalName(hierarchicalName);
            if (treeNode != null)
            {
                return treeNode.Tag as aaWizardOption;
            }

            return null;
        }

        /// <summary>
        /// This functions gets the corresponding TreeNode based on the HierarchicalName.
        /// </summary>
        /// <param name="hierarchicalName">HierarchicalName.</param>
        /// <returns><see cref="TreeNode"/></returns>
        private TreeNode GetTreeNodeFromHierarchicalName(string hierarchicalName)
        {
            // Hashtable.ContainsKey throws ArgumentNullException for a null key, so callers must
            // pass a non-null name.
            if (this.nodesList.ContainsKey(hierarchicalName))
            {
                return this.nodesList[hierarchicalName] as TreeNode;
            }

            return null;
        }

        /// <summary>
        /// This function will add new node to tree view.
        /// </summary>
        /// <param name="nodeType">Node type.</param>
        /// <param name="wizardOption">AAWizardOption.</param>
        /// <param name="index">Index of to be added node.</param>
        private void AddNode(
                          NodeType nodeType,
                          aaWizardOption wizardOption,
                          int index)
        {
            // Creates a tree node for the option, places it, registers its hierarchical name,
            // selects it and raises TreeViewItemChange. A choice is placed under the node
            // registered for its parent's hierarchical name; if none is registered the choice gets
            // no place in the tree, though its name is still registered.
            if (wizardOption != null)
            {
                TreeNode treeNode = new TreeNode();

                treeNode.Text = treeNode.Name = wizardOption.Name;
                treeNode.Tag = wizardOption;
                treeNode.ImageIndex = GetImageIndex(nodeType);

                ////If node type is Choice
                if (wizardOption.Type == NodeType.Choice)
                {
                    string parentName = string.Empty;
                    if (wizardOption.Parent != null)
                    {
                        parentName = wizardOption.Parent.HierarchicalName;
                    }

                    TreeNode parentNode = this.GetTreeNodeFromHierarchicalName(parentName);
                    if (parentNode != null)
                    {
                        if (index < 0)
                        {
                            // The group is reached through the top-level collection at the group
                            // node's own index.
                            this.treeViewControl.Nodes[parentNode.Index].Nodes.Add(treeNode);
                        }
                        else
                        {
                            this.treeViewControl.Nodes[parentNode.Index].Nodes.Insert(index, treeNode);
                        }

                        // We should display new Wizard Option node is addded to Choice.
                        this.treeViewControl.Nodes[parentNode.Index].ExpandAll();
                    }
                }
                else
                {
                    if (index < 0)
                    {
                        this.treeViewControl.Nodes.Add(treeNode);
                    }
                    else
                    {
                        this.treeViewControl.Nodes.Insert(index, treeNode);
                    }
                }

                this.AddToNodesList(wizardOption.HierarchicalName, treeNode);
                // Selecting the new node is what AddWizardOption relies on when it opens label
                // editing on CurrentlySelectedNode.
                this.treeViewControl.CurrentlySelectedNode = treeNode;
                this.OnTreeViewItemChange();
            }
        }

        /// <summary>
        /// This functon will calculate analogous name for the wizard option.
        /// </summary>
        /// <param name="name">Orginal name.</param>
        /// <returns>Return the valid name.</returns>
        private string GetNodeName(string name)
        {
            // Finds the first name made of the base name plus a number, counting from 1, that no
            // top-level option or child already uses, compared case-insensitively in the current
            // culture. With "Option1" and "option2" present, "Option" gives "Option3". The bare
            // base name is never returned.
            int index = 0;
            bool nameFound = true;
            string newName = string.Empty;
            while (nameFound)
            {
                // The counter keeps rising across passes, so each pass tries the next number.
                newName = name + (++index);

                foreach (aaWizardOption tempOption in this.wizardOptionList)
                {
                    if ((tempOption != null) && (tempOption.Name.Equals(newName, StringComparison.CurrentCultureIgnoreCase)))
                    {
                        // Clearing the candidate marks it as taken; the empty check below then
                        // starts another pass.
                        newName = string.Empty;
                        break;
                    }
                    else
                    {
                        //// Check for the Options nodes as well
                        if (tempOption.ChildNodes != null && tempOption.ChildNodes.Count > 0)
                        {
                            foreach (aaWizardOption childOption in tempOption.ChildNodes)
                            {
                                if ((childOption != null) && (childOption.Name.Equals(newName, StringComparison.CurrentCultureIgnoreCase)))
                                {
                                    newName = string.Empty;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (!string.IsNullOrEmpty(newName))
                {
                    nameFound = false;
                }
            }

            return newName;
        }

        /// <summary>
        /// This function will get the appropriate Image index in tree view based on the node type.
        /// </summary>
        /// <param name="nodeType">Node type.</param>
        /// <returns>It returns the appropriate image index in the tree view.</returns>
        private static int GetImageIndex(NodeType nodeType)
        {
            // Returns positions matching the image order in InitializeTreeBrowser: ChoiceGroup 0,
            // Option 1, Choice 2, and any other value 0. The expanded-group image at position 3 is
            // never chosen here.
            int index = 0;
            switch (nodeType)
            {
                case NodeType.ChoiceGroup:
                    index = 0;
                    break;
                case NodeType.Choice:
                    index = 2;
                    break;
                case NodeType.Option:
                    index = 1;
                    break;
            }

            return index;
        }
        #endregion

        #region Implementation of INotifyPropertyChanged interface

        /// <summary>
        /// Event to enable registration of callbacks for changes to value bindings.  
        /// Implemented by <see cref="INotifyPropertyChanged"/> interface.
        /// </summary>
        /// <exclude/>
        /// <exclude/>
        /// <exclude/>
        /// <exclude/>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This function will calls the PropertyChanged delegate.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        [ExcludeFromCodeCoverage]
        protected void OnPropertyChanged(string propertyName)
        {
            // Raised for CommonToolTip changes and for every property forwarded from an option's
            // PropertyChanged.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// This function will dispaly the Tooltip and Status Changes of TreeControl in to WizardOptionControl
        /// </summary>
        /// <param name="sender">Sender is an Instance of treecontrol eventHanlder</param>
        /// <param name="e">events in treecontrol.</param>
        [ExcludeFromCodeCoverage]
        private void TreeViewControl_MouseHover(object sender, EventArgs e)
        {
            // The status text is the ready text unless something is selected, in which case the
            // edit-status resource is formatted with the selected option's name;
            // StatusChangeHandler receives it inside WizardToolTipEventArgs.
            string toolTipString = Properties.Resources.ReadyToolTip;
            if (this.SelectedNodes.Count > 0 && this.treeViewControl.CurrentlySelectedNode != null)
            {
                aaWizardOption currentOption = this.treeViewControl.CurrentlySelectedNode.Tag as aaWizardOption;
                toolTipString = Properties.Resources.EDIT_STATUS;
                toolTipString = string.Format(
                                                CultureInfo.CurrentCulture,
                                                toolTipString,
                                                currentOption.Name);
            }

            if (this.StatusChangeHandler != null)
            {
                WizardToolTipEventArgs context = new WizardToolTipEventArgs(toolTipString);

                this.StatusChangeHandler(this, context);
            }
        }
    }
}
