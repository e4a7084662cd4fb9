namespace ElleLix.Visualization.SWDefinitionMgr
{
    using System;
    using System.Globalization;

    /// <summary>
    /// A choice of a choice group: a name and the rule that decides whether it is visible. It has no
    /// value of its own; the group's CurrentChoice names the chosen one.
    /// </summary>
    public class Choice : OptionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Choice"/> class.
        /// </summary>
        /// <param name="configMappingTable">The configuration mapping table.</param>
        public Choice(ISWConfigMappingTable configMappingTable)
            : base(configMappingTable)
        {
        }

        /// <summary>
        /// Gets the type of the node.
        /// </summary>
        public override NodeType NodeType
        {
            get { return NodeType.Choice; }
        }

        /// <summary>
        /// A choice is chosen through its group, so no value can be set on it.
        /// </summary>
        /// <param name="value">The value text.</param>
        public override void UpdateValue(string value)
        {
            throw new ApplicationException(string.Format(CultureInfo.InvariantCulture, "Choice {0} has no value; choose it through its group.", this.Name));
        }

        /// <summary>
        /// Clones this choice.
        /// </summary>
        /// <returns>The copy of the choice.</returns>
        public override object Clone()
        {
            var choice = new Choice(this.configMappingTable);
            this.CloneInternal(choice);
            return choice;
        }
    }
}
