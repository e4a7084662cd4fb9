/*
 * Keeps a process-wide table of open StDBConnection objects keyed by random positive integer
 * handles, guarded by a lock on the table itself. Create runs the idle collector, opens a
 * connection and registers it. GetConnection and Remove look handles up and release them.
 * ExecuteGarbageCollector reads its settings on the first call, runs at most once per configured
 * period, drops stale queries and closes connections whose last use and queries are all older than
 * the idle limit.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Resources;
using System.Threading;


using Studio.ADOServer;
using Studio.ADOServer.Miscellaneous;

namespace Studio.ADOServer.DB
{
    internal class StDBConnectionManager
    {
        /// <summary>
        /// Maps handle (int) to StDBConnection. Every read and write happens under Monitor on this
        /// table.
        /// </summary>
        private static Hashtable m_connections = new Hashtable();
        /// <summary>
        /// Used only while the table lock is held.
        /// </summary>
        private static Random m_rnd = new Random();

        /// <summary>
        /// -1 means the collector settings have not been read yet.
        /// </summary>
        private static int m_nGCEnabled = -1;
        private static int m_nGCPeriod = -1;
        private static int m_nGCMaxOpenTime = -1;
        /// <summary>
        /// Starts at type initialization, so the first collection waits one full period.
        /// </summary>
        private static DateTime m_dtGCLastExecution = DateTime.Now;

        private static string m_GCLock = "";

        private StDBConnectionManager()
        {
        }

        /// <summary>
        /// The connection is opened before the lock is taken, so a slow open doesn't block other
        /// callers.
        /// </summary>
        internal static int Create(StDBConnectionConfig cfg)
        {
            ExecuteGarbageCollector();

            int connectionID = -1;
            StDBConnection con = new StDBConnection(cfg);

            // Open connection
            con.Open();

            // Collect ID and add to hash
            Monitor.Enter(m_connections);
            try
            {
                do
                {
                    // Next(1, int.MaxValue) yields 1 to int.MaxValue - 1, so a handle is never 0,
                    // the ID an unregistered connection has. A used value just draws again.
                    connectionID = m_rnd.Next(1, int.MaxValue);
                    if (!m_connections.ContainsKey(connectionID))
                    {
                        try
                        {
                            con.ID = connectionID;
                            m_connections.Add(con.ID, con);
                            break;
                        }
                        catch (ArgumentException e)
                        {
                            StTracer.Trace(
                                LogType.error,
                                con.ClientID,
                                con.ID,
                                "Database - Connection openned - Failure",
                                e.Message);
                            con.Close();
                            con = null;
                        }
                    }
                }
                while (m_connections.ContainsKey(connectionID));
            }
            finally
            {
                Monitor.Exit(m_connections);
            }

            return connectionID;
        }

        /// <summary>
        /// The entry is taken out under the lock and closed afterwards, so a slow close doesn't
        /// hold the table. An unknown handle returns quietly.
        /// </summary>
        internal static void Remove(int handle)
        {
            StDBConnection con = null;

            // Collect object into the hash table
            Monitor.Enter(m_connections);
            try
            {
                if (m_connections.ContainsKey(handle))
                {
                    con = (StDBConnection)m_connections[handle];
                    m_connections.Remove(handle);
                }
            }
            finally
            {
                Monitor.Exit(m_connections);
            }

            // Nao esta na lista
            if (con == null)
                return;

            // Ok, I know the object, so I can close the connection
            if (con.Close())
                StTracer.Trace(
                    LogType.trace,
                    con.ClientID,
                    con.ID,
                    "Database - Connection closed - Success", "");
            else
                StTracer.Trace(
                    LogType.error,
                    con.ClientID,
                    con.ID,
                    "Database - Connection Closed - Failure", "");

            con = null;
        }


        internal static StDBConnection GetConnection(int handle)
        {
            Monitor.Enter(m_connections);
            try
            {
                if (m_connections.ContainsKey(handle))
                    return (StDBConnection)m_connections[handle];
                else
                    return null;
            }
            finally
            {
                Monitor.Exit(m_connections);
            }
        }

        /// <summary>
        /// Connections are listed in ascending handle order, each with a snapshot from GetInfo.
        /// </summary>
        internal static InfoConnection[] GetConnectionList()
        {
            Monitor.Enter(m_connections);
            ArrayList idList = new ArrayList();
            ArrayList ret = new ArrayList();

            try
            {
                // Coleta os ids
                foreach (int iD in m_connections.Keys)
                    idList.Add(iD);

                // Ordena a lista dos IDs
                idList.Sort();

                // Coleta os dados em ordem
                foreach (int selID in idList)
                {
                    StDBConnection con = (StDBConnection)m_connections[selID];
                    InfoConnection info = con.GetInfo();
                    ret.Add(info);
                }
            }
            finally
            {
                Monitor.Exit(m_connections);
            }

            return (InfoConnection[])ret.ToArray(typeof(InfoConnection));
        }

        /// <summary>
        /// C# implementation of an embeded simple - garbage collector
        /// Closes idle objects after idle time.
        /// </summary>
        internal static int ExecuteGarbageCollector()
        {
            DateTime dtNow = DateTime.Now;
            Monitor.Enter(m_GCLock);
            try
            {
                // Configuration once - static GC
                if (m_nGCEnabled < 0)
                {
                    // Check configuration
                    m_nGCEnabled = Math.Max(0, StDBSettings.GetInt("Performance", "GarbageCollectorConnectionEnabled", 1));
                    m_nGCPeriod = Math.Max(0, StDBSettings.GetInt("Performance", "GarbageCollectorConnectionPeriod", 1));
                    // Negative settings are clamped to 0. A period of 0 makes every call due, and
                    // an idle limit of 0 treats anything not touched after this moment as idle.
                    m_nGCMaxOpenTime = Math.Max(0, StDBSettings.GetInt("Performance", "GarbageCollectorCursorMaxOpenTime", 1));
                }

                // Controle da execucao
                // GC desabilitada ou ainda nao eh hora de tratar
                if (m_nGCEnabled == 0 || m_dtGCLastExecution > dtNow.AddMinutes(-1 * m_nGCPeriod))
                    return 0;

                // Garante uma execucao por vez
                m_dtGCLastExecution = dtNow;
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(m_GCLock);
            }

            // Obtem o tempo maximo de idle
            dtNow = dtNow.AddMinutes(-1 * m_nGCMaxOpenTime);

            // Lista de teste
            ArrayList lstConnections = new ArrayList();

            Monitor.Enter(m_connections);
            try
            {
                // Vasculha a lista
                foreach (StDBConnection con in m_connections.Values)
                {
                    // Verifica se esta ocioso
                    bool bOciosa = true;
                    InfoConnection conInfo = con.GetInfo();

                    // A recent LastTimeUsed keeps the connection even when all its queries are
                    // stale.
                    if (conInfo.LastTimeUsed > dtNow)
                    {
                        bOciosa = false;
                    }

                    // Vasculha as querys
                    foreach (int queryID in conInfo.QueryIDs)
                    {
                        StDBQuery query = StDBQueryManager.GetQuery(queryID);
                        // Tratativa
                        if (query != null)
                        {
                            // Ainda esta valida?
                            if (query.LastActivity > dtNow && query.LastActivity > DateTime.MinValue)
                            {
                                bOciosa = false;
                            }
                            else
                            {
                                // Esta marcada para remocao
                                StTracer.Trace(
                                    LogType.error,
                                    con.ClientID,
                                    con.ID,
                                    "Connection Garbage Collector - Removing Query",
                                    "Query ID: " + queryID.ToString("X"));
                                // Stale queries are removed from StDBQueryManager only. The
                                // connection's m_queries still lists the handle until the
                                // connection is closed.
                                StDBQueryManager.Remove(queryID);
                            }
                        }
                    }

                    // Connection para remocao?
                    if (bOciosa)
                    {
                        StTracer.Trace(
                            LogType.error,
                            con.ClientID,
                            con.ID,
                            "Connection Garbage Collector - Removing Connection",
                            "Connection ID: " + con.ID.ToString("X"));
                        // Handles are collected first because the hashtable can't change while its
                        // Values are enumerated.
                        lstConnections.Add(con.ID);
                    }
                }

                // Elimina a partir da lista fornecida.
                foreach (int connID in lstConnections)
                    Remove(connID);
            }
            catch (Exception e)
            {
                StTracer.Trace(
                    LogType.error,
                    0,
                    0,
                    "Connection Garbage Collector - Could not execute.",
                    "Error: " + e.Message);
            }
            finally
            {
                Monitor.Exit(m_connections);
            }

            return lstConnections.Count;
        }
    }
}
