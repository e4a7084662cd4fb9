/*
 * Describes one named, typed command parameter and its value. ToBuffer and FromBuffer send it
 * through StBuffer as name, type and value, in that order.
 */
using System;

using Studio.ADOServer.Miscellaneous;

namespace Studio.ADOServer.DB
{
    internal class StDBParam
    {
        internal StDBParam(string name, StDBType type, object value)
        {
            m_name = name;
            m_type = type;
            m_value = value;
        }
        /// <summary>
        /// Value stays null, for parameters whose value is filled elsewhere.
        /// </summary>
        internal StDBParam(string name, StDBType type)
        {
            m_name = name;
            m_type = type;
            m_value = null;
        }
        /// <summary>
        /// The empty form is meant to be filled by FromBuffer.
        /// </summary>
        internal StDBParam()
        {
            m_name = "";
            m_type = StDBType.UNKNOWN;
            m_value = null;
        }


        public string Name { get { return m_name; } }
        public StDBType Type { get { return m_type; } }
        public object Value { get { return m_value; } }

        /// <summary>
        /// The type is written as a single byte. FromBuffer must read the three values in this
        /// exact order.
        /// </summary>
        internal void ToBuffer(StBuffer buf)
        {
            buf.Add(m_name);
            buf.Add((byte)m_type);
            buf.AddValue(m_value);
        }

        internal void FromBuffer(StBuffer buf)
        {
            m_name = buf.GetString();
            m_type = (StDBType)buf.GetByte();
            // The value comes back as whatever object StBuffer decoded, so it isn't checked
            // against m_type.
            m_value = buf.GetValue();
        }

        private string m_name;
        private StDBType m_type;
        private object m_value;
    }
}
