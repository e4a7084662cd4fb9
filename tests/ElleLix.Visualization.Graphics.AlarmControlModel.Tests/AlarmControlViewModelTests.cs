/*
 * Checks the alarm view model end to end: each test raises alarms through AlarmMgrDataProvider,
 * configures the model with Start, then polls a client copy of the alarms that the
 * AlarmCollectionChanged handler rebuilds from each change list. Init gives every test fresh
 * provider names and a fresh model, so queries in one test cannot match alarms raised by another
 * in the same process. The handler writes clientAlarms and changeList while the test thread reads
 * them through Alarms and WaitFor, so all access goes through the lock on clientAlarms. Cleanup
 * disposes the model before the context it runs on. The last test uses AlarmManagerProxy directly,
 * with two threads each needing the provider.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AlarmMgrDataProviderCOM;
using ElleLix.Visualization.Graphics.AlarmControlModel;
using ElleLix.Visualization.Graphics.MAContractsLib;
using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;
using ElleLix.Visualization.Graphics.ModelProxyLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace AlarmControlModel.Tests
{
    /// <summary>
    /// The alarm view model as the model proxy service creates it (ContractHelper, on a context thread of its own),
    /// over the stand-in alarm manager. Each test raises its alarms under providers of its own, and keeps the alarms
    /// as a client does: by applying each change list the model announces.
    /// </summary>
    [TestClass]
    public class AlarmControlViewModelTests
    {
        /// <summary>
        /// The synchronization context and thread the model is created on; the proxy test reuses
        /// both, and it is disposed after the model.
        /// </summary>
        private ThreadSynchronizationContext ui;
        private IAlarmControlViewModel viewModel;
        /// <summary>
        /// The list object also serves as the lock for changeList, so one lock covers both
        /// collections.
        /// </summary>
        private List<AlarmModelData> clientAlarms;
        /// <summary>
        /// Every change item received, in arrival order, so a test can assert that a given Add,
        /// Modify or Delete was announced, not only the final set.
        /// </summary>
        private List<CollectionChangedItem<AlarmModelData>> changeList;
        private string plant;
        private string utility;

        [TestInitialize]
        public void Init()
        {
            // The "N" format appends 32 hex digits without dashes, giving each test provider names
            // no earlier test has used.
            this.plant = "Plant" + Guid.NewGuid().ToString("N");
            this.utility = "Utility" + Guid.NewGuid().ToString("N");
            this.clientAlarms = new List<AlarmModelData>();
            this.changeList = new List<CollectionChangedItem<AlarmModelData>>();
            this.ui = new ThreadSynchronizationContext();
            ServiceFactoryImplement.AddResolvePath(Path.GetDirectoryName(typeof(AlarmControlViewModelTests).Assembly.Location));
            // The handler below may run on another thread than the test, which is why it takes the
            // same lock as Alarms.
            this.viewModel = ContractHelper.CreateInstance<IAlarmControlViewModel>(this.ui, this.ui.SyncThread);
            this.viewModel.AlarmCollectionChanged += (sender, e) =>
            {
                lock (this.clientAlarms)
                {
                    // Recording and applying happen under one lock, so a reader never sees a
                    // change list that disagrees with the collection.
                    this.changeList.AddRange(e.ChangedItems);
                    this.clientAlarms.UpdateCollection(e.ChangedItems);
                }
            };
        }

        [TestCleanup]
        public void Cleanup()
        {
            this.viewModel.Dispose();
            this.ui.Dispose();
        }

        [TestMethod]
        public void SubscribesTheQueryWithItsFilter()
        {
            AlarmMgrDataProvider.RaiseAlarm(this.plant, "Tanks", "TankHigh", 100, "95");
            AlarmMgrDataProvider.RaiseAlarm(this.plant, "Tanks", "TankLow", 800, "3");
            AlarmMgrDataProvider.RaiseAlarm(this.plant, "Pumps", "PumpFault", 200, "1");
            AlarmMgrDataProvider.RaiseAlarm(this.utility, "Tanks", "Water", 100, "7");

            // Two space-separated areas of plant are queried; utility is not named, so Water is
            // left out despite priority 100. Of the rest, TankLow fails Priority <= 500 (800) and
            // PumpFault fails the name test, leaving TankHigh.
            this.Start(@"\\node\" + this.plant + "!Tanks " + this.plant + "!Pumps", "Priority <= 500 AND Name <> 'PumpFault'");

            this.WaitFor(alarms => alarms.Length == 1);
            // The extra 1.5 s gives an alarm the filter should have dropped time to arrive before
            // the exact assertion.
            Thread.Sleep(1500);
            CollectionAssert.AreEqual(new[] { "TankHigh" }, this.Alarms().Select(a => a.AlarmName).ToArray());
            Assert.AreEqual(this.plant, this.Alarms()[0].ProviderName);
            Assert.AreEqual(AlarmState.UnAckAlm, this.Alarms()[0].State);
        }

        [TestMethod]
        public void ResolvesADistributedQueryAndItsFilterThroughTheIni()
        {
            string ini = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            // Area1 lists plant and utility as providers; Area2 names a provider no alarm is
            // raised under.
            File.WriteAllText(ini, "[Area1]\r\nProvider1=" + this.plant + "\r\nProvider2=" + this.utility + "\r\n\r\n[Area2]\r\nProvider1=Elsewhere\r\n");
            AlarmMgrDataProvider.RaiseAlarm(this.plant, "Tanks", "TankHigh", 100, "95");
            AlarmMgrDataProvider.RaiseAlarm(this.utility, "Water", "WaterLow", 300, "2");
            AlarmMgrDataProvider.RaiseAlarm(this.utility, "Water", "WaterLeak", 900, "1");

            // "Area1" names a group from the ini rather than a provider. TankHigh (100) and
            // WaterLow (300) pass Priority < 500, while WaterLeak (900) does not.
            this.Start("Area1", "Provider = 'Area1' AND Priority < 500", ini);

            this.WaitFor(alarms => alarms.Length == 2);
            Thread.Sleep(1500);
            CollectionAssert.AreEquivalent(new[] { "TankHigh", "WaterLow" }, this.Alarms().Select(a => a.AlarmName).ToArray());
            // The group is expanded into its providers joined by a space, and the Provider =
            // 'Area1' term comes back rewritten as Provider <> ''.
            Assert.AreEqual(this.plant + " " + this.utility, this.viewModel.Query);
            Assert.AreEqual("Provider <> '' AND Priority < 500", this.viewModel.Filter);
            File.Delete(ini);
        }

        [TestMethod]
        public void ClearingAShelveFilterShowsTheAlarmsAgain()
        {
            AlarmMgrDataProvider.RaiseAlarm(this.plant, "Tanks", "TankHigh", 100, "95");
            // TankHigh is not shelved, so nothing should arrive; the 2.5 s wait gives it time to
            // show up if the filter let it through.
            this.Start(this.plant, "SHELVED = 1");
            Thread.Sleep(2500);
            Assert.AreEqual(0, this.Alarms().Length);

            // Clearing the filter on a running model is expected to bring the alarm in without
            // another InitializeSettings.
            this.viewModel.Filter = null;

            this.WaitFor(alarms => alarms.Length == 1);
        }

        [TestMethod]
        public void AlarmsArriveChangeAndLeaveThroughTheChangeList()
        {
            // RaiseAlarm returns the alarm's GUID, which identifies it across the later Modify and
            // Delete.
            Guid tank = AlarmMgrDataProvider.RaiseAlarm(this.plant, "Tanks", "TankHigh", 100, "95");
            this.Start(this.plant, null);
            this.WaitFor(alarms => alarms.Length == 1);

            Guid pump = AlarmMgrDataProvider.RaiseAlarm(this.plant, "Pumps", "PumpFault", 200, "1");
            this.WaitFor(alarms => alarms.Any(a => a.AlarmID == pump));

            AlarmMgrDataProvider.ChangeAlarm(tank, "97");
            this.WaitFor(alarms => alarms.Any(a => a.AlarmID == tank && a.Value == "97"));

            AlarmMgrDataProvider.ClearAlarm(pump);
            this.WaitFor(alarms => alarms.All(a => a.AlarmID != pump));

            AlarmModelData[] left = this.Alarms();
            Assert.AreEqual(1, left.Length);
            Assert.AreEqual("97", left[0].Value);
            // Taken because the handler may still be appending while the change list is searched.
            lock (this.clientAlarms)
            {
                Assert.IsTrue(this.changeList.Any(c => c.Operation == CollectionChangedType.Add && c.Item.AlarmID == pump));
                Assert.IsTrue(this.changeList.Any(c => c.Operation == CollectionChangedType.Modify && c.Item.AlarmID == tank && c.Item.Value == "97"));
                Assert.IsTrue(this.changeList.Any(c => c.Operation == CollectionChangedType.Delete && c.Item.AlarmID == pump));
            }
        }

        [TestMethod]
        public void AcknowledgesTheAlarmsGivenByGuid()
        {
            Guid tank = AlarmMgrDataProvider.RaiseAlarm(this.plant, "Tanks", "TankHigh", 100, "95");
            Guid pump = AlarmMgrDataProvider.RaiseAlarm(this.plant, "Pumps", "PumpFault", 200, "1");
            this.Start(this.plant, null);
            this.WaitFor(alarms => alarms.Length == 2);

            // Besides the tank's GUID, the list holds a string that is not a GUID and a GUID no
            // alarm has; the call must not fail on them, and the pump, left out, must stay
            // unacknowledged.
            this.viewModel.AckSelectedAlarms(new[] { "not a guid", tank.ToString(), Guid.NewGuid().ToString() }, "seen", "op1", "node1", "plantdomain", "Operator One");

            this.WaitFor(alarms => alarms.Any(a => a.AlarmID == tank && a.State == AlarmState.AckAlm));
            // The manager's record carries the comment, the operator name and the full name passed
            // to the ack.
            AlarmRecord acked = AlarmMgrDataProvider.GetAllRecords().Single(r => r.ar_AlarmID == tank);
            Assert.AreEqual("seen", acked.AckComment);
            Assert.AreEqual("op1", acked.AckOperatorName);
            Assert.AreEqual("Operator One", acked.AckOperatorFullName);
            Assert.AreEqual(AlarmState.UnAckAlm, AlarmMgrDataProvider.GetAllRecords().Single(r => r.ar_AlarmID == pump).ar_State);
            // The ack comment also reaches the client copy, through a Modify item.
            Assert.AreEqual("seen", this.Alarms().Single(a => a.AlarmID == tank).AckComment);
        }

        [TestMethod]
        public void AWorkerCreatesTheProviderWhileTheUiThreadNeedsItToo()
        {
            AlarmMgrDataProvider.RaiseAlarm(this.plant, "Tanks", "TankHigh", 100, "95");
            var proxy = new AlarmManagerProxy(this.ui, this.ui.SyncThread);
            var uiBusy = new ManualResetEventSlim();
            var uiDone = new ManualResetEventSlim();
            // The posted callback signals, then blocks the context thread for 500 ms before its
            // own first provider call, so the worker's Subscribe starts while that thread is busy.
            this.ui.Post(
                _ =>
                {
                    uiBusy.Set();
                    Thread.Sleep(500);
                    proxy.GetTotalCount();
                    uiDone.Set();
                },
                null);

            Task<bool> worker = Task.Run(() =>
            {
                uiBusy.Wait();
                return proxy.Subscribe(this.plant);
            });

            // The 10 s bounds turn a deadlock between the two threads into a failed assertion
            // instead of a hung test.
            Assert.IsTrue(worker.Wait(10000), "The worker's first use of the provider did not return.");
            Assert.IsTrue(worker.Result);
            Assert.IsTrue(uiDone.Wait(10000), "The UI thread did not get the provider.");
            // One alarm was raised under plant, so the shared provider reports a total of 1.
            Assert.AreEqual(1, proxy.GetTotalCount());
            proxy.Dispose();
        }

        /// <summary>
        /// Priorities 1 to 999 cover every priority these tests raise (100 to 900), so only the
        /// query and filter decide what arrives.
        /// </summary>
        private void Start(string query, string filter, string iniPath = null)
        {
            this.viewModel.InitializeSettings(new InitialConfig
            {
                ClientMode = ClientMode.TableView,
                Query = query,
                Filter = filter,
                MinPriority = 1,
                MaxPriority = 999,
                LocaleId = 1033,
                AlarmGroupConfigPath = iniPath,
            });
        }

        /// <summary>
        /// Returns a copy so callers can enumerate it while change lists keep arriving.
        /// </summary>
        private AlarmModelData[] Alarms()
        {
            lock (this.clientAlarms)
            {
                return this.clientAlarms.ToArray();
            }
        }

        /// <summary>
        /// Polls up to 150 times at 100 ms, about 15 s, then checks once more; the failure message
        /// lists each alarm's name, state and value.
        /// </summary>
        private void WaitFor(Func<AlarmModelData[], bool> condition)
        {
            for (int i = 0; i < 150 && !condition(this.Alarms()); i++)
            {
                Thread.Sleep(100);
            }

            Assert.IsTrue(condition(this.Alarms()), "The alarms did not come: " + string.Join(", ", this.Alarms().Select(a => a.AlarmName + " " + a.State + " " + a.Value)));
        }
    }
}
