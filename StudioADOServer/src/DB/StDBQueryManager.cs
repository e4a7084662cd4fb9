using System;
using System.Collections;

namespace Studio.ADOServer.DB
{
    /// <summary>
    /// Static registry of open queries keyed by random positive handles, as
    /// StDBConnectionManager keeps the connections.
    /// </summary>
    internal class StDBQueryManager
    {
        private static Hashtable m_queries = new Hashtable();
        private static Random m_rnd = new Random();

        private StDBQueryManager()
        {
        }

        internal static int Create(StDBConnection connection, string sqlCommand, StDBParam[] pars, long maxRows)
        {
            return Add(new StDBQuery(connection, sqlCommand, pars, maxRows));
        }

        /// <summary>
        /// SELECT of the columns (all when none is given) of the table, with the filter as its
        /// WHERE and the order as its ORDER BY when they are not empty; values in the filter come
        /// as parameters.
        /// </summary>
        internal static int Create(StDBConnection connection,
            string tableName, string[] tableColumns, string tableFilter, string tableOrder,
            StDBParam[] pars, long maxRows)
        {
            string sqlCommand = "SELECT " + (tableColumns.Length > 0 ? String.Join(", ", tableColumns) : "*") + " FROM " + tableName;
            if (tableFilter.Length > 0)
                sqlCommand += " WHERE " + tableFilter;
            if (tableOrder.Length > 0)
                sqlCommand += " ORDER BY " + tableOrder;
            return Add(new StDBQuery(connection, sqlCommand, pars, maxRows));
        }

        private static int Add(StDBQuery query)
        {
            lock (m_queries)
            {
                int handle;
                do
                    handle = m_rnd.Next(1, int.MaxValue);
                while (m_queries.ContainsKey(handle));
                m_queries.Add(handle, query);
                return handle;
            }
        }

        internal static void Remove(int handle)
        {
            lock (m_queries)
                m_queries.Remove(handle);
        }

        internal static StDBQuery GetQuery(int handle)
        {
            lock (m_queries)
                return (StDBQuery)m_queries[handle];
        }
    }
}
