using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider;

namespace ElleLix.Client.ProcessControlsInt.AlarmAdorner
{
    /// <summary>
    /// Hands out the alarm data of references. Within one data subscription a reference has one
    /// shared AlarmDataInternal, kept while any holder has not released it, and updated from its data
    /// subscription every <see cref="PublishInterval"/> ms. The view application offers the provider
    /// as a service under its full type name.
    /// </summary>
    public class AlarmDataProviderInternal
    {
        /// <summary>
        /// Milliseconds between two updates of every alarm data.
        /// </summary>
        public const int PublishInterval = 100;

        private readonly Dictionary<Tuple<string, DataConnection>, AlarmDataInternal> alarmData = new Dictionary<Tuple<string, DataConnection>, AlarmDataInternal>();

        private Timer publishTimer;

        /// <summary>
        /// The alarm data of <paramref name="reference"/> in <paramref name="dataSubscription"/>,
        /// shared with earlier holders while they keep it.
        /// </summary>
        public AlarmDataInternal Create(string reference, DataConnection dataSubscription)
        {
            lock (this.alarmData)
            {
                var key = Tuple.Create(reference, dataSubscription);
                AlarmDataInternal data;
                if (!this.alarmData.TryGetValue(key, out data))
                {
                    data = new AlarmDataInternal(this, reference, dataSubscription);
                    this.alarmData.Add(key, data);
                }

                data.ReferenceCount++;
                if (this.publishTimer == null)
                {
                    this.publishTimer = new Timer(this.Publish, null, 0, Timeout.Infinite);
                }

                return data;
            }
        }

        internal void Release(AlarmDataInternal data)
        {
            lock (this.alarmData)
            {
                if (--data.ReferenceCount != 0)
                {
                    return;
                }

                this.alarmData.Remove(Tuple.Create(data.Reference, data.DataSubscription));
            }

            data.Unsubscribe();
        }

        private void Publish(object state)
        {
            AlarmDataInternal[] all;
            lock (this.alarmData)
            {
                all = this.alarmData.Values.ToArray();
            }

            foreach (AlarmDataInternal data in all)
            {
                data.Update();
            }

            this.publishTimer.Change(PublishInterval, Timeout.Infinite);
        }
    }
}
