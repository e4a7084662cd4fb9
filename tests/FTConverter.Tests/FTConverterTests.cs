/*
 * Runs the converter executable under mono against a small export written to a fresh temporary
 * folder, then reads the XML worksheets and text files it writes under an out folder. Init writes
 * a tag CSV, a screen XML, an alarm XML and an image folder, and tests may overwrite or extend
 * these files before calling Run. Run passes the switches with % standing for the test folder, and
 * fails on a nonzero exit code, showing the standard error text. Each test then checks tag names,
 * positions, scripts, alarm lines or driver files in the output, and Cleanup deletes the whole
 * folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FTConverter.Tests
{
    /// <summary>
    /// Runs FTConverter.exe as its users do, once per test (its settings are static and Main ends
    /// with Environment.Exit), on a small export written beside each run.
    /// </summary>
    [TestClass]
    public class FTConverterTests
    {
        /// <summary>
        /// The first line starts with a semicolon and names the columns. The F row is a folder; the
        /// A row has analog limits and the D row has Off and On labels, both with a PLC1 address;
        /// the S row has a string length and no address. Backslashes and dashes in names become
        /// underscores in the output, so Tank\Level becomes Tank_Level.
        /// </summary>
        private const string TagCsv =
            ";Tag Type, Tag Name, Tag Description, Read Only, Data Source, Security Code, Alarmed, Native Type, Value Type, Min Analog, Max Analog, Initial Analog, Scale, Offset, DeadBand, Units, Off Label, On Label, Initial Digital, Length String, Initial String, Retentive, Address\n" +
            "\"F\",\"Tank\",\"\",,,,,,,,,,,,,,,,,,,,\n" +
            "\"A\",\"Tank\\Level\",\"Tank level\",\"F\",\"D\",\"*\",\"F\",\"F\",\"\",\"0\",\"100\",\"0\",\"1\",\"0\",\"2\",\"%\",\"\",\"\",\"\",\"\",\"\",\"0\",\"[PLC1]N7:0\"\n" +
            "\"D\",\"Pump-Run\",\"Pump running\",\"F\",\"D\",\"*\",\"F\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"Off\",\"On\",\"0\",\"\",\"\",\"0\",\"[PLC1]B3:0/1\"\n" +
            "\"S\",\"Operator\",\"\",\"F\",\"M\",\"*\",\"F\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"20\",\"\",\"1\",\"\"\n";

        /// <summary>
        /// The title bar embeds a placeholder for Tank\Level that converts to a one-decimal Format
        /// call. The numeric display reads the raw address [PLC1]N7:0, which the tag file gives to
        /// Tank\Level. The image name is all lower case, while the file in the image folder is
        /// PumpRunning.bmp.
        /// </summary>
        private const string ScreenXml =
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<gfx xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xsi:noNamespaceSchemaLocation=""gfxME.xsd"">
  <displaySettings displayType=""replace"" position=""useDefaultPosition"" backColor=""#C0C0C0"" titleBar=""true"" titleBarText=""Level /*N:3 Tank\Level NOFILL DP:1*/"" width=""640"" height=""480""/>
  <rectangle name=""Rect1"" height=""50"" width=""100"" left=""10"" top=""20"" backStyle=""solid"" backColor=""#0000FF"" foreColor=""#000000"" lineStyle=""solid"" lineWidth=""1""/>
  <text name=""Text1"" height=""20"" width=""120"" left=""10"" top=""100"" backStyle=""transparent"" foreColor=""#000000"" fontFamily=""Arial"" caption=""Tank level""/>
  <numericDisplay name=""Num1"" height=""20"" width=""80"" left=""140"" top=""100"" backStyle=""solid"" backColor=""#FFFFFF"" foreColor=""#000000"" fontFamily=""Arial"" decimalPlaces=""1"">
    <connections><connection name=""Value"" expression=""{[PLC1]N7:0}""/></connections>
  </numericDisplay>
  <image name=""Img1"" height=""32"" width=""32"" left=""300"" top=""20"" imageName=""pumprunning""/>
