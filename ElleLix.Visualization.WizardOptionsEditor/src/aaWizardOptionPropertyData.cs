namespace ElleLix.Visualization.WizardOptionsEditor
{
    using System.Collections;

    /// <summary>
    /// A snapshot of a wizard option's settings, from which the editor creates the option or
    /// re-creates it on undo.
    /// </summary>
    public class aaWizardOptionPropertyData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="aaWizardOptionPropertyData"/> class, for an
        /// option appended at the end with no choice selected.
        /// </summary>
        public aaWizardOptionPropertyData()
        {
            this.WizardOptionNodeIndex = -1;
            this.SelectedChoiceID = -1;
        }

        public string WizardOptionName { get; set; }

        public string WizardDescription { get; set; }

        public bool DefaultValue { get; set; }

        public string WizardExpressionString { get; set; }

        public bool DefaultValueForChoiceGroupSet { get; set; }

        public ArrayList AssociatedLayers { get; set; }

        public int WizardOptionId { get; set; }

        /// <summary>
        /// Gets or sets the position of the option among its siblings; a negative index appends it.
        /// </summary>
        public int WizardOptionNodeIndex { get; set; }

        /// <summary>
        /// Gets or sets the selected choice id of the option's parent group.
        /// </summary>
        public int SelectedChoiceID { get; set; }
    }
}
