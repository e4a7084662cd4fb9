// Stand-in for the data bus SDK: a value with its timestamp and quality.
namespace Asb.Runtime.V3
{
    using System;

    public class RuntimeValue
    {
        public Variant Value { get; set; }

        public DateTime? Timestamp { get; set; }

        public ASBStatus Status { get; set; }
    }
}
