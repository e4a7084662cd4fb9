/*
 * Checks the OPC XML client pieces that do not need a licence. Every server call is refused by the
 * toolkit's licence check, and the two browse views handle that refusal differently. The list
 * builder loads request lists from lists.xml in the test output folder and hands out read, write,
 * subscribe and data-bind lists from it. Init routes the static tracer delegate into this test's
 * list, and Cleanup clears it so that no other test's messages end up there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using StudioOpcManaged.XmlClient;
using xmldanet;
using xmldanet.xmlda;

namespace OpcXml.Tests
{
    [TestClass]
    public class OpcXmlTests
    {
        private readonly List<string> traces = new List<string>();

        [TestInitialize]
        public void Init()
        {
            // The tracer delegate is static, so it is set before each test and cleared after it.
            Tracer.TracerDel = (option, verbosity, message) => traces.Add(message);
        }

        [TestCleanup]
        public void Cleanup()
        {
            Tracer.TracerDel = null;
        }

        // The toolkit's licence check runs first in every call, for a web service as for a classic DA server.
        [TestMethod]
        public void ServerCallsAreRefusedWithoutALicence()
        {
            // One address is a web service URL, the other a classic server name with a query, and
            // both reach the same check.
            foreach (string url in new[] { "http://127.0.0.1:8085/xmlda", "OPC.Sample.1?user=op" })
            {
                XmlServer server = new XmlServer(url);
                ServerStatus status;
                // ThrowsException matches the exact type Exception, not a subclass of it.
                Exception refused = Assert.ThrowsException<Exception>(() => server.GetStatus(null, "1", out status));
                StringAssert.Contains(refused.Message, "licence");
            }
        }

        // The list view keeps its root node and reports the refused browse through the tracer.
        [TestMethod]
        public void BrowseTreeListShowsTheRootAndTracesTheRefusal()
        {
            using (Form form = new Form())
            {
                TreeView tree = new TreeView();
                ListView list = new ListView();
                form.Controls.Add(tree);
                form.Controls.Add(list);
                ShowBrowseTreeList browse = new ShowBrowseTreeList(new XmlServer("http://127.0.0.1:8085/xmlda"), tree, list);

                // Show returns null when the browse is refused, rather than throwing.
                Assert.IsNull(browse.Show(null));

                // Only a selected Server Root node with no children remains, the list stays empty
                // and the image list holds 20 images.
                Assert.AreEqual(1, tree.Nodes.Count);
                Assert.AreEqual("Server Root", tree.Nodes[0].Text);
                Assert.AreEqual(0, tree.Nodes[0].Nodes.Count);
                Assert.AreSame(tree.Nodes[0], tree.SelectedNode);
                Assert.AreEqual(0, list.Items.Count);
                Assert.AreEqual(20, tree.ImageList.Images.Count);
                Assert.IsTrue(traces.Exists(t => t.Contains("licence")));
            }
        }

        // The tree view throws the refusal and leaves the tree as it was.
        [TestMethod]
        public void BrowseTreeThrowsTheRefusal()
        {
            using (Form form = new Form())
            {
                TreeView tree = new TreeView();
                form.Controls.Add(tree);
                // The node added beforehand shows the tree gets cleared even though the browse
                // then fails.
                tree.Nodes.Add("old");
                ShowBrowseTree browse = new ShowBrowseTree(new XmlServer("OPC.Sample.1"), tree);

                Exception refused = Assert.ThrowsException<Exception>(() => browse.Show("Plant"));

                StringAssert.Contains(refused.Message, "licence");
                Assert.AreEqual(0, tree.Nodes.Count);
                // The view stores itself in the tree's Tag.
                Assert.AreSame(browse, tree.Tag);
            }
        }

        private static ListBuilder LoadLists()
        {
            ListBuilder builder = new ListBuilder();
            using (FileStream file = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lists.xml")))
                builder.Load(file);
            return builder;
        }

        [TestMethod]
        public void ListBuilderMakesRequestListsByListType()
        {
            // Querying a builder that has loaded nothing throws.
            Assert.ThrowsException<Exception>(() => new ListBuilder().QueryLists());
            ListBuilder builder = LoadLists();

            DefinitionListInfo[] infos = builder.QueryLists();
            // Lists come back in file order; props has no definitions, and only tank is typed
            // Read.
            CollectionAssert.AreEqual(new[] { "tank", "setpoints", "props" }, Array.ConvertAll(infos, i => i.name));
            CollectionAssert.AreEqual(new[] { 2, 2, 0 }, Array.ConvertAll(infos, i => i.numDefs));
            CollectionAssert.AreEqual(new[] { ListType.Read, ListType.Undefined, ListType.Undefined }, Array.ConvertAll(infos, i => i.type));

            ReadRequestItemList read = builder.GetReadItemList("tank");
            Assert.AreEqual("Plant/", read.ItemPath);
            // The list's MaxAge is 500 and marked specified, and only the second tank item carries
            // a MaxAge of its own.
            Assert.AreEqual(500, read.MaxAge);
            Assert.IsTrue(read.MaxAgeSpecified);
            Assert.AreEqual("Tank.Temp", read.Items[1].ItemName);
            Assert.AreEqual("Lab/", read.Items[1].ItemPath);
            Assert.AreEqual("T", read.Items[1].ClientItemHandle);
            Assert.IsTrue(read.Items[1].MaxAgeSpecified);
            Assert.IsFalse(read.Items[0].MaxAgeSpecified);

            // A read list serves no writes; an undefined list serves both, and an unknown name none.
            Assert.IsNull(builder.GetWriteItemList("tank"));
            Assert.IsNull(builder.GetSubscribeItemList("nothing"));
            // setpoints is Undefined, so both a read list and a subscribe list are built from its
            // two items.
            Assert.AreEqual(2, builder.GetReadItemList("setpoints").Items.Length);
            Assert.AreEqual(2, builder.GetSubscribeItemList("setpoints").Items.Length);
        }

        // Only the first item with the client handle takes the value.
        [TestMethod]
        public void SetWriteValueFillsTheFirstItemOfTheHandle()
        {
            ListBuilder builder = LoadLists();
            WriteRequestItemList write = builder.GetWriteItemList("setpoints");
            DateTime time = new DateTime(2024, 5, 1, 8, 0, 0);

            // S matches a setpoint, which takes the value and a timestamp flagged as specified; X
            // matches no item, so the call returns false.
            Assert.IsTrue(builder.SetWriteValue(write, "S", 42.5, time, new OPCQuality()));
            Assert.IsFalse(builder.SetWriteValue(write, "X", 1, new OPCQuality()));

            Assert.AreEqual(42.5, write.Items[0].Value);
            Assert.AreEqual(time, write.Items[0].Timestamp);
            Assert.IsTrue(write.Items[0].TimestampSpecified);
            Assert.IsNull(write.Items[1].Value);
        }

        // Binds are linked with their format by name, and the format's type name becomes its request type.
        [TestMethod]
        public void DataBindListLinksFormats()
        {
            // The panel list pairs data binds with format definitions.
            DataBindList binds = LoadLists().GetDataBindList("panel");

            DataBindSubscription level = binds.dataBinds[0];
            Assert.AreEqual("Tank.Level", level.ItemID);
            Assert.AreSame(binds.formatDefs[0], level.Format);
            Assert.AreEqual(typeof(double), level.Format.requestType);
            Assert.AreEqual(10.0, level.Format.multiply);
            // A bind with no matching format keeps a null Format.
            Assert.IsNull(binds.dataBinds[1].Format);
        }
    }
}
