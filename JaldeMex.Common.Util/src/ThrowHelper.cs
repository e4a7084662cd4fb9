using System;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Throws the argument and state exceptions of this library.
    /// </summary>
    internal static class ThrowHelper
    {
        public static void ThrowIfArgumentNull(object argument, string name)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(name);
            }
        }

        public static void ThrowInvalidOperation(string message)
        {
            throw new InvalidOperationException(message);
        }
    }
}
