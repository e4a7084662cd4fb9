using System;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Provides a static method for efficient creation of <see cref="DataEventArgs{T}" />.
    /// </summary>
    public static class DataEventArgs
    {
        #region Public Methods and Operators
        /// <summary>
        /// Creates a new instance of the <see cref="DataEventArgs{T}" /> class.
        /// </summary>
        /// <typeparam name="T">The type of the data.</typeparam>
        /// <param name="data">The data.</param>
        /// <returns>A new instance of the <see cref="DataEventArgs{T}"/> class.</returns>
        public static DataEventArgs<T> Create<T>(T data)
        {
            // Lets T be inferred from the argument, so Create(TimeSpan.FromSeconds(5)) yields
            // DataEventArgs<TimeSpan>.
            return new DataEventArgs<T>(data);
        }
        #endregion
    }

    /// <summary>
    /// Provides a simple implementation of typed <see cref="EventArgs" />.
    /// </summary>
    /// <typeparam name="T">The type of the data.</typeparam>
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed. Suppression is OK here.")]
    [CLSCompliant(true)]
    public class DataEventArgs<T> : EventArgs
    {
        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DataEventArgs{T}"/> class.
        /// </summary>
        /// <param name="data">The data associated with the event.</param>
        public DataEventArgs(T data)
        {
            Data = data;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Settable, so a handler can replace the value that later handlers of the same event then
        /// see.
        /// </summary>
        public T Data { get; set; }
        #endregion
    }
}
