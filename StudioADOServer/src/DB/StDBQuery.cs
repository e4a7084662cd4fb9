using System;
using System.Collections;
using System.Data;

namespace Studio.ADOServer.DB
{
    /// <summary>
    /// An opened query: its rows (at most maxRows; all for 0 or less) are read when it opens, then
    /// handed out in pieces. LastActivity tells the idle collector when it was last opened or read.
    /// </summary>
    internal class StDBQuery
    {
        internal StDBQuery(StDBConnection connection, string sqlCommand, StDBParam[] pars, long maxRows)
        {
            IDbCommand cmd = new StDBCommand(connection, sqlCommand, pars).CreateCommand();
            try
            {
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    m_names = new string[reader.FieldCount];
                    m_types = new StDBType[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        m_names[i] = reader.GetName(i);
                        m_types[i] = (StDBType)StBuffer.TypeOf(reader.GetFieldType(i));
                    }
                    while ((maxRows <= 0 || m_rows.Count < maxRows) && reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        m_rows.Add(row);
                    }
                }
            }
            catch (Exception e)
            {
                throw new StDBException(connection.ID, sqlCommand, e.Message, e);
            }
            finally
            {
                cmd.Dispose();
            }
            m_lastActivity = DateTime.Now;
        }

        internal DateTime LastActivity { get { return m_lastActivity; } }

        /// <summary>
        /// The column count, then each column's name and StDBType.
        /// </summary>
        internal void ColumnsToBuffer(StBuffer buf)
        {
            buf.AddValue(m_names.Length);
            for (int i = 0; i < m_names.Length; i++)
            {
                buf.AddValue(m_names[i]);
                buf.AddValue((int)m_types[i]);
            }
        }

        /// <summary>
        /// Up to count of the rows not yet read: their number, whether they are the last, then
        /// their values row by row.
        /// </summary>
        internal void RowsToBuffer(StBuffer buf, int count)
        {
            m_lastActivity = DateTime.Now;
            int rows = Math.Max(0, Math.Min(count, m_rows.Count - m_position));
            buf.AddValue(rows);
            buf.AddValue(m_position + rows == m_rows.Count);
            for (int i = 0; i < rows; i++)
                foreach (object value in (object[])m_rows[m_position + i])
                    buf.AddValue(value);
            m_position += rows;
        }

        private string[] m_names;
        private StDBType[] m_types;
        private ArrayList m_rows = new ArrayList();
        private int m_position = 0;
        private DateTime m_lastActivity = DateTime.MinValue;
    }
}
