namespace ElleLix.Visualization.WizardOptionsEditor
{
    /// <summary>
    /// The kinds of change the wizard options editor records for undo.
    /// </summary>
    public enum WizardOpertaionType
    {
        NoOperation,
        AddWizardOption,
        RemoveWizardOption,
        RenameWizardOption,
        ModifyWizardDescription,
        ModifyWizardExpressionString,
        ModifyDefaultValueForWizardOption,
        ModifyDefaultValueForWizardChoice,
        MoveUpTreeNode,
        MoveDownTreeNode,
        DragDropWizardOption
    }
}
