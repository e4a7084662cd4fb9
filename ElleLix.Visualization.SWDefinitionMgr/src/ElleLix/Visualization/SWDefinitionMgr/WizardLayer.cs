namespace ElleLix.Visualization.SWDefinitionMgr
{
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// A layer of a symbol wizard: the graphic elements, named scripts and custom properties that are
    /// shown only while the layer's rule (its expression) holds.
    /// </summary>
    public class WizardLayer : Expression
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardLayer"/> class.
        /// </summary>
        /// <param name="configMappingTable">The configuration mapping table.</param>
        public WizardLayer(ISWConfigMappingTable configMappingTable)
            : base(configMappingTable)
        {
            this.GraphicElementIndexes = new List<uint>();
            this.NamedScripts = new List<string>();
            this.CustomProperties = new List<string>();
        }

        /// <summary>
        /// Gets the indexes of the layer's graphic elements.
        /// </summary>
        public IList<uint> GraphicElementIndexes { get; private set; }

        /// <summary>
        /// Gets the names of the layer's scripts.
        /// </summary>
        public IList<string> NamedScripts { get; private set; }

        /// <summary>
        /// Gets the names of the layer's custom properties.
        /// </summary>
        public IList<string> CustomProperties { get; private set; }

        /// <summary>
        /// Loads the layer's rule, then its elements, scripts and custom properties.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="version">version of the symbol wizard definition</param>
        public override void Load(BinaryReader reader, int version)
        {
            base.Load(reader, version);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                this.GraphicElementIndexes.Add(reader.ReadUInt32());
            }

            LoadNames(reader, this.NamedScripts);
            LoadNames(reader, this.CustomProperties);
        }

        /// <summary>
        /// Saves the layer in the layout Load reads.
        /// </summary>
        /// <param name="binaryWriter">The binary writer.</param>
        public override void Save(BinaryWriter binaryWriter)
        {
            base.Save(binaryWriter);
            binaryWriter.Write(this.GraphicElementIndexes.Count);
            foreach (uint index in this.GraphicElementIndexes)
            {
                binaryWriter.Write(index);
            }

            SaveNames(binaryWriter, this.NamedScripts);
            SaveNames(binaryWriter, this.CustomProperties);
        }

        /// <summary>
        /// Reads a count and that many names.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="names">The list the names are added to.</param>
        private static void LoadNames(BinaryReader reader, IList<string> names)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                names.Add(reader.ReadString());
            }
        }

        /// <summary>
        /// Writes the count and the names.
        /// </summary>
        /// <param name="binaryWriter">The binary writer.</param>
        /// <param name="names">The names.</param>
        private static void SaveNames(BinaryWriter binaryWriter, IList<string> names)
        {
            binaryWriter.Write(names.Count);
            foreach (string name in names)
            {
                binaryWriter.Write(name);
            }
        }
    }
}
