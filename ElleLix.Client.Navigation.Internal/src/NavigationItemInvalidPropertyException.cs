using System;

namespace ElleLix.Client.Navigation.Internal
{
    /// <summary>
    /// Thrown when a navigation item is given a value it cannot take, such as an invalid name.
    /// </summary>
    [Serializable]
    public class NavigationItemInvalidPropertyException : Exception
    {
        public NavigationItemInvalidPropertyException(string message)
            : base(message)
        {
        }
    }
}
