/*
 * Drives the tag integration manager end to end against a temporary project folder. Each test gets
 * a fresh folder with Config and Web/Dump subfolders and a manager pointed at Config. A test
 * builds XSY text from name:type pairs, appends a source section to the driver's ini file, adds
 * the source and polls until the first read leaves Connecting. The tests then cover browsing and
 * paging, tag details, differences after the source file changes, the on-disk cache, source
 * removal and error reporting. Tests that restart the manager call Reset before creating a new
 * one, so the field always holds the manager that Cleanup resets.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TagSourceLibrary;
using TagSourceLibrary.Comparison;
using TagSourceLibrary.Data;
using TagSourceLibrary.Factories;

namespace TagSourceLibrary.Tests
{
    /// <summary>
    /// The manager as the configuration tool drives it, with the XSY provider loaded by name.
    /// </summary>
    [TestClass]
    public class TagIntegrationManagerTests
    {
        /// <summary>
        /// Three structure definitions appended to every generated file; Line nests Motor and an
        /// array, so Conveyor.Drive.Speed resolves through two levels, Line and then Motor.
        /// </summary>
        const string Types = "<DDTSource DDTName=\"Motor\"><structure><variables name=\"Speed\" typeName=\"REAL\"/><variables name=\"Hours\" typeName=\"DINT\"/></structure></DDTSource>"
            + "<DDTSource DDTName=\"Valve\"><structure><variables name=\"Open\" typeName=\"BOOL\"/></structure></DDTSource>"
            + "<DDTSource DDTName=\"Line\"><structure><variables name=\"Drive\" typeName=\"Motor\"/><variables name=\"Counts\" typeName=\"ARRAY[0..3] OF INT\"/></structure></DDTSource>";
        /// <summary>
        /// Baseline file with two scalars, a one- and a two-dimensional array and two structure
        /// tags, which the changed file below is compared against.
        /// </summary>
        static readonly string Plant = Xsy("Level:REAL", "Flow:REAL", "Batch:ARRAY[0..9] OF DINT", "Grid:ARRAY[0..2,0..7] OF INT", "Pump:Motor", "Conveyor:Line");
        /// <summary>
        /// Against Plant, Level turns from REAL to DINT, Flow is gone, Batch grows from 10 to 12
        /// elements, Grid's first dimension shrinks from 0..2 to 0..1 and Pump switches from Motor
        /// to Valve; the expected difference list follows from exactly these changes.
        /// </summary>
        static readonly string ChangedPlant = Xsy("Level:DINT", "Batch:ARRAY[0..11] OF DINT", "Grid:ARRAY[0..1,0..7] OF INT", "Pump:Valve", "Conveyor:Line");

        private string project;
        /// <summary>
        /// Replaced in the middle of tests that restart the manager, so Cleanup resets whichever
        /// instance is current.
        /// </summary>
        private ITagIntegrationManager manager;

        /// <summary>
        /// Splits each pair at its colon into name and type, gives every variable the same
        /// topological address, and puts the Types definitions after the data block.
        /// </summary>
        private static string Xsy(params string[] variables)
        {
            return "<VariablesExchangeFile><dataBlock>"
                + string.Concat(variables.Select(v => "<variables name=\"" + v.Split(':')[0] + "\" typeName=\"" + v.Split(':')[1] + "\" topologicalAddress=\"%MW1\"/>"))
                + "</dataBlock>" + Types + "</VariablesExchangeFile>";
        }

        [TestInitialize]
        public void Init()
        {
            // A new GUID-named folder per test keeps runs apart; Cleanup deletes it with
            // everything in it.
            project = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(project, "Config"));
            // Web/Dump is where the trace file that MistakesAreReported reads ends up.
            Directory.CreateDirectory(Path.Combine(project, "Web", "Dump"));
            manager = NewManager();
        }

        [TestCleanup]
        public void Cleanup()
        {
            // Reset runs before the folder is deleted.
            manager.Reset();
            Directory.Delete(project, true);
        }

        private ITagIntegrationManager NewManager()
        {
            ITagIntegrationManager m = new TagIntegrationFactory().CreateManager();
            // The Config path is passed with a trailing slash; the ini file the tests append to
            // lives in this folder.
            m.SetConfigPath(Path.Combine(project, "Config") + "/");
            return m;
        }

        /// <summary>
        /// Writes the XSY file (unless null) and its setting, adds the source and waits for its
        /// first read.
        /// </summary>
        private ConnectionState AddSource(string source, string xsy)
        {
            string file = Path.Combine(project, source + ".xsy");
            // With a null xsy no file is written, yet the setting still names it, so the first
            // read fails.
            if (xsy != null)
                File.WriteAllText(file, xsy);
            // Appends one section per source with CRLF line breaks, so sources added within a test
            // pile up in the same file.
            File.AppendAllText(Path.Combine(project, "Config", "Zallanex Unity Modbus.ini"), "[Source." + source + "]\r\nXSYFile=" + file + "\r\n");
            Assert.IsTrue(manager.AddSource(source, "BrivoVia"));
            return Wait(source);
        }

        private ConnectionState Wait(string source)
        {
            // Polls every 100 ms for at most 300 rounds, about 30 seconds, then returns whatever
            // state the source has, which is still Connecting if the read never finished.
            for (int i = 0; i < 300 && manager.GetState(source) == ConnectionState.Connecting; i++)
                Thread.Sleep(100);
            return manager.GetState(source);
        }

        private string[] Browse(string source, string path, string filter, NodeType type, int start)
        {
            // Browse must succeed before the nodes are fetched; start is the index of the first
            // node returned.
            Assert.IsTrue(manager.Browse(source, path, filter, type));
            return manager.GetBrowseNodes(source, start).Select(n => n.BrowseName).ToArray();
        }

        [TestMethod]
        public void BrowsePagesFiltersAndDescends()
        {
            // Sixty scalar tags T0..T59 plus one structure make more nodes than fit on one page.
            AddSource("Big", Xsy(Enumerable.Range(0, 60).Select(i => "T" + i + ":DINT").Concat(new[] { "Conveyor:Line" }).ToArray()));

            // A page holds 50 nodes: start 0 gives T0..T49, start 50 gives the last ten, and start
            // 60 is past the end, which returns an empty array.
            Assert.AreEqual(50, Browse("Big", "", "*", NodeType.Tag, 0).Length);
            CollectionAssert.AreEqual(new[] { "T50", "T51", "T52", "T53", "T54", "T55", "T56", "T57", "T58", "T59" }, Browse("Big", "", "*", NodeType.Tag, 50));
            Assert.AreEqual(0, manager.GetBrowseNodes("Big", 60).Length);
            // The filter is a case-insensitive wildcard: t1* matches T1 and T10..T19, 11 names in
            // all.
            Assert.AreEqual(11, Browse("Big", "", "t1*", NodeType.Tag, 0).Length);
            // T? matches only the ten one-digit names T0..T9, and start 9 leaves just T9.
            CollectionAssert.AreEqual(new[] { "T9" }, Browse("Big", "", "T?", NodeType.Tag, 9));
            // A null filter matches everything of the chosen kinds, and Conveyor is the only
            // folder or structure at the root.
            CollectionAssert.AreEqual(new[] { "Conveyor" }, Browse("Big", "", null, NodeType.Folder | NodeType.Structure, 0));
            // Members come back under their full dotted names in declaration order, with the array
            // member matched as TagArray.
            CollectionAssert.AreEqual(new[] { "Conveyor.Drive", "Conveyor.Counts" }, Browse("Big", "Conveyor", "*", NodeType.Tag | NodeType.TagArray, 0));
            // An unknown path still browses successfully with zero nodes, while an unknown source
            // makes Browse return false.
            Assert.AreEqual(0, Browse("Big", "Nowhere", "*", NodeType.Tag, 0).Length);
            Assert.IsFalse(manager.Browse("Unknown", "", "*", NodeType.Tag));
        }

        [TestMethod]
        public void TagDetailsFillStructureMembers()
        {
            AddSource("Plant", Plant);

            // The name resolves with the source prefix here and without it in the lookups below.
            Tag pump = manager.GetTagDetails("Plant", "Plant.Pump");
            Assert.AreEqual(TagType.Structure, pump.Type);
            Assert.AreEqual("Motor", pump.StructureName);
            // MOTOR finds the members of Motor, so structure names are matched regardless of case.
            CollectionAssert.AreEqual(new[] { "Speed", "Hours" }, manager.GetMembers("Plant", "MOTOR").Select(m => m.TargetName).ToArray());

            Tag speed = manager.GetTagDetails("Plant", "Pump.Speed");
            Assert.AreEqual(TagType.Real, speed.Type);
            // The communication URL names the source and the tag, carries the size 1 and further
            // fields, and ends with the tag name again.
            Assert.AreEqual("SOURCE://Plant/Pump.Speed/1/0/ReadWrite/Auto/Pump.Speed", speed.CommUrl);
            Assert.AreEqual(TagType.Real, manager.GetTagDetails("Plant", "Conveyor.Drive.Speed").Type);
            // ? takes in the whole second dimension 0..7, so this one-row tag has size 8.
            Assert.AreEqual(8, manager.GetTagDetails("Plant", "Grid[%%0%%,?]").Size);

            // An unknown member, a member of a scalar and a tag name passed as a structure name
            // each give null rather than throwing.
            Assert.IsNull(manager.GetTagDetails("Plant", "Pump.Torque"));
            Assert.IsNull(manager.GetTagDetails("Plant", "Level.Speed"));
            Assert.IsNull(manager.GetMembers("Plant", "Pump"));
        }

        [TestMethod]
        public void ChangedSourceFileGivesDifferencesThatUpdatesClear()
        {
            AddSource("Plant", Plant);
            // Studio names aligned by index with the imported tags below; Grid_2 differs from its
            // source name.
            string[] studioNames = { "Level", "Flow", "Batch", "Grid_2", "Pump" };
            Tag[] imported = { manager.GetTagDetails("Plant", "Level"), manager.GetTagDetails("Plant", "Flow"), manager.GetTagDetails("Plant", "Batch"), manager.GetTagDetails("Plant", "Grid[%%0%%,?]"), manager.GetTagDetails("Plant", "Pump") };
            // Hands the same five tags to whichever manager is current, since the restarted
            // manager gets them again after its first read.
            Action addImported = () =>
            {
                for (int i = 0; i < imported.Length; i++)
                {
                    // The unique name is derived from the tag's source and target names together
                    // with its studio name.
                    string uniqueName = TagNameConverter.UniqueNameFromProviderNames(imported[i].SourceName, imported[i].TargetName, studioNames[i]);
                    manager.AddImportedTag("Plant", studioNames[i], uniqueName, imported[i].Size, (int)imported[i].Type, imported[i].CommUrl, imported[i].StructureName);
                }
            };
            addImported();
            Assert.IsTrue(manager.RefreshSource("Plant"));
            Wait("Plant");
            // Against the unchanged file a refresh finds no differences.
            Assert.AreEqual(0, manager.GetDifferencesList().Length);

            // The tool starts again on the changed file, and hands in its imported tags again.
            manager.Reset();
            // The file is replaced after Reset and before the new manager reads it.
            File.WriteAllText(Path.Combine(project, "Plant.xsy"), ChangedPlant);
            manager = NewManager();
            Assert.IsTrue(manager.AddSource("Plant", "BrivoVia"));
            Assert.AreEqual(ConnectionState.Connected, Wait("Plant"));
            addImported();
            manager.RefreshSource("Plant");
            Wait("Plant");

            // Each string is kind, studio name, old value and the new values joined with |; Level
            // goes Real to Integer, Batch 10 to 12, Pump Motor to Valve, Flow is deleted, and the
            // Grid row is deleted with Level, Batch and Conveyor.Counts[%%0:2%%] as its new
            // values. AreEquivalent ignores order.
            CollectionAssert.AreEquivalent(new[] { "Type Level Real Integer", "Delete Flow Flow ", "Size Batch 10 12", "Delete Grid_2 Grid_2 Level|Batch|Conveyor.Counts[%%0:2%%]", "Structure Pump Motor Valve" },
                manager.GetDifferencesList().Select(d => d.Difference + " " + d.StudioTagName + " " + d.OldValue + " " + string.Join("|", d.NewValue)).ToArray());

            // Each accepted update clears its own difference at once, so after these four only
            // Grid_2's is left.
            Assert.IsTrue(manager.UpdateImportedTag(new SyncUpdate { Source = "Plant", StudioTagName = "Level", SyncType = DifferenceType.Type, UpdatedType = TagType.Integer }));
            Assert.IsTrue(manager.UpdateImportedTag(new SyncUpdate { Source = "Plant", StudioTagName = "Batch", SyncType = DifferenceType.Size, UpdatedSize = 12 }));
            Assert.IsTrue(manager.UpdateImportedTag(new SyncUpdate { Source = "Plant", StudioTagName = "Pump", SyncType = DifferenceType.Structure, UpdatedStructureName = "Valve" }));
            Assert.IsTrue(manager.UpdateImportedTag(new SyncUpdate { Source = "Plant", StudioTagName = "Flow", SyncType = DifferenceType.Delete }));
            Assert.AreEqual(1, manager.GetDifferencesList().Length);
            // An update for a difference already cleared, or for a tag under another source,
            // returns false.
            Assert.IsFalse(manager.UpdateImportedTag(new SyncUpdate { Source = "Plant", StudioTagName = "Flow", SyncType = DifferenceType.Delete }));
            Assert.IsFalse(manager.UpdateImportedTag(new SyncUpdate { Source = "Other", StudioTagName = "Level", SyncType = DifferenceType.Delete }));

            // A renamed tag leaves the import at once; its Delete difference goes with the next read.
            Assert.IsTrue(manager.UpdateImportedTag(new SyncUpdate { Source = "Plant", StudioTagName = "Grid_2", SyncType = DifferenceType.Rename }));
            Assert.AreEqual(1, manager.GetDifferencesList().Length);
            manager.RefreshSource("Plant");
            Wait("Plant");
            Assert.AreEqual(0, manager.GetDifferencesList().Length);
        }

        [TestMethod]
        public void CacheKeepsTheTagsWhenTheSourceFileIsGone()
        {
            AddSource("Plant", Plant);
            manager.Reset();
            // The first read has left a cache file; the source file is deleted only after Reset.
            File.Delete(Path.Combine(project, "Plant.xsy"));

            manager = NewManager();
            Assert.IsTrue(manager.AddSource("Plant", "BrivoVia"));
            // With its file gone the source still reaches Connected, its tags served from the
            // cache.
            Assert.AreEqual(ConnectionState.Connected, Wait("Plant"));

            CollectionAssert.AreEqual(new[] { "Level", "Flow", "Batch", "Grid", "Pump" }, Browse("Plant", "", "*", NodeType.Tag | NodeType.TagArray, 0));
            Assert.AreEqual(TagType.Real, manager.GetTagDetails("Plant", "Pump.Speed").Type);
            // The cache keeps the array size and a null structure name for a tag that is not a
            // structure, as well as member types.
            Assert.AreEqual(10, manager.GetTagDetails("Plant", "Batch").Size);
            Assert.IsNull(manager.GetTagDetails("Plant", "Batch").StructureName);
        }

        [TestMethod]
        public void RemoveSourceDropsItsSettingsAndCache()
        {
            AddSource("Plant", Plant);
            AddSource("Other", Plant);
            // An unknown provider is accepted here because a source named Plant already exists,
            // while MistakesAreReported shows a new name with an unknown provider is refused.
            Assert.IsTrue(manager.AddSource("plant", "NoSuchProvider"));
            // The cache file is named after the source and lives in a Database folder next to
            // Config.
            string cache = Path.Combine(project, "Database", "PlantTagIntegrationCache.xmlti");
            Assert.IsTrue(File.Exists(cache));

            Assert.IsTrue(manager.RemoveSource("Plant"));

            Assert.IsFalse(File.Exists(cache));
            string[] ini = File.ReadAllLines(Path.Combine(project, "Config", "Zallanex Unity Modbus.ini"));
            // Removal rewrites the Sources list: Count drops to 1 and Other is renumbered as
            // Source0, followed by its own section.
            CollectionAssert.AreEqual(new[] { "[Sources]", "Count=1", "Source0=Other", "[Source.Other]" }, ini.Take(4).ToArray());
            CollectionAssert.DoesNotContain(ini, "[Source.Plant]");
            // A removed source reads as OffLine with last error -1, while a live source reports 0;
            // removing it a second time returns false.
            Assert.AreEqual(ConnectionState.OffLine, manager.GetState("Plant"));
            Assert.AreEqual(-1, manager.GetLastError("Plant"));
            Assert.AreEqual(0, manager.GetLastError("Other"));
            Assert.IsFalse(manager.RemoveSource("Plant"));

            // A section of the driver's own that follows the removed source's section stays.
            AddSource("Line", Plant);
            // The driver's section is appended after Line's, so removing Line has to stop at the
            // next section header.
            File.AppendAllText(Path.Combine(project, "Config", "Zallanex Unity Modbus.ini"), "[Driver]\r\nTimeout=5\r\n");
            Assert.IsTrue(manager.RemoveSource("Line"));
            ini = File.ReadAllLines(Path.Combine(project, "Config", "Zallanex Unity Modbus.ini"));
            CollectionAssert.IsSubsetOf(new[] { "[Source.Other]", "[Driver]", "Timeout=5" }, ini);
            CollectionAssert.DoesNotContain(ini, "[Source.Line]");
        }

        [TestMethod]
        public void MistakesAreReported()
        {
            // No file was written, so the first read fails, browsing is refused and the
            // exception's type name lands in the Web/Dump trace file.
            Assert.AreEqual(ConnectionState.FailToConnect, AddSource("Missing", null));
            Assert.IsFalse(manager.Browse("Missing", "", "*", NodeType.Tag));
            StringAssert.Contains(File.ReadAllText(Path.Combine(project, "Web", "Dump", "TagIntegration.txt")), "FileNotFoundException");

            // An unknown provider for a new name, or an empty source name, is refused, and later
            // calls on the refused name give null or false.
            Assert.IsFalse(manager.AddSource("Wrong", "NoSuchProvider"));
            Assert.IsFalse(manager.AddSource("", "BrivoVia"));
            Assert.IsNull(manager.GetTagDetails("Wrong", "Level"));
            Assert.IsFalse(manager.RefreshSource("Wrong"));
        }
    }
}
