namespace ElleLix.Visualization.WizardOptionsEditor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Records the editor's changes to the wizard options, each as the step that reverses it, and
    /// replays the last one on <see cref="Undo"/>.
    /// </summary>
    public class WizardOptionUndoManager
    {
        private readonly IWizardOperations wizardOperations;

        private readonly Stack<Func<bool>> undoSteps = new Stack<Func<bool>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardOptionUndoManager"/> class.
        /// </summary>
        /// <param name="wizardOperations">The editor operations the steps are replayed through.</param>
        public WizardOptionUndoManager(IWizardOperations wizardOperations)
        {
            this.wizardOperations = wizardOperations;
        }

        /// <summary>
        /// Records the adding or removing of options. The lists hold, for each option, its data, its
        /// hierarchical name and its node type; a group comes before its choices.
        /// </summary>
        public void AddWizardOperationToUndoRedo(string actionName, ArrayList wizardOptionDataArray, ArrayList hierarchicalNames, ArrayList nodeTypes, WizardOpertaionType operationType)
        {
            if (operationType == WizardOpertaionType.AddWizardOption)
            {
                this.Push(() =>
                {
                    bool result = true;
                    for (int i = hierarchicalNames.Count - 1; i >= 0; i--)
                    {
                        result &= this.wizardOperations.DeleteWizardOption(new aaWizardOptionPropertyData(), (string)hierarchicalNames[i], true);
                    }

                    return result;
                });
            }
            else if (operationType == WizardOpertaionType.RemoveWizardOption)
            {
                this.Push(() =>
                {
                    bool result = true;
                    for (int i = 0; i < hierarchicalNames.Count; i++)
                    {
                        result &= this.wizardOperations.AddWizardOption((NodeType)nodeTypes[i], (aaWizardOptionPropertyData)wizardOptionDataArray[i], (string)hierarchicalNames[i], true);
                    }

                    return result;
                });
            }
        }

        /// <summary>
        /// Records a change of one option: name holds the value before the change (for a move, the
        /// node's name).
        /// </summary>
        public void AddWizardOperationToUndoRedo(string actionName, string name, string hierarchicalName, NodeType nodeType, WizardOpertaionType operationType)
        {
            switch (operationType)
            {
                case WizardOpertaionType.ModifyWizardDescription:
                    this.Push(() => this.wizardOperations.ModifyWizardDescription(name, hierarchicalName, true));
                    break;
                case WizardOpertaionType.ModifyWizardExpressionString:
                    this.Push(() => this.wizardOperations.ModifyWizardExpressionString(name, hierarchicalName, true));
                    break;
                case WizardOpertaionType.ModifyDefaultValueForWizardOption:
                    this.Push(() => this.wizardOperations.ModifyDefaultValueForOption(bool.Parse(name), hierarchicalName, true));
                    break;
                case WizardOpertaionType.ModifyDefaultValueForWizardChoice:
                    this.Push(() => this.wizardOperations.ModifyDefaultValueForChoiceGroup(name, hierarchicalName, true));
                    break;
                case WizardOpertaionType.MoveUpTreeNode:
                    this.Push(() => this.wizardOperations.MoveDownTreeNode(hierarchicalName, true));
                    break;
                case WizardOpertaionType.MoveDownTreeNode:
                    this.Push(() => this.wizardOperations.MoveUpTreeNode(hierarchicalName, true));
                    break;
            }
        }

        /// <summary>
        /// Records a rename: name is the old name, hierarchicalName the option's name after the rename.
        /// </summary>
        public void AddWizardOperationToUndoRedo(string actionName, string name, string hierarchicalName, string newHierarchicalName, NodeType nodeType, WizardOpertaionType operationType)
        {
            this.Push(() => this.wizardOperations.RenameWizardOption(name, hierarchicalName, true));
        }

        /// <summary>
        /// Records a drag and drop: the dragged option's name after the move, and the group it came from.
        /// </summary>
        public void AddWizardOperationToDragDropUndoRedo(string actionName, string dragNodeHierarchicalName, string parentHierarchicalName, WizardOpertaionType operationType)
        {
            this.Push(() => this.wizardOperations.DragDropNode(dragNodeHierarchicalName, parentHierarchicalName, true));
        }

        /// <summary>
        /// Reverses the last recorded change.
        /// </summary>
        /// <returns>False when there is nothing to undo or the step failed.</returns>
        public bool Undo()
        {
            if (this.undoSteps.Count == 0)
            {
                return false;
            }

            return this.undoSteps.Pop()();
        }

        private void Push(Func<bool> undoStep)
        {
            this.undoSteps.Push(undoStep);
        }
    }
}
