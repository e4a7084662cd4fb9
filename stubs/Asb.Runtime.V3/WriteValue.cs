// Stand-in for the data bus SDK: a value to write, with its timestamp and the operator's comment.
namespace Asb.Runtime.V3
{
    using System;

    public class WriteValue
    {
        public Variant Value { get; set; }

        public DateTime? Timestamp { get; set; }

        public string Comment { get; set; }
    }
}
