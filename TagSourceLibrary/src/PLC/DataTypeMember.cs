/*
 * Plain settable description of one PLC data type member: name, DataType and array dimensions,
 * with no validation; Dimensions stays null until assigned.
 */
using System;

namespace TagSourceLibrary.PLC
{
    public class DataTypeMember
    {
        public int[] Dimensions
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public DataType Type
        {
            get;
            set;
        }
    }
}
