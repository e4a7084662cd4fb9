namespace ElleLix.Visualization.SWDefinitionMgr
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// The configuration mapping table of a symbol wizard definition: for each kind of name, the list of
    /// names, where the index of a name is its position in the list.
    /// </summary>
    public class SWConfigMappingTable : ISWConfigMappingTable, IDisposable
    {
        /// <summary>
        /// Field that holds the names of each kind.
        /// </summary>
        private Dictionary<SWMappingType, List<string>> names = new Dictionary<SWMappingType, List<string>>();

        /// <summary>
        /// Gets the index of the name, adding the name when it is not in the table yet.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="mappingType">The kind of name.</param>
        /// <returns>The index of the name.</returns>
        public short GetIndex(string name, SWMappingType mappingType)
        {
            List<string> list = this.GetNames(mappingType);
            int index = list.IndexOf(name);
            if (index < 0)
            {
                list.Add(name);
                index = list.Count - 1;
            }

            return (short)index;
        }

        /// <summary>
        /// Gets the name at the index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="mappingType">The kind of name.</param>
        /// <returns>The name, or an empty string when no name has the index.</returns>
        public string GetName(short index, SWMappingType mappingType)
        {
            List<string> list = this.GetNames(mappingType);
            return index >= 0 && index < list.Count ? list[index] : string.Empty;
        }

        /// <summary>
        /// Loads the table: the number of kinds, then for each kind its byte, its name count and its names.
        /// </summary>
        /// <param name="binaryReader">The binary reader.</param>
        public void Load(BinaryReader binaryReader)
        {
            this.names.Clear();
            int typeCount = binaryReader.ReadInt32();
            for (int i = 0; i < typeCount; i++)
            {
                List<string> list = this.GetNames((SWMappingType)binaryReader.ReadByte());
                int nameCount = binaryReader.ReadInt32();
                for (int j = 0; j < nameCount; j++)
                {
                    list.Add(binaryReader.ReadString());
                }
            }
        }

        /// <summary>
        /// Saves the table in the layout Load reads.
        /// </summary>
        /// <param name="binaryWriter">The binary writer.</param>
        public void Save(BinaryWriter binaryWriter)
        {
            binaryWriter.Write(this.names.Count);
            foreach (KeyValuePair<SWMappingType, List<string>> pair in this.names)
            {
                binaryWriter.Write((byte)pair.Key);
                binaryWriter.Write(pair.Value.Count);
                foreach (string name in pair.Value)
                {
                    binaryWriter.Write(name);
                }
            }
        }

        /// <summary>
        /// Releases the names.
        /// </summary>
        public void Dispose()
        {
            this.names.Clear();
        }

        /// <summary>
        /// Gets the names of a kind, creating the list on first use.
        /// </summary>
        /// <param name="mappingType">The kind of name.</param>
        /// <returns>The list of names.</returns>
        private List<string> GetNames(SWMappingType mappingType)
        {
            List<string> list;
            if (!this.names.TryGetValue(mappingType, out list))
            {
                list = new List<string>();
                this.names.Add(mappingType, list);
            }

            return list;
        }
    }
}
