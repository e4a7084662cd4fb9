using System;

namespace XiAPI
{
    /// <summary>
    /// A value of an Xi item as the host gets it: the value, its time, its status code and the
    /// status text.
    /// </summary>
    public class XiValue
    {
        public object Value;
        public DateTime TimeStamp;
        public uint StatusCode;
        public string StatusMessage;
    }
}
