/*
 * Fans a change out to every registered IDataChange; the lock lets Add, Remove and OnDataChange be
 * called from different threads.
 */
namespace ElleLix.Visualization.Services.RuntimeData.TableBase
{
    using System.Collections.Generic;

    /// <summary>
    /// The notifications registered with an item of runtime data; a change goes to each of them.
    /// </summary>
    public class DataChangeList : IDataChange
    {
        private readonly List<IDataChange> notifications = new List<IDataChange>();

        public void Add(IDataChange notification)
        {
            lock (this.notifications)
            {
                this.notifications.Add(notification);
            }
        }

        public void Remove(IDataChange notification)
        {
            lock (this.notifications)
            {
                // Removes one registration only; a notification added twice is then still called
                // once.
                this.notifications.Remove(notification);
            }
        }

        public void OnDataChange(ChangePriority priority = ChangePriority.Normal)
        {
            IDataChange[] registered;
            lock (this.notifications)
            {
                // Notifications are called outside the lock on this snapshot, so they may add or
                // remove registrations meanwhile without breaking the loop.
                registered = this.notifications.ToArray();
            }

            foreach (IDataChange notification in registered)
            {
                notification.OnDataChange(priority);
            }
        }
    }
}
