using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using StudioOpcManaged;
using StudioOpcManaged.XmlClient;

namespace StudioOpcManaged.DaClient.Tests
{
    [TestClass]
    public class StudioOpcDaGroupTests
    {
        // The host's side of the driver: it records what the group reports.
        private class Host : IStudioOpcClientCallBacks
        {
            public readonly List<Tuple<int, OpcValue, bool>> Values = new List<Tuple<int, OpcValue, bool>>();
            public readonly List<string> Traces = new List<string>();
            public readonly List<IStudioOpcStatus> Statuses = new List<IStudioOpcStatus>();
            public int ItemsAdded = -1;
            public int ReadsCompleted;
            public int WritesCompleted;

            public void OnDataChange(int nGroup, int nItem, OpcValue value, bool isDataChange, string itemPath)
            {
                // The group hands on one OpcValue for all rows of an array, so the host keeps a copy, as a native host does.
                OpcValue copy = new OpcValue { Value = value.Value, StatusCode = value.StatusCode, TimeStamp = value.TimeStamp };
                lock (Values)
                    Values.Add(Tuple.Create(nItem, copy, isDataChange));
            }

            public void OnCompleteAddItems(int nGroup, int itemsAdded) { ItemsAdded = itemsAdded; }
            public void OnUpdateStatus(int nGroup, StatusType type, IStudioOpcStatus status) { Statuses.Add(status); }
            public void OnCompleteRead(int nGroup) { ReadsCompleted++; }
            public void OnCompleteWrite(int nGroup) { WritesCompleted++; }
            public void Trace(int traceOption, int traceVerbosity, string message) { lock (Traces) Traces.Add(message); }

            public bool WaitFor(Func<Tuple<int, OpcValue, bool>, bool> match)
            {
                for (int i = 0; i < 100; i++)
                {
                    lock (Values)
                        if (Values.Any(match))
                            return true;
                    Thread.Sleep(20);
                }
                return false;
            }
        }

        private Opc.Da.Server server;
        private Host host;

        [TestInitialize]
        public void Init()
        {
            server = new Opc.Da.Server();
            Write("Tank.Level", 1.5);
            Write("Tank.Temps", new[] { 20.0, 21.0, 22.0 });
            host = new Host();
        }

        [TestCleanup]
        public void Cleanup() => server.Dispose();

        private void Write(string item, object value)
        {
            server.Write(new[] { new Opc.Da.ItemValue { ItemName = item, Value = value } });
        }

        // The connection creates its groups; the group class is internal to the driver.
        private IStudioOpcXmlDaGroup NewGroup(int items)
        {
            Type type = typeof(IStudioOpcXmlDaGroup).Assembly.GetType("StudioOpcManaged.DaClient.StudioOpcDaGroup");
            return (IStudioOpcXmlDaGroup)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { 0, items, false, "", host, "" }, null);
        }

        [TestMethod]
        public void GroupSubscribesItemsAndReportsDataChanges()
        {
            IStudioOpcXmlDaGroup group = NewGroup(1);
            Assert.IsTrue(group.SetItem(0, 0, "Tank.Level", "", true));
            Assert.IsTrue(group.SetSubscription(true, 20, false, 0));

            group.UpdateSubscription(server);

            Assert.AreEqual(1, host.ItemsAdded);
            Assert.IsTrue(host.WaitFor(v => v.Item1 == 0 && Equals(v.Item2.Value, 1.5) && v.Item3));
            Write("Tank.Level", 2.5);
            Assert.IsTrue(host.WaitFor(v => v.Item1 == 0 && Equals(v.Item2.Value, 2.5) && v.Item2.StatusCode == 0xC0));
            Assert.IsTrue(group.CancelSubscription(server));
        }

        // Rows of one array path are monitored as one item, and each row gets its element.
        [TestMethod]
        public void ArrayRowsShareOneItem()
        {
            IStudioOpcXmlDaGroup group = NewGroup(2);
            group.SetItem(0, 0, "Tank.Temps", "2", true);
            group.SetItem(1, 1, "Tank.Temps", "0", true);
            group.SetSubscription(true, 20, false, 0);

            group.UpdateSubscription(server);

            Assert.AreEqual(1, host.ItemsAdded);
            Assert.IsTrue(host.WaitFor(v => v.Item1 == 0 && Equals(v.Item2.Value, 22.0)));
            Assert.IsTrue(host.WaitFor(v => v.Item1 == 1 && Equals(v.Item2.Value, 20.0)));
        }

        // An item the server does not hold, an unconfigured row and a row beyond the group are reported, not added.
        [TestMethod]
        public void FailedRowsAreReportedWithBadQuality()
        {
            IStudioOpcXmlDaGroup group = NewGroup(3);
            Assert.IsFalse(group.SetItem(5, 3, "Tank.Level", "", true));
            Assert.IsFalse(group.SetItem(0, 0, "Tank.Level", "x", true));
            group.SetItem(1, 1, "Pump.Missing", "", true);
            group.SetItem(2, 2, "Tank.Level", "", true);

            group.UpdateSubscription(server);

            Assert.AreEqual(1, host.ItemsAdded);
            Assert.IsTrue(host.Values.Any(v => v.Item1 == 0 && v.Item2.StatusCode == 0 && !v.Item3));
            Assert.IsTrue(host.Traces.Any(t => t.Contains("Pump.Missing") && t.Contains("E_UNKNOWN_ITEM_NAME")));
            Assert.IsTrue(host.Traces.Any(t => t.Contains("out of the range")));
        }

        // A read reports the values and a success status; a write converts the host's value to the item's type.
        [TestMethod]
        public void ReadAndWriteRequestsComplete()
        {
            IStudioOpcXmlDaGroup group = NewGroup(1);
            group.SetItem(0, 0, "Tank.Level", "", true);
            group.UpdateSubscription(server);

            group.ReadRequestPending = new StudioXmlReadRequest(10, 0, false);
            StudioXmlReadRequest read = group.ReadRequestPending;
            group.PerformReadRequest(server);

            Assert.IsTrue(read.Completed.WaitOne(0));
            Assert.IsNull(group.ReadRequestPending);
            Assert.AreEqual(1, host.ReadsCompleted);
            Assert.AreEqual((int)NodeState.Success, host.Statuses.Last().Status);
            Assert.IsTrue(host.Values.Any(v => Equals(v.Item2.Value, 1.5)));

            group.WriteRequestPending = new StudioXmlWriteRequest(new[] { 0 }, new[] { new OpcValue { Value = "7" } }, 10, false);
            group.PerformWriteRequest(server);

            Assert.AreEqual(1, host.WritesCompleted);
            Assert.AreEqual((int)NodeState.Success, host.Statuses.Last().Status);
            Assert.AreEqual(7.0, server.Read(new[] { new Opc.Da.Item { ItemName = "Tank.Level" } })[0].Value);
        }
    }
}
