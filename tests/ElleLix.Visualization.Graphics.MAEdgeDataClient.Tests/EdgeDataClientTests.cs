/*
 * Drives the edge data client through the calls a data connection makes, all on one connection ID.
 * Subscriptions are created and given monitored items, values arrive through the static
 * UpdateItem, and Publish hands each subscription the changes for its items. A write that no
 * display serves fails, yet a write complete is still queued for its handle and drained by
 * PublishWriteComplete. The last test checks how subscription error codes map to success.
 */
using System;
using System.Linq;
using Asb.Base.V2;
using Asb.Runtime.V3;
using ElleLix.Visualization.Graphics.MAEdgeDataClient;
using ElleLix.Visualization.Graphics.MAModel;
using ElleLixServices.ASBContract;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace MAEdgeDataClient.Tests
{
    /// <summary>
    /// The edge data client as a data connection calls it, and as the edge display container updates it.
    /// </summary>
    [TestClass]
    public class EdgeDataClientTests
    {
        /// <summary>
        /// The connection ID is new for each test instance and is passed to every client call.
        /// </summary>
        private readonly ConnectionId connection = new ConnectionId { Id = Guid.NewGuid() };

        [TestMethod]
        public void UpdatedValueReachesEachSubscriptionMonitoringItsItem()
        {
            using (var client = new EdgeDataClient())
            {
                // The two items differ only in case, and the second subscription has no items.
                long monitoring = this.Subscribe(client, Item(1, "Tank1.Level"), Item(2, "TANK1.LEVEL"));
                long later = this.Subscribe(client);

                // The update's name carries the "hmi:" prefix while the items were registered
                // without it. Both items still receive it, with quality 192 passed through to
                // Status.Quality.
                EdgeDataClient.UpdateItem(client, "hmi:Tank1.Level", new ExpressionData("hmi:Tank1.Level", "42.5", true, 192, DateTime.Now, IwsDataType.Real));

                MonitoredItemValue[] values = this.Publish(client, monitoring);
                CollectionAssert.AreEquivalent(new ulong?[] { 1, 2 }, values.Select(v => v.Item.Id).ToArray(), "names match whatever their case");
                Assert.IsTrue(values.All(v => (double)v.Value.Value.Item == 42.5 && v.Value.Status.Quality == 192));
                // A subscription with no items gets an empty array from Publish.
                Assert.AreEqual(0, this.Publish(client, later).Length, "a subscription without items gets nothing");

                // An item added later gets the value the client holds.
                ItemStatus[] status;
                ItemRegistration[] registrations;
                // An item added after the update is registered as writable, and the next Publish
                // for that subscription gives it the value the client already holds.
                Assert.IsTrue(client.AddMonitoredItems(out status, out registrations, this.connection, later, new[] { Item(3, "tank1.level") }, 0).Success);
                Assert.AreEqual((ushort)WriteCapability.Possible, registrations.Single().WriteCapability);
                Assert.AreEqual(42.5, (double)this.Publish(client, later).Single().Value.Value.Item);
                // The first subscription already published this change, so a second Publish
                // returns nothing.
                Assert.AreEqual(0, this.Publish(client, monitoring).Length, "each change is published once");
            }
        }

        [TestMethod]
        public void WriteWithoutItsDisplayFailsAndIsStillConfirmed()
        {
            using (var client = new EdgeDataClient { DataClientId = uint.MaxValue })
            {
                ItemStatus[] status;
                // The name matches no display, so the write fails with HMI_UNSPECIFIED_ERROR, but
                // write handle 9 is still queued.
                ElleLixResult result = client.Write(
                    out status,
                    new[] { new ItemIdentity { Name = "Tank1.Level" } },
                    new[] { new WriteValue { Value = Variant.Create(7.0), Timestamp = DateTime.Now } },
                    9);

                Assert.IsFalse(result.Success);
                Assert.AreEqual(ElleLixError.HMI_UNSPECIFIED_ERROR, result.ResultCodeAsError);
                ItemWriteComplete[] completes;
                // The first call returns the queued handle and the second returns an empty array,
                // so each completion is handed out once.
                client.PublishWriteComplete(out completes, this.connection);
                Assert.AreEqual(9u, completes.Single().WriteHandle);
                client.PublishWriteComplete(out completes, this.connection);
                Assert.AreEqual(0, completes.Length);
            }
        }

        [TestMethod]
        public void AlreadySubscribedCountsAsSuccess()
        {
            // ASB_E_ALREADY_SUBSCRIBED counts as success like Success itself, while
            // ASB_E_PARTIAL_SUCCESS does not.
            Assert.IsTrue(EdgeSubscriptionHelper.ToElleLixResult(ElleLixError.ASB_E_ALREADY_SUBSCRIBED).Success);
            Assert.IsTrue(EdgeSubscriptionHelper.ToElleLixResult(ElleLixError.Success).Success);
            Assert.IsFalse(EdgeSubscriptionHelper.ToElleLixResult(ElleLixError.ASB_E_PARTIAL_SUCCESS).Success);
        }

        private static MonitoredItem Item(ulong id, string name)
        {
            // Builds an active monitored item with the given ID and name.
            return new MonitoredItem { Item = new ItemIdentity { Id = id, ItemIdentityType = 2, Name = name }, Active = true };
        }

        /// <summary>
        /// Creates a subscription on the test's connection and adds the items only when any are
        /// given, asserting that each call succeeds.
        /// </summary>
        private long Subscribe(EdgeDataClient client, params MonitoredItem[] items)
        {
            long subscription;
            Assert.IsTrue(client.CreateSubscription(out subscription, this.connection, 1, 100).Success);
            if (items.Length > 0)
            {
                ItemStatus[] status;
                ItemRegistration[] registrations;
                Assert.IsTrue(client.AddMonitoredItems(out status, out registrations, this.connection, subscription, items, 0).Success);
            }

            return subscription;
        }

        private MonitoredItemValue[] Publish(EdgeDataClient client, long subscription)
        {
            ItemStatus[] status;
            MonitoredItemValue[] values;
            Assert.IsTrue(client.Publish(out status, out values, this.connection, subscription).Success);
            return values;
        }
    }
}
