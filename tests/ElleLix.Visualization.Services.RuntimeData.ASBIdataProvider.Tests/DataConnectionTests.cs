/*
 * Drives a DataConnection against an in-process DataService named "Plant". StartService installs
 * TestHost as the host's dependency resolver, starts the service with two values and opens the
 * connection, and StopService undoes these steps in reverse order. Tests create a subscription,
 * add ExternalDataReference items to it, and call PublishUpdates with a map from subscription item
 * id to reference; published values land in each reference's ReferenceVTS. Reads, plain and
 * secured writes, read-only mode, and loss and recovery of the service are each checked against
 * the values the service holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Asb.Runtime.V3;
using ElleLix.Client.HostConfig;
using ElleLix.RuntimeData.RuntimeDataContracts;
using ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider;
using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace RuntimeData.Tests
{
    [TestClass]
    public class DataConnectionTests
    {
        /// <summary>
        /// The reconnection test replaces this with a newly started service, so StopService stops
        /// whichever instance is current.
        /// </summary>
        private DataService service;
        private DataConnection connection;

        [TestInitialize]
        public void StartService()
        {
            // Set first so the service and connection find TestHost, which returns itself for any
            // service type it implements, such as IUserAuthentication.
            HostConfiguration.DependencyResolver = new TestHost();
            this.service = DataService.Start("Plant");
            this.service.SetValue("Tank1.Level", 12.5);
            this.service.SetValue("Pump1.Running", true);
            // The reference factory is set in the initializer, so the connection has it before any
            // subscription exists.
            this.connection = new DataConnection("Plant") { ExternalDataReferenceFactory = new ExternalDataReferenceFactory() };
        }

        [TestCleanup]
        public void StopService()
        {
            // The connection is disposed before the service stops, and the resolver is cleared
            // last so the next StartService begins from null.
            this.connection.Dispose();
            this.service.Stop();
            HostConfiguration.DependencyResolver = null;
        }

        [TestMethod]
        public void MonitoredItemsGetTheirValuesAndChangesThroughPublish()
        {
            // The connection is expected to be up once a subscription exists.
            long subscription = this.connection.CreateSubscription();
            Assert.IsTrue(this.connection.IsConnected);
            var level = new ExternalDataReference("Plant:Tank1.Level");
            var running = new ExternalDataReference("Plant:Pump1.Running");
            Assert.IsTrue(this.connection.AddMonitoredItems(subscription, new IExternalDataReference[] { level, running }));
            // The map is built after AddMonitoredItems because that call assigns the
            // SubscriptionItemId used as each key.
            var references = ReferenceMap(level, running);

            // The first publish delivers the current value of every item, one ItemValue per item.
            ItemValue[] values = this.connection.PublishUpdates(subscription, references, CancellationToken.None);
            CollectionAssert.AreEquivalent(new ulong?[] { level.SubscriptionItemId, running.SubscriptionItemId }, values.Select(v => v.ID).ToArray());
            Assert.AreEqual(12.5, level.ReferenceVTS.ValueInternal.ValueAsDouble);
            Assert.AreEqual(DataType.Double, level.ReferenceVTS.ValueInternal.DataType);
            Assert.IsTrue(running.ReferenceVTS.ValueInternal.ValueAsBool);

            this.service.SetValue("Tank1.Level", 14.0);
            // Only Tank1.Level changed, so just its item comes back, and its Value is the
            // reference's own VTS, updated in place to 14.0.
            values = this.connection.PublishUpdates(subscription, references, CancellationToken.None);
            Assert.AreEqual(level.SubscriptionItemId, values.Single().ID);
            Assert.AreSame(level.ReferenceVTS, values.Single().Value);
            Assert.AreEqual(14.0, level.ReferenceVTS.ValueInternal.ValueAsDouble);

            // With nothing changed an empty array comes back, not null; null marks a lost
            // connection, as the reconnection test shows.
            Assert.AreEqual(0, this.connection.PublishUpdates(subscription, references, CancellationToken.None).Length);
        }

        [TestMethod]
        public void ReadGivesTheItemsCurrentValue()
        {
            var level = this.Monitor("Plant:Tank1.Level", out long subscription);
            this.service.SetValue("Tank1.Level", 3.25);

            // Read returns the reference's own VTS, already holding 3.25 although no publish ran
            // after the change.
            VTS vts = this.connection.Read(level);
            Assert.AreSame(level.ReferenceVTS, vts);
            Assert.AreEqual(3.25, vts.ValueInternal.ValueAsDouble);
        }

        [TestMethod]
        public void WriteChangesTheValueAndItsCompletionReachesTheReference()
        {
            var level = this.Monitor("Plant:Tank1.Level", out long subscription);
            int changes = 0;
            level.DataChanged += (s, e) => changes++;
            var written = new VTS(new DataValue(20.0, DataType.Double));

            // The service holds 20.0 as soon as Write returns; the change count is checked only
            // after the following publish.
            Assert.AreEqual(WriteOperationStatus.WriteNoStatus, this.connection.Write(level, written, 0));
            Assert.AreEqual(20.0, this.service.GetValue("Tank1.Level"));

            ItemValue[] values = this.connection.PublishUpdates(subscription, ReferenceMap(level), CancellationToken.None);
            Assert.AreEqual(20.0, values.Single().Value.ValueInternal.ValueAsDouble);
            Assert.AreEqual(1, changes, "the write's completion is handed to its reference");
        }

        [TestMethod]
        public void SecuredWriteIsRefusedAndLeavesTheValue()
        {
            var level = this.Monitor("Plant:Tank1.Level", out long subscription);
            var written = new VTS(new DataValue(99.0, DataType.Double));

            // The operator's credentials are expected to be refused, leaving the 12.5 set in
            // StartService.
            var status = this.connection.SecuredWrite(level, written, 0, new UserCredential { UserName = "operator", Password = "secret" });

            Assert.AreEqual(WriteOperationStatus.WriteFailed, status);
            Assert.AreEqual(12.5, this.service.GetValue("Tank1.Level"));
            Assert.IsTrue(this.connection.IsConnected, "a refused write keeps the connection");
        }

        [TestMethod]
        public void ConnectionLostWhenTheServiceStopsIsMadeAgainOnceItRuns()
        {
            var level = this.Monitor("Plant:Tank1.Level", out long subscription);
            var disconnected = new ManualResetEventSlim();
            var reconnected = new ManualResetEventSlim();
            this.connection.Disconnected += (s, e) => disconnected.Set();
            this.connection.Reconnected += (s, e) => reconnected.Set();

            // The next publish returns null, and Disconnected must already have fired, since the
            // event is checked without waiting.
            this.service.Stop();
            Assert.IsNull(this.connection.PublishUpdates(subscription, ReferenceMap(level), CancellationToken.None));
            Assert.IsTrue(disconnected.IsSet);
            Assert.IsFalse(this.connection.IsConnected);

            // A new service under the same name holds a different value, so the later publish
            // shows whether data now comes from it.
            this.service = DataService.Start("Plant");
            this.service.SetValue("Tank1.Level", 7.5);
            // The first attempt waits the fast reconnection period (1 s) after the connection was made.
            Thread.Sleep(1100);
            // The reconnection attempt may complete later, so the test waits up to 5000 ms for
            // Reconnected.
            this.connection.CheckConnection();
            Assert.IsTrue(reconnected.Wait(5000));
            Assert.IsTrue(this.connection.IsConnected);

            // A new subscription is created and the same reference added to it again before
            // publishing 7.5.
            subscription = this.connection.CreateSubscription();
            Assert.IsTrue(this.connection.AddMonitoredItems(subscription, new IExternalDataReference[] { level }));
            this.connection.PublishUpdates(subscription, ReferenceMap(level), CancellationToken.None);
            Assert.AreEqual(7.5, level.ReferenceVTS.ValueInternal.ValueAsDouble);
        }

        [TestMethod]
        public void ReferencesThatCannotSubscribeAreMarkedNotConnectedAndTheOthersAdded()
        {
            long subscription = this.connection.CreateSubscription();
            // "Plant: " names a blank item; together with the null entry, AddMonitoredItems must
            // still return true.
            var blank = new ExternalDataReference("Plant: ");
            var level = new ExternalDataReference("Plant:Tank1.Level");
            int blankChanges = 0;
            blank.DataChanged += (s, e) => blankChanges++;

            Assert.IsTrue(this.connection.AddMonitoredItems(subscription, new IExternalDataReference[] { blank, null, level }));

            // The blank reference gets NotConnected status, one DataChanged raise and the invalid
            // item id, while level gets a real id and its value.
            Assert.AreEqual((int)StatusSettingType.NotConnected, blank.Status);
            Assert.AreEqual(1, blankChanges);
            Assert.AreEqual(DataConnection.InvalidSubscriptionItemId, blank.SubscriptionItemId);
            Assert.AreNotEqual(DataConnection.InvalidSubscriptionItemId, level.SubscriptionItemId);
            this.connection.PublishUpdates(subscription, ReferenceMap(level), CancellationToken.None);
            Assert.AreEqual(12.5, level.ReferenceVTS.ValueInternal.ValueAsDouble);
        }

        [TestMethod]
        public void WritesAreNotSentOnAReadOnlyOrLostConnectionNorWithUnmatchedArguments()
        {
            var level = this.Monitor("Plant:Tank1.Level", out long subscription);
            var written = new VTS(new DataValue(1.0, DataType.Double));

            // ReadOnlyConnection is static, so finally resets it; otherwise a failed assert would
            // leave later tests read-only.
            DataConnection.ReadOnlyConnection = true;
            try
            {
                Assert.AreEqual(WriteOperationStatus.WriteConnectionReadOnly, this.connection.Write(level, written, 0));
            }
            finally
            {
                DataConnection.ReadOnlyConnection = false;
            }

            // An empty value array for one reference is refused as an invalid parameter and writes
            // nothing, as the unchanged 12.5 shows.
            Assert.AreEqual(WriteOperationStatus.WriteFailedInvalidParameter, this.connection.SyncWrite(new IExternalDataReference[] { level }, new VTS[0], new[] { 0 }));
            Assert.AreEqual(12.5, this.service.GetValue("Tank1.Level"));
            // One reference, one value and one extra argument each let SyncWrite go through, and
            // the service then holds 1.0.
            Assert.AreEqual(WriteOperationStatus.WriteNoStatus, this.connection.SyncWrite(new IExternalDataReference[] { level }, new[] { written }, new[] { 0 }));
            Assert.AreEqual(1.0, this.service.GetValue("Tank1.Level"));

            // After SyncDisconnect the same write reports WriteConnectionFailed.
            this.connection.SyncDisconnect();
            Assert.AreEqual(WriteOperationStatus.WriteConnectionFailed, this.connection.Write(level, written, 0));
        }

        /// <summary>
        /// Creates a subscription holding one reference and asserts it was added; callers use the
        /// returned reference for reads, writes and publishes.
        /// </summary>
        private ExternalDataReference Monitor(string reference, out long subscription)
        {
            subscription = this.connection.CreateSubscription();
            var externalReference = new ExternalDataReference(reference);
            Assert.IsTrue(this.connection.AddMonitoredItems(subscription, new IExternalDataReference[] { externalReference }));
            return externalReference;
        }

        /// <summary>
        /// Keys each reference by its SubscriptionItemId, which must already be set; ToDictionary
        /// throws on duplicate ids, such as two references that both hold the invalid id.
        /// </summary>
        private static Dictionary<ulong, IExternalDataReference> ReferenceMap(params ExternalDataReference[] references)
        {
            return references.ToDictionary(r => r.SubscriptionItemId, r => (IExternalDataReference)r);
        }
    }
}