</gfx>";

        /// <summary>
        /// One value trigger watches Tank\Level with the label Level high. Its message gives the
        /// foreground as the colour name Red rather than a hex value.
        /// </summary>
        private const string AlarmXml =
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<alarms>
  <alarm history-size=""128"" remote-ack-all-exp="""">
    <triggers><trigger id=""T1"" type=""value"" exp=""{Tank\Level}"" label=""Level high"" remote-ack-exp=""""/></triggers>
    <messages><message id=""M1"" trigger-value=""1"" trigger=""#T1"" backcolor=""#FFFFFF"" forecolor=""Red"" text=""Tank level high""/></messages>
  </alarm>
</alarms>";

        /// <summary>
        /// A new folder named by a Guid under the temp path for each test, so runs do not share
        /// files.
        /// </summary>
        private string root;

        [TestInitialize]
        public void Init()
        {
            root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(root);
            File.WriteAllText(Path.Combine(root, "tags.csv"), TagCsv);
            File.WriteAllText(Path.Combine(root, "Main.xml"), ScreenXml);
            File.WriteAllText(Path.Combine(root, "alarms.xml"), AlarmXml);
            Directory.CreateDirectory(Path.Combine(root, "images"));
            // The file is left empty, as only its name is matched, and its case differs from the
            // screen's imageName.
            File.WriteAllText(Path.Combine(root, "images", "PumpRunning.bmp"), "");
        }

        [TestCleanup]
        public void Cleanup() => Directory.Delete(root, true);

        /// <summary>
        /// Output paths sit under out, the folder every test passes with -out:%/out.
        /// </summary>
        private string Out(string name) => Path.Combine(root, "out", name);

        private void Run(params string[] args)
        {
            // Each argument is wrapped in quotes after % is replaced by the test folder, so a path
            // with spaces stays one argument. The program run is the assembly that holds
            // ZalvelioXMLGenerator.
            var start = new ProcessStartInfo("mono", "\"" + typeof(ZalvelioXMLGenerator).Assembly.Location + "\" " +
                string.Join(" ", args.Select(a => "\"" + a.Replace("%", root) + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                WorkingDirectory = root
            };
            // MONO_IOMAP set to all asks mono to match file names without regard to case and to
            // accept backslashes in paths.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(start))
            {
                // Standard error is read to its end before waiting, because waiting first can hang
                // once the pipe buffer fills. Its text then becomes the failure message.
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.AreEqual(0, p.ExitCode, err);
            }
        }

        /// <summary>
        /// Single throws when no tag or more than one has the name, so a missing or duplicated tag
        /// also fails the test.
        /// </summary>
        private static XElement Tag(XDocument tags, string name) =>
            tags.Root.Elements("Tag").Single(t => (string)t.Element("TagProperties").Element("Name") == name);

        [TestMethod]
        public void TagFileBecomesTagWorksheetWithoutAlarmFile()
        {
            // -prefix:P puts P_ before every tag name.
            Run("-out:%/out", "-prefix:P", "-tag:%/tags.csv");

            XDocument tags = XDocument.Load(Out("Tags/tags.xml"));
            // The folder line is skipped; addressed tags come first.
            CollectionAssert.AreEqual(new[] { "P_Pump_Run", "P_Tank_Level", "P_Operator" },
                tags.Root.Elements("Tag").Select(t => (string)t.Element("TagProperties").Element("Name")).ToArray());
            XElement level = Tag(tags, "P_Tank_Level");
            Assert.AreEqual("2", (string)level.Element("TagProperties").Element("Type"));
            // The description keeps the source tag name in brackets after the tag's own text.
            Assert.AreEqual("Tank level - [FactoryTalk name: Tank\\Level]", (string)level.Element("TagProperties").Element("Description"));
            Assert.AreEqual("100", (string)level.Element("TagParameters").Element("MaxValue"));
            // The Retentive column value 1 on Operator becomes Enabled.
            Assert.AreEqual("Enabled", (string)Tag(tags, "P_Operator").Element("TagParameters").Element("RetentiveValue"));
            // Without an -alarm switch, no Alarms folder is written at all.
            Assert.IsFalse(Directory.Exists(Out("Alarms")));
        }

        [TestMethod]
        public void TagDescriptionWithApostropheKeepsLaterColumns()
        {
            // An apostrophe is text, not a quote: the columns after it stay apart.
            File.WriteAllText(Path.Combine(root, "tags.csv"), TagCsv.Replace("\"Tank level\"", "\"Tank's level\""));
            // Without -prefix, names take no prefix, so the tag is looked up as Tank_Level.
            Run("-out:%/out", "-tag:%/tags.csv");

            XElement level = Tag(XDocument.Load(Out("Tags/tags.xml")), "Tank_Level");
            Assert.AreEqual("Tank's level - [FactoryTalk name: Tank\\Level]", (string)level.Element("TagProperties").Element("Description"));
            // Type and MaxValue come from columns after the description, so they match only if the
            // apostrophe left the column split intact.
            Assert.AreEqual("2", (string)level.Element("TagProperties").Element("Type"));
            Assert.AreEqual("100", (string)level.Element("TagParameters").Element("MaxValue"));
        }

        [TestMethod]
        public void ScreenFileBecomesScreenWorksheet()
        {
            // With the tag file, the display's address maps to a tag name. With -images, image
            // names are looked up in that folder.
            Run("-out:%/out", "-tag:%/tags.csv", "-screen:%/Main.xml", "-images:%/images");

            XDocument screen = XDocument.Load(Out("Screen/screen1.xml"));
            // The placeholder inside the title text becomes a Format call on the tag with one
            // decimal place, and the text around it is kept.
            Assert.AreEqual("Level {Format(\"%.1f\",Tank_Level)}", (string)screen.Root.Element("Attributes").Element("TitleBar"));
            XElement[] objects = screen.Root.Element("ObjectsList").Elements("Object").ToArray();
            // The four screen objects keep their order: rectangle, text, numeric display, image.
            Assert.AreEqual(4, objects.Length);
            // The rectangle's right edge is left plus width: 10 + 100 = 110.
            Assert.AreEqual("110", (string)objects[0].Element("Position").Element("right"));
            Assert.AreEqual("Tank level", (string)objects[1].Element("Caption"));
            // The display's PLC address is replaced by the tag that holds it.
            Assert.AreEqual("{Format(\"%.1f\",Tank_Level)}", (string)objects[2].Element("Caption"));
            // The image name is matched to a file of the image folder and takes its file name.
            Assert.AreEqual("PumpRunning.bmp", (string)objects[3].Element("PicturePath"));
        }

        [TestMethod]
        public void ScreenWithoutImageFolderKeepsItsImage()
        {
            // Neither a tag file nor an image folder is given.
            Run("-out:%/out", "-screen:%/Main.xml");

            XElement[] objects = XDocument.Load(Out("Screen/screen1.xml")).Root.Element("ObjectsList").Elements("Object").ToArray();
            Assert.AreEqual(4, objects.Length);
            // Without an image folder, the image object gets no PicturePath element.
            Assert.IsNull(objects[3].Element("PicturePath"));
            // Without a tag file the converter only warns that tag names were mapped by guess.
            StringAssert.StartsWith(File.ReadAllText(Out("LogImportFile.txt")), "Warning:");
            // The log must contain no Error at all, only the warning.
            StringAssert.DoesNotMatch(File.ReadAllText(Out("LogImportFile.txt")), new Regex("Error"));
        }

        [TestMethod]
        public void ScreenGroupBoundsNumbersAndCommandLines()
        {
            // Everything from the first rectangle to the end of the screen is replaced. The new
            // content is a group of two rectangles and a line, a display whose expression scales a
            // tag, and a button whose press action holds two commands separated by &#xA;, a
            // newline in the attribute.
            File.WriteAllText(Path.Combine(root, "Main.xml"), ScreenXml.Replace(ScreenXml.Substring(ScreenXml.IndexOf("  <rectangle")),
@"  <group name=""G1"">
    <rectangle name=""R0"" height=""20"" width=""30"" left=""0"" top=""0"" backStyle=""solid"" backColor=""#0000FF"" foreColor=""#000000"" lineStyle=""solid"" lineWidth=""1""/>
    <rectangle name=""R1"" height=""20"" width=""30"" left=""50"" top=""40"" backStyle=""solid"" backColor=""#0000FF"" foreColor=""#000000"" lineStyle=""solid"" lineWidth=""1""/>
    <line name=""L1"" height=""10"" width=""100"" left=""100"" top=""60"" line=""200 70 100 60"" foreColor=""#000000"" lineStyle=""solid"" lineWidth=""1""/>
  </group>
  <numericDisplay name=""Num1"" height=""20"" width=""80"" left=""140"" top=""100"" backStyle=""solid"" backColor=""#FFFFFF"" foreColor=""#000000"" fontFamily=""Arial"" decimalPlaces=""1"">
    <connections><connection name=""Value"" expression=""{Tank\Level} * 2.5""/></connections>
  </numericDisplay>
  <button name=""B1"" height=""30"" width=""80"" left=""300"" top=""300"" style=""raised"">
    <command pressAction=""Display A&#xA;Display B"" repeatAction="""" releaseAction=""""/>
    <up backColor=""#C0C0C0"" foreColor=""#000000""><caption fontFamily=""Arial"" fontSize=""10"" caption=""Go""/><imageSettings imageReference=""doNotUseImageReference"" imageName="""" scaled=""true""/></up>
  </button>
</gfx>"));
            Run("-out:%/out", "-tag:%/tags.csv", "-screen:%/Main.xml");

            // The group's bounds come to 0, 0, 200, 70. R0 gives 0,0; R1 reaches only 80,60; the
            // line's points 200 70 and 100 60 give x up to 200 and y up to 70.
            XElement[] objects = XDocument.Load(Out("Screen/screen1.xml")).Root.Element("ObjectsList").Elements("Object").ToArray();
            // A child at 0,0 and a line drawn right to left both count in the group's bounds.
            CollectionAssert.AreEqual(new[] { "0", "0", "200", "70" }, objects[0].Element("Position").Elements().Select(e => (string)e).ToArray());
            // The tag in braces is replaced inside the expression, and the * 2.5 moves into the
            // Format call.
            Assert.AreEqual("{Format(\"%.1f\",Tank_Level * 2.5)}", (string)objects[1].Element("Caption"));
            // Commands on separate lines stay separate commands.
            Assert.AreEqual("$Open(\"A\",, , , , 1, 0, \"\")\n$Open(\"B\",, , , , 1, 0, \"\")\n",
                (string)objects[2].Descendants("OnDown").Single().Element("VBScript"));
        }

        // Converts a screen holding one button with this press action and gives its script.
        private string ButtonPressScript(string pressAction)
        {
            // Same replacement as above, with the press action spliced raw into the attribute.
            // Callers therefore write &#xA; for a line break and &gt; for >.
            File.WriteAllText(Path.Combine(root, "Main.xml"), ScreenXml.Replace(ScreenXml.Substring(ScreenXml.IndexOf("  <rectangle")),
@"  <button name=""B1"" height=""30"" width=""80"" left=""300"" top=""300"" style=""raised"">
    <command pressAction=""" + pressAction + @""" repeatAction="""" releaseAction=""""/>
    <up backColor=""#C0C0C0"" foreColor=""#000000""><caption fontFamily=""Arial"" fontSize=""10"" caption=""Go""/><imageSettings imageReference=""doNotUseImageReference"" imageName="""" scaled=""true""/></up>
  </button>
</gfx>"));
            Run("-out:%/out", "-tag:%/tags.csv", "-screen:%/Main.xml");
            // Returns the VBScript of the single OnDown element, which is the button's press
            // script.
            return (string)XDocument.Load(Out("Screen/screen1.xml")).Descendants("OnDown").Single().Element("VBScript");
        }

        /// <summary>
        /// An AppStart with an unquoted program is written as a marked comment line instead of a
        /// command. The Display line before it still becomes an $Open call.
        /// </summary>
        [TestMethod]
        public void ButtonAppStartWithoutQuotesIsMarkedUnsupported()
        {
            // The other commands of the button are still converted.
            Assert.AreEqual("$Open(\"A\",, , , , 1, 0, \"\")\n//COMMAND_NOT_SUPPORTED: AppStart notepad.exe\n",
                ButtonPressScript("Display A&#xA;AppStart notepad.exe"));
        }

        /// <summary>
        /// The one-line If ... EndIf becomes a block: If ... Then on its own line, the body
        /// indented by five spaces, then End If and an empty line.
        /// </summary>
        [TestMethod]
        public void ButtonCommandExpressionsKeepScriptTagNames()
        {
            // Every tag of an operator expression, also in an If condition, is a script tag name.
            Assert.AreEqual("$Tank_Level = $Tank_Level + 1\nIf $Tank_Level > 5 Then\n     $Tank_Level = 0\nEnd If\n\n",
                ButtonPressScript("Tank\\Level = Tank\\Level + 1&#xA;If Tank\\Level &gt; 5 Then Tank\\Level = 0 EndIf"));
        }

        [TestMethod]
        public void AlarmFilesBecomeAlarmWorksheet()
        {
            // The alarm XML feeds both the alarm worksheet and the alarm properties of the tag its
            // trigger watches.
            Run("-out:%/out", "-tag:%/tags.csv", "-alarm:%/alarms.xml");

            XElement alarms = XDocument.Load(Out("Alarms/alarm.xml")).Root;
            XElement line = alarms.Element("Line");
            Assert.AreEqual("Tank_Level", (string)line.Element("Tag").Element("TagName"));
            Assert.AreEqual("Level high", (string)line.Element("Selection"));
            // The colour name Red becomes the components 255 for red and 0 for green.
            Assert.AreEqual("255", (string)alarms.Element("ForegroundColorStart").Element("Red"));
            Assert.AreEqual("0", (string)alarms.Element("ForegroundColorStart").Element("Green"));
            // The trigger's label also appears as an alarm on the tag in the tag worksheet.
            XElement tagAlarm = Tag(XDocument.Load(Out("Tags/tags.xml")), "Tank_Level").Element("AlarmProperties").Element("Alarm");
            Assert.AreEqual("Level high", (string)tagAlarm.Element("Selection"));
        }

        [TestMethod]
        public void CsvAlarmThresholdsSortIntoHiHiHiLoLoLo()
        {
            // Eight thresholds of eight columns: type, threshold, label, source, file, printer, direction, severity.
            string thresholds = ",\"I\",\"90\",\"High\",\"\",\"\",\"\",\"I\",\"2\",\"I\",\"95\",\"HiHi\",\"\",\"\",\"\",\"I\",\"1\"" +
                ",\"D\",\"10\",\"Low\",\"\",\"\",\"\",\"D\",\"3\",\"D\",\"5\",\"LoLo\",\"\",\"\",\"\",\"D\",\"4\"" +
                string.Concat(Enumerable.Repeat(",\"\"", 32));
            // The row is A, the tag name, 14 empty columns, then eight threshold groups of eight
            // columns. Four groups are used and 32 empty columns fill the other four.
            File.WriteAllText(Path.Combine(root, "alarms.csv"), ";alarms\n\"A\",\"Tank\\Level\"" + string.Concat(Enumerable.Repeat(",\"\"", 14)) + thresholds + "\n");
            Run("-out:%/out", "-tag:%/tags.csv", "-alarm:%/alarms.csv");

            XElement[] lines = XDocument.Load(Out("Alarms/alarm.xml")).Root.Elements("Line").ToArray();
            // Within each direction, the lower severity number gives the double level, whatever
            // the limit. Among the rising thresholds, 95 has severity 1 and becomes HiHi, while 90
            // has severity 2 and becomes Hi. Among the falling ones, 10 has severity 3 and becomes
            // LoLo, while 5 has severity 4 and becomes Lo.
            CollectionAssert.AreEqual(new[] { "HiHi:95", "Hi:90", "LoLo:10", "Lo:5" },
                lines.Select(l => (string)l.Element("Type").Element("AlarmTypeValues") + ":" + (string)l.Element("Limit")).ToArray());
            // Each of the four thresholds also becomes an Alarm element on the tag.
            Assert.AreEqual(4, Tag(XDocument.Load(Out("Tags/tags.xml")), "Tank_Level").Element("AlarmProperties").Elements("Alarm").Count());
        }

        [TestMethod]
        public void CsvAlarmThresholdsOfOneDirectionOrEqualSeverity()
        {
            // Each threshold is direction:value:severity; the columns are as in the test above.
            string Row(string tag, params string[] thresholds) => "\"A\",\"" + tag + "\"" + string.Concat(Enumerable.Repeat(",\"\"", 14)) +
                string.Concat(thresholds.Select(t => t.Split(':')).Select(t => $",\"{t[0]}\",\"{t[1]}\",\"L{t[1]}\",\"\",\"\",\"\",\"{t[0]}\",\"{t[2]}\"")) +
                string.Concat(Enumerable.Repeat(",\"\"", 8 * (8 - thresholds.Length))) + "\n";
            File.AppendAllText(Path.Combine(root, "tags.csv"), TagCsv.Split('\n')[2].Replace("Level", "Temp") + "\n");
            // Tank\Level gets one rising threshold of severity 1 and two falling ones of
            // severities 2 and 3. Tank\Temp gets two rising thresholds that share severity 2.
            File.WriteAllText(Path.Combine(root, "alarms.csv"), ";alarms\n" + Row("Tank\\Level", "I:95:1", "D:5:2", "D:10:3") + Row("Tank\\Temp", "I:70:2", "I:80:2"));
            Run("-out:%/out", "-tag:%/tags.csv", "-alarm:%/alarms.csv");

            // Low thresholds beside one high threshold give LoLo and Lo; of two equal severities the higher is HiHi.
            CollectionAssert.AreEqual(new[] { "HiHi:95:L95", "LoLo:5:L5", "Lo:10:L10", "HiHi:80:L80", "Hi:70:L70" },
                XDocument.Load(Out("Alarms/alarm.xml")).Root.Elements("Line").Select(l => (string)l.Element("Type").Element("AlarmTypeValues") + ":" +
                    (string)l.Element("Limit") + ":" + (string)l.Element("Selection")).ToArray());
            // In the tag worksheet, Hi and Lo are written as Hi/On and Lo/Off, while HiHi and LoLo
            // stay plain.
            string Alarms(string tag) => string.Join(" ", Tag(XDocument.Load(Out("Tags/tags.xml")), tag).Element("AlarmProperties")
                .Elements("Alarm").Select(a => (string)a.Element("AlarmType") + ":" + (string)a.Element("Limit")));
            Assert.AreEqual("HiHi:95 LoLo:5 Lo/Off:10", Alarms("Tank_Level"));
            Assert.AreEqual("HiHi:80 Hi/On:70", Alarms("Tank_Temp"));
        }

        [TestMethod]
        public void DevicesFileBecomesDriverWorksheets()
        {
            // The devices file is placed in out/Drivers before the run. Each line after the
            // comment gives a device name and two numbers.
            Directory.CreateDirectory(Out("Drivers"));
            File.WriteAllText(Out("Drivers/DevicesConf.txt"), "// Devices\nPLC1,0,7\nPLC9,3,2\n");
            Run("-out:%/out", "-tag:%/tags.csv");

            XElement cip = XDocument.Load(Out("Drivers/driverABCIP.xml")).Root;
            // Both addressed tags use PLC1, so the worksheet has two lines. Each address takes
            // PLC1's last number, 7, after a bar.
            Assert.AreEqual("2", (string)cip.Element("NumberOfLines"));
            CollectionAssert.AreEquivalent(new[] { "Tank_Level=N7:0|7", "Pump_Run=B3:0/1|7" },
                cip.Elements("Line").Select(l => (string)l.Element("Tag").Element("TagName") + "=" + (string)l.Element("Address")).ToArray());
            // PLC9, which no tag address names, gets no worksheet and is listed in
            // DevicesNotFound.txt. That file is written with the platform's line ending, hence
            // Environment.NewLine in the expected text.
            Assert.IsFalse(File.Exists(Out("Drivers/driverABTCP.xml")));
            StringAssert.EndsWith(File.ReadAllText(Out("DevicesNotFound.txt")), "// Device names\nPLC9\n".Replace("\n", Environment.NewLine));
        }

        [TestMethod]
        public void ParFilesBecomeMneFilesBesideTheOutput()
        {
            // Parameter files are read from the PAR folder of the application path given with
            // -pathFtApp.
            Directory.CreateDirectory(Path.Combine(root, "app", "PAR"));
            File.WriteAllText(Path.Combine(root, "app", "PAR", "Pump.par"), "#1 = Tank\\Level\n#2 = 5\nnot a parameter\n");
            Run("-out:%/out", "-pathFtApp:%/app");

            // Each #n = value line becomes #_n:value with the tag name converted, and the line
            // without = is dropped. The .mne file is written to a Web folder beside out, not
            // inside it.
            CollectionAssert.AreEqual(new[] { "#_1:Tank_Level", "#_2:5" }, File.ReadAllLines(Path.Combine(root, "Web", "Pump.mne")));
        }
    }
}
