using System;
using System.Collections.Generic;

namespace ElleLix.Client.ProcessControlsInt.AlarmAdorner
{
    /// <summary>
    /// Hands out the alarm data of references. Within one data subscription a reference has one
    /// shared AlarmDataInternal, kept while any holder has not released it. The view application
    /// offers the provider as a service under its full type name.
    /// </summary>
    public class AlarmDataProviderInternal
    {
        private readonly Dictionary<Tuple<string, object>, AlarmDataInternal> alarmData = new Dictionary<Tuple<string, object>, AlarmDataInternal>();

        /// <summary>
        /// The alarm data of <paramref name="reference"/> in <paramref name="dataSubscription"/>,
        /// shared with earlier holders while they keep it.
        /// </summary>
        public AlarmDataInternal Create(string reference, object dataSubscription)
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
                return data;
            }
        }

        internal void Release(AlarmDataInternal data)
        {
            lock (this.alarmData)
            {
                if (--data.ReferenceCount == 0)
                {
                    this.alarmData.Remove(Tuple.Create(data.Reference, data.DataSubscription));
                }
            }
        }
    }
}
