/*
 * Holds one connection's settings: connection string, credentials, retry interval in milliseconds
 * and three feature flags packed into one int bit field. ToBuffer and FromBuffer move them through
 * StBuffer in a fixed order, with the text fields decrypted on read when the stored version is 2
 * or more.
 */
using System;

using Studio.ADOServer;
using Studio.ADOServer.DB;
using Studio.ADOServer.Miscellaneous;

namespace Studio.ADOServer.DB
{
    internal class StDBConnectionConfig
    {
        private string m_connection = "";
        private string m_user = "";
        private string m_pass = "";
        private int m_retryInterval = 0;
        private int m_flags = 0;
        /// <summary>
        /// Version is the first value serialized and decides on read whether the three strings are
        /// decrypted.
        /// </summary>
        private int m_version = 1;

        public StDBConnectionConfig() { }

        public string ConnectionString { get { return m_connection; } set { m_connection = value; } }
        public string User { get { return m_user; } set { m_user = value; } }
        public string Password { get { return m_pass; } set { m_pass = value; } }
        public int RetryInterval { get { return m_retryInterval; } set { m_retryInterval = value; } }
        public bool MillisecondsDisabled
        {
            // Bit 0x1 of m_flags. The two following properties use bits 0x2 and 0x4, so all three
            // round-trip through the single flags value.
            get { return (m_flags & 0x00000001) > 0; }
            set
            {
                if (value)
                    m_flags |= 0x00000001;
                else
                    m_flags &= ~0x00000001;
            }
        }
        public bool PrimaryKeyDisabled
        {
            get { return (m_flags & 0x00000002) > 0; }
            set
            {
                if (value)
                    m_flags |= 0x00000002;
                else
                    m_flags &= ~0x00000002;
            }
        }
        public bool DelimitersDisabled
        {
            get { return (m_flags & 0x00000004) > 0; }
            set
            {
                if (value)
                    m_flags |= 0x00000004;
                else
                    m_flags &= ~0x00000004;
            }
        }
        public int Version { get { return m_version; } set { m_version = value; } }


        /// <summary>
        /// Field order must match FromBuffer: version, connection, user, password, interval, flags.
        /// </summary>
        public void ToBuffer(StBuffer buf)
        {
            buf.AddValue(m_version);
            buf.AddValue(m_connection);
            buf.AddValue(m_user);
            buf.AddValue(m_pass);
            // Integer division drops sub-second parts, for example 2500 ms is written as 2.
            buf.AddValue(m_retryInterval / 1000);
            
            // The interval is written in seconds; the field keeps its value in milliseconds.
            
            buf.AddValue(m_flags);
        }

        public void FromBuffer(StBuffer buf)
        {
            // The version is read only to pick the decoding path and is not stored into m_version.
            int version = (int)buf.GetValue();

            if (version >= 2)
            {
                StudioDataProtection sdp = new StudioDataProtection();

                m_connection = sdp.Decrypt((string)buf.GetValue());
                m_user = sdp.Decrypt((string)buf.GetValue());
                m_pass = sdp.Decrypt((string)buf.GetValue());
            }
            else
            {
                m_connection = (string)buf.GetValue();
                m_user = (string)buf.GetValue();
                m_pass = (string)buf.GetValue();
            }

            m_retryInterval = (int)buf.GetValue();
            // Converts the seconds read back to milliseconds, so 2 becomes 2000.
            m_retryInterval *= 1000;
            m_flags = (int)buf.GetValue();

        }

        /// <summary>
        /// Shows only the connection string, never the user or password.
        /// </summary>
        public override string ToString()
        {
            string strRet = "";
            if (m_connection != null)
                strRet += "<ConStr: " + m_connection + ">";
            return strRet;
        }
    }
}
