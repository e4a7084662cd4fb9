namespace ElleLix.Visualization.SWDefinitionMgr
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// A wizard option whose value is one of its choices.
    /// </summary>
    public class ChoiceGroup : OptionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChoiceGroup"/> class.
        /// </summary>
        /// <param name="configMappingTable">The configuration mapping table.</param>
        public ChoiceGroup(ISWConfigMappingTable configMappingTable)
            : base(configMappingTable)
        {
            this.CurrentChoice = string.Empty;
            this.Choices = new List<Choice>();
        }

        /// <summary>
        /// Gets or sets the name of the chosen choice.
        /// </summary>
        public string CurrentChoice { get; set; }

        /// <summary>
        /// Gets the choices of the group.
        /// </summary>
        public IList<Choice> Choices { get; private set; }

        /// <summary>
        /// Gets the type of the node.
        /// </summary>
        public override NodeType NodeType
        {
            get { return NodeType.ChoiceGroup; }
        }

        /// <summary>
        /// Chooses the choice of that name (in any case).
        /// </summary>
        /// <param name="value">The name of a choice of the group.</param>
        public override void UpdateValue(string value)
        {
            var choice = this.Choices.FirstOrDefault(c => string.Equals(c.Name, value, StringComparison.InvariantCultureIgnoreCase));
            if (choice == null)
            {
                throw new ApplicationException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not a choice of {1}.", value, this.Name));
            }

            this.CurrentChoice = choice.Name;
        }

        /// <summary>
        /// Evaluates the rule of the group, then the rules of its choices.
        /// </summary>
        /// <param name="referenceResoler">The reference resolver.</param>
        /// <returns>The value of the group's rule.</returns>
        public override bool? Evaluate(ReferenceResolver referenceResoler)
        {
            var result = base.Evaluate(referenceResoler);
            foreach (var choice in this.Choices)
            {
                choice.Evaluate(referenceResoler);
            }

            return result;
        }

        /// <summary>
        /// Clones this group with its choices.
        /// </summary>
        /// <returns>The copy of the group.</returns>
        public override object Clone()
        {
            var choiceGroup = new ChoiceGroup(this.configMappingTable) { CurrentChoice = this.CurrentChoice };
            foreach (var choice in this.Choices)
            {
                choiceGroup.Choices.Add((Choice)choice.Clone());
            }

            this.CloneInternal(choiceGroup);
            return choiceGroup;
        }

        /// <summary>
        /// Loads the group and its choices.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="version">version of the symbol wizard definition</param>
        public override void Load(BinaryReader reader, int version)
        {
            base.Load(reader, version);
            this.CurrentChoice = reader.ReadString();
            int choiceCount = reader.ReadInt32();
            for (int i = 0; i < choiceCount; i++)
            {
                var choice = new Choice(this.configMappingTable);
                choice.Load(reader, version);
                this.Choices.Add(choice);
            }
        }

        /// <summary>
        /// Saves the group and its choices.
        /// </summary>
        /// <param name="binaryWriter">The binary writer.</param>
        public override void Save(BinaryWriter binaryWriter)
        {
            base.Save(binaryWriter);
            binaryWriter.Write(this.CurrentChoice);
            binaryWriter.Write(this.Choices.Count);
            foreach (var choice in this.Choices)
            {
                choice.Save(binaryWriter);
            }
        }
    }
}
