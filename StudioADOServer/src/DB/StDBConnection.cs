/*
 * Wraps one database session for a client. The constructor resolves a provider from the connection
 * string, and Open either borrows a shared connection from StDBConnectionPool (single-connection
 * providers) or builds a provider-specific IDbConnection through reflection.
 * TranslatedConnectionString rewrites the stored string for that provider before use. Query
 * handles created through StDBQueryManager are tracked in m_queries so Close and the connection
 * manager's idle collector can release them. m_LastTimeUsed is refreshed on each open, query and
 * execute so idle connections can be detected.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;

using Studio.ADOServer;
using Studio.ADOServer.Miscellaneous;

namespace Studio.ADOServer.DB
{
    internal class StDBConnection : IStDBConnectionPoolUser
    {
        /// <summary>
        /// The provider is resolved once from the connection string. The ID stays 0 until
        /// StDBConnectionManager assigns one after Open.
        /// </summary>
        internal StDBConnection(StDBConnectionConfig config)
        {
            m_queries = new ArrayList();
            m_config = config;
            m_id = 0;
            m_provider = StDBProvider.GetProvider(config.ConnectionString);
        }

        /// <summary>
        /// The finalizer runs the same cleanup as an explicit Close: queries removed from
        /// StDBQueryManager and the connection released.
        /// </summary>
        ~StDBConnection() { Close(); }

        /// <summary>
        /// Takes a snapshot under a lock on this instance. QueryIDs is a new array, so a caller
        /// such as the idle collector can remove queries while walking it.
        /// </summary>
        internal InfoConnection GetInfo()
        {
            InfoConnection info = new InfoConnection();

            System.Threading.Monitor.Enter(this);
            info.ID = m_id;
            info.TimeOpen = m_TimeOpen;
            info.LastTimeUsed = m_LastTimeUsed;
            
            try
            {
                info.QueryIDs = new int[m_queries.Count];
                int i = 0;
                foreach (object query in m_queries)
                {
                    info.QueryIDs[i] = (int)query;
                    i++;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }

            return info;
        }

        internal StDBProvider Provider { get { return m_provider; } }
        internal StDBConnectionConfig Config { get { return m_config; } }
        internal IDbConnection IDbConnection { get { return m_dbConnection; } }

        internal int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }
        internal int ClientID
        {
            get { return m_clientId; }
            set { m_clientId = value; }
        }


        /// <summary>
        /// Does nothing to the connection if one already exists, but m_TimeOpen is still reset to
        /// now on every call.
        /// </summary>
        internal void Open()
        {
            if (m_dbConnection == null)
            {
                if (m_provider.SingleConnection)
                {
                    try
                    {
                        // Single-connection providers share one connection per connection string
                        // through the pool, with this object registered as a user of it.
                        m_dbConnection = StDBConnectionPool.Open(Config.ConnectionString, this);
                        m_LastTimeUsed = DateTime.Now;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    // Contrucao da instancia
                    m_dbConnection = CreateConnectionInstance();
                    // The translated string includes User ID and Password, so the physical
                    // connection carries the credentials from the config.
                    m_dbConnection.ConnectionString = TranslatedConnectionString(true);

                    if (m_dbConnection.State == ConnectionState.Closed ||
                        m_dbConnection.State == ConnectionState.Broken)
                    {
                        try
                        {
                            m_dbConnection.Open();
                            m_LastTimeUsed = DateTime.Now;
                            LogConnectionString(LogType.information, "Database Open Connection", "Success", m_dbConnection.ConnectionString);
                        }
                        catch (Exception ex)
                        {
                            // An open failure is logged with the connection string, not rethrown,
                            // and m_dbConnection stays assigned.
                            LogConnectionString(LogType.error, "Could not open connection.", ex.ToString(), m_dbConnection.ConnectionString);
                        }
                    }
                }
            }
            m_TimeOpen = DateTime.Now;
        }

        /// <summary>
        /// Registers the new query handle with this connection. More than one open handle is logged
        /// as a warning but still allowed.
        /// </summary>
        internal int OpenQuery(string sqlCommand, StDBParam[] pars, long maxRows)
        {
            int query = 0;

            query = StDBQueryManager.Create(this, sqlCommand, pars, maxRows);
            m_LastTimeUsed = DateTime.Now;
            m_queries.Add(query);

            if (m_queries.Count > 1)
                Log(LogType.warning, "Unexpected query.", m_queries.Count.ToString() + " queries opened in connection. (" + sqlCommand + ")");

            return query;
        }

        internal int OpenQuery(
            string tableName, string[] tableColumns, string tableFilter, string tableOrder,
            StDBParam[] pars, long maxRows)
        {
            int query = 0;

            query = StDBQueryManager.Create(this,
                tableName, tableColumns, tableFilter, tableOrder,
                pars, maxRows);

            m_LastTimeUsed = DateTime.Now;
            m_queries.Add(query);

            if (m_queries.Count > 1)
                Log(LogType.warning, "Unexpected query.",
                    m_queries.Count.ToString() + 
                    " queries opened in connection. Table: " + tableName + ", Filter:" + tableFilter);

            return query;
        }

        /// <summary>
        /// Only handles owned by this connection are removed from StDBQueryManager. An unknown
        /// handle is logged and ignored.
        /// </summary>
        internal void CloseQuery(int queryHandle)
        {
            if (m_queries.Contains(queryHandle))
            {
                m_queries.Remove(queryHandle);
                StDBQueryManager.Remove(queryHandle);                
            }
            else
                Log(LogType.warning, "Close query failed", "Invalid ID: " + queryHandle.ToString());
        }

        internal bool HasQuery(int queryHandle)
        {
            return m_queries.Contains(queryHandle);
        }

        internal StDBQuery GetQuery(int queryHandle)
        {
            // Retorna a query apenas se ela estiver nesta conexão.
            if (m_queries.Contains(queryHandle))
                return StDBQueryManager.GetQuery(queryHandle);
            else
                return null;
        }

        /// <summary>
        /// Runs a command without creating a tracked query, so nothing is added to m_queries.
        /// </summary>
        internal int Execute(string sqlCommand, StDBParam[] pars)
        {
            StDBCommand cmd = new StDBCommand(this, sqlCommand, pars);
            m_LastTimeUsed = DateTime.Now;
            return cmd.Execute();
        }

        /// <summary>
        /// Returns false when no connection was held, and true when one was released without an
        /// exception. The pooled path always reports true.
        /// </summary>
        internal bool Close()
        {
            foreach (object query in m_queries)
                StDBQueryManager.Remove((int)query);

            m_queries.Clear();

            m_TimeOpen = DateTime.MinValue;

            if (m_dbConnection != null)
            {
                bool ok = true;

                if (m_provider.SingleConnection)
                    StDBConnectionPool.Close(Config.ConnectionString);
                else
                {
                    try
                    {
                        if(m_dbConnection.State == ConnectionState.Open)
                            m_dbConnection.Close();
                    }
                    catch
                    {
                        ok = false;
                    }
                    finally
                    {
                        // Dispose runs in finally so the instance is released even when Close
                        // throws.
                        m_dbConnection.Dispose();
                    }
                }

                m_dbConnection = null;
                return ok;
            }
            else
            {
                return false;
            }
        }

        internal void Log(LogType type, string message, string detail)
        {
            Logger.Log(type, m_clientId, m_id, message, detail);
        }

        internal void LogConnectionString(LogType type, string message, string detail, string connection_string)
        {
            Logger.LogConnectionString(type, m_clientId, m_id, message, detail, connection_string);
        }


        private ArrayList m_queries = null;
        private StDBConnectionConfig m_config = null;
        private StDBProvider m_provider = null;
        private int m_id = 0;
        private int m_clientId = 0;
        private IDbConnection m_dbConnection = null;
        private DateTime m_TimeOpen = DateTime.MinValue;
        private DateTime m_LastTimeUsed = DateTime.MinValue;

        #region Conexao

        /// <summary>
        /// Loads the provider assembly by its simple or partial name rather than a full strong
        /// name.
        /// </summary>
        private static Assembly LoadAssembly(string assembly)
        {
            return Assembly.LoadWithPartialName(assembly);
        }

        /// <summary>
        /// Example with the SqlConnection class: "Provider=SQLOLEDB;Data Source=srv;Use Encryption
        /// for Data=True" becomes "Data Source=srv;Encrypt=true", then "; User ID=u" and ";
        /// Password=p" are added when bIncludeUser is set and those fields are non-empty.
        /// </summary>
        internal string TranslatedConnectionString(bool bIncludeUser)
        {
            string strConnectionString = "";

            StDBProvider provider = Provider;
            StDBConnectionConfig connection_config = Config;

            // For OleDb the whole string, including its Provider= part, is passed through
            // unchanged.
            if (provider.ConnectionClass == "System.Data.OleDb.OleDbConnection")
            {
                // Connection string com provider e usada sem alteracao
                strConnectionString = connection_config.ConnectionString;
            }
            else
            {
                string[] strSplit;
                // Every other provider is rebuilt segment by segment, and any segment containing
                // PROVIDER= is dropped.
                strSplit = connection_config.ConnectionString.Split(';');
                for (int i = 0; i < strSplit.Length; i++)
                {
                    // Remove parametros de configuracao do OLEDB
                    if (strSplit[i].ToUpper().IndexOf("PROVIDER=") < 0)
                    {
                        // MySql
                        if (provider.Name.CompareTo("MYSQLPROV") == 0)
                        {
                            // MySQL segments for Extended Properties and Integrated Security are
                            // skipped.
                            string strPar = strSplit[i].ToUpper();
                            if (
                                strPar.IndexOf("EXTENDED PROPERTIES=") >= 0 ||
                                strPar.IndexOf("INTEGRATED SECURITY=") >= 0)
                            {
                                continue;
                            }
                        }

                        // OLE DB keywords are mapped to SqlClient ones. Any "Use Encryption for
                        // Data" segment becomes Encrypt=true whatever its value, and Trust Server
                        // Certificate is true only when the segment ends in TRUE.
                        if (provider.ConnectionClass.Equals("System.Data.SqlClient.SqlConnection"))
                        {
                            string strPar = strSplit[i].ToUpper().Trim();

                            // Encription
                            if (strPar.IndexOf("USE ENCRYPTION FOR DATA") >= 0)
                                strSplit[i] = "Encrypt=true";

                            // Trust Server Certificate
                            if (strPar.IndexOf("TRUST SERVER CERTIFICATE") >= 0)
                                strSplit[i] = "TrustServerCertificate=" + (strPar.EndsWith("TRUE") ? "true" : "false");

                            // Server SPN e "connect time" sao do OLEDB mas, caso tenha ficado perdido por ai, idetificamos o OLEDB e ignoramos.
                            if (strPar.IndexOf("SERVER SPN") >= 0 || strPar.Equals("CONNECT TIME"))
                                continue;

                            // Compatibility
                            if (strPar.Equals("DATATYPECOMPATIBILITY=80"))
                                strSplit[i] = "Type System Version=SQL Server 2005";
                        }

                        // Append
                        if (strConnectionString.Length > 0)
                            strConnectionString += ";";
                        // Kept segments are joined with a single semicolon.
                        strConnectionString += strSplit[i];
                    }
                }
            }

            // Odbc
            if (provider.ConnectionClass == "System.Data.Odbc.OdbcConnection")
                strConnectionString = 
                    strConnectionString.Replace("Data Source", "DSN").Trim(' ');
            else 
            {
                // The order matters: "Data Source=mydb;Location=host" becomes "Database=mydb;Data
                // Source=host". Swapping the two replacements would turn the new Data Source into
                // Database as well.
                if (provider.Name.CompareTo("MYSQLPROV") == 0)
                {
                    // MYSQL
                    strConnectionString = 
                        strConnectionString.Replace("Data Source", "Database").Trim(' ');
                    strConnectionString =
                        strConnectionString.Replace("Location", "Data Source").Trim(' ');
                }
            }

            // Credentials are appended last, each with a "; " separator, and empty values are
            // skipped.
            if (bIncludeUser)
            {
                if (connection_config.User.Length > 0)
                    strConnectionString = strConnectionString + "; User ID=" + connection_config.User;
                if (connection_config.Password.Length > 0)
                    strConnectionString = strConnectionString + "; Password=" + connection_config.Password;
            }

            return strConnectionString;
        }

        /// <summary>
        /// Builds an unopened connection of the provider's ConnectionClass through reflection. It
        /// throws StDBException when the provider is unknown, the assembly won't load, or the class
        /// can't be instantiated.
        /// </summary>
        internal IDbConnection CreateConnectionInstance()
        {
            IDbConnection con = null;

            if (m_provider == null)
                throw new StDBException(
                    m_id,
                    "",
                    StResourceMgr.GetString("Connection.Could.Not.Be.Created") + " " + StResourceMgr.GetString("Unknown.Provider"));

            // The exception for a null assembly is thrown inside this try, so the catch wraps it.
            // Callers then see the class-creation message with the assembly message as the inner
            // exception.
            try
            {
                // Preparacao do assembly
                Assembly assembly = LoadAssembly(m_provider.Assembly);

                // Carrega o assembly
                if (assembly == null)
                    throw new StDBException(
                        m_id,
                        "",
                        StResourceMgr.GetString("Connection.Could.Not.Be.Created") + " " +
                        StResourceMgr.GetString("Assembly.Could.Not.Be.Loaded") + " [" +
                        m_provider.Assembly + "] ");

                // Cria a instancia
                con = (IDbConnection)assembly.CreateInstance(m_provider.ConnectionClass);
            }
            catch (Exception e)
            {
                throw new StDBException(
                    m_id,
                    "",
                    StResourceMgr.GetString("Connection.Could.Not.Be.Created") + " " +
                    StResourceMgr.GetString("Error.Create.Connection.Class") + " [" +
                    m_provider.ConnectionClass + "] ",
                    e);
            }

            // CreateInstance returns null when the type name isn't found in the assembly, which
            // ends up here.
            if (con == null)
                throw new StDBException(
                    m_id,
                    "",
                    StResourceMgr.GetString("Connection.Could.Not.Be.Created") + " " +
                    StResourceMgr.GetString("Error.Create.Connection.Class") + " [" +
                    m_provider.ConnectionClass + "] ");

            return con;
        }

        /// <summary>
        /// Opens a fresh connection outside the pool to check it, logs the outcome, then closes it
        /// in finally. Callers receive a configured but closed instance, even when opening failed.
        /// </summary>
        public IDbConnection OpenNewConnection()
        {
            IDbConnection dbcon = CreateConnectionInstance();
            dbcon.ConnectionString = TranslatedConnectionString(true);

            try
            {
                dbcon.Open();
                LogConnectionString(LogType.trace, "Open Database Connection", "Success", dbcon.ConnectionString);
            }
            catch (Exception e)
            {
                LogConnectionString(LogType.error, "Could not open connection.", e.ToString(), dbcon.ConnectionString);
            }
            finally
            {
                try{dbcon.Close();} catch{}
            }

            return dbcon;

        }

        #endregion
    }
}
