/*
 * Drives a tag source in this process through the TagIntegration manager, has it read a small XSY
 * variable export, and checks which variables are browsed with and without the HMIOnly setting. A
 * last test round-trips the settings through FormConfig. Each test gets its own temp project with
 * a Config folder. BrowseTags writes the ini before it adds the source, so the settings in force
 * are exactly the ones it is given.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TagSourceLibrary;
using TagSourceLibrary.Data;
using TagSourceLibrary.Factories;

namespace BrivoVia.Tests
{
    [TestClass]
    public class BrivoViaTests
    {
        /// <summary>
        /// Of the six variables, Scratch has no topologicalAddress, and Alarm, Offsets and Scratch
        /// lack the IsVariableHMI attribute; Pump's type Motor is described by the DDTSource block.
        /// </summary>
        const string Line = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<VariablesExchangeFile>\n<dataBlock>\n"
            + "<variables name=\"Level\" typeName=\"REAL\" topologicalAddress=\"%MF100\"><attribute name=\"IsVariableHMI\" value=\"-1\"/></variables>\n"
            + "<variables name=\"Alarm\" typeName=\"EBOOL\" topologicalAddress=\"%M10\"></variables>\n"
            + "<variables name=\"Counts\" typeName=\"ARRAY[0..9] OF INT\" topologicalAddress=\"%MW200\"><attribute name=\"IsVariableHMI\" value=\"-1\"/></variables>\n"
            + "<variables name=\"Offsets\" typeName=\"ARRAY[1..5] OF INT\" topologicalAddress=\"%MW220\"></variables>\n"
            + "<variables name=\"Pump\" typeName=\"Motor\" topologicalAddress=\"%MW300\"><attribute name=\"IsVariableHMI\" value=\"-1\"/></variables>\n"
            + "<variables name=\"Scratch\" typeName=\"INT\"></variables>\n"
            + "</dataBlock>\n<DDTSource DDTName=\"Motor\"><structure><variables name=\"Speed\" typeName=\"REAL\"/><variables name=\"Running\" typeName=\"BOOL\"/></structure></DDTSource>\n"
            + "</VariablesExchangeFile>\n";

        private string project;
        private string ini;

        [TestInitialize]
        public void Init()
        {
            project = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(project, "Config"));
            ini = Path.Combine(project, "Config", "Zallanex Unity Modbus.ini");
            File.WriteAllText(Path.Combine(project, "line.xsy"), Line);
        }

        [TestCleanup]
        public void Cleanup()
        {
            Directory.Delete(project, true);
        }

        /// <summary>
        /// The tags of the source as the tool browses them: "name type[size]".
        /// </summary>
        private string[] BrowseTags(string settings)
        {
            // The ini is written before the manager exists, so AddSource reads these settings; its
            // section name matches the source name passed to AddSource.
            File.WriteAllText(ini, "[Source.Unity]\r\nXSYFile=.\\line.xsy\r\n" + settings);
            ITagIntegrationManager manager = new TagIntegrationFactory().CreateManager();
            manager.SetConfigPath(Path.Combine(project, "Config") + "/");
            try
            {
                Assert.IsTrue(manager.AddSource("Unity", "BrivoVia"));
                // Polls every 100 ms for at most 300 rounds, about 30 seconds, while the source is
                // still connecting; any other state ends the wait and the assert after it decides.
                for (int i = 0; i < 300 && manager.GetState("Unity") == ConnectionState.Connecting; i++)
                    Thread.Sleep(100);
                Assert.AreEqual(ConnectionState.Connected, manager.GetState("Unity"));
                // Browses tag nodes from the root with the filter *; the nodes are then read back
                // and formatted as source name, type and size in brackets.
                manager.Browse("Unity", "", "*", NodeType.Tag);
                return manager.GetBrowseNodes("Unity", 0).Select(n => n.Tag.SourceName + " " + n.Tag.Type + "[" + n.Tag.Size + "]").ToArray();
            }
            finally
            {
                // Reset runs in finally, so the source is released even when an assert above
                // fails.
                manager.Reset();
            }
        }

        [TestMethod]
        public void ReadsTheAddressedVariables()
        {
            // Scratch is left out because it has no address. Offsets, an array starting at 1, is
            // expected as Unsupported with size 0, while Counts, running 0 to 9, gives
            // Integer[10].
            CollectionAssert.AreEqual(new[] { "Level Real[0]", "Alarm Boolean[0]", "Counts Integer[10]", "Offsets Unsupported[0]", "Pump Structure[0]" }, BrowseTags("HMIOnly=False\r\n"));
        }

        [TestMethod]
        public void ReadsOnlyTheHmiVariablesWhenAsked()
        {
            // Only the three variables marked IsVariableHMI -1 remain, in export order.
            CollectionAssert.AreEqual(new[] { "Level Real[0]", "Counts Integer[10]", "Pump Structure[0]" }, BrowseTags("HMIOnly=True\r\n"));
        }

        [TestMethod]
        public void FormConfigShowsAndSavesTheSettings()
        {
            // The whole ini is written here, with every field the form shows and HMIOnly set to
            // True.
            File.WriteAllText(ini, "[Source.Unity]\r\nXSYFile=.\\line.xsy\r\nPlatform=Premium\r\nPLCIP=10.1.1.7\r\nPort=503\r\nSlaveID=4\r\nHMIOnly=True\r\n");
            using (FormConfig form = new FormConfig(Path.Combine(project, "Config"), "Unity", "en", false))
            {
                form.Show();
                Func<string, Control> control = name => form.Controls.Find(name, true)[0];
                CollectionAssert.AreEqual(new[] { "Premium", "10.1.1.7", "503", "4", ".\\line.xsy" },
                    new[] { "cmbPlatform", "txtPLCIP", "txtPort", "txtSlaveID", "txtXSYFile" }.Select(n => control(n).Text).ToArray());
                Assert.IsTrue(((CheckBox)control("chkHMIOnly")).Checked);

                // Changes the address, the slave id and the HMI box; platform, port and file stay
                // as read.
                control("txtPLCIP").Text = "127.0.0.1";
                control("txtSlaveID").Text = "2";
                ((CheckBox)control("chkHMIOnly")).Checked = false;
                ((Button)control("ButtonOk")).PerformClick();

                Assert.AreEqual(DialogResult.OK, form.DialogResult);
            }
            // DriverStation is expected as XSY path, platform, address, slave id and port joined
            // by colons, taking the edited values; IsSubsetOf ignores order and extra lines.
            CollectionAssert.IsSubsetOf(new[] { "PLCIP=127.0.0.1", "SlaveID=2", "HMIOnly=False", "DriverName=SCHNE", "CommMethod=Ethernet", "DriverStation=.\\line.xsy:Premium:127.0.0.1:2:503" }, File.ReadAllLines(ini));
        }
    }
}
