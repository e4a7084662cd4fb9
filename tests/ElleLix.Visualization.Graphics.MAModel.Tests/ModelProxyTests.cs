/*
 * Runs a client session through SessionHost over the displays folder and checks what the model
 * proxy reads, writes, acknowledges, executes and reports back. Every line the session sends to
 * the client is queued by the Sent handler, and WaitFor takes lines from that queue until each
 * expected text has been seen, so expectations must match the sent text exactly. StartSession must
 * come before Open and before any use of Proxy: outside edge mode it starts a data service under a
 * unique repository name, seeded with the values the displays show. Refusals are checked through
 * TraceRecorder, which keeps the trace lines written while it is registered.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using AlarmMgrDataProviderCOM;
using Asb.Runtime.V3;
using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;
using ElleLix.Visualization.Graphics.MAModel;
using MASessionHostExample;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace MAModel.Tests
{
    /// <summary>
    /// A client session over displays/Plant.aaDisp, as the session manager runs it (the example host):
    /// s:[0] shows Tank1.Level (expression 0), s:[1] takes it as user input (expression 1), s:[2] is a
    /// push button setting Pump1.Running (animation 2), s:[3] shows Pump1.Running (expression 3) and s:[4]
    /// lists the alarms of Plant. Without edge mode the data comes from a data service of the test's own.
    /// </summary>
    [TestClass]
    public class ModelProxyTests
    {
        /// <summary>
        /// Resolved against the app domain's base directory, so the display files must sit in a
        /// displays folder next to the test binaries.
        /// </summary>
        private static readonly string Displays = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "displays");

        /// <summary>
        /// Filled by the Sent handler and drained by WaitFor; TryTake removes each line, so a line
        /// consumed by one WaitFor is not seen by a later one.
        /// </summary>
        private readonly BlockingCollection<string> sent = new BlockingCollection<string>();
        private DataService service;
        private SessionHost host;

        [TestCleanup]
        public void Cleanup()
        {
            // The null-conditional covers a test whose StartSession failed before host was
            // assigned.
            this.host?.Proxy.Stop();
        }

        [TestMethod]
        public void LoadedDisplayIsReadByLocator()
        {
            this.StartSession(false).Open("Plant", "s:[0],i:[4,0]");
            // 12.5 is the value StartSession seeded for Tank1.Level.
            this.WaitFor("expression s:[0],i:[4,0] = 12.5");

            ExpressionData level = this.host.Proxy.ReadData("s:[0],i:[4,0]");
            Assert.AreEqual("12.5", level.Value);
            Assert.AreEqual(IwsDataType.Real, level.IwsDataType);
            Assert.IsTrue(level.IsStatusGood);
            // An expression index the display lacks gives Empty data, not null.
            Assert.AreEqual(IwsDataType.Empty, this.host.Proxy.ReadData("s:[0],i:[4,9]").IwsDataType, "an expression the display does not have");
        }

        [TestMethod]
        public void WrittenValueComesBackThroughTheSubscription()
        {
            this.StartSession(false).Open("Plant", "s:[0],i:[4,0]");
            this.WaitFor("expression s:[0],i:[4,0] = 12.5");

            // The string "20" is written through the user input; the service then holds the double
            // 20.0, which s:[0] sends back formatted as "20.0".
            Assert.IsTrue(this.host.Proxy.WriteData("s:[1],i:[4,1]", Data("s:[1],i:[4,1]", "20", IwsDataType.String)).OperationResult);

            this.WaitFor("expression s:[0],i:[4,0] = 20.0");
            Assert.AreEqual(20.0, this.service.GetValue("Tank1.Level"));
        }

        [TestMethod]
        public void EdgeValueComesThroughTheEdgeDataClient()
        {
            this.StartSession(true).Open("Plant", "s:[0],i:[4,0]");

            // Edge mode has no data service, so the value is injected as a reference under the
            // "hmi" repository prefix.
            Assert.IsTrue(this.host.Proxy.WriteReference("hmi:Tank1.Level", Data("hmi:Tank1.Level", "42.5", IwsDataType.Real)).OperationResult);
            this.WaitFor("expression s:[0],i:[4,0] = 42.5");

            // The client's own write goes to the edge daemon, as a reference data change.
            this.host.Proxy.WriteData("s:[1],i:[4,1]", Data("s:[1],i:[4,1]", "7", IwsDataType.String));
            // The reference line names the tag in lower case; WaitFor matches exactly, so the
            // expectation must be lower case too.
            this.WaitFor("reference hmi:tank1.level = 7");
        }

        [TestMethod]
        public void AlarmIsAcknowledged()
        {
            this.StartSession(false).Open("Plant");
            // The provider stays Plant because s:[4] lists Plant's alarms; the random area keeps
            // this alarm apart from those of other tests.
            Guid alarm = AlarmMgrDataProvider.RaiseAlarm("Plant", "Tanks" + Guid.NewGuid().ToString("N"), "TankHigh", 100, "95");
            // The line ends with the ack comment, still empty here, hence the trailing space; the
            // Modify line below ends with "seen".
            this.WaitFor("alarm Alarms Add " + alarm + " TankHigh UnAckAlm ");

            // Operator and node are passed with a domain prefix; the record keeps the node without
            // it, and the operator is the client user whatever the request names.
            Assert.IsTrue(this.host.Proxy.AckAlarm("s:[4],i:[4,0]", alarm.ToString(), "seen", @"plant\op1", @"plant\node1"));

            this.WaitFor("alarm Alarms Modify " + alarm + " TankHigh AckAlm seen");
            AlarmRecord record = AlarmMgrDataProvider.GetAllRecords().Single(r => r.ar_AlarmID == alarm);
            Assert.AreEqual(AlarmState.AckAlm, record.ar_State);
            Assert.AreEqual(Environment.UserName, record.AckOperatorName, "the client user acknowledges, whoever the request names");
            Assert.AreEqual("node1", record.AckNode);
        }

        [TestMethod]
        public void StoppedSessionAcknowledgesNoAlarm()
        {
            this.StartSession(false).Open("Plant");
            Guid alarm = AlarmMgrDataProvider.RaiseAlarm("Plant", "Tanks" + Guid.NewGuid().ToString("N"), "TankHigh", 100, "95");
            this.WaitFor("alarm Alarms Add " + alarm + " TankHigh UnAckAlm ");

            this.host.Proxy.Stop();

            // The stop's teardown runs in the background; once it has disposed the alarm control, no ack is taken.
            DateTime deadline = DateTime.Now.AddSeconds(20);
            // Retries for up to 20 s while acks still succeed, then checks once more so the final
            // answer decides the test.
            while (this.host.Proxy.AckAlarm("s:[4],i:[4,0]", alarm.ToString(), "late", @"plant\op1", @"plant\node1") && DateTime.Now < deadline)
            {
                Thread.Sleep(100);
            }

            Assert.IsFalse(this.host.Proxy.AckAlarm("s:[4],i:[4,0]", alarm.ToString(), "late", @"plant\op1", @"plant\node1"));
        }

        [TestMethod]
        public void PushButtonAnimationIsExecuted()
        {
            this.StartSession(false).Open("Plant", "s:[3],i:[4,3]");
            this.WaitFor("expression s:[3],i:[4,3] = False");

            // Executing this animation sets Pump1.Running, seen through s:[3], in the service, and
            // in a STYLESTATUS line with status 192.
            this.host.Proxy.ExecuteAnimation("s:[2],i:[3,10,2]");

            this.WaitFor("expression s:[3],i:[4,3] = True");
            Assert.AreEqual(true, this.service.GetValue("Pump1.Running"));
            this.WaitFor("property Start.STYLESTATUS = {\"status\":192}");
        }

        [TestMethod]
        public void TrendPenAndCustomAnimationsAreSent()
        {
            // displays/Trends.aaDisp: s:[0] is a trend pen of Tank1.Level, s:[1] a trend of Pump1.Running.
            this.StartSession(false).Open("Trends", "s:[0],i:[4,0]", "s:[1],i:[4,1]");
            this.WaitFor("expression s:[0],i:[4,0] = 12.5", "expression s:[1],i:[4,1] = False");
        }

        [TestMethod]
        public void CommonControlsAreSentTheirWccValues()
        {
            // displays/Controls.aaDisp: s:[0] an edit box of Tank1.Level, s:[1] a combo box and s:[2] a list box of
            // Tank1.Mode, s:[3] a calendar of Tank1.Level, each with a WCC animation.
            this.StartSession(true).Open("Controls", "s:[0],i:[4,0]", "s:[1],i:[4,1]", "s:[2],i:[4,2]", "s:[3],i:[4,3]");

            this.host.Proxy.WriteReference("hmi:Tank1.Level", Data("hmi:Tank1.Level", "47.25", IwsDataType.Real));
            this.host.Proxy.WriteReference("hmi:Tank1.Mode", Data("hmi:Tank1.Mode", "3", IwsDataType.Real));

            // Tank1.Mode was written as a real 3 and is sent as "3", while 47.25 comes back
            // unchanged.
            this.WaitFor("expression s:[0],i:[4,0] = 47.25", "expression s:[1],i:[4,1] = 3", "expression s:[2],i:[4,2] = 3", "expression s:[3],i:[4,3] = 47.25");
        }

        [TestMethod]
        public void UnknownDisplayIsRefused()
        {
            var listener = new TraceRecorder();
            Trace.Listeners.Add(listener);
            // The listener covers only Open, and the finally removes it even if Open throws, so
            // later trace output is not recorded.
            try
            {
                this.StartSession(false).Open("Nope", "s:[0],i:[4,0]");
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            Assert.IsTrue(listener.Lines.Any(line => line.StartsWith("[MADisplayContainer] InternalLoad failed: ") && line.Contains("Nope.aaDisp")), string.Join("\n", listener.Lines));
            ExpressionData data = this.host.Proxy.ReadData("s:[0],i:[4,0]");
            Assert.AreEqual(IwsDataType.Empty, data.IwsDataType);
            // A locator with no loaded display reads back as Empty data with status int.MaxValue;
            // a proxy without a model returns null instead.
            Assert.AreEqual(int.MaxValue, data.Status);
        }

        [TestMethod]
        public void WritesTheInputOrLocatorDoNotTakeAreRefused()
        {
            this.StartSession(false).Open("Plant", "s:[0],i:[4,0]");
            this.WaitFor("expression s:[0],i:[4,0] = 12.5");
            var listener = new TraceRecorder();
            Trace.Listeners.Add(listener);
            try
            {
                // The user input takes a double; the writes run on the model's sync timer.
                this.host.Proxy.WriteData("s:[1],i:[4,1]", Data("s:[1],i:[4,1]", "full", IwsDataType.String));
                this.host.Proxy.WriteData("s:[7],i:[4,1]", Data("s:[7],i:[4,1]", "20", IwsDataType.String));
                this.host.Proxy.WriteData("a:[],v:[Tank1.Level]", Data("a:[],v:[Tank1.Level]", "30", IwsDataType.Real));
                // The third write addresses Tank1.Level by reference and succeeds; waiting for its
                // 30.0 keeps the listener registered while the timer runs the earlier two.
                this.WaitFor("expression s:[0],i:[4,0] = 30.0");
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            // A subset check, since other trace lines may appear alongside the two refusals.
            CollectionAssert.IsSubsetOf(
                new[] { "Failed to write back the value of s:[1],i:[4,1].", "Failed to write back the value of s:[7],i:[4,1]." },
                listener.Lines.ToArray());
            Assert.AreEqual(30.0, this.service.GetValue("Tank1.Level"));
        }

        [TestMethod]
        public void RequestsWithoutModelOrAlarmControlAreRefused()
        {
            // A proxy made outside any session, so every request meets no model: the write is
            // refused with a message, the read gives null and the ack false.
            var proxy = new MAModelProxy("no model");
            WriteOperationResult write = proxy.WriteData("s:[1],i:[4,1]", Data("s:[1],i:[4,1]", "20", IwsDataType.String));
            Assert.IsFalse(write.OperationResult);
            Assert.AreEqual("The model has not been created.", write.Message);
            Assert.IsNull(proxy.ReadData("s:[0],i:[4,0]"));
            Assert.IsFalse(proxy.AckAlarm("s:[4],i:[4,0]", Guid.NewGuid().ToString(), null, null, null));

            this.StartSession(false).Open("Plant");
            // Each ack aims at something that cannot take one: an empty locator, a text element
            // and an element index the display lacks.
            Assert.IsFalse(this.host.Proxy.AckAlarm(string.Empty, Guid.NewGuid().ToString(), null, null, null), "no locator");
            Assert.IsFalse(this.host.Proxy.AckAlarm("s:[0],i:[4,0]", Guid.NewGuid().ToString(), null, null, null), "a text has no alarms");
            Assert.IsFalse(this.host.Proxy.AckAlarm("s:[8],i:[4,0]", Guid.NewGuid().ToString(), null, null, null), "no such control");
        }

        [TestMethod]
        public void FetchingCredentialsKeepsTheUserToken()
        {
            this.StartSession(false);
            Assert.IsTrue(this.host.Proxy.SetSecurityToken("token of op1"));

            ArrayList credentials = this.host.Proxy.GetCredentials(new ArrayList { "Historian" });

            // One unknown credential name yields one empty string.
            CollectionAssert.AreEqual(new[] { string.Empty }, credentials, "the host has no such credential");
            // Fetching credentials leaves the token set just before on the host's logged-on user.
            Assert.AreEqual("token of op1", this.host.CurrentLoggedOnUserToken.JwtToken);
        }

        private static ExpressionData Data(string locator, string value, IwsDataType type)
        {
            // Every written value carries good quality, status 192 and the current time.
            return new ExpressionData(locator, value, true, 192, DateTime.Now, type);
        }

        /// <summary>
        /// A session over a data service of its own (Tank1.Level 12.5, Pump1.Running false), or in edge mode.
        /// </summary>
        private SessionHost StartSession(bool edge)
        {
            // The edge tests use "hmi" both as this repository name and as their reference prefix.
            string repository = "hmi";
            if (!edge)
            {
                // A unique name keeps each test's data service apart from those of earlier tests.
                repository = "Plant" + Guid.NewGuid().ToString("N");
                this.service = DataService.Start(repository);
                this.service.SetValue("Tank1.Level", 12.5);
                this.service.SetValue("Pump1.Running", false);
            }

            this.host = new SessionHost(Displays, repository, edge);
            this.host.Sent += line => this.sent.Add(line);
            return this.host;
        }

        /// <summary>
        /// Waits until the client was sent each of the lines, in any order.
        /// </summary>
        private void WaitFor(params string[] lines)
        {
            DateTime deadline = DateTime.Now.AddSeconds(20);
            var pending = new HashSet<string>(lines);
            string received;
            // The remaining time is clamped at zero because TryTake refuses negative timeouts
            // other than -1 ms; unexpected lines are taken and dropped.
            while (this.sent.TryTake(out received, deadline - DateTime.Now > TimeSpan.Zero ? deadline - DateTime.Now : TimeSpan.Zero))
            {
                // Remove is true only for a line still pending, so repeats of an already seen line
                // are ignored.
                if (pending.Remove(received) && pending.Count == 0)
                {
                    return;
                }
            }

            Assert.Fail("The client was not sent: " + string.Join(", ", pending));
        }

        /// <summary>
        /// Records only whole lines; Write is ignored, and the queue is concurrent because trace
        /// lines can come from the model's threads.
        /// </summary>
        private sealed class TraceRecorder : TraceListener
        {
            public ConcurrentQueue<string> Lines { get; } = new ConcurrentQueue<string>();

            public override void Write(string message)
            {
            }

            public override void WriteLine(string message)
            {
                this.Lines.Enqueue(message);
            }

            public override void WriteLine(string message, string category)
            {
                this.Lines.Enqueue(message);
            }
        }
    }
}
