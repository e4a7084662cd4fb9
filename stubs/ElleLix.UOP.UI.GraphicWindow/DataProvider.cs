// Stand-in for the viewer's data provider (ElleLix.UOP.UI.GraphicWindow), which is not part of this repository: the running graphics' references, read and written over a data bus IData service.
namespace ElleLix.UOP.UI.GraphicWindow
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Windows.Forms;
    using Asb.Runtime.V3;
    using ElleLix.Visualization.GraphicLibrary;
    using ElleLix.Visualization.GraphicLibraryPublic;
    using ElleLixServices.ASBContract;

    /// <summary>
    /// The viewer's data provider: one subscription with the data bus service, whose items are
    /// the references subscribed, each under the data source ID the subscription manager gave it.
    /// Every scan period it publishes the subscription and hands each changed value, with its
    /// quality and time, to the callback of its reference; a reference the service does not know
    /// gets one bad-quality update at the next scan. Writes go to the service.
    /// </summary>
    public class DataProvider : IDataProviderService, IDisposable
    {
        private readonly DataV3Client m_client;
        private readonly long m_subscriptionID;
        private readonly Dictionary<int, string> m_references = new Dictionary<int, string>();
        private readonly Dictionary<int, ILocalDataChangeCallback> m_callbacks = new Dictionary<int, ILocalDataChangeCallback>();
        private readonly List<int> m_notFound = new List<int>();
        private readonly Timer m_scanTimer;

        /// <summary>
        /// Connects to the data bus service running under the name; throws when there is none.
        /// </summary>
        public DataProvider(string dataServiceName, int scanPeriod)
        {
            m_client = new DataV3Client(dataServiceName);
            string message;
            if (!m_client.Connect(out message))
                throw new InvalidOperationException(message);
            m_client.CreateSubscription(out m_subscriptionID, Connection, 0, (ulong)scanPeriod);
            m_scanTimer = new Timer { Interval = Math.Max(1, scanPeriod) };
            m_scanTimer.Tick += (sender, e) => Publish();
            m_scanTimer.Start();
        }

        private ConnectionId Connection
        {
            get { return new ConnectionId { Id = m_client.ConnectionID }; }
        }

        public void Subscribe(int dataSourceID, string reference, ILocalDataChangeCallback callback)
        {
            m_references[dataSourceID] = reference;
            m_callbacks[dataSourceID] = callback;
            ItemStatus[] status;
            ItemRegistration[] registrations;
            m_client.AddMonitoredItems(out status, out registrations, Connection, m_subscriptionID,
                new[] { new MonitoredItem { Active = true, Item = Identity(dataSourceID) } }, 0);
            if (status != null && status[0].ErrorCode != 0)
                m_notFound.Add(dataSourceID);
        }

        public void Unsubscribe(int dataSourceID)
        {
            ItemStatus[] status;
            m_client.DeleteMonitoredItems(out status, Connection, m_subscriptionID, new[] { new MonitoredItem { Item = Identity(dataSourceID) } });
            m_callbacks.Remove(dataSourceID);
            m_references.Remove(dataSourceID);
        }

        public bool Write(int dataSourceID, aaData value)
        {
            ItemStatus[] status;
            var writeValue = new WriteValue { Value = Variant.Create(value.Value), Timestamp = value.TimeStamp };
            return m_client.Write(out status, Connection, new[] { Identity(dataSourceID) }, new[] { writeValue }, 0).Success
                && status[0].ErrorCode == 0;
        }

        private ItemIdentity Identity(int dataSourceID)
        {
            string reference;
            m_references.TryGetValue(dataSourceID, out reference);
            return new ItemIdentity { ItemIdentityType = 2, Id = (ulong)dataSourceID, Name = reference };
        }

        private void Publish()
        {
            ItemStatus[] status;
            MonitoredItemValue[] values;
            try
            {
                m_client.Publish(out status, out values, Connection, m_subscriptionID);
            }
            catch (CommunicationException)
            {
                // The service stopped: no more values come.
                m_scanTimer.Stop();
                return;
            }
            string notFound = "The data service does not know the reference.";
            foreach (int id in m_notFound.ToArray())
            {
                m_notFound.Remove(id);
                ILocalDataChangeCallback callback;
                if (m_callbacks.TryGetValue(id, out callback))
                    callback.SendDataChange(id, new aaData(), new aaQuality(OpcQualityMask.StatusBad), new aaDataStatus { Category = aaDataStatusCategory.ConfigurationError }, ref notFound);
            }
            foreach (MonitoredItemValue changed in values ?? new MonitoredItemValue[0])
            {
                ILocalDataChangeCallback callback;
                if (!m_callbacks.TryGetValue((int)changed.Item.Id.GetValueOrDefault(), out callback))
                    continue;
                var value = new aaData(changed.Value.Value.Item) { TimeStamp = changed.Value.Timestamp.GetValueOrDefault().ToLocalTime() };
                string description = string.Empty;
                callback.SendDataChange((int)changed.Item.Id.Value, value, new aaQuality((OpcQualityMask)changed.Value.Status.Quality), new aaDataStatus(), ref description);
            }
        }

        public void Dispose()
        {
            m_scanTimer.Dispose();
            m_client.Dispose();
        }
    }
}
