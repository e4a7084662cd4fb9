using System;
using System.Collections;
using System.Data;

namespace Studio.ADOServer.DB
{
    /// <summary>
    /// One open connection per connection string for the single-connection providers, shared by
    /// every StDBConnection that opens it and closed when the last of them closes.
    /// </summary>
    internal class StDBConnectionPool
    {
        private static Hashtable m_connections = new Hashtable();
        private static Hashtable m_users = new Hashtable();

        private StDBConnectionPool()
        {
        }

        /// <summary>
        /// The first user's OpenNewConnection gives the configured connection, opened here.
        /// </summary>
        internal static IDbConnection Open(string connectionString, IStDBConnectionPoolUser user)
        {
            lock (m_connections)
            {
                IDbConnection con = (IDbConnection)m_connections[connectionString];
                if (con == null)
                {
                    con = user.OpenNewConnection();
                    con.Open();
                    m_connections[connectionString] = con;
                    m_users[connectionString] = 0;
                }
                m_users[connectionString] = (int)m_users[connectionString] + 1;
                return con;
            }
        }

        internal static void Close(string connectionString)
        {
            lock (m_connections)
            {
                IDbConnection con = (IDbConnection)m_connections[connectionString];
                if (con == null)
                    return;

                int users = (int)m_users[connectionString] - 1;
                m_users[connectionString] = users;
                if (users > 0)
                    return;

                m_connections.Remove(connectionString);
                m_users.Remove(connectionString);
                try
                {
                    con.Close();
                }
                finally
                {
                    con.Dispose();
                }
            }
        }
    }
}
