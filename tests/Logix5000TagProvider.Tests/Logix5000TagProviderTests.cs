/*
 * Drives the tag integration host, as a child mono process, against a temporary project holding an
 * L5K-style controller export and an ini whose source L5K points at it, then compares the printed
 * lines. The export covers a user structure, a scalar, a structure tag, one- and two-dimensional
 * arrays, a timer, a string, an alias and a program with its own tag, and several tests edit it
 * with string replacements before browsing. Other tests import and then diff, delete the file
 * before or after a read, or drive FormConfig and read back the saved ini.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Logix5000TagProvider;

namespace Logix5000TagProvider.Tests
{
    [TestClass]
    public class Logix5000TagProviderTests
    {
        /// <summary>
        /// Nesting is carried by tabs and newlines; PumpSpeed is an alias of Pump.Speed and Main
        /// holds a program-scoped tag.
        /// </summary>
        const string Plant = "CONTROLLER Plant (ProcessorType := \"1756-L71\")\n"
            + "\tDATATYPE Motor (FamilyType := NoFamily)\n\t\tREAL Speed;\n\t\tBIT Running;\n\tEND_DATATYPE\n"
            + "\tTAG\n\t\tLevel : REAL := 0.0;\n\t\tPump : Motor;\n\t\tBatch : DINT[10];\n\t\tGrid : INT[3,8];\n\t\tCycle : TIMER;\n\t\tName : STRING;\n\t\tPumpSpeed OF Pump.Speed;\n\tEND_TAG\n"
            + "\tPROGRAM Main (MAIN := \"MainRoutine\")\n\t\tTAG\n\t\t\tStep : DINT;\n\t\tEND_TAG\n\tEND_PROGRAM\n"
            + "END_CONTROLLER\n";

        private string project;
        /// <summary>
        /// Kept as a field because the form test appends to it and reads it back after saving.
        /// </summary>
        private string ini;

        [TestInitialize]
        public void Init()
        {
            project = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(project, "Config"));
            ini = Path.Combine(project, "Config", "RSLogix 5000 Family.ini");
            File.WriteAllText(Path.Combine(project, "plant.L5K"), Plant);
            // SourceFile is relative to the project folder.
            File.WriteAllText(ini, "[Source.L5K]\r\nSourceFile=.\\plant.L5K\r\n");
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
            ProcessStartInfo start = new ProcessStartInfo("mono", "TagIntegrationHost.exe \"" + project + "\" L5K Logix5000TagProvider " + command)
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
        public void BrowsesTheL5KFile()
        {
            // Batch DINT[10] becomes Integer[10] addressed by %%i%%; Grid INT[3,8] prints a
            // TagArray line and a tag sized by the last dimension, 8, with the first index as
            // %%0%%; structure tags get %%mcurl%% addresses plus one indented line per member, the
            // TIMER giving PRE and ACC as DINT and EN, TT, DN as BOOL; the alias takes REAL from
            // Pump.Speed; Step sits under folder Main with a PROGRAM:Main. prefix.
            CollectionAssert.AreEqual(new[]
            {
                "state: Connected, last error: 0",
                "Tag Level = Level Real[0] SOURCE://L5K/Level,REAL/1/0/NoAction/Normal/Level",
                "Tag Pump = Pump Structure[0] SOURCE://L5K/Pump.%%mcurl%%/1/0/NoAction/Normal/Pump.%%m%%",
                "    .Speed Real Speed,REAL",
                "    .Running Boolean Running,BOOL",
                "Tag Batch = Batch Integer[10] SOURCE://L5K/Batch[%%i%%],DINT/1/0/NoAction/Normal/Batch[%%i%%]",
                "TagArray Grid",
                "Tag Grid = Grid[%%0%%,?] Integer[8] SOURCE://L5K/Grid[%%0%%,%%i%%],INT/1/0/NoAction/Normal/Grid[%%0%%,%%i%%]",
                "Tag Cycle = Cycle Structure[0] SOURCE://L5K/Cycle.%%mcurl%%/1/0/NoAction/Normal/Cycle.%%m%%",
                "    .PRE Integer PRE,DINT",
                "    .ACC Integer ACC,DINT",
                "    .EN Boolean EN,BOOL",
                "    .TT Boolean TT,BOOL",
                "    .DN Boolean DN,BOOL",
                "Tag Name = Name String[0] SOURCE://L5K/Name,STRING/1/0/NoAction/Normal/Name",
                "Tag PumpSpeed = PumpSpeed Real[0] SOURCE://L5K/PumpSpeed,REAL/1/0/NoAction/Normal/PumpSpeed",
                "Folder Main",
                "Tag Main/Step = Main.Step Integer[0] SOURCE://L5K/PROGRAM:Main.Step,DINT/1/0/NoAction/Normal/Step",
            }, Host("browse"));
        }

        [TestMethod]
        public void AProgramWithoutTagsLeavesTheOtherTagsImported()
        {
            // Appends a program that has a routine but no TAG section.
            File.WriteAllText(Path.Combine(project, "plant.L5K"), Plant.Replace("END_CONTROLLER", "\tPROGRAM STAGE (MAIN := \"Fill\")\n\t\tROUTINE Fill\n\t\tEND_ROUTINE\n\tEND_PROGRAM\nEND_CONTROLLER"));

            string[] output = Host("browse");
            Assert.AreEqual("state: Connected, last error: 0", output.First());
            // Main/Step is still last, so the extra program adds no line and does not keep the
            // tags before it from being listed.
            Assert.AreEqual("Tag Main/Step = Main.Step Integer[0] SOURCE://L5K/PROGRAM:Main.Step,DINT/1/0/NoAction/Normal/Step", output.Last());
        }

        [TestMethod]
        public void AnAddOnInstructionAliasWhoseNameHoldsOFIsAMemberOfItsType()
        {
            // Inserts an add-on instruction whose output parameter ValveOFF is an alias of the
            // local BOOL OffState, and a tag V1 of that type; the parameter name itself contains
            // "OF".
            File.WriteAllText(Path.Combine(project, "plant.L5K"), Plant
                .Replace("\tDATATYPE Motor", "\tADD_ON_INSTRUCTION_DEFINITION Valve (Revision := \"1.0\")\n\t\tPARAMETERS\n\t\t\tEnableIn : BOOL (Usage := Input);\n\t\t\tValveOFF OF OffState (Usage := Output);\n\t\tEND_PARAMETERS\n"
                    + "\t\tLOCAL_TAGS\n\t\t\tOffState : BOOL (Radix := Decimal);\n\t\tEND_LOCAL_TAGS\n\tEND_ADD_ON_INSTRUCTION_DEFINITION\n\tDATATYPE Motor")
                .Replace("\t\tPump : Motor;\n", "\t\tPump : Motor;\n\t\tV1 : Valve;\n"));

            string[] output = Host("browse");
            CollectionAssert.Contains(output, "Tag V1 = V1 Structure[0] SOURCE://L5K/V1.%%mcurl%%/1/0/NoAction/Normal/V1.%%m%%");
            // The alias resolves to BOOL, so ValveOFF is listed as a Boolean member of V1.
            CollectionAssert.Contains(output, "    .ValveOFF Boolean ValveOFF,BOOL");
        }

        [TestMethod]
        public void ImportedTagsShowTheChangedFile()
        {
            // One "imported " line per browsed tag: Level, Pump, Batch, Grid, Cycle, Name,
            // PumpSpeed and Main/Step make 8.
            Assert.AreEqual(8, Host("import").Count(l => l.StartsWith("imported ")));
            // Three edits: Level from REAL to DINT, Cycle from TIMER to COUNTER, and the last
            // dimension of Grid from 8 to 4.
            File.WriteAllText(Path.Combine(project, "plant.L5K"), Plant.Replace("Level : REAL", "Level : DINT").Replace("Cycle : TIMER", "Cycle : COUNTER").Replace("Grid : INT[3,8]", "Grid : INT[3,4]"));

            // The Grid size change is reported for the imported row tag Grid_0, and the structure
            // change by its type names.
            CollectionAssert.AreEqual(new[] { "state: Connected, last error: 0", "Type Level: Real -> Integer", "Size Grid_0: 8 -> 4", "Structure Cycle: TIMER -> COUNTER" }, Host("diff"));
        }

        [TestMethod]
        public void MissingL5KFileFailsToConnect()
        {
            // Deleting the file before any read makes the connection fail.
            File.Delete(Path.Combine(project, "plant.L5K"));

            CollectionAssert.AreEqual(new[] { "state: FailToConnect, last error: 0" }, Host("browse"));
            // The exception is written to Web/Dump/TagIntegration.txt under the project folder.
            StringAssert.Contains(File.ReadAllText(Path.Combine(project, "Web", "Dump", "TagIntegration.txt")), "FileNotFoundException");
        }

        [TestMethod]
        public void AFileGoneAfterAReadLeavesTheCachedTagsWithStructuresWithoutMembers()
        {
            // The first browse reads the file; the second runs in a new host process after the
            // file is gone.
            Host("browse");
            File.Delete(Path.Combine(project, "plant.L5K"));

            string[] output = Host("browse");
            CollectionAssert.Contains(output, "Tag Pump = Pump Structure[0] SOURCE://L5K/Pump.%%mcurl%%/1/0/NoAction/Normal/Pump.%%m%%");
            // Tags are still listed from what the first run kept, but no structure member lines
            // remain.
            Assert.IsFalse(output.Any(line => line.StartsWith("    .")));
            Assert.AreEqual("Tag Main/Step = Main.Step Integer[0] SOURCE://L5K/PROGRAM:Main.Step,DINT/1/0/NoAction/Normal/Step", output.Last());
        }

        [TestMethod]
        public void FormConfigShowsAndSavesTheSettings()
        {
            // Adds communication settings so the form has values to show.
            File.AppendAllText(ini, "CommMethod=OPC\r\nOPCServer=RSLinx.Opc\r\nOPCServerIP=10.1.1.9\r\nOPCServerUpdateRate=500\r\nDriverStation=10.1.1.5:2\r\n");
            using (FormConfig form = new FormConfig(Path.Combine(project, "Config"), "L5K", "en", false))
            {
                form.Show();
                // Find with true searches nested containers too; the first match is used.
                Func<string, Control> control = name => form.Controls.Find(name, true)[0];
                // CommMethod=OPC shows as "Opc", and DriverStation is split at the colon into the
                // address box and the slot box.
                CollectionAssert.AreEqual(new[] { "Opc", ".\\plant.L5K", "RSLinx.Opc", "10.1.1.9", "500", "10.1.1.5", "2" },
                    new[] { "ConnectionTypeComboBox", "L5KFilePathTextBox", "OpcServerComboBox", "RemoteServerTextBox", "UpdateRateTextBox", "PLCAddressTextBox", "CPUSlotTextBox" }.Select(n => control(n).Text).ToArray());

                ((ComboBox)control("ConnectionTypeComboBox")).SelectedIndex = 0;
                // Index 0 picks the driver connection type before the address, slot and file are
                // edited.
                control("PLCAddressTextBox").Text = "127.0.0.1";
                control("CPUSlotTextBox").Text = "3";
                control("L5KFilePathTextBox").Text = ".\\line.L5K";
                ((Button)control("ButtonOk")).PerformClick();

                // Clicking OK sets the dialog result and writes the ini.
                Assert.AreEqual(DialogResult.OK, form.DialogResult);
            }
            string[] settings = File.ReadAllLines(ini);
            // The saved ini holds the new file, CommMethod=DRIVER, a DriverName, and DriverStation
            // joined again as address, colon, slot; IsSubsetOf ignores order and any other lines.
            CollectionAssert.IsSubsetOf(new[] { "SourceFile=.\\line.L5K", "CommMethod=DRIVER", "DriverName=ABCIP", "DriverStation=127.0.0.1:3" }, settings);
        }
    }
}
