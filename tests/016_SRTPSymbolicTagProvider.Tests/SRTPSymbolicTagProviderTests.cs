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
        private string project;
        private string ini;

        /// <summary>
        /// One Variable entry of the symbol file.
        /// </summary>
        private static string Variable(string name, int dim1, string type, string address)
        {
            return "<Variable><Name>" + name + "</Name><ArrayDimension1>" + dim1 + "</ArrayDimension1><ArrayDimension2>0</ArrayDimension2><DataType>" + type + "</DataType><IOAddress>" + address + "</IOAddress></Variable>\n";
        }

        [TestInitialize]
        public void Init()
        {
            project = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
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
            File.WriteAllText(ini, "[Source.GE]\r\nXSYFile=.\\cell.xml\r\n");
            ITagIntegrationManager manager = new TagIntegrationFactory().CreateManager();
            manager.SetConfigPath(Path.Combine(project, "Config") + "/");
            try
            {
                Assert.IsTrue(manager.AddSource("GE", "SRTPSymbolicTagProvider"));
                for (int i = 0; i < 300 && manager.GetState("GE") == ConnectionState.Connecting; i++)
                    Thread.Sleep(100);
                Assert.AreEqual(ConnectionState.Connected, manager.GetState("GE"));

                XElement[] variables = XDocument.Load(Path.Combine(project, "cell.xsy")).Root.Element("dataBlock").Elements("variables").ToArray();
                CollectionAssert.AreEqual(new[] { "Level REAL %R00001", "Run BOOL %M00001", "Counts ARRAY[0..1] OF INT %R00010", "Pump Motor %R00100", "Flags Unsupported %L00001" },
                    variables.Select(v => v.Attribute("name").Value + " " + v.Attribute("typeName").Value + " " + v.Attribute("topologicalAddress").Value).ToArray());

                manager.Browse("GE", "", "*", NodeType.Tag);
                CollectionAssert.AreEqual(new[] { "Level Real[0]", "Run Boolean[0]", "Counts Integer[2]", "Pump Structure[0]", "Flags Unsupported[0]" },
                    manager.GetBrowseNodes("GE", 0).Select(n => n.Tag.SourceName + " " + n.Tag.Type + "[" + n.Tag.Size + "]").ToArray());
                CollectionAssert.AreEqual(new[] { "Speed Real", "Running Boolean" }, manager.GetMembers("GE", "Motor").Select(m => m.TargetName + " " + m.Type).ToArray());
            }
            finally
            {
                manager.Reset();
            }
        }

        [TestMethod]
        public void FormConfigShowsAndSavesTheSettings()
        {
            File.WriteAllText(ini, "[Source.GE]\r\nPLCIP=10.1.1.8:SYMBOLIC\r\nXSYFile=.\\cell.xml\r\n");
            using (FormConfig form = new FormConfig(Path.Combine(project, "Config"), "GE", "en", false))
            {
                form.Show();
                Func<string, Control> control = name => form.Controls.Find(name, true)[0];
                Assert.AreEqual("10.1.1.8", control("txtPLCIP").Text);
                Assert.AreEqual(".\\cell.xml", control("txtXSYFile").Text);

                control("txtPLCIP").Text = "127.0.0.1";
                ((Button)control("ButtonOk")).PerformClick();

                Assert.AreEqual(DialogResult.OK, form.DialogResult);
            }
            CollectionAssert.IsSubsetOf(new[] { "PLCIP=127.0.0.1:SYMBOLIC", "XSYFile=.\\cell.xml", "DriverName=SRTP", "CommMethod=TCPIP" }, File.ReadAllLines(ini));
        }
    }
}
