/*
 * Runs each StudioToolkitNet class against one RuntimeServer that class setup starts on a port the
 * system picks and class cleanup disposes, so all tests share one runtime's tag and alarm state.
 * Most tests change or read values directly through Runtime and then poll with WaitFor until the
 * toolkit's background connection, events or properties catch up, since these arrive
 * asynchronously. Event handlers add to their lists under a lock because they run off the test
 * thread. The alarm test writes Level back in its finally so later tests do not start with the
 * alarm active.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using StudioRuntime;
using StudioToolkitNet;
using StudioToolkitWrapper;

namespace StudioToolkitNet.Tests
{
    /// <summary>
    /// Each job of StudioToolkitNet against the runtime stand-in (stubs/StudioRuntime) serving project.txt on a free
    /// localhost port, through the native and wrapper stand-ins.
    /// </summary>
    [TestClass]
    public class StudioToolkitTests
    {
        /// <summary>
        /// The credentials every connecting test passes; the Oper login used by the security test
        /// is given separately.
        /// </summary>
        const string User = "Adm", Password = "1";
        /// <summary>
        /// Set by StartRuntime before any test runs and disposed by StopRuntime, so Port and
        /// Runtime are only valid between those two calls.
        /// </summary>
        static RuntimeServer _server;
        static int Port { get { return _server.Port; } }
        static Runtime Runtime { get { return _server.Runtime; } }

        [ClassInitialize]
        public static void StartRuntime(TestContext context)
        {
            // Port 0 lets the system choose a free port, which Port then reports; project.txt is
            // looked up beside the test assembly, so it must be copied to the output folder.
            _server = RuntimeServer.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project.txt"), "localhost", 0);
        }

        [ClassCleanup]
        public static void StopRuntime()
        {
            _server.Dispose();
        }

        /// <summary>
        /// Polls condition every 50 ms and returns false once the deadline passes, so a caller's
        /// Assert.IsTrue fails instead of hanging; the condition is evaluated at least once even
        /// with a zero wait, and the default 5000 ms allows about 100 polls.
        /// </summary>
        static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Thread.Sleep(50);
            }
            return true;
        }

        /// <summary>
        /// Element 1 of the array from Runtime.Read is the value as text; reading the runtime
        /// directly checks what the server holds, not what the toolkit cached.
        /// </summary>
        static string Value(string tag) { return Runtime.Read(tag)[1]; }

        [TestMethod]
        public void Connect_RefusesAWrongPasswordAndAcceptsTheRightOne()
        {
            using (StudioToolkit toolkit = new StudioToolkit())
            {
                uint error;
                ErrorType type;
                // A wrong password makes Connect return 1326, GetLastError classify it as
                // CREDENTIALS, and the toolkit stay disconnected, which is why a second Connect on
                // the same instance is still allowed.
                Assert.AreEqual(1326, toolkit.Connect("localhost", Port, User, "wrong"));
                toolkit.GetLastError(out error, out type);
                Assert.AreEqual(ErrorType.CREDENTIALS, type);
                Assert.IsFalse(toolkit.IsConnected);

                Assert.AreEqual(0, toolkit.Connect("localhost", Port, User, Password));
                Assert.IsTrue(toolkit.IsConnected);
                // Once connected, another Connect throws rather than returning an error code.
                Assert.ThrowsException<InvalidOperationException>(() => toolkit.Connect("localhost", Port, User, Password));
            }
        }

        [TestMethod]
        public void Connect_ReportsANoServerErrorToTheWatchers()
        {
            // Binding to port 0 and stopping the listener at once yields a port that was just free
            // and now has nothing listening, so the connection attempt is refused.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int deadPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            StudioTag tags = new StudioTag("localhost", deadPort, User, Password);
            try
            {
                // The StudioTag constructor returns before the connection attempt fails, so the
                // outcome is only visible once LastStatusMessage is set; its code and exact text
                // are then compared.
                Assert.IsTrue(WaitFor(() => tags.LastStatusMessage != null));
                Assert.AreEqual(10061, tags.LastStatusCode);
                Assert.AreEqual("Fail to connect to server 'localhost:" + deadPort + "'. Communication error: 10061.", tags.LastStatusMessage);
            }
            finally { tags.Dispose(); }
        }

        [TestMethod]
        public void TagSubscribe_GivesTheValueOnceThenEachChange()
        {
            List<string> values = new List<string>();
            StudioTag tags = new StudioTag("localhost", Port, User, Password);
            tags.TagChanged += (s, e) => { lock (values) values.Add(e.ChangedTag.TagName + "=" + e.ChangedTag.TagValue); };
            try
            {
                // The first event carries the current value 1.5; the 500 ms pause checks that an
                // unchanged value raises nothing more before the write.
                Assert.IsTrue(tags.Subscribe("Tag1", true));
                Assert.IsTrue(WaitFor(() => { lock (values) return values.Count == 1; }));
                Thread.Sleep(500); // no change, no further event
                Assert.IsNull(Runtime.Write("Tag1", "7.25", Runtime.GoodQuality, DateTime.UtcNow));
                Assert.IsTrue(WaitFor(() => { lock (values) return values.Count == 2; }));
                // The extra pause lets any duplicate event arrive before the list is compared to
                // exactly two entries.
                Thread.Sleep(300);
                lock (values)
                    CollectionAssert.AreEqual(new[] { "Tag1=1.5", "Tag1=7.25" }, values);
                // GetChangedTags holds the latest value per tag name, so it reflects the second
                // write.
                Assert.AreEqual("7.25", tags.GetChangedTags()["Tag1"].TagValue.ToString());
            }
            finally { tags.Dispose(); }
        }

        [TestMethod]
        public void TagWrite_SetsValueAndQualityAndAnInvalidValueIsRefused()
        {
            StudioTag tags = new StudioTag("localhost", Port, User, Password);
            try
            {
                // The quality passed with the write must be readable back through GetQuality once
                // the value has reached the runtime.
                Assert.IsTrue(tags.Write("integrated_integer_tag", "9999", User, "station1", DateTime.UtcNow, 0x40));
                Assert.IsTrue(WaitFor(() => Value("integrated_integer_tag") == "9999"));
                Assert.AreEqual(0x40, tags.GetQuality("integrated_integer_tag"));

                // An integer tag refuses text, so after 500 ms the runtime must still hold 9999;
                // the return value of this write is not checked.
                tags.Write("integrated_integer_tag", "many", User, "station1", DateTime.UtcNow, 0xC0);
                Thread.Sleep(500);
                Assert.AreEqual("9999", Value("integrated_integer_tag"));
                Assert.IsFalse(tags.SetQuality("Second", 0xC0), "a system tag is not writable");
            }
            finally { tags.Dispose(); }
        }

        [TestMethod]
        public void TagGetTimeStamp_GivesTheTimeOfTheLastWrite()
        {
            // A fixed UTC instant is written straight to the runtime before the StudioTag exists,
            // so the timestamp can only come from the runtime's record of that write; ticks are
            // compared so any rounding or time-zone shift fails.
            DateTime written = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            Assert.IsNull(Runtime.Write("Level", "40", Runtime.GoodQuality, written));
            StudioTag tags = new StudioTag("localhost", Port, User, Password);
            try
            {
                DateTime timeStamp = DateTime.MinValue;
                // GetTimeStamp returns false until the connection has the tag, so it is retried
                // inside WaitFor; the captured local keeps the value from the successful call.
                Assert.IsTrue(WaitFor(() => tags.GetTimeStamp("Level", out timeStamp)));
                Assert.AreEqual(written.Ticks, timeStamp.Ticks);
            }
            finally { tags.Dispose(); }
        }

        [TestMethod]
        public void TagWrite_ThatFailsOnEachPassDoesNotKeepTheWorkerBusy()
        {
            // A runtime of its own, so the write that stays queued reaches no other test.
            using (RuntimeServer server = RuntimeServer.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project.txt"), "localhost", 0))
            {
                StudioTag tags = new StudioTag("localhost", server.Port, User, Password);
                try
                {
                    // Waits for a successful connection, status code 0 with a message, so the
                    // write reaches a connected worker rather than a pending connect.
                    Assert.IsTrue(WaitFor(() => tags.LastStatusCode == 0 && tags.LastStatusMessage != null));
                    // A quality beyond 16 bits cannot be written, so the queued write fails on every pass.
                    tags.Write("integrated_integer_tag", "1", User, "station1", DateTime.UtcNow, 0x10000);
                    // Processor time of the whole process over one second; a worker retrying the
                    // failing write without pause would push this past the 500 ms bound.
                    TimeSpan before = Process.GetCurrentProcess().TotalProcessorTime;
                    Thread.Sleep(1000);
                    TimeSpan used = Process.GetCurrentProcess().TotalProcessorTime - before;
                    Assert.IsTrue(used.TotalMilliseconds < 500, "processor time in one second: " + used.TotalMilliseconds + " ms");
                }
                finally { tags.Dispose(); }
            }
        }

        [TestMethod]
        public void CreateTag_ReportsHowManyTagsWereMade()
        {
            List<KeyValuePair<string, int>> created = new List<KeyValuePair<string, int>>();
            StudioTag tags = new StudioTag("localhost", Port, User, Password);
            tags.TagCreated += (s, e) => { lock (created) created.Add(e); };
            try
            {
                // The first call makes the three elements and reports 3; the identical second call
                // reports 0 because they already exist, and element 2, the last of three, reads 0.
                tags.CreateTag("Pressures", 3, "ARRAYOFREAL", "Line pressures", true);
                Assert.IsTrue(WaitFor(() => { lock (created) return created.Count == 1; }));
                tags.CreateTag("Pressures", 3, "ARRAYOFREAL", "Line pressures", true);
                Assert.IsTrue(WaitFor(() => { lock (created) return created.Count == 2; }));
                CollectionAssert.AreEqual(new[] { new KeyValuePair<string, int>("Pressures", 3), new KeyValuePair<string, int>("Pressures", 0) }, created);
                Assert.AreEqual("0", Value("Pressures[2]"));
            }
            finally { tags.Dispose(); }
        }

        [TestMethod]
        public void AlarmAck_AcknowledgesTheAlarmAndItLeavesTheListOnceNormal()
        {
            List<AlarmItem> events = new List<AlarmItem>();
            StudioAlarm alarms = new StudioAlarm("localhost", Port, User, Password);
            alarms.AlarmChanged += (s, e) => { lock (events) events.Add(e.Alarm); };
            try
            {
                // Alarms stays null until the alarm list has loaded; waiting for it means the
                // Level write below is seen as a change.
                Assert.IsTrue(WaitFor(() => alarms.Alarms != null));
                // Raising Level to 95 must produce an active, unacknowledged Level.Hi event.
                Assert.IsNull(Runtime.Write("Level", "95", Runtime.GoodQuality, DateTime.UtcNow));
                Assert.IsTrue(WaitFor(() => { lock (events) return events.Any(a => a.Key == "Level.Hi" && a.Active); }));
                AlarmItem alarm = alarms.Alarms["Level.Hi"];
                Assert.IsFalse(alarm.Acked);

                // Comment, UserName and Station set on the item before Ack must come back
                // unchanged on the acknowledged item.
                alarm.Comment = "checked the tank";
                alarm.UserName = User;
                alarm.Station = "station1";
                Assert.IsTrue(alarms.Ack(alarm));
                Assert.IsTrue(WaitFor(() => { lock (events) return events.Any(a => a.Key == "Level.Hi" && a.Acked); }));
                AlarmItem acked = alarms.Alarms["Level.Hi"];
                Assert.AreEqual("checked the tank|Adm|station1", acked.Comment + "|" + acked.UserName + "|" + acked.Station);

                // Returning Level to 40 clears the condition, and an acknowledged alarm back to
                // normal drops out of Alarms.
                Assert.IsNull(Runtime.Write("Level", "40", Runtime.GoodQuality, DateTime.UtcNow));
                Assert.IsTrue(WaitFor(() => !alarms.Alarms.ContainsKey("Level.Hi")));
            }
            finally
            {
                alarms.Dispose();
                // Runs even after a failed assert, so Level does not stay high for other tests.
                Runtime.Write("Level", "40", Runtime.GoodQuality, DateTime.UtcNow);
            }
        }

        [TestMethod]
        public void AckAlarms_WithNothingToAcknowledgeReturnsMinusOne()
        {
            using (StudioToolkit toolkit = new StudioToolkit())
            {
                // Before Connect, AckAlarms returns 0; once connected, asking for Level Lo, which
                // is not active, returns -1.
                Assert.AreEqual(0, toolkit.AckAlarms("", "", "", "", ""), "not connected");
                toolkit.Connect("localhost", Port, User, Password);
                Assert.AreEqual(-1, toolkit.AckAlarms("Level", "Lo", "", "", ""));
            }
        }

        [TestMethod]
        public void TrendQuery_AloneGetsTheSamplesOfItsSpan()
        {
            // start is taken before the three writes, spaced 20 ms apart, so the query span covers
            // all of them; the 2 passed to PerformRequest limits the answer to the first two
            // samples, and CheckHasMoreData then reports the third.
            DateTime start = DateTime.UtcNow;
            foreach (string v in new[] { "10", "20", "30" })
            {
                Runtime.Write("Tag1", v, Runtime.GoodQuality, DateTime.UtcNow);
                Thread.Sleep(20);
            }
            TrendRequest completed = null;
            StudioTrend trend = new StudioTrend("localhost", Port, User, Password);
            // The handler runs off the test thread; completed is reset to null before the second
            // query so WaitFor waits for that one.
            trend.RequestCompleted += (s, e) => completed = e.Request;
            try
            {
                trend.PerformRequest(new[] { "Tag1" }, start, DateTime.UtcNow, 2, 100, 1000);
                Assert.IsTrue(WaitFor(() => completed != null));
                Assert.AreEqual(TrendRequestResult.TrendSucceeded, trend.CheckResult());
                CollectionAssert.AreEqual(new[] { 10.0, 20.0 }, trend.GetRequestData()["Tag1"].Select(x => x.Value).ToArray());
                Assert.IsTrue(trend.CheckHasMoreData("Tag1"));

                completed = null;
                // An unknown tag finishes the request with TrendFailed instead of throwing.
                trend.PerformRequest(new[] { "NoSuchTag" }, start, DateTime.UtcNow, 2, 100, 1000);
                Assert.IsTrue(WaitFor(() => completed != null));
                Assert.AreEqual(TrendRequestResult.TrendFailed, trend.CheckResult());
            }
            finally { trend.Dispose(); }
        }

        [TestMethod]
        public void DataSourceQuery_ReturnsTheColumnsAskedAndFailsOnAnUnknownOne()
        {
            StudioDataSource source = new StudioDataSource("localhost", Port, User, Password);
            try
            {
                // Both requests are queued before waiting; CheckHasMoreData turning false means
                // neither is still pending.
                source.PerformRequest("q1", 2, "Production", new[] { "Status", "Line" }, 100, 1000);
                source.PerformRequest("q2", 2, "Production", new[] { "Colour" }, 100, 1000);
                Assert.IsTrue(WaitFor(() => !source.CheckHasMoreData()));

                DataSourceRequest rows = source.GetCompletedRequestData("q1");
                Assert.AreEqual("Running L1|Stopped L2", string.Join("|", rows.Lines.Select(l => string.Join(" ", l))));
                // GetCompletedRequestData removes the result as it returns it, so a second call
                // for q1 gives null.
                Assert.IsNull(source.GetCompletedRequestData("q1"), "a result is handed out once");
                // Colour is not a column, so q2 ends RequestFailed, while q3 was never queued and
                // gives RequestNotFound.
                Assert.AreEqual(DataSourceRequestResult.RequestFailed, source.CheckResult("q2"));
                Assert.AreEqual(DataSourceRequestResult.RequestNotFound, source.CheckResult("q3"));
            }
            finally { source.Dispose(); }
        }

        [TestMethod]
        public void Expression_FollowsItsTagsAndExecuteWritesATag()
        {
            Dictionary<uint, string> results = new Dictionary<uint, string>();
            StudioExpression expressions = new StudioExpression("localhost", Port, User, Password);
            expressions.ExpressionChanged += (s, e) => { lock (results) results[e.ChangedExpression.Id] = e.ChangedExpression.Value; };
            try
            {
                // Subscribe returns the id that events carry in ChangedExpression.Id, and results
                // keeps the last value per id; after the assignment sets the tag to 21, the number
                // expression gives 21 * 2 + 1 = 43 and the string one gives n=21.
                uint number = expressions.Subscribe("integrated_integer_tag * 2 + 1", ExprType.Number, true);
                uint text = expressions.Subscribe("\"n=\" + integrated_integer_tag", ExprType.String, true);
                expressions.ExecuteExpression("integrated_integer_tag = 20 + 1");
                Assert.IsTrue(WaitFor(() => { lock (results) return results.ContainsKey(number) && results[number] == "43"; }));
                Assert.IsTrue(WaitFor(() => { lock (results) return results.ContainsKey(text) && results[text] == "n=21"; }));
                Assert.AreEqual("21", Value("integrated_integer_tag"));

                // Writing 30 gives 30 * 2 + 1 = 61, and GetChangedExpressions must hold that
                // latest value for the number id.
                expressions.ExecuteExpression("integrated_integer_tag = 30");
                Assert.IsTrue(WaitFor(() => { lock (results) return results[number] == "61"; }));
                Assert.AreEqual("61", expressions.GetChangedExpressions().Single(x => x.Id == number).Value, "the latest unread change");
            }
            finally { expressions.Dispose(); }
        }

        [TestMethod]
        public void LogonLogoff_SwitchesTheUserAndAFailedLogoffReturns()
        {
            // A failed Logon sets Status to FAIL rather than throwing.
            StudioHelper helper = new StudioHelper("localhost", Port, false, User, Password, StudioHelperType.SECURITY_SYSTEM);
            Assert.IsTrue(helper.IsSecurityEnabled());

            helper.Logon("Oper", "wrong");
            Assert.AreEqual(LogonHelperStatus.FAIL, helper.Status);

            // A correct logon fills User, Groups, Levels and MinutesToAutoLogoff; Levels is
            // indexed by level number, here granting 100 but not 101.
            helper.Logon("Oper", "2");
            Assert.AreEqual(LogonHelperStatus.OK, helper.Status);
            Assert.AreEqual("Oper", helper.User);
            CollectionAssert.AreEqual(new[] { "Operators" }, helper.Groups);
            Assert.IsTrue(helper.Levels[100] && !helper.Levels[101]);
            Assert.AreEqual(5, helper.MinutesToAutoLogoff);

            // Logoff reports OK and leaves User as the empty string.
            helper.Logoff();
            Assert.AreEqual(LogonHelperStatus.OK, helper.Status);
            Assert.AreEqual("", helper.User);

            // A guest connection has no one to log off: the call comes back with FAIL.
            StudioHelper guest = new StudioHelper("127.0.0.1", Port, false, "", "", StudioHelperType.SECURITY_SYSTEM);
            guest.Logoff();
            Assert.AreEqual(LogonHelperStatus.FAIL, guest.Status);
        }

        [TestMethod]
        public void HelperMessage_ReachesAMessageHelperUntilItIsDisposed()
        {
            List<string> messages = new List<string>();
            // Built without a helper type, this helper receives posted messages; the handler adds
            // them under a lock.
            StudioHelper helper = new StudioHelper("localhost", Port, false, User, Password);
            helper.ReceiveHelperMessage += (s, e) => { lock (messages) messages.Add(e.Message.Message); };
            Runtime.PostMessage("Shift change at 14:00");
            Assert.IsTrue(WaitFor(() => { lock (messages) return messages.Count == 1; }));
            Assert.AreEqual("Shift change at 14:00", messages[0]);

            // After Dispose a second posted message must not arrive; the 500 ms pause gives it
            // time to arrive if it would.
            helper.Dispose();
            Runtime.PostMessage("After dispose");
            Thread.Sleep(500);
            lock (messages)
                Assert.AreEqual(1, messages.Count);
        }

        [TestMethod]
        public void TranslateEx_TranslatesForTheLanguageAndKeepsUnknownText()
        {
            using (StudioToolkit toolkit = new StudioToolkit())
            {
                Assert.AreEqual(0, toolkit.Connect("localhost", Port, User, Password));
                // TranslateEx both fills target and returns the text, with 2048 as the capacity
                // matching the builder; the first argument selects the language, so the same text
                // comes back differently for 1046 and 3082, and text with no entry comes back
                // unchanged.
                StringBuilder target = new StringBuilder(2048);
                Assert.AreEqual("Olá", UN.TranslateEx(1046, "Hello", target, 2048));
                Assert.AreEqual("Olá", target.ToString());
                Assert.AreEqual("Hola", UN.TranslateEx(3082, "Hello", target, 2048));
                Assert.AreEqual("Goodbye", UN.TranslateEx(1046, "Goodbye", target, 2048));
            }
        }

        [TestMethod]
        public void Variable_ReadsAndWritesATagAndAnUnknownNameIsRefused()
        {
            using (StudioToolkit toolkit = new StudioToolkit())
            {
                Assert.AreEqual(0, toolkit.Connect("localhost", Port, User, Password));
                // Setting StringValue writes through to the runtime at once, as the direct read
                // checks; an unknown tag name makes CreateVariable throw ArgumentException.
                StudioVariable variable = toolkit.CreateVariable("Tag1");
                variable.StringValue = "3.5";
                Assert.AreEqual("3.5", variable.StringValue);
                Assert.AreEqual("3.5", Value("Tag1"));
                Assert.ThrowsException<ArgumentException>(() => toolkit.CreateVariable("NoSuchTag"));
            }
        }

        [TestMethod]
        public void Variable_MadeWithoutAToolkitUsesTheCurrentConnection()
        {
            using (StudioToolkit toolkit = new StudioToolkit())
            {
                Assert.AreEqual(0, toolkit.Connect("localhost", Port, User, Password));
                // A variable made with no toolkit uses the connection opened just above, so that
                // toolkit must stay connected while the variable is used.
                StudioVariable variable = new StudioVariable();
                variable.TagName = "Tag1";
                variable.StringValue = "4.5";
                Assert.AreEqual("4.5", variable.StringValue);
                Assert.AreEqual("4.5", Value("Tag1"));
            }
        }

        [TestMethod]
        public void GetScreenSchema_ReadsTheSchemaResource()
        {
            // Static, so it needs no connection; only the presence of XMLSchema in the text is
            // checked.
            StringAssert.Contains(StudioToolkit.GetScreenSchema(), "XMLSchema");
        }
    }
}
