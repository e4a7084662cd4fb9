using System;

namespace Studio.ADOServer.DB
{
    /// <summary>
    /// The ADO.NET provider for the OLE DB provider named in a connection string
    /// ("Provider=MySQLProv;..."): the assembly loaded by partial name and the connection class
    /// created from it. Providers with no managed counterpart of their own go through OleDb.
    /// </summary>
    internal class StDBProvider
    {
        private static readonly StDBProvider[] m_providers =
        {
            new StDBProvider("MYSQLPROV", "MySql.Data", "MySql.Data.MySqlClient.MySqlConnection", false),
            new StDBProvider("SQLOLEDB", "System.Data", "System.Data.SqlClient.SqlConnection", false),
            new StDBProvider("SQLNCLI", "System.Data", "System.Data.SqlClient.SqlConnection", false),
            new StDBProvider("MSOLEDBSQL", "System.Data", "System.Data.SqlClient.SqlConnection", false),
            new StDBProvider("MSDASQL", "System.Data", "System.Data.Odbc.OdbcConnection", false),
        };

        private StDBProvider(string name, string assembly, string connectionClass, bool singleConnection)
        {
            m_name = name;
            m_assembly = assembly;
            m_connectionClass = connectionClass;
            m_singleConnection = singleConnection;
        }

        internal string Name { get { return m_name; } }
        internal string Assembly { get { return m_assembly; } }
        internal string ConnectionClass { get { return m_connectionClass; } }
        /// <summary>
        /// True for file databases (Jet, ACE), whose clients share one physical connection
        /// through StDBConnectionPool.
        /// </summary>
        internal bool SingleConnection { get { return m_singleConnection; } }

        /// <summary>
        /// Null when the connection string names no provider. A versioned name
        /// ("SQLNCLI11", "MSDASQL.1") matches its table entry.
        /// </summary>
        internal static StDBProvider GetProvider(string connectionString)
        {
            foreach (string part in connectionString.Split(';'))
            {
                string[] pair = part.Split(new char[] { '=' }, 2);
                if (pair.Length < 2 || pair[0].Trim().ToUpper() != "PROVIDER")
                    continue;

                string name = pair[1].Trim().ToUpper();
                foreach (StDBProvider provider in m_providers)
                    if (name.StartsWith(provider.Name))
                        return provider;

                return new StDBProvider(name, "System.Data", "System.Data.OleDb.OleDbConnection",
                    name.StartsWith("MICROSOFT.JET") || name.StartsWith("MICROSOFT.ACE"));
            }
            return null;
        }

        private string m_name;
        private string m_assembly;
        private string m_connectionClass;
        private bool m_singleConnection;
    }
}
