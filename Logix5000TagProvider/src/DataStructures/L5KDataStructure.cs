using System.Collections.Generic;

namespace Logix5000TagProvider.DataStructures
{
    /// <summary>
    /// A representation of a parameter from an l5k file, used for deserializing
    /// aoi dataTypes.
    /// </summary>
    class Parameter
    {
        /// <summary>
        /// Size is a number here, while TagClass keeps its size as text.
        /// </summary>
        public string Name { get; set; }
        public string Type { get; set; }
        public int Size { get; set; }
        public bool Alias { get; set; }
        public bool HasIndex { get; set; }
    }

    /// <summary>
    /// A representation of a program tag with in a l5k file.
    /// </summary>
    class Program
    {
        public string Name { get; set; }

        /// <summary>
        /// This is a public field, not a property, so ReadFile can pass it by ref when rewriting
        /// string-family types.
        /// </summary>
        public IList<TagClass> ProgramTags;
        public Program()
        {
            Name = null;

            ProgramTags = new List<TagClass>();
        }
    }

    /// <summary>
    /// A representation of a tag with in a l5k file.
    /// </summary>
    class TagClass
    {
        public string Name { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Size holds the text between the brackets, for example "3" for INT[3], and stays null for
        /// scalar tags.
        /// </summary>
        public string Size { get; set; }
        /// <summary>
        /// Alias is set only for alias tags; such tags leave Type null.
        /// </summary>
        public string Alias { get; set; }
        public TagClass()
        {
            Name = null;
            Type = null;
            Size = null;
            Alias = null;
        }
    }

}
