using System;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Raises an event when it has handlers.
    /// </summary>
    public static class EventHandlerExtensions
    {
        public static void Raise<T>(this EventHandler<T> handler, object sender, T e)
            where T : EventArgs
        {
            handler?.Invoke(sender, e);
        }
    }
}
