namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections.Generic;
    using ElleLix.Visualization.GraphicLibraryInternal;
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// Keeps the subscriptions of the expressions of a running graphic. Each distinct reference
    /// gets one data source ID, and the references outside the graphic are subscribed under it
    /// with the running program's data provider. A value received for an ID is kept and handed to
    /// every registered (shown) expression that reads it; when that changes the expression's
    /// value, its owner evaluates and applies the new state. A value written for an ID goes to the
    /// data provider; with none (a graphic run without the program's data), it is received at
    /// once. Elements whose hosted control's properties are read as data register as property
    /// sources and look for changed values on each scan.
    /// </summary>
    public class aaDataSubscriptionManager : ILocalDataChangeCallback
    {
        private class Subscription
        {
            internal aaExpression Expression;
            internal IExpressionDataChange DataChange;
            internal bool Registered;
        }

        private readonly Dictionary<string, int> m_idsByReference = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, aaData> m_values = new Dictionary<int, aaData>();
        private readonly List<Subscription> m_subscriptions = new List<Subscription>();
        private List<int> m_checkpointIDs;
        private readonly List<IaaRuntimePropertyProvider> m_propertySources = new List<IaaRuntimePropertyProvider>();
        private readonly HashSet<int> m_providerIDs = new HashSet<int>();

        /// <summary>
        /// The data provider of the running program, handed in by the program that runs the
        /// graphics; client controls reach it as IDataProviderService.
        /// </summary>
        public IDataProviderService m_dataProviderManager;

        public void RegisterPropertySource(IaaRuntimePropertyProvider propertySource)
        {
            if (propertySource != null && !m_propertySources.Contains(propertySource))
                m_propertySources.Add(propertySource);
        }

        public void UnregisterPropertySource(IaaRuntimePropertyProvider propertySource)
        {
            m_propertySources.Remove(propertySource);
        }

        /// <summary>
        /// Has each registered property source look for changed property values (and report
        /// them); run on each scan of the running graphic.
        /// </summary>
        public void CheckPropertySources()
        {
            foreach (IaaRuntimePropertyProvider propertySource in m_propertySources.ToArray())
                propertySource.CheckForPropertyChanges();
        }

        public void SubscribeExpression(aaExpression expression, aaGraphicElement owningElement,
                                        IExpressionDataChange dataChange, ISubscriberClient client, string owningObject)
        {
            if (expression == null || FindSubscription(expression) != null)
                return;

            if (expression.m_dataSourceList != null)
            {
                foreach (aaDataSource dataSource in expression.m_dataSourceList)
                {
                    int id;
                    if (!m_idsByReference.TryGetValue(dataSource.DataSourceTag, out id))
                    {
                        id = m_idsByReference.Count + 1;
                        m_idsByReference.Add(dataSource.DataSourceTag, id);
                    }
                    dataSource.m_dataSourceID = id;
                    if (m_checkpointIDs != null && !m_checkpointIDs.Contains(id))
                        m_checkpointIDs.Add(id);
                    if (m_dataProviderManager != null && dataSource.DataSourceType == aaDataSourceType.ExternalReference && m_providerIDs.Add(id))
                        m_dataProviderManager.Subscribe(id, dataSource.DataSourceTag, this);
                }
            }

            m_subscriptions.Add(new Subscription { Expression = expression, DataChange = dataChange, Registered = true });
            if (client != null)
                client.Register(ref expression);
        }

        public void UnsubscribeExpression(aaExpression expression, aaGraphicElement owningElement, ISubscriberClient client)
        {
            Subscription subscription = FindSubscription(expression);
            if (subscription == null)
                return;
            m_subscriptions.Remove(subscription);
            if (expression.m_dataSourceList != null)
            {
                // A data source no other subscribed expression reads is no longer needed.
                foreach (aaDataSource dataSource in expression.m_dataSourceList)
                {
                    int id = dataSource.m_dataSourceID;
                    if (!m_subscriptions.Exists(s => Reads(s.Expression, id)) && m_providerIDs.Remove(id))
                        m_dataProviderManager.Unsubscribe(id);
                }
            }
            if (client != null)
                client.Unregister(ref expression);
        }

        public void RegisterExpression(aaExpression expression)
        {
            Subscription subscription = FindSubscription(expression);
            if (subscription != null)
                subscription.Registered = true;
        }

        public void UnregisterExpression(aaExpression expression)
        {
            Subscription subscription = FindSubscription(expression);
            if (subscription != null)
                subscription.Registered = false;
        }

        /// <summary>
        /// Writes a value to a data source: through the data provider when the data source is
        /// subscribed with it, else it is received at once. Returns false for an ID that was
        /// never handed out, or a write the data provider refused.
        /// </summary>
        internal bool WriteData(int dataSourceID, aaData value, aaQuality quality)
        {
            if (value == null || !m_idsByReference.ContainsValue(dataSourceID))
                return false;
            if (m_providerIDs.Contains(dataSourceID))
                return m_dataProviderManager.Write(dataSourceID, value);
            ReceiveData(dataSourceID, value, quality, new aaDataStatus());
            return true;
        }

        /// <summary>
        /// A new value (with its quality, status and time) the data provider received for a data
        /// source.
        /// </summary>
        public void SendDataChange(int dataSourceID, aaData value, aaQuality quality, aaDataStatus status, ref string description)
        {
            if (value != null && m_idsByReference.ContainsValue(dataSourceID))
                ReceiveData(dataSourceID, value, quality, status);
        }

        /// <summary>
        /// Stores a value for a data source and passes it to the registered expressions reading it.
        /// </summary>
        private void ReceiveData(int dataSourceID, aaData value, aaQuality quality, aaDataStatus dataStatus)
        {
            aaData stored = value.Clone();
            stored.Quality = quality != null ? quality.OpcQuality : OpcQualityMask.StatusGood;
            if (!stored.HasValidTimeStamp)
                stored.TimeStamp = aaClock.Now;
            m_values[dataSourceID] = stored;

            foreach (Subscription subscription in m_subscriptions.ToArray())
            {
                if (!subscription.Registered)
                    continue;
                int id = dataSourceID;
                aaData data = stored;
                aaQuality dataQuality = new aaQuality(stored.Quality);
                aaDataStatus status = dataStatus ?? new aaDataStatus();
                string description = string.Empty;
                if (subscription.Expression.UpdateValue(ref id, ref data, ref dataQuality, ref status, ref description) == aaDataValueUpdateStatus.Updated
                    && subscription.DataChange != null
                    && subscription.DataChange.Evaluate() != aaDataValueUpdateStatus.Error)
                {
                    subscription.DataChange.Apply();
                }
            }
        }

        /// <summary>
        /// Starts noting the data sources subscribed from now on, e.g. while a popup's graphic
        /// starts.
        /// </summary>
        public void StartSubscriptionCheckpoint()
        {
            m_checkpointIDs = new List<int>();
        }

        /// <summary>
        /// Ends the noting and returns the data sources subscribed since the checkpoint started.
        /// </summary>
        public List<int> StopSubscriptionCheckPoint()
        {
            List<int> ids = m_checkpointIDs;
            m_checkpointIDs = null;
            return ids;
        }

        /// <summary>
        /// Hands the values already known for the data sources to the expressions reading them,
        /// so a graphic that just started shows them at once.
        /// </summary>
        public void ForceDataUpdate(List<int> dataSourceIDs)
        {
            foreach (int id in dataSourceIDs)
            {
                aaData value = ReadData(id);
                if (value != null)
                    ReceiveData(id, value, new aaQuality(value.Quality), new aaDataStatus());
            }
        }

        /// <summary>
        /// The last value written for a data source, or null.
        /// </summary>
        internal aaData ReadData(int dataSourceID)
        {
            aaData value;
            return m_values.TryGetValue(dataSourceID, out value) ? value : null;
        }

        private Subscription FindSubscription(aaExpression expression)
        {
            return m_subscriptions.Find(s => ReferenceEquals(s.Expression, expression));
        }

        private static bool Reads(aaExpression expression, int dataSourceID)
        {
            if (expression.m_dataSourceList != null)
            {
                foreach (aaDataSource dataSource in expression.m_dataSourceList)
                {
                    if (dataSource.m_dataSourceID == dataSourceID)
                        return true;
                }
            }
            return false;
        }
    }
}
