namespace ElleLix.Visualization.SWDefinitionMgr
{
    using System;
    using System.IO;

    /// <summary>
    /// A wizard option of a symbol wizard definition: a named node whose rule (its expression) decides
    /// whether it is visible, and whose value can be overridden.
    /// </summary>
    public abstract class OptionBase : Expression, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OptionBase"/> class.
        /// </summary>
        /// <param name="configMappingTable">The configuration mapping table.</param>
        protected OptionBase(ISWConfigMappingTable configMappingTable)
            : base(configMappingTable)
        {
            this.Name = string.Empty;
        }

        /// <summary>
        /// Gets or sets the name of the option.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the type of the node, written before the option's data.
        /// </summary>
        public abstract NodeType NodeType { get; }

        /// <summary>
        /// Sets the value of the option from its text.
        /// </summary>
        /// <param name="value">The value text.</param>
        /// <exception cref="ApplicationException">The text is not a value of this option.</exception>
        public abstract void UpdateValue(string value);

        /// <summary>
        /// Clones this option.
        /// </summary>
        /// <returns>The copy of the option.</returns>
        public abstract object Clone();

        /// <summary>
        /// Loads the name and the rule.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="version">version of the symbol wizard definition</param>
        public override void Load(BinaryReader reader, int version)
        {
            this.Name = reader.ReadString();
            base.Load(reader, version);
        }

        /// <summary>
        /// Saves the name and the rule.
        /// </summary>
        /// <param name="binaryWriter">The binary writer.</param>
        public override void Save(BinaryWriter binaryWriter)
        {
            binaryWriter.Write(this.Name);
            base.Save(binaryWriter);
        }

        /// <summary>
        /// Copies the name and the rule.
        /// </summary>
        /// <param name="expression">The copy.</param>
        protected override void CloneInternal(Expression expression)
        {
            base.CloneInternal(expression);
            ((OptionBase)expression).Name = this.Name;
        }
    }
}
