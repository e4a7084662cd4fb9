using System;
using System.Data;

namespace Studio.ADOServer.DB
{
    /// <summary>
    /// A SQL command with its parameters on a connection. The values always go as parameters,
    /// never into the SQL text.
    /// </summary>
    internal class StDBCommand
    {
        internal StDBCommand(StDBConnection connection, string sqlCommand, StDBParam[] pars)
        {
            m_connection = connection;
            m_sqlCommand = sqlCommand;
            m_pars = pars;
        }

        /// <summary>
        /// The number of rows affected; a provider error comes as an StDBException.
        /// </summary>
        internal int Execute()
        {
            IDbCommand cmd = CreateCommand();
            try
            {
                return cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new StDBException(m_connection.ID, m_sqlCommand, e.Message, e);
            }
            finally
            {
                cmd.Dispose();
            }
        }

        internal IDbCommand CreateCommand()
        {
            IDbCommand cmd = m_connection.IDbConnection.CreateCommand();
            cmd.CommandText = m_sqlCommand;
            foreach (StDBParam par in m_pars)
            {
                IDbDataParameter parameter = cmd.CreateParameter();
                parameter.ParameterName = par.Name;
                parameter.Value = par.Value == null ? DBNull.Value : par.Value;
                cmd.Parameters.Add(parameter);
            }
            return cmd;
        }

        private StDBConnection m_connection;
        private string m_sqlCommand;
        private StDBParam[] m_pars;
    }
}
