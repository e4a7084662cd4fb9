// Stand-in for Prism.Events.PubSubEvent<TPayload> (Prism is not served by NuGet): an event with a payload; Publish
// hands the payload to each subscriber on the publisher's thread, in the order they subscribed.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public class PubSubEvent<TPayload>
    {
        private readonly List<Action<TPayload>> subscribers = new List<Action<TPayload>>();

        public void Subscribe(Action<TPayload> action)
        {
            lock (this.subscribers)
            {
                this.subscribers.Add(action);
            }
        }

        public virtual void Publish(TPayload payload)
        {
            Action<TPayload>[] actions;
            lock (this.subscribers)
            {
                actions = this.subscribers.ToArray();
            }
            foreach (Action<TPayload> action in actions)
            {
                action(payload);
            }
        }
    }
}
