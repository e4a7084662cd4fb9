using System;

namespace ElleLix.Visualization.Client.Application
{
    /// <summary>
    /// Thrown by <see cref="IShowContent"/> when a content cannot be shown.
    /// </summary>
    [Serializable]
    public class ShowContentException : Exception
    {
        public ShowContentException(ShowContentFailReason reason)
            : base(reason.ToString())
        {
            this.Reason = reason;
        }

        public ShowContentFailReason Reason { get; }
    }
}
