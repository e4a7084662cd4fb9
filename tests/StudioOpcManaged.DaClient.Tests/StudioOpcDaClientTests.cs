using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using StudioOpcManaged;

namespace StudioOpcManaged.DaClient.Tests
{
    [TestClass]
    public class StudioOpcDaClientTests
    {
        // The driver's side: it records what the groups report.
        private class Host : IStudioOpcClientCallBacks
        {
            public readonly List<Tuple<int, OpcValue, bool, string>> Values = new List<Tuple<int, OpcValue, bool, string>>();
            public readonly List<string> Traces = new List<string>();
            public readonly List<IStudioOpcStatus> Statuses = new List<IStudioOpcStatus>();
            public int ItemsAdded = -1;
            public int AddItemsFailures;
            public int ReadsCompleted;
            public int WritesCompleted;

            public void OnDataChange(int nGroup, int nItem, OpcValue value, bool isDataChange, string itemPath)
            {
                // The group hands on one OpcValue for all rows of an array, so the host keeps a copy, as a native host does.
                OpcValue copy = new OpcValue { Value = value.Value, StatusCode = value.StatusCode, TimeStamp = value.TimeStamp };
                lock (Values)
                    Values.Add(Tuple.Create(nItem, copy, isDataChange, itemPath));
            }

            public void OnCompleteAddItems(int nGroup, int itemsAdded)
            {
                if (AddItemsFailures-- > 0)
                    throw new InvalidOperationException("driver busy");
                ItemsAdded = itemsAdded;
            }
            public void OnUpdateStatus(int nGroup, StatusType type, IStudioOpcStatus status) { Statuses.Add(status); }
            public void OnCompleteRead(int nGroup) { ReadsCompleted++; }
            public void OnCompleteWrite(int nGroup) { WritesCompleted++; }
            public void Trace(int traceOption, int traceVerbosity, string message) { lock (Traces) Traces.Add(message); }

            public bool WaitFor(Func<Tuple<int, OpcValue, bool, string>, bool> match)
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
        private StudioOpcDaClient client;

        [TestInitialize]
        public void Init()
        {
            server = new Opc.Da.Server();
            Write("Tank.Level", 1.5);
            Write("Tank.Temps", new[] { 20.0, 21.0, 22.0 });
            host = new Host();
            client = new StudioOpcDaClient(server, Opc.Specification.COM_DA_30.Description, host);
        }

        [TestCleanup]
        public void Cleanup()
        {
            client.Dispose();
            server.Dispose();
        }

        private void Write(string item, object value)
        {
            server.Write(new[] { new Opc.Da.ItemValue { ItemName = item, Value = value } });
        }

        private object Read(string item)
        {
            return server.Read(new[] { new Opc.Da.Item { ItemName = item } })[0].Value;
        }

        // Group 0 with the given item paths (name or name[index]), subscribed at 20 ms and enabled.
        private void AddGroup(params string[] rows)
        {
            Assert.IsTrue(client.AddGroup(0, rows.Length, false, ""));
            for (int i = 0; i < rows.Length; i++)
            {
                string[] parts = rows[i].TrimEnd(']').Split('[');
                client.SetItem(0, i, i, parts[0], parts.Length > 1 ? parts[1] : "", true);
            }
            Assert.IsTrue(client.SetSubscription(0, true, 20, 0));
            Assert.IsTrue(client.EnableGroup(0, true));
        }

        [TestMethod]
        public void GroupReportsDataChangesUntilRemoved()
        {
            AddGroup("Tank.Level");

            Assert.IsTrue(host.WaitFor(v => v.Item1 == 0 && Equals(v.Item2.Value, 1.5) && v.Item3));
            Assert.AreEqual(1, host.ItemsAdded);
            Write("Tank.Level", 2.5);
            Assert.IsTrue(host.WaitFor(v => v.Item1 == 0 && Equals(v.Item2.Value, 2.5) && v.Item2.StatusCode == 0xC0));

            Assert.IsTrue(client.RemoveGroup(0));
            Write("Tank.Level", 3.5);
            Thread.Sleep(200);
            Assert.IsFalse(host.Values.Any(v => Equals(v.Item2.Value, 3.5)));
            Assert.IsFalse(client.RemoveGroup(0));
            Assert.IsFalse(client.ReadItemValues(0, 10, 0, false));
        }

