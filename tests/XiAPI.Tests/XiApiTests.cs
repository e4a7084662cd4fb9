/*
 * Checks the Xi helpers against a sample Plant.xis that each test copies from the test output
 * folder into its own temporary directory. Search indexing writes a tab-separated .search file
 * beside its input, and the server class lists files, sets server info and adds and drops groups
 * while no Xi server can be reached. A small host callback collects trace messages so a test can
 * check what the server reported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using XiAPI;

namespace XiAPI.Tests
{
    [TestClass]
    public class XiApiTests
    {
        private string dir;

        [TestInitialize]
        public void Init()
        {
            dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plant.xis"), Path.Combine(dir, "Plant.xis"));
        }

        [TestCleanup]
        public void Cleanup() => Directory.Delete(dir, true);

        // The search index (kept by the StudioSearchWrapper stand-in in <file>.search) holds each endpoint under its label.
        [TestMethod]
        public void SaveSearchPartsIndexesEveryEndpoint()
        {
            string file = Path.Combine(dir, "Plant.xis");

            Assert.IsTrue(StudioXiSearch.SaveSearchParts(file));

            // Each index line is split on tabs; the second field is the label and the third its
            // value, in the fixed order checked below.
            string[][] parts = File.ReadAllLines(file + ".search").Select(line => line.Split('\t')).ToArray();
            CollectionAssert.AreEqual(new[] { "Connection name", "Discovery server", "Server", "Read endpoint", "Write endpoint",
                "Callback endpoint", "Poll endpoint", "Connection endpoint" }, parts.Select(p => p[1]).ToArray());
            Assert.AreEqual("Plant", parts[0][2]);
            // Row 6 is the Poll endpoint.
            Assert.AreEqual("http://127.0.0.1:58080/XiServer/Poll", parts[6][2]);
        }

        // Only readable .xis files are indexed.
        [TestMethod]
        public void SaveSearchPartsSkipsOtherFiles()
        {
            string notes = Path.Combine(dir, "notes.txt");
            File.WriteAllText(notes, "Plant");
            // The extension is the right one in another case, but the content is not a readable
            // .xis file.
            string broken = Path.Combine(dir, "Broken.XIS");
            File.WriteAllText(broken, "<Other/>");

            // Both calls return false and neither leaves a .search file.
            Assert.IsFalse(StudioXiSearch.SaveSearchParts(notes));
            Assert.IsFalse(StudioXiSearch.SaveSearchParts(broken));
            Assert.IsFalse(File.Exists(notes + ".search"));
            Assert.IsFalse(File.Exists(broken + ".search"));
        }

        private class Host : ICallBack
        {
            public readonly List<string> Traces = new List<string>();
            /// <summary>
            /// Values are ignored, since no group is ever enabled.
            /// </summary>
            public void dataReceived(int group, int item, XiValue value, bool trace) { }
            public void TraceMessage(int traceOption, int verbosity, string msg) { Traces.Add(msg); }
        }

        // The server's files are listed by name; groups need the server info, and without a reachable server
        // enabling a group fails and reads report the connection.
        [TestMethod]
        public void ServerKeepsGroupsWhileTheServerCannotBeReached()
        {
            // Names are listed without extension, and Plant.xis is the only such file in the
            // folder.
            CollectionAssert.AreEqual(new[] { "Plant" }, StudioServer.GetServerList(dir));
            StudioServer server = new StudioServer();
            Host host = new Host();
            // Info for a server with no file fails, while Plant succeeds and must be set before
            // groups are added.
            Assert.IsFalse(server.SetServerInfo(dir, "Other", host));
            Assert.IsTrue(server.SetServerInfo(dir, "Plant", host));
            Assert.IsTrue(server.AddGroup(0, 2, "Area1/"));
            // Group 0 already exists, so a second add with that index fails, and an item for the
            // never-added group 1 is refused.
            Assert.IsFalse(server.AddGroup(0, 2, "Area2/"));
            Assert.IsTrue(server.SetItem(0, 0, "Tank.Level", true));
            Assert.IsFalse(server.SetItem(1, 0, "Tank.Level", true));

            Assert.IsFalse(server.EnableGroup(0, true));
            Dictionary<int, XiValue> values;
            // Read reports InvalidConnection yet still hands back an empty dictionary rather than
            // null.
            Assert.AreEqual(XiError.InvalidConnection, server.Read(0, 10, out values));
            Assert.AreEqual(0, values.Count);

            Assert.IsTrue(host.Traces.Contains("Could not get the endpoints of the Xi server."));
            Assert.IsTrue(server.RemoveGroup(0));
            // The first removal succeeds and the second finds no group 0.
            Assert.IsFalse(server.RemoveGroup(0));
        }
    }
}
