/*
 * Value-type record for one named reference in aaReferenceList: its strings, type, DatasourceType
 * flags, the objects added with it and per-element index lists. Being a struct, a copy taken from
 * a table must be stored back after changes.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections;
    using System.Collections.Generic;

    public struct aaReferenceStruct
    {
        public string NewString;
        public string OldString;
        public string ReferenceName;
        public RequiredType type;
        public TextSubstitutionDataType DatasourceType;
        public ArrayList ObjectCallingList;
        public Dictionary<aaGraphicElement, List<int>> WKCList;

        public bool dirty;

        public bool IsNamespaceAdded;

        /// <summary>
        /// Copies the names, type, DatasourceType and flags; the clone gets new empty calling and
        /// index lists rather than copies of the originals.
        /// </summary>
        public aaReferenceStruct Clone()
        {
            return new aaReferenceStruct()
                       {
                           NewString = this.NewString,
                           OldString = this.OldString,
                           ReferenceName = this.ReferenceName,
                           type = this.type,
                           DatasourceType = this.DatasourceType,
                           dirty = this.dirty,
                           IsNamespaceAdded = this.IsNamespaceAdded,
                           ObjectCallingList = new ArrayList(),
                           WKCList = new Dictionary<aaGraphicElement, List<int>>()
                       };
        }
    }
}
