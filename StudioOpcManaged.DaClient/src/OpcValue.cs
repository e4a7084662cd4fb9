using System;

namespace StudioOpcManaged
{
    /// <summary>
    /// A value handed to the host: the value, its quality as the OPC status code and its time.
    /// </summary>
    public class OpcValue
    {
        public object Value { get; set; }

        public uint StatusCode { get; set; }

        public DateTime TimeStamp { get; set; }
    }
}
