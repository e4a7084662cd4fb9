/*
 * Describes a data type by name and family with its members; the constructor starts with null
 * names and an empty, non-null member list.
 */
using System.Collections.Generic;

namespace Logix5000TagProvider.DataStructures
{
    class DataType
    {
        public string Name { get; set; }
        public string FamilyType { get; set; }
        public IList<DataTypeMember> MembersList;

        public DataType()
        {
            Name = null;
            FamilyType = null;
            MembersList = new List<DataTypeMember>();
        }
    }
}
