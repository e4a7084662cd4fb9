// Stand-in for Prism.Events.PubSubEvent (Prism is not served by NuGet): an event without payload, published to its
// subscribers as PubSubEvent<TPayload> does.
using System;

namespace Prism.Events
{
    public class PubSubEvent
    {
        private readonly PubSubEvent<object> signal = new PubSubEvent<object>();

        public void Subscribe(Action action)
        {
            this.signal.Subscribe(_ => action());
        }

        public virtual void Publish()
        {
            this.signal.Publish(null);
        }
    }
}
