using System;

namespace ElleLix.Client.Navigation.Action
{
    /// <summary>
    /// Thrown when a navigation action fails.
    /// </summary>
    [Serializable]
    public class NavigationActionException : Exception
    {
        public NavigationActionException(string message)
            : base(message)
        {
        }
    }
}