        // Rows of one array path are monitored as one item, and each row gets its element.
        [TestMethod]
        public void ArrayRowsShareOneItem()
        {
            AddGroup("Tank.Temps[2]", "Tank.Temps[0]");

            Assert.IsTrue(host.WaitFor(v => v.Item1 == 0 && Equals(v.Item2.Value, 22.0)));
            Assert.IsTrue(host.WaitFor(v => v.Item1 == 1 && Equals(v.Item2.Value, 20.0)));
            Assert.AreEqual(1, host.ItemsAdded);
        }

        // Rows of an array path whose first row is not the lowest index are read through the one monitored item.
        [TestMethod]
        public void ArrayRowsAreReadWhenTheFirstRowIsNotTheLowestIndex()
        {
            AddGroup("Tank.Temps[2]", "Tank.Temps[0]");
            Assert.IsTrue(SpinWait.SpinUntil(() => host.ItemsAdded == 1, 2000));

            Assert.IsTrue(client.ReadItemValues(0, 10, 0, false));

            Assert.AreEqual(1, host.ReadsCompleted);
            Assert.AreEqual((int)NodeState.Success, host.Statuses.Last().Status);
        }

        // An item the server does not hold, an unconfigured row and a row beyond the group are reported, not added.
        [TestMethod]
        public void FailedRowsAreReportedWithBadQuality()
        {
            client.AddGroup(0, 3, false, "");
            Assert.IsFalse(client.SetItem(0, 5, 3, "Tank.Level", "", true));
            Assert.IsFalse(client.SetItem(0, 0, 0, "Tank.Level", "x", true));
            client.SetItem(0, 1, 1, "Pump.Missing", "", true);
            client.SetItem(0, 2, 2, "Tank.Level", "", true);
            client.EnableGroup(0, true);

            Assert.IsTrue(host.WaitFor(v => v.Item1 == 0 && v.Item2.StatusCode == 0 && !v.Item3));
            Assert.IsTrue(SpinWait.SpinUntil(() => host.ItemsAdded == 1, 2000));
            Assert.IsTrue(host.Traces.Any(t => t.Contains("Pump.Missing") && t.Contains("E_UNKNOWN_ITEM_NAME")));
            Assert.IsTrue(host.Traces.Any(t => t.Contains("out of the range")));
        }

        // A failure while the items are added tears the subscription down, and the next pool adds them again.
        [TestMethod]
        public void FailedAddOfItemsIsRetried()
        {
            host.AddItemsFailures = 1;
            AddGroup("Tank.Level");

            Assert.IsTrue(SpinWait.SpinUntil(() => host.ItemsAdded == 1, 2000));
            Assert.IsTrue(host.Traces.Any(t => t.Contains("recreating the subscription")));
        }

        // An item that fails after array rows (added as one item) gets the bad quality on its own row, under its own path.
        [TestMethod]
        public void FailedItemAfterArrayRowsIsReportedOnItsRow()
        {
            AddGroup("Tank.Temps[0]", "Tank.Temps[1]", "Ghost.Item");

            Assert.IsTrue(SpinWait.SpinUntil(() => host.ItemsAdded == 1, 2000));
            Assert.IsTrue(host.Values.Any(v => v.Item1 == 2 && v.Item2.StatusCode == 0 && !v.Item3 && v.Item4 == "Ghost.Item"));
            Assert.IsTrue(host.WaitFor(v => v.Item1 == 1 && Equals(v.Item2.Value, 21.0)));
            Assert.IsFalse(host.Values.Any(v => v.Item1 < 2 && v.Item2.StatusCode == 0));
        }

        // A deactivated row gets no more data changes; the others still do.
        [TestMethod]
        public void DeactivatedRowStopsReporting()
        {
            Write("Tank.Flow", 4.0);
            AddGroup("Tank.Level", "Tank.Flow");
            Assert.IsTrue(host.WaitFor(v => v.Item1 == 1 && Equals(v.Item2.Value, 4.0)));

            Assert.IsTrue(client.SetActive(0, new[] { 0 }, new[] { false }));
            Thread.Sleep(200);   // the next pools commit the activation
            Write("Tank.Level", 9.0);
            Write("Tank.Flow", 5.0);

            Assert.IsTrue(host.WaitFor(v => v.Item1 == 1 && Equals(v.Item2.Value, 5.0)));
            Assert.IsFalse(host.Values.Any(v => Equals(v.Item2.Value, 9.0)));
        }

