namespace ElleLix.Visualization.WizardOptionsEditor
{
    /// <summary>
    /// The editor's changes to the wizard options that the undo manager replays. Every call made by
    /// the undo manager passes fromUndoManager as true, so that it records no new step.
    /// </summary>
    public interface IWizardOperations
    {
        bool AddWizardOption(NodeType nodeType, aaWizardOptionPropertyData wizardOptionData, string hierarchicalName, bool fromUndoManager);

        bool DeleteWizardOption(aaWizardOptionPropertyData wizardOptionData, string hierarchicalName, bool fromUndoManager);

        bool RenameWizardOption(string wizardOptionName, string hierarchialName, bool fromUndoManager);

        bool ModifyWizardDescription(string wizardDescription, string hierarchicalName, bool fromUndoManager);

        bool ModifyWizardExpressionString(string wizardExpressionString, string hierarchicalName, bool fromUndoManager);

        bool ModifyDefaultValueForOption(bool defaultValueForOption, string hierarchicalName, bool fromUndoManager);

        bool ModifyDefaultValueForChoiceGroup(string defaultValueForChoiceGroup, string hierarchicalName, bool fromUndoManager);

        bool MoveUpTreeNode(string hierarchicalName, bool fromUndoManager);

        bool MoveDownTreeNode(string hierarchicalName, bool fromUndoManager);

        bool DragDropNode(string dragNodeObjetHierarchialName, string targetNodeObjectHierarchialName, bool fromUndoManager);
    }
}
