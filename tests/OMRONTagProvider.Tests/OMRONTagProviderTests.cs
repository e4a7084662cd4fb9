/*
 * Drives the tag integration host against a controller described by a text file in a devices
 * folder, which the host finds through the CIPCOMPOLET_DEVICES environment variable set on its
 * process. Init creates the project and that folder and writes the controller file named by the
 * address the ini uses; each test then writes its own ini with address, model and options. Tests
 * cover browsing with system variables, import and then diff after the controller file changes, an
 * address with no file, and FormConfig loading and saving the ini.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace OMRONTagProvider.Tests
{
    [TestClass]
    public class OMRONTagProviderTests
    {
        // The controller at 127.0.0.1, as the CIPCompolet stand-in reads it.
        const string Controller = "TYPE MotorData\n  Speed : REAL\n  Running : BOOL\nEND_TYPE\nTYPE Recipe\n  Temp : LREAL\n  Name : STRING\nEND_TYPE\n"
            + "Level : REAL\nCounts : ARRAY[1..10] OF DINT\nGrid : ARRAY[0..2,0..3] OF INT\nPump : MotorData\nRecipes : ARRAY[0..3] OF Recipe\nMode : ENUM\n_CurrentTime : DT\n";

        private string project;
        private string devices;
        private string ini;

        [TestInitialize]
        public void Init()
        {
            project = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            devices = Path.Combine(project, "devices");
            Directory.CreateDirectory(Path.Combine(project, "Config"));
            Directory.CreateDirectory(devices);
            ini = Path.Combine(project, "Config", "OMRON.ini");
            // The file is named by the PLCIP value the ini gives; an address with no file here
            // fails to connect.
            File.WriteAllText(Path.Combine(devices, "127.0.0.1.txt"), Controller);
        }

        [TestCleanup]
        public void Cleanup()
        {
            Directory.Delete(project, true);
        }

        /// <summary>
        /// Runs the host program on the project and returns what it prints.
        /// </summary>
        private string[] Host(string command)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "TagIntegrationHost.exe \"" + project + "\" NJ1 OMRONTagProvider " + command)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            };
            // Set only in the child process's environment, so the test process is left unchanged.
            start.EnvironmentVariables["CIPCOMPOLET_DEVICES"] = devices;
            using (Process host = Process.Start(start))
            {
                // Reading all of stdout before WaitForExit keeps the host from blocking on a full
                // output pipe.
                string[] output = host.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                host.WaitForExit();
                return output;
            }
        }

        [TestMethod]
        public void BrowsesTheControllerWithItsSystemVariables()
        {
            // SystemTags=True adds the controller's system variable _CurrentTime to the browse.
            File.WriteAllText(ini, "[Source.NJ1]\r\nPLCIP=127.0.0.1\r\nPLCModel=NJ\r\nSystemTags=True\r\n");

            // Counts ARRAY[1..10] gets size 11, one past its upper bound; Grid [0..2,0..3] prints
            // a TagArray line and a tag sized by the last dimension, 4; Recipes [0..3] is a
            // Structure of 4; LREAL shows as Real, ENUM as Unsupported and DT as String, and the
            // system variable's tag name gets an S_ prefix.
            CollectionAssert.AreEqual(new[]
            {
                "state: Connected, last error: 0",
                "Tag Level = Level Real[0] SOURCE://NJ1/TAG:Level/1/0/ReadWrite/Auto/Level",
                "Tag Counts = Counts Integer[11] SOURCE://NJ1/TAG:Counts[%%i%%]/1/0/ReadWrite/Auto/Counts[%%i%%]",
                "TagArray Grid",
                "Tag Grid = Grid[%%0%%,?] Integer[4] SOURCE://NJ1/TAG:Grid[%%0%%,%%i%%]/1/0/ReadWrite/Auto/Grid[%%0%%,%%i%%]",
                "Tag Pump = Pump Structure[0] SOURCE://NJ1/TAG:Pump.%%mcurl%%/1/0/ReadWrite/Auto/Pump.%%m%%",
                "    .Speed Real Speed",
                "    .Running Boolean Running",
                "Tag Recipes = Recipes Structure[4] SOURCE://NJ1/TAG:Recipes[%%i%%].%%mcurl%%/1/0/ReadWrite/Auto/Recipes[%%i%%].%%m%%",
                "    .Temp Real Temp",
                "    .Name String Name",
                "Tag Mode = Mode Unsupported[0] SOURCE://NJ1/TAG:Mode/1/0/ReadWrite/Auto/Mode",
                "Tag S__CurrentTime = _CurrentTime String[0] SOURCE://NJ1/TAG:_CurrentTime/1/0/ReadWrite/Auto/_CurrentTime",
            }, Host("browse"));
        }

        [TestMethod]
        public void ImportedTagsShowTheChangedController()
        {
            // No SystemTags entry, so _CurrentTime is not imported: the six are Level, Counts,
            // Grid, Pump, Recipes and Mode.
            File.WriteAllText(ini, "[Source.NJ1]\r\nPLCIP=127.0.0.1\r\nPLCModel=NJ/NX\r\n");
            Assert.AreEqual(6, Host("import").Count(l => l.StartsWith("imported ")));
            // Level becomes INT and Recipes grows to 0..5.
            File.WriteAllText(Path.Combine(devices, "127.0.0.1.txt"), Controller.Replace("Level : REAL", "Level : INT").Replace("ARRAY[0..3] OF Recipe", "ARRAY[0..5] OF Recipe"));

            // Recipes goes from 4 to 6 elements.
            CollectionAssert.AreEqual(new[] { "state: Connected, last error: 0", "Type Level: Real -> Integer", "Size Recipes: 4 -> 6" }, Host("diff"));
        }

        [TestMethod]
        public void WrongAddressReportsTheConnectionError()
        {
            // No file exists for this address in the devices folder.
            File.WriteAllText(ini, "[Source.NJ1]\r\nPLCIP=127.0.0.2\r\nPLCModel=CJ2\r\n");

            CollectionAssert.AreEqual(new[] { "state: FailToConnect, last error: 0" }, Host("browse"));
            // The failure detail goes to the dump file, not to the printed output.
            StringAssert.Contains(File.ReadAllText(Path.Combine(project, "Web", "Dump", "TagIntegration.txt")), "TimeoutException: Unable to connect to PLC");
        }

        [TestMethod]
        public void FormConfigShowsAndSavesTheSettings()
        {
            // The ini says NJ, which the form shows as "NJ/NX".
            File.WriteAllText(ini, "[Source.NJ1]\r\nPLCIP=10.1.1.5\r\nNodeID=3\r\nPLCModel=NJ\r\nSystemTags=True\r\n");
            using (FormConfig form = new FormConfig(Path.Combine(project, "Config"), "NJ1", "en", false))
            {
                form.Show();
                Func<string, Control> control = name => form.Controls.Find(name, true)[0];
                CheckBox systemTags = (CheckBox)control("checkBoxSystemTags");
                CollectionAssert.AreEqual(new[] { "10.1.1.5", "3", "NJ/NX" }, new[] { "textBoxIPAddress", "textBoxNodeID", "comboBoxModels" }.Select(n => control(n).Text).ToArray());
                Assert.IsTrue(systemTags.Checked);

                ((ComboBox)control("comboBoxModels")).SelectedIndex = 0;
                // Picking the first model clears and disables the system tags box.
                Assert.IsFalse(systemTags.Checked || systemTags.Enabled);
                control("textBoxIPAddress").Text = "127.0.0.1";
                control("textBoxNodeID").Text = "12";
                ((Button)control("buttonOK")).PerformClick();

                Assert.AreEqual(DialogResult.OK, form.DialogResult);
            }
            // Saved values: model CJ2 for index 0, SystemTags False, CommMethod Ethernet, a
            // DriverName, and DriverStation joined as address, node and model with colons.
            CollectionAssert.IsSubsetOf(new[] { "PLCIP=127.0.0.1", "NodeID=12", "PLCModel=CJ2", "SystemTags=False", "CommMethod=Ethernet", "DriverName=OMRON", "DriverStation=127.0.0.1:12:CJ2" }, File.ReadAllLines(ini));
        }
    }
}
