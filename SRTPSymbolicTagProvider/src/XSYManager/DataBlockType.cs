/*
 * Carries the type of one data block: its name, its array and structure flags, its array size and
 * dimension list, and its tag type. ArrayDims stays null until a value is assigned.
 */
using System;
using System.Collections.Generic;
using TagSourceLibrary.Data;

namespace XSYManager
{
    public class DataBlockType
    {
        private List<Int32> arrayDims;
        public string typeName { set; get; }
        public bool isArray { set; get; }
        public bool isStructure { set; get; }
        public Int32 arraySize { set; get; }
        public TagType tagType { set; get; }
       
        public List<Int32> ArrayDims
        {
            get { return arrayDims; }
            set { arrayDims = value; }
        }
       
    }
}
