/*
 * Describes one member of a data type entirely as strings, including its size text and the name of
 * the type that owns it; every property starts null until a converter fills it.
 */
using System;

namespace Logix5000TagProvider.DataStructures
{
    class DataTypeMember
    {
        public string Name { get; set; }
        public string BitName { get; set; }
        public string Type { get; set; }
        public string Size { get; set; }
        public string DataTypeName { get; set; }

        public DataTypeMember()
        {
            Name = null;
            BitName = null;
            Type = null;
            Size = null;
            DataTypeName = null;
        }
    }
}