        // An array row deactivated before the group's other rows are set deactivates the array's one item, and activated again
        // activates it.
        [TestMethod]
        public void ArrayRowDeactivatedBeforeTheOtherRowsAreSet()
        {
            client.AddGroup(0, 3, false, "");
            client.SetItem(0, 0, 0, "Tank.Temps", "2", true);
            client.SetItem(0, 1, 1, "Tank.Temps", "0", true);
            Assert.IsTrue(client.SetActive(0, new[] { 0 }, new[] { false }));
            client.SetItem(0, 2, 2, "Tank.Level", "", true);
            client.SetSubscription(0, true, 20, 0);
            client.EnableGroup(0, true);

            Assert.IsTrue(host.WaitFor(v => v.Item1 == 2 && Equals(v.Item2.Value, 1.5)));
            Assert.IsFalse(host.Values.Any(v => v.Item4 == "Tank.Temps"));

            Assert.IsTrue(client.SetActive(0, new[] { 0 }, new[] { true }));
            Assert.IsTrue(host.WaitFor(v => v.Item1 == 0 && Equals(v.Item2.Value, 22.0)));
        }

        // A read reports the values and a success status; a write in batches converts each of the host's values to
        // its item's type.
        [TestMethod]
        public void ReadAndWriteRequestsComplete()
        {
            Write("Tank.Flow", 4.0);
            Write("Tank.Count", 3);
            AddGroup("Tank.Level", "Tank.Flow", "Tank.Count", "Tank.Temps[1]");
            Assert.IsTrue(SpinWait.SpinUntil(() => host.ItemsAdded == 4, 2000));

            Assert.IsTrue(client.ReadItemValues(0, 3, 0, false));

            Assert.AreEqual(2, host.ReadsCompleted);
            Assert.AreEqual((int)NodeState.Success, host.Statuses.Last().Status);
            Assert.IsTrue(host.Values.Any(v => v.Item1 == 2 && Equals(v.Item2.Value, 3)));

            OpcValue[] values = { new OpcValue { Value = "7" }, new OpcValue { Value = 8 }, new OpcValue { Value = "9" } };
            Assert.IsTrue(client.WriteItemValues(0, new[] { 0, 1, 2 }, values, 2, false));

            Assert.AreEqual(2, host.WritesCompleted);
            Assert.AreEqual((int)NodeState.Success, host.Statuses.Last().Status);
            Assert.AreEqual(7.0, Read("Tank.Level"));
            Assert.AreEqual(8.0, Read("Tank.Flow"));
            Assert.AreEqual(9, Read("Tank.Count"));
        }

        // No limit of items per request (0) reads and writes all the items at once.
        [TestMethod]
        public void ZeroItemsPerRequestReadsAndWritesAllItemsAtOnce()
        {
            Write("Tank.Flow", 4.0);
            AddGroup("Tank.Level", "Tank.Flow");
            Assert.IsTrue(SpinWait.SpinUntil(() => host.ItemsAdded == 2, 2000));

            Assert.IsTrue(client.ReadItemValues(0, 0, 0, false));

            Assert.AreEqual(1, host.ReadsCompleted);
            Assert.AreEqual((int)NodeState.Success, host.Statuses.Last().Status);

            Assert.IsTrue(client.WriteItemValues(0, new[] { 0, 1 }, new[] { new OpcValue { Value = "7" }, new OpcValue { Value = "8" } }, 0, false));

            Assert.AreEqual(1, host.WritesCompleted);
            Assert.AreEqual(7.0, Read("Tank.Level"));
            Assert.AreEqual(8.0, Read("Tank.Flow"));
        }

        // A write to a group without items completes at once.
        [TestMethod]
        public void WriteToEmptyGroupCompletes()
        {
            client.AddGroup(0, 0, false, "");

            Task<bool> write = Task.Run(() => client.WriteItemValues(0, new int[0], new OpcValue[0], 10, false));
            Assert.IsTrue(write.Wait(2000));
        }
    }
}
