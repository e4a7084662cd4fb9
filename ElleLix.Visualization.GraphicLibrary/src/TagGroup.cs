namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using ElleLix.Visualization.GraphicScriptTypes;

    /// <summary>
    /// This struct holds information about a tag in the galaxy.
    /// It tells the tag name and the type of tag it is.
    /// </summary>
    internal struct TagInfo : IComparable
    {
        public string Tagname;
        public TagType Type;

        public Int32 CompareTo(object other)
        {
            if (other == null)
            {
                if (this.Tagname != null)
                {
                    return 1;
                }
                else
                {
                    // Returns 0 when the argument is null and this Tagname is also null.
                    return 0; // both are null
                }
            }

            // An argument that is not a TagInfo throws InvalidCastException.
            TagInfo t = (TagInfo)other;
            // Returns 0 for equal tag names and 1 otherwise, never a negative value. Type is
            // ignored.
            return ((this.Tagname != t.Tagname) ? 1 : 0);
        }
    }

    [ExcludeFromCodeCoverage]
    internal struct DotFieldInfo : IComparable
    {
        public string Name;
        public DotFieldType Type;

        public DotFieldInfo(string inName, DotFieldType inType)
        {
            this.Name = inName;
            this.Type = inType;
        }

        public Int32 CompareTo(object other)
        {
            // The comparison is culture-sensitive and uses Name only; a null Name sorts before any
            // text. A null argument throws when it is unboxed.
            return String.Compare(this.Name, ((DotFieldInfo)other).Name);
        }
    }
}
