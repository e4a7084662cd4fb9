using System;
using System.Runtime.Serialization;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// An exceptions thrown while building a menu.
    /// </summary>
    [Serializable]
    public class AsyncMenuException : Exception
    {
        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncMenuException" /> class.
        /// </summary>
        public AsyncMenuException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncMenuException" /> class
        /// with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public AsyncMenuException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncMenuException" /> class
        /// with a specified error message and a reference to the inner exception that
        /// is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public AsyncMenuException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncMenuException" /> class
        /// with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="info" /> parameter is <see langword="null" />.</exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">The class name is <see langword="null" /> or HResult is zero (0).</exception>
        protected AsyncMenuException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
