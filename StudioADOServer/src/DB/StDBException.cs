/*
 * Carries a database error together with the connection ID and the SQL text. Message joins the two
 * so the command appears in logs.
 */
using System;

namespace Studio.ADOServer.DB
{
    /// <summary>
    /// StDBException reports a database error together with the
    /// connection ID and the SQL command involved.
    /// </summary>
    internal class StDBException : Exception
    {
        internal StDBException(int connectionID, string sqlCommand, string errorMessage)
            : this(connectionID, sqlCommand, errorMessage, null)
        {
        }

        /// <summary>
        /// The same errorMessage goes to the base class, and the inner exception may be null.
        /// </summary>
        internal StDBException(int connectionID, string sqlCommand, string errorMessage, Exception ex)
            : base(errorMessage, ex)
        {
            m_connId = connectionID;
            m_SqlCommand = sqlCommand;
            m_errorMessage = errorMessage;
        }

        protected int m_connId;
        protected string m_SqlCommand;
        protected string m_errorMessage = null;

        internal int ConnectionID { get { return m_connId; } }

        public override string Message
        {
            get
            {
                // Example: message "Timeout" and command "SELECT 1" give "Timeout(SQL: SELECT 1)".
                // The command part is left out when it is null or blank.
                string errorMessage = "";
                if (m_errorMessage != null)
                    errorMessage += m_errorMessage;

                if (m_SqlCommand != null && m_SqlCommand.Trim().Length > 0)
                    errorMessage += "(SQL: " + m_SqlCommand + ")";

                return errorMessage;
            }
        }
    }
}
