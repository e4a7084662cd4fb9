/*
 * Tests saving, loading, search-text replacement and search indexing of a mobile access
 * configuration, plus the alarm group filter. Save writes the given path and a plant.jsma file
 * beside it holding UTF-16 JSON; Load takes a path or the file's bytes and returns a fresh
 * configuration with root area "Main" when the file is missing. ReplaceAll and AddSearchParts both
 * visit each area's name, label and alarm filters, then its process values, screens and child
 * areas. MakeConfig builds the tree several tests share, and AssertSame checks what a round trip
 * keeps, including values that Load fills in and MakeConfig never set.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MobileAccessConfiguration;

namespace MobileAccessConfiguration.Tests
{
    [TestClass]
    public class ConfigurationTests
    {
        private string dir;
        private string path;

        [TestInitialize]
        public void Init()
        {
            dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // Only the path; the file exists only after a test calls Save.
            path = Path.Combine(dir, "plant.xml");
        }

        [TestCleanup]
        public void Cleanup() => Directory.Delete(dir, true);

        // Two areas, each with a screen, a process value and an alarm filter, and one custom widget.
        private static Configuration MakeConfig()
        {
            // A new Configuration already has a root area, named "Main" as AssertSame checks.
            var cfg = new Configuration();
            AreaNode root = cfg.RootArea;
            root.Label = "Plant";
            root.Screens.Add(new Screen { Name = "Overview", Label = "Pump overview" });
            // Widget holds an id; after a load its WidgetDefinition resolves to the built-in
            // "Circular Gauge".
            root.ProcessValues.Add(new ProcessValue { TagName = "PumpSpeed", Label = "Pump speed", Widget = "gauge_1", Max = 1500 });
            root.Alarm.GroupFilter = "1-5; 10";
            root.Alarm.SelectionFilter = "Pump";
            // WidgetSize "Large" comes back as a WidgetPixelSize of 180.
            var tank = new AreaNode { Name = "Tank", Label = "Tank area", WidgetSize = "Large" };
            tank.Screens.Add(new Screen { Name = "TankLevel", Label = "Tank level" });
            tank.ProcessValues.Add(new ProcessValue { TagName = "TankLevel", Label = "Level", ColorHexCode = "#FF008044" });
            tank.Alarm.PriorityTo = 100;
            root.Children.Add(tank);
            cfg.GlobalSettings.CustomWidgets.Add(new WidgetDefinition("pump_widget", "Pump widget"));
            return cfg;
        }

        private static void AssertSame(Configuration loaded)
        {
            AreaNode root = loaded.RootArea;
            Assert.AreEqual("Main", root.Name);
            Assert.AreEqual("Plant", root.Label);
            Assert.AreEqual("Pump overview", root.Screens.Single().Label);
            ProcessValue speed = root.ProcessValues.Single();
            Assert.AreEqual("PumpSpeed", speed.TagName);
            Assert.AreEqual(1500f, speed.Max);
            // Resolved from the widget id stored by MakeConfig.
            Assert.AreEqual("Circular Gauge", speed.WidgetDefinition.Label);
            Assert.IsTrue(root.Alarm.CheckGroup(10));
            Assert.AreEqual("Pump", root.Alarm.SelectionFilter);
            AreaNode tank = root.Children.Single();
            Assert.AreEqual("Tank area", tank.RuntimeLabel);
            Assert.AreEqual(180, tank.WidgetPixelSize);
            Assert.AreEqual("TankLevel", tank.Screens.Single().Name);
            Assert.AreEqual("#FF008044", tank.ProcessValues.Single().ColorHexCode);
            Assert.AreEqual(100, tank.Alarm.PriorityTo);
            Assert.AreEqual("Pump widget", loaded.GlobalSettings.CustomWidgets.Single().Label);
            // AlarmColumns are never set in MakeConfig, so these three come from the loaded
            // defaults.
            CollectionAssert.AreEqual(new[] { "startTime", "tagName", "message" }, loaded.GlobalSettings.AlarmColumns.Select(c => c.Name).ToArray());
        }

        [TestMethod]
        public void SaveThenLoadFromFileAndBytes()
        {
            Configuration.Save(path, MakeConfig());

            AssertSame(Configuration.Load(path));
            // Loading from the file's bytes gives the same result as loading from its path.
            AssertSame(Configuration.Load(File.ReadAllBytes(path)));
            // Read as UTF-16, the encoding the JSON companion file is written in.
            string json = File.ReadAllText(Path.Combine(dir, "plant.jsma"), Encoding.Unicode);
            StringAssert.Contains(json, "\"TagName\":\"TankLevel\"");
        }

        [TestMethod]
        public void LoadOfMissingFileGivesNewConfiguration()
        {
            // A missing file gives a default configuration instead of an exception.
            Configuration cfg = Configuration.Load(path);

            Assert.AreEqual("Main", cfg.RootArea.Name);
            Assert.AreEqual(0, cfg.RootArea.Children.Count);
        }

        [TestMethod]
        public void ReplaceAllChangesEveryMatchAndReportsIt()
        {
            Configuration cfg = MakeConfig();
            // An area inserted by name only has no label.
            cfg.RootArea.InsertGroup("Pump house");
            // Subscribed after InsertGroup so only ReplaceAll can set the flag.
            bool changed = false;
            cfg.PropertyChanged += (s, e) => changed = true;

            // Each returned pair is the field's label and its new text; "$1" stays literal, so no
            // regex substitution happens, and the Tank area and the custom widget label yield no
            // entries.
            var reps = Configuration.ReplaceAll("PUMP", "Motor$1", cfg);

            // Case-insensitive, literal replacement; screen names are left as they are.
            CollectionAssert.AreEqual(
                new[] { "Alarm Selection Filter=Motor$1", "Page Tag=Motor$1Speed", "Live Process Values=Motor$1 speed", "Screen Label=Motor$1 overview", "Area Name=Motor$1 house" },
                reps.Select(r => r.Key + "=" + r.Value).ToArray());
            AreaNode root = cfg.RootArea;
            Assert.AreEqual("Motor$1Speed", root.ProcessValues[0].TagName);
            Assert.AreEqual("Motor$1 overview", root.Screens[0].Label);
            Assert.AreEqual("Overview", root.Screens[0].Name);
            // The inserted area comes after Tank, at index 1.
            Assert.AreEqual("Motor$1 house", root.Children[1].Name);
            Assert.IsTrue(changed);
            // The new text holds no "pump", so a second pass finds nothing.
            Assert.AreEqual(0, Configuration.ReplaceAll("pump", "x", cfg).Count);
        }

        [TestMethod]
        public void ReplaceAllAndAddSearchPartsOnNewConfigurationUseMainRoot()
        {
            Configuration cfg = Configuration.Load(path);

            Assert.AreEqual(0, Configuration.ReplaceAll("Pump", "Motor", cfg).Count);
            // Works on a configuration that was never saved, writing path plus ".search".
            Assert.IsTrue(Configuration.AddSearchParts(path, Configuration.Load(path)));
            // The default root's label is also "Main"; empty filters leave the third column empty.
            CollectionAssert.AreEqual(new[] { "Text\tArea Name\tMain", "Text\tArea Label\tMain", "Text\tAlarm Group Filter\t", "Text\tAlarm Selection Filter\t" },
                File.ReadAllLines(path + ".search"));
        }

        [TestMethod]
        public void IndexEntryAddedAfterLoadReportsChange()
        {
            Configuration.Save(path, MakeConfig());
            Configuration cfg = Configuration.Load(path);
            bool changed = false;
            cfg.PropertyChanged += (s, e) => changed = true;

            // A change to the IndexEntries collection of a loaded area still reaches the
            // configuration's PropertyChanged.
            cfg.RootArea.Children[0].IndexEntries.Add(new IndexEntry { Label = "Tank 1", Index = 1 });

            Assert.IsTrue(changed);
        }

        [TestMethod]
        public void AddSearchPartsIndexesTheTree()
        {
            Configuration cfg = MakeConfig();
            Configuration.Save(path, cfg);

            // Each line is kind, field and value separated by tabs; TagName is the only Symbol
            // kind, child areas follow their parent's screens, and custom widgets get no line.
            Assert.IsTrue(Configuration.AddSearchParts(path, cfg));

            CollectionAssert.AreEqual(new[]
            {
                "Text\tArea Name\tMain", "Text\tArea Label\tPlant",
                "Text\tAlarm Group Filter\t1-5; 10", "Text\tAlarm Selection Filter\tPump",
                "Symbol\tPage Tag\tPumpSpeed", "Text\tLive Process Values\tPump speed",
                "Text\tScreen Name\tOverview", "Text\tScreen Label\tPump overview",
                "Text\tArea Name\tTank", "Text\tArea Label\tTank area",
                "Text\tAlarm Group Filter\t", "Text\tAlarm Selection Filter\t",
                "Symbol\tPage Tag\tTankLevel", "Text\tLive Process Values\tLevel",
                "Text\tScreen Name\tTankLevel", "Text\tScreen Label\tTank level",
            }, File.ReadAllLines(path + ".search"));
        }

        [TestMethod]
        public void AlarmGroupFilterMatchesItsRanges()
        {
            // Semicolon-separated numbers and inclusive ranges; the empty segment is skipped.
            var alarm = new Alarm { GroupFilter = "1-5; 10;; 9-3" };

            Assert.IsTrue(alarm.CheckGroup(1));
            Assert.IsTrue(alarm.CheckGroup(5));
            Assert.IsTrue(alarm.CheckGroup(10));
            Assert.IsFalse(alarm.CheckGroup(7));
            // 9 fails, so the reversed range 9-3 is not read as 3 to 9.
            Assert.IsFalse(alarm.CheckGroup(9));
            // An empty filter lets every group through.
            alarm.GroupFilter = "";
            Assert.IsTrue(alarm.CheckGroup(7));
            // A non-numeric filter is accepted on assignment and throws FormatException only when
            // a group is checked.
            alarm.GroupFilter = "x";
            Assert.ThrowsException<FormatException>(() => alarm.CheckGroup(1));
        }
    }
}
