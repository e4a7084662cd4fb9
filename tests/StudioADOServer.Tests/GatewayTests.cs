/*
 * Runs the gateway in-process against MariaDB and talks to it over TCP through GatewayClient.
 * Start loads setup.sql into the database, runs the gateway's entry point on a background thread
 * and polls the port until it accepts. Stop ends the gateway through its end flag. The tests check
 * query and table replies, the error codes for database and protocol faults, and the closing of an
 * idle connection. Raw and Changed build frames by hand so that each framing check can be hit on
 * its own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using StudioADOClient;

namespace StudioADOServer.Tests
{
    /// <summary>
    /// The gateway started from its entry point with the settings of app.config, a client of the
    /// runtime's kind, and MariaDB behind them (setup.sql, run as MariaDB's root).
    /// </summary>
    [TestClass]
    public class GatewayTests
    {
        /// <summary>
        /// This must match the port the gateway reads from app.config; otherwise the wait loop in
        /// Start runs out and class setup fails.
        /// </summary>
        private const int Port = 39970;
        private const string Database = "Provider=MySQLProv;Location=127.0.0.1;Data Source=studioado_test";
        private static Thread server;

        [ClassInitialize]
        public static void Start(TestContext context)
        {
            // Feeds setup.sql to the mariadb client on standard input. Closing that input ends its
            // session, so WaitForExit returns.
            var setup = Process.Start(new ProcessStartInfo("mariadb") { UseShellExecute = false, RedirectStandardInput = true });
            setup.StandardInput.Write(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setup.sql")));
            setup.StandardInput.Close();
            setup.WaitForExit();
            Assert.AreEqual(0, setup.ExitCode, "setup.sql");

            server = new Thread(() => typeof(Studio.ADOServer.Constants).Assembly.EntryPoint.Invoke(null, null)) { IsBackground = true };
            server.Start();
            // Tries to connect every 100 ms. The filter lets the SocketException through once i
            // reaches 100, so after about ten seconds without a listener the class initialisation
            // fails.
            for (int i = 0; ; i++)
            {
                try { new TcpClient("127.0.0.1", Port).Close(); break; }
                catch (SocketException) when (i < 100) { Thread.Sleep(100); }
            }
        }

        /// <summary>
        /// Sets the end flag and lets the listener finish: aborted by the unloading test domain
        /// instead, it would show its start failure message box and wait there.
        /// </summary>
        [ClassCleanup]
        public static void Stop()
        {
            // GetField with only a name finds public fields, and SetValue(null) needs a static
            // one. The server's end field must therefore stay public and static under this name;
            // renaming it breaks only at run time.
            typeof(Studio.ADOServer.Constants).Assembly.GetType("Studio.ADOServer.StTcpServer").GetField("end").SetValue(null, true);
            server.Join();
        }

        private static GatewayClient Client() => new GatewayClient("127.0.0.1", Port);

        [TestMethod]
        public void SelectWithParameterAndInsertComeBackFromMariaDB()
        {
            using (var client = Client())
            {
                Assert.IsTrue(client.Open(Database, "studioado", "studioado"));
                // Query returns the column names as its first row, so two matching tanks give
                // three rows.
                List<object[]> rows = client.Query("SELECT name, level, filled FROM tanks WHERE level > @min ORDER BY id", new GatewayParam("@min", 10.0));
                Assert.AreEqual(3, rows.Count);
                CollectionAssert.AreEqual(new object[] { "name", "level", "filled" }, rows[0]);
                CollectionAssert.AreEqual(new object[] { "T1", 12.5, new DateTime(2024, 1, 2, 3, 4, 5) }, rows[1]);
                CollectionAssert.AreEqual(new object[] { "T2", 80.0, new DateTime(2024, 2, 3, 4, 5, 6) }, rows[2]);

                Assert.AreEqual(1L, client.Execute("INSERT INTO tanks (name, level) VALUES (@name, @level)", new GatewayParam("@name", "T9"), new GatewayParam("@level", 55.5)));
                rows = client.Query("SELECT level, filled FROM tanks WHERE name = @name", new GatewayParam("@name", "T9"));
                CollectionAssert.AreEqual(new object[] { 55.5, null }, rows[1]);
                client.Close();
            }
        }

        [TestMethod]
        public void TableQueryKeepsToMaxRowsAndIsFetchedInPieces()
        {
            using (var client = Client())
            {
                client.Open(Database, "studioado", "studioado");
                object[] opened = client.Request(GatewayClient.OPEN_TABLE, "tanks", 2, "name", "level", "id <= @last", "id DESC", 2, 1, new GatewayParam("@last", 3));
                // Element 1 is the query handle. From element 2 on, the reply lists the two
                // requested columns, each followed by a number.
                CollectionAssert.AreEqual(new object[] { 2L, "name", 3L, "level", 2L }, opened.Skip(2).ToArray());
                long handle = (long)opened[1];
                CollectionAssert.AreEqual(new object[] { 0L, 1L, false, "T3", null }, client.Request(GatewayClient.FETCH, handle, 1));
                // The query holds at most two rows, ids 3 then 2 in descending order. Asking for
                // five therefore returns only T2, with the flag now true.
                CollectionAssert.AreEqual(new object[] { 0L, 1L, true, "T2", 80.0 }, client.Request(GatewayClient.FETCH, handle, 5));

                client.Request(GatewayClient.CLOSE_QUERY, handle);
                // Once closed, the handle is no longer known, and a fetch with it gives -7.
                Assert.AreEqual(-7, Assert.ThrowsException<GatewayException>(() => client.Request(GatewayClient.FETCH, handle, 1)).Code);
            }
        }

        [TestMethod]
        public void DatabaseErrorsAreAnsweredAndTheConnectionGoesOn()
        {
            using (var client = Client())
            {
                client.Open(Database, "studioado", "studioado");
                var e = Assert.ThrowsException<GatewayException>(() => client.Query("SELECT * FROM missing"));
                Assert.AreEqual(-22, e.Code);
                StringAssert.EndsWith(e.Message, "(SQL: SELECT * FROM missing)");
                // The same connection still answers after the failed SQL.
                Assert.AreEqual(3L, client.Query("SELECT COUNT(*) FROM tanks WHERE id <= @last", new GatewayParam("@last", 3))[1][0]);
            }
            using (var client = Client())
            {
                // With a wrong password Open returns false, and later queries are answered with
                // -22 as well.
                Assert.IsFalse(client.Open(Database, "studioado", "wrong"));
                Assert.AreEqual(-22, Assert.ThrowsException<GatewayException>(() => client.Query("SELECT 1")).Code);
            }
        }

        /// <summary>A well-formed frame holding the data bytes as they are.</summary>
        private static byte[] Raw(byte command, int counter, params byte[] data)
        {
            var frame = new List<byte> { 0x02, command, 0 };
            frame.AddRange(BitConverter.GetBytes(counter));
            frame.AddRange(BitConverter.GetBytes(data.Length));
            frame.AddRange(data);
            // The checksum is the XOR of every byte after the start byte, from the command through
            // the last data byte. Without data a frame is 13 bytes: counter at 3–6, length at
            // 7–10, checksum at 11, end at 12.
            frame.Add(frame.Skip(1).Aggregate((byte)0, (cs, b) => (byte)(cs ^ b)));
            frame.Add(0x03);
            return frame.ToArray();
        }

        private static byte[] Changed(byte[] frame, int index, byte value)
        {
            // Cloning keeps the one CLOSE frame unchanged as the base for every case below.
            frame = (byte[])frame.Clone();
            frame[index] = value;
            return frame;
        }

        [TestMethod]
        public void MalformedFramesAreAnsweredWithTheirProtocolErrors()
        {
            using (var client = Client())
            {
                // The version request took counter 1.
                byte[] close = Raw(GatewayClient.CLOSE, 2);
                // Frames that fail a framing check do not use up the counter, so counter 2 stays
                // expected up to the -9 case. Indexes 0, 2, 10 and 12 hit the start byte, the zero
                // byte, the length and the end byte.
                Assert.AreEqual(-1L, client.Send(Changed(close, 0, 0x7F))[0]);
                Assert.AreEqual(-2L, client.Send(Raw(99, 2))[0]);
                Assert.AreEqual(-8L, client.Send(Changed(close, 2, 1))[0]);
                Assert.AreEqual(-3L, client.Send(Changed(close, 10, 0xFF))[0]);
                Assert.AreEqual(-4L, client.Send(Changed(close, 11, (byte)(close[11] ^ 1)))[0]);
                Assert.AreEqual(-5L, client.Send(Changed(close, 12, 0x04))[0]);
                // Counter 3 while 2 is still expected gives -9.
                Assert.AreEqual(-9L, client.Send(Raw(GatewayClient.CLOSE, 3))[0]);
                // FETCH with its handle but no row count, then a value of type 4 (class).
                Assert.AreEqual(-10L, client.Send(Raw(GatewayClient.FETCH, 2, 1, 7, 0, 0, 0, 0, 0, 0, 0))[0]);
                // The -10 frame passed the framing checks and took counter 2, so this frame uses
                // 3.
                Assert.AreEqual(-6L, client.Send(Raw(GatewayClient.FETCH, 3, 4))[0]);
                // A version request that names no known kind of client.
                Assert.AreEqual(-7L, client.Send(GatewayClient.Frame(GatewayClient.VERSION, 4, 1, 9))[0]);
                Assert.AreEqual(0L, client.Send(Raw(GatewayClient.CLOSE, 5))[0]);
            }
        }

        [TestMethod]
        public void IdleConnectionIsClosedWhenAnotherOpens()
        {
            using (var idle = Client())
            using (var other = Client())
            {
                idle.Open(Database, "studioado", "studioado");
                other.Open(Database, "studioado", "studioado");
                // Opening the second connection invalidated the idle one, which now answers -7.
                var e = Assert.ThrowsException<GatewayException>(() => idle.Query("SELECT 1"));
                Assert.AreEqual(-7, e.Code);
                Assert.AreEqual("Invalid connection", e.Message);
                Assert.AreEqual(1L, other.Query("SELECT 1")[1][0]);
            }
        }
    }
}
