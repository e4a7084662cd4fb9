/*
 * Tests the SRTPSymbolicTagProvider source through the TagSourceLibrary manager and its
 * configuration form. Each test has its own temp project with a Config folder and a cell.xml
 * symbol file. ReadSymbolFile points the GE SRTP.ini at that file, adds the source, waits for the
 * connection and hands the manager to a check. The checks read the cell.xsy the source writes
 * beside cell.xml and the browse results. The last test drives FormConfig directly and reads back
 * the ini it saves.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TagSourceLibrary;
using TagSourceLibrary.Data;
using TagSourceLibrary.Factories;

namespace SRTPSymbolicTagProvider.Tests
{
    [TestClass]
    public class SRTPSymbolicTagProviderTests
    {
        /// <summary>
        /// project is the temp folder that Cleanup deletes. ini is the source's settings file under
        /// Config, which is rewritten in each test.
        /// </summary>
        private string project;
        private string ini;

        /// <summary>
        /// One Variable entry of the symbol file.
        /// </summary>
        private static string Variable(string name, int dim1, string type, string address)
        {
            // ArrayDimension2 is always 0 here. Tests that need a second dimension replace it
            // afterwards, and a dim1 of 0 marks a non-array.
            return "<Variable><Name>" + name + "</Name><ArrayDimension1>" + dim1 + "</ArrayDimension1><ArrayDimension2>0</ArrayDimension2><DataType>" + type + "</DataType><IOAddress>" + address + "</IOAddress></Variable>\n";
        }

        /// <summary>
        /// Adds the source on cell.xml as the studio does, waits for its first read and runs check on the manager.
        /// </summary>
        private void ReadSymbolFile(Action<ITagIntegrationManager> check)
        {
            // The XSYFile path is relative, and the tests expect cell.xsy to appear in the project
            // folder next to cell.xml.
            File.WriteAllText(ini, "[Source.GE]\r\nXSYFile=.\\cell.xml\r\n");
            ITagIntegrationManager manager = new TagIntegrationFactory().CreateManager();
            // The config path is passed with a trailing separator.
            manager.SetConfigPath(Path.Combine(project, "Config") + "/");
            try
            {
                Assert.IsTrue(manager.AddSource("GE", "SRTPSymbolicTagProvider"));
                // This polls every 100 ms for at most 300 rounds (30 s) while the state is
                // Connecting. It stops early on any other state, and the next assertion then
                // requires Connected.
                for (int i = 0; i < 300 && manager.GetState("GE") == ConnectionState.Connecting; i++)
                    Thread.Sleep(100);
                Assert.AreEqual(ConnectionState.Connected, manager.GetState("GE"));

                check(manager);
            }
            finally
            {
                // Reset runs in finally so the source is released even when check throws an
                // assertion.
                manager.Reset();
            }
        }

        [TestInitialize]
        public void Init()
        {
            project = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The project folder holds cell.xml and cell.xsy, and Config holds the ini.
            Directory.CreateDirectory(Path.Combine(project, "Config"));
            ini = Path.Combine(project, "Config", "GE SRTP.ini");
            // An array lists its elements after it, a structure its members; the file ends with
            // the target's name.
            File.WriteAllText(Path.Combine(project, "cell.xml"), "<?xml version=\"1.0\"?>\n<Project><Variables>\n"
                + Variable("Level", 0, "REAL", "%R00001") + Variable("Run", 0, "BOOL", "%M00001")
                + Variable("Counts", 2, "INT", "%R00010") + Variable("Counts[0]", 0, "INT", "%R00010") + Variable("Counts[1]", 0, "INT", "%R00011")
                + Variable("Pump", 0, "Motor", "%R00100") + Variable("Pump.Speed", 0, "REAL", "%R00100") + Variable("Pump.Running", 0, "BOOL", "%R00102")
                + Variable("Flags", 0, "BOOL", "%L00001")
                + "</Variables><Target><Name>Cell1</Name></Target></Project>\n");
        }

        [TestCleanup]
        public void Cleanup()
        {
            Directory.Delete(project, true);
        }

        [TestMethod]
        public void SymbolFileBecomesAnXsyFileAndTags()
        {
            ReadSymbolFile(manager =>
            {
                // Only top-level entries are expected under dataBlock, so elements like Counts[0]
                // and members like Pump.Speed must not appear.
                XElement[] variables = XDocument.Load(Path.Combine(project, "cell.xsy")).Root.Element("dataBlock").Elements("variables").ToArray();
                // A dim1 of 2 becomes ARRAY[0..1], with an upper bound of dim1 - 1. The %L address
                // of Flags is expected as Unsupported.
                CollectionAssert.AreEqual(new[] { "Level REAL %R00001", "Run BOOL %M00001", "Counts ARRAY[0..1] OF INT %R00010", "Pump Motor %R00100", "Flags Unsupported %L00001" },
                    variables.Select(v => v.Attribute("name").Value + " " + v.Attribute("typeName").Value + " " + v.Attribute("topologicalAddress").Value).ToArray());

                // This browses the root of source GE for all tags, and GetBrowseNodes reads the
                // result at index 0.
                manager.Browse("GE", "", "*", NodeType.Tag);
                // The size is the element count for arrays and 0 otherwise, and the structure type
                // Motor browses as Structure.
                CollectionAssert.AreEqual(new[] { "Level Real[0]", "Run Boolean[0]", "Counts Integer[2]", "Pump Structure[0]", "Flags Unsupported[0]" },
                    manager.GetBrowseNodes("GE", 0).Select(n => n.Tag.SourceName + " " + n.Tag.Type + "[" + n.Tag.Size + "]").ToArray());
                // Members are looked up by the type name Motor and come without the Pump. prefix.
                CollectionAssert.AreEqual(new[] { "Speed Real", "Running Boolean" }, manager.GetMembers("GE", "Motor").Select(m => m.TargetName + " " + m.Type).ToArray());
            });
        }

        [TestMethod]
        public void ArraysAndTheLastVariableOfAFileWithoutTargetReachTheXsyFile()
        {
            // A 3 x 4 array lists its 12 elements after it; each array member of a structure its
            // own elements. The last entry is a plain variable and no target name follows.
            string grid = Variable("Grid", 3, "INT", "%R00200").Replace("<ArrayDimension2>0<", "<ArrayDimension2>4<");
            for (int i = 0; i < 12; i++)
                grid += Variable("Grid[" + i / 4 + "," + i % 4 + "]", 0, "INT", "%R" + (200 + i).ToString("00000"));
            // Cells (2 x 3 of Tank) is expected as ARRAY[0..1][0..2] OF Tank. Its Level member has
            // six elements named [i/3,i%3].
            grid += Variable("Cells", 2, "Tank", "%R00400").Replace("<ArrayDimension2>0<", "<ArrayDimension2>3<") + Variable("Cells.Level", 6, "INT", "%R00400");
            for (int i = 0; i < 6; i++)
                grid += Variable("Cells.Level[" + i / 3 + "," + i % 3 + "]", 0, "INT", "%R" + (400 + i).ToString("00000"));
            // There is no Target element, so Alarm, the last Variable, must still reach the file.
            File.WriteAllText(Path.Combine(project, "cell.xml"), "<?xml version=\"1.0\"?>\n<Project><Variables>\n" + grid
                + Variable("Gate", 0, "Valve", "%R00300") + Variable("Gate.Pos", 3, "INT", "%R00300")
                + Variable("Gate.Pos[0]", 0, "INT", "%R00300") + Variable("Gate.Pos[1]", 0, "INT", "%R00301") + Variable("Gate.Pos[2]", 0, "INT", "%R00302")
                + Variable("Gate.Hist", 2, "REAL", "%R00310") + Variable("Gate.Hist[0]", 0, "REAL", "%R00310") + Variable("Gate.Hist[1]", 0, "REAL", "%R00312")
                + Variable("Temps", 2, "real64", "%R00320") + Variable("Temps[0]", 0, "real64", "%R00320") + Variable("Temps[1]", 0, "real64", "%R00324")
                + Variable("Alarm", 0, "BOOL", "%M00002")
                + "</Variables></Project>\n");
            ReadSymbolFile(manager =>
            {
                XElement root = XDocument.Load(Path.Combine(project, "cell.xsy")).Root;
                CollectionAssert.AreEqual(new[] { "Grid ARRAY[0..2,0..3] OF INT", "Cells ARRAY[0..1][0..2] OF Tank", "Gate Valve", "Temps ARRAY[0..1] OF real64", "Alarm BOOL" },
                    root.Element("dataBlock").Elements("variables").Select(v => v.Attribute("name").Value + " " + v.Attribute("typeName").Value).ToArray());
                // The last DDTSource is expected to describe Gate's Valve type, with its array
                // members as ARRAY types.
                CollectionAssert.AreEqual(new[] { "Pos ARRAY[0..2] OF INT", "Hist ARRAY[0..1] OF REAL" },
                    root.Elements("DDTSource").Last().Element("structure").Elements("variables").Select(v => v.Attribute("name").Value + " " + v.Attribute("typeName").Value).ToArray());
            });
        }

        [TestMethod]
        public void ABoolArrayListsItsElementsUnderTheArrayOnly()
        {
            // The lowercase bool array is listed with its elements right after it, followed by a
            // plain variable.
            File.WriteAllText(Path.Combine(project, "cell.xml"), "<?xml version=\"1.0\"?>\n<Project><Variables>\n"
                + Variable("Bits", 2, "bool", "%M00010") + Variable("Bits[0]", 0, "bool", "%M00010") + Variable("Bits[1]", 0, "bool", "%M00011")
                + Variable("Run", 0, "BOOL", "%M00001")
                + "</Variables><Target><Name>Cell1</Name></Target></Project>\n");
            ReadSymbolFile(manager =>
            {
                // Bits[0] and Bits[1] must not become top-level variables.
                CollectionAssert.AreEqual(new[] { "Bits ARRAY[0..1] OF bool", "Run BOOL" },
                    XDocument.Load(Path.Combine(project, "cell.xsy")).Root.Element("dataBlock").Elements("variables").Select(v => v.Attribute("name").Value + " " + v.Attribute("typeName").Value).ToArray());
            });
        }

        [TestMethod]
        public void FormConfigShowsAndSavesTheSettings()
        {
            // PLCIP carries a :SYMBOLIC suffix that the form is expected to hide.
            File.WriteAllText(ini, "[Source.GE]\r\nPLCIP=10.1.1.8:SYMBOLIC\r\nXSYFile=.\\cell.xml\r\n");
            using (FormConfig form = new FormConfig(Path.Combine(project, "Config"), "GE", "en", false))
            {
                form.Show();
                // Find searches nested controls, and [0] throws if the name is missing.
                Func<string, Control> control = name => form.Controls.Find(name, true)[0];
                Assert.AreEqual("10.1.1.8", control("txtPLCIP").Text);
                Assert.AreEqual(".\\cell.xml", control("txtXSYFile").Text);

                // Only the address is edited. The OK click below must save it with the suffix put
                // back.
                control("txtPLCIP").Text = "127.0.0.1";
                ((Button)control("ButtonOk")).PerformClick();

                // OK is expected to close the dialog with DialogResult.OK.
                Assert.AreEqual(DialogResult.OK, form.DialogResult);
            }
            // IsSubsetOf allows other lines in the ini. DriverName and CommMethod are expected
            // even though the ini written above lacked them.
            CollectionAssert.IsSubsetOf(new[] { "PLCIP=127.0.0.1:SYMBOLIC", "XSYFile=.\\cell.xml", "DriverName=SRTP", "CommMethod=TCPIP" }, File.ReadAllLines(ini));
        }
    }
}
