/*
 * Holds the type information read for one XSY variable or DDT member: its TagType, a structure
 * type name, and optional array dimensions.
 */
using System;
using System.Collections.Generic;
using TagSourceLibrary.PLC;
using TagSourceLibrary.Data;
using BrivoVia;

namespace XSYManager
{
    public class DataBlockType
    {
        public string typeName { get; set; }
        public Boolean isArray { get; set; }
        public Boolean isStructure { get; set; }
        public Int32 arraySize { get; set; }

        public TagSourceLibrary.Data.TagType tagType { get; set; }
        private List<int> arrayDims;
        public List<int> ArrayDims
        {
            get { return arrayDims; }
            set { arrayDims = value; }
        }
    }
}
