/*
 * Runs the tag integration host under mono on a temporary project whose ini maps source K1 to a
 * CSV tag file, and compares the lines it prints. Init gives each test its own project folder and
 * Cleanup deletes it. Host returns the output split on newlines with empty lines dropped, and each
 * expected output starts with the connection state. Browse lists one line per tag, while import
 * followed by diff reports what changed after the CSV is rewritten.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace KoyoTagProvider.Tests
{
    [TestClass]
    public class KoyoTagProviderTests
    {
        // An empty line in the middle, a row without address and a type the studio lacks.
        const string Tags = "Address,Type,Description\nX0,BOOL,Start\nV2000,INT,\"Tank level, raw\"\n\nV2002,REAL,Flow\n,INT,spare\nT1,TIMER,Delay\n\"Y1\",BIT,\"Pump \"\"A\"\"\"\n";

        private string project;

        [TestInitialize]
        public void Init()
        {
            // A new GUID folder per test keeps runs from sharing or overwriting each other's
            // files.
            project = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(project, "Config"));
            File.WriteAllText(Path.Combine(project, "tags.csv"), Tags);
            // The section name matches the source name K1 passed to the host, and CSVFile is
            // relative to the project folder.
            File.WriteAllText(Path.Combine(project, "Config", "Koyo.ini"), "[Source.K1]\r\nCSVFile=.\\tags.csv\r\n");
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
            // Arguments are the quoted project folder, the source name, the provider name and the
            // command; the working directory is the test output folder the host exe is started
            // from.
            ProcessStartInfo start = new ProcessStartInfo("mono", "TagIntegrationHost.exe \"" + project + "\" K1 KoyoTagProvider " + command)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            };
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
        public void BrowsesTheTagFile()
        {
            // Seven data rows give five tags: the empty line and the row without an address are
            // skipped, the quoted field with a comma stays one description, TIMER becomes
            // Unsupported, and the quoted Y1 row of type BIT becomes Boolean.
            CollectionAssert.AreEqual(new[]
            {
                "state: Connected, last error: 0",
                "Tag X0 = X0 Boolean[0] SOURCE://K1/X0/1/0/ReadWrite/Auto/X0",
                "Tag V2000 = V2000 Integer[0] SOURCE://K1/V2000/1/0/ReadWrite/Auto/V2000",
                "Tag V2002 = V2002 Real[0] SOURCE://K1/V2002/1/0/ReadWrite/Auto/V2002",
                "Tag T1 = T1 Unsupported[0] SOURCE://K1/T1/1/0/ReadWrite/Auto/T1",
                "Tag Y1 = Y1 Boolean[0] SOURCE://K1/Y1/1/0/ReadWrite/Auto/Y1",
            }, Host("browse"));
        }

        [TestMethod]
        public void ImportedTagsShowTheChangedFile()
        {
            // One "imported " line per browsed tag, so 5.
            Assert.AreEqual(5, Host("import").Count(l => l.StartsWith("imported ")));
            // Retypes V2002 from REAL to DINT and removes the X0 row.
            File.WriteAllText(Path.Combine(project, "tags.csv"), Tags.Replace("V2002,REAL", "V2002,DINT").Replace("X0,BOOL,Start\n", ""));

            // Diff prints only the two changes: the removed X0 and V2002 going from Real to
            // Integer.
            CollectionAssert.AreEqual(new[] { "state: Connected, last error: 0", "Delete X0: X0 -> Y1", "Type V2002: Real -> Integer" }, Host("diff"));
        }
    }
}
