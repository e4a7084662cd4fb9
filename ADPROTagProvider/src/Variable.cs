/*
 * A CSV variable's name, type and dimensions, later expanded into tags.
 */
using System;
using TagSourceLibrary.PLC;

namespace ADPROTagProvider
{
    internal class Variable
    {
        public string Name;
        public DataType DataType;
        public Int32[] Dimensions;
    }
}
