namespace ElleLix.Visualization.WizardOptions
{
    /// <summary>
    /// Values shared by the wizard option model and its editor.
    /// </summary>
    public static class WizardOptionCommon
    {
        /// <summary>
        /// What happened to an option's name, as reported by the OptionChange event.
        /// </summary>
        public enum OptionNameState
        {
            None,
            Modify,
            CreatedWizardOption,
            DeletedWizardOption
        }
    }
}
