namespace ElleLix.Visualization.Graphics.MAModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The actions queued for a container's sync timer, taken in the order they were added.
    /// </summary>
    public class PendingActionList
    {
        private readonly List<Action> actions = new List<Action>();

        public void Add(Action action)
        {
            lock (this.actions)
            {
                this.actions.Add(action);
            }
        }

        /// <summary>
        /// Takes the queued actions; an empty array when none is queued.
        /// </summary>
        public Action[] GetProcessingList()
        {
            lock (this.actions)
            {
                Action[] taken = this.actions.ToArray();
                this.actions.Clear();
                return taken;
            }
        }

        public void ClearProcessingList()
        {
            lock (this.actions)
            {
                this.actions.Clear();
            }
        }
    }
}
