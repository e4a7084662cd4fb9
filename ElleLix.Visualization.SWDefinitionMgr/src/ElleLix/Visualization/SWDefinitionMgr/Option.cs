namespace ElleLix.Visualization.SWDefinitionMgr
{
    using System;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// A wizard option that is either set (true) or not (false).
    /// </summary>
    public class Option : OptionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Option"/> class.
        /// </summary>
        /// <param name="configMappingTable">The configuration mapping table.</param>
        public Option(ISWConfigMappingTable configMappingTable)
            : base(configMappingTable)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether the option is set.
        /// </summary>
        public bool Value { get; set; }

        /// <summary>
        /// Gets the type of the node.
        /// </summary>
        public override NodeType NodeType
        {
            get { return NodeType.Option; }
        }

        /// <summary>
        /// Sets the value from "True" or "False" (in any case).
        /// </summary>
        /// <param name="value">The value text.</param>
        public override void UpdateValue(string value)
        {
            bool parsedValue;
            if (!bool.TryParse(value, out parsedValue))
            {
                throw new ApplicationException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not a value of option {1}.", value, this.Name));
            }

            this.Value = parsedValue;
        }

        /// <summary>
        /// Clones this option.
        /// </summary>
        /// <returns>The copy of the option.</returns>
        public override object Clone()
        {
            var option = new Option(this.configMappingTable) { Value = this.Value };
            this.CloneInternal(option);
            return option;
        }

        /// <summary>
        /// Loads the option.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="version">version of the symbol wizard definition</param>
        public override void Load(BinaryReader reader, int version)
        {
            base.Load(reader, version);
            this.Value = reader.ReadBoolean();
        }

        /// <summary>
        /// Saves the option.
        /// </summary>
        /// <param name="binaryWriter">The binary writer.</param>
        public override void Save(BinaryWriter binaryWriter)
        {
            base.Save(binaryWriter);
            binaryWriter.Write(this.Value);
        }
    }
}
