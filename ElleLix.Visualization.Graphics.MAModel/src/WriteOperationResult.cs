/*
 * Holds the outcome of a write as a success flag and a message. The constructor sets both values
 * once, and the properties only read them back.
 */
namespace ElleLix.Visualization.Graphics.MAModel
{
    /// <summary>
    /// Class to represent a write operation result.
    /// </summary>
    public class WriteOperationResult
    {
        #region Fields
        private string message;
        private bool operationResult;
        #endregion

        #region Constructors
        /// <summary>
        /// The message is stored exactly as given and may be null.
        /// </summary>
        public WriteOperationResult(bool operationResult, string message)
        {
            this.operationResult = operationResult;
            this.message = message;
        }
        #endregion

        #region Properties
        public bool OperationResult
        {
            get { return this.operationResult; }
        }

        public string Message
        {
            get { return message; }
        }
        #endregion
    }
}
