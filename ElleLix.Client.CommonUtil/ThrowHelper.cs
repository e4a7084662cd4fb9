using System;

namespace ElleLix.Client.CommonUtil
{
    /// <summary>
    /// Argument checks shared by the client's classes.
    /// </summary>
    public static class ThrowHelper
    {
        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> naming the parameter when the argument is null.
        /// </summary>
        /// <param name="argument">The argument to check.</param>
        /// <param name="parameterName">The name of the parameter.</param>
        public static void ThrowIfArgumentNull(object argument, string parameterName)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }
    }
}
