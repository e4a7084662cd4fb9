/*
 * Runs the tag provider against a temp project, made fresh for each test, holding a CSV tag export
 * and an ini file, and checks what the provider reports. Browse, import and diff go through
 * TagIntegrationHost.exe started under mono. Each call is therefore its own process, so a diff can
 * only see an earlier import if that import was kept in the project. The configuration form is
 * instead created in this process, and the ini it saves is read back.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ADPROTagProvider.Tests
{
    [TestClass]
    public class ADPROTagProviderTests
    {
        // Two timers share their structure type; "Task Management" has no members the studio can use.
        const string Tags = "Tag Name,Data Type,Array Size\nLevel,Float 32-bit,\nCounts,Integer 32-bit,10\nGrid,Integer 16-bit,3x4\n"
            + "Timer1,Timer,\nTimer1.Done,Boolean,\nTimer1.Acc,Integer 32-bit,\nTimer2,Timer,\nTimer2.Done,Boolean,\nTimer2.Acc,Integer 32-bit,\n"
            + "Task1,Task Management,\nLabel,String,\n";

        /// <summary>
        /// A unique temp folder per test, so runs never share a tags.csv or an ini; Cleanup deletes
        /// it with everything in it.
        /// </summary>
        private string project;
        private string ini;

        [TestInitialize]
        public void Init()
        {
            project = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(project, "Config"));
            ini = Path.Combine(project, "Config", "AutomationDirect P Series.ini");
            File.WriteAllText(Path.Combine(project, "tags.csv"), Tags);
            // The section name [Source.P1] must match the source name P1 that Host passes on the
            // command line.
            File.WriteAllText(ini, "[Source.P1]\r\nCSVFile=.\\tags.csv\r\n");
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
            // Arguments are the project folder (quoted because the temp path may hold spaces), the
            // source name, the provider name and the command; the working directory is the test
            // output folder, where TagIntegrationHost.exe is looked for.
            ProcessStartInfo start = new ProcessStartInfo("mono", "TagIntegrationHost.exe \"" + project + "\" P1 ADPROTagProvider " + command)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            };
            using (Process host = Process.Start(start))
            {
                // Standard output is read to its end before WaitForExit, so a host that fills the
                // pipe cannot leave both processes waiting; RemoveEmptyEntries drops blank lines.
                string[] output = host.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                host.WaitForExit();
                return output;
            }
        }

        [TestMethod]
        public void BrowsesTheTagExport()
        {
            // Traced from Tags: Counts, with size 10, becomes one indexed Integer[10] tag. Grid,
            // 3x4, becomes a TagArray whose tag fixes the first index and holds rows of 4. Each
            // timer lists its Done and Acc members once under a Structure tag.
            CollectionAssert.AreEqual(new[]
            {
                "state: Connected, last error: 0",
                "Tag Level = Level Real[0] SOURCE://P1/TAG:Level/1/0/ReadWrite/Auto/Level",
                "Tag Counts = Counts Integer[10] SOURCE://P1/TAG:Counts[%%i%%]/1/0/ReadWrite/Auto/Counts[%%i%%]",
                "TagArray Grid",
                "Tag Grid = Grid[%%0%%,?] Integer[4] SOURCE://P1/TAG:Grid[%%0%%,%%i%%]/1/0/ReadWrite/Auto/Grid[%%0%%,%%i%%]",
                "Tag Timer1 = Timer1 Structure[0] SOURCE://P1/TAG:Timer1.%%mcurl%%/1/0/ReadWrite/Auto/Timer1.%%m%%",
                "    .Done Boolean Done",
                "    .Acc Integer Acc",
                "Tag Timer2 = Timer2 Structure[0] SOURCE://P1/TAG:Timer2.%%mcurl%%/1/0/ReadWrite/Auto/Timer2.%%m%%",
                "    .Done Boolean Done",
                "    .Acc Integer Acc",
                "Tag Task1 = Task1 Unsupported[0] SOURCE://P1/TAG:Task1/1/0/ReadWrite/Auto/Task1",
                "Tag Label = Label String[0] SOURCE://P1/TAG:Label/1/0/ReadWrite/Auto/Label",
            }, Host("browse"));
        }

        [TestMethod]
        public void ImportedTagsShowTheChangedExport()
        {
            // Seven top-level tags are counted: Level, Counts, Grid, Timer1, Timer2, Task1 and
            // Label; member rows such as Timer1.Done add no imported line.
            Assert.AreEqual(7, Host("import").Count(l => l.StartsWith("imported ")));
            // After the import, Counts grows from 10 to 12 elements and Level's type changes from
            // Float 32-bit to Integer 32-bit; diff then runs in a fresh host process.
            File.WriteAllText(Path.Combine(project, "tags.csv"), Tags.Replace("Counts,Integer 32-bit,10", "Counts,Integer 32-bit,12").Replace("Level,Float", "Level,Integer"));

            // Only the two edited tags are reported, Level first as in the export; unchanged tags
            // print nothing.
            CollectionAssert.AreEqual(new[] { "state: Connected, last error: 0", "Type Level: Real -> Integer", "Size Counts: 10 -> 12" }, Host("diff"));
        }

        [TestMethod]
        public void FormConfigShowsAndSavesTheSettings()
        {
            // DriverStation holds three colon-separated fields before the semicolon and the CSV
            // path after it; the form is expected to show only the first field in the address box.
            File.AppendAllText(ini, "DriverStation=10.1.1.5:2:503;.\\tags.csv\r\nPort=503\r\n");
            using (FormConfig form = new FormConfig(Path.Combine(project, "Config"), "P1", "en", false))
            {
                // Show makes the controls visible, which PerformClick below needs before it raises
                // Click.
                form.Show();
                Func<string, Control> control = name => form.Controls.Find(name, true)[0];
                CollectionAssert.AreEqual(new[] { "10.1.1.5", "503", ".\\tags.csv" },
                    new[] { "PLCAddressTextBox", "txtPortNumber", "CSVFilePathTextBox" }.Select(n => control(n).Text).ToArray());

                // The typed address carries its own second field and the port text has a leading
                // zero; the expected ini has Port=502 and DriverStation built from the address
                // text, then 502, then the CSV path, so the port is saved as a number.
                control("PLCAddressTextBox").Text = "127.0.0.1:7";
                control("txtPortNumber").Text = "0502";
                ((Button)control("ButtonOk")).PerformClick();

                Assert.AreEqual(DialogResult.OK, form.DialogResult);
            }
            // IsSubsetOf checks only that these lines are present, not their order or any other
            // keys the form writes.
            CollectionAssert.IsSubsetOf(new[] { "CommMethod=UseDriver", "DriverName=ADPRO", "Port=502", "DriverStation=127.0.0.1:7:502;.\\tags.csv" }, File.ReadAllLines(ini));
        }
    }
}
