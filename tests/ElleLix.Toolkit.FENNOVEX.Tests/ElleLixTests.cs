/*
 * Tests logging, project serialization and a progress dialog. ListEngine stands in for the log
 * engine that LogSystem writes to, so assertions can read every formatted line. The LogSystem
 * tests cover filtering by level and type, configuration changes with their own log line, and how
 * exceptions are formatted. ProjectData is round-tripped through BinaryFormatter. ProgressStatus
 * is shown modelessly and driven through its step, status and inner-status calls until its Cancel
 * button is clicked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using ElleLix.Toolkit.FENNOVEX;
using GalviNix.Project;
using GalviNix.System;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Tests
{
    /// <summary>The object's log engine, as the object that owns a LogSystem hands it in.</summary>
    internal class ListEngine : ILogEngine
    {
        /// <summary>
        /// Each entry is "E ", "W " or "I " followed by the text LogSystem formats, for example "E
        /// Plant1 - Load: Error - disk".
        /// </summary>
        public readonly List<string> Lines = new List<string>();
        /// <summary>
        /// The name returned here becomes the first field of every formatted line.
        /// </summary>
        public string GetObjectName() => "Plant1";
        public void LogError(string message) => Lines.Add("E " + message);
        public void LogWarning(string message) => Lines.Add("W " + message);
        public void LogInfo(string message) => Lines.Add("I " + message);
    }

    [TestClass]
    public class LogSystemTests
    {
        [TestMethod]
        public void FiltersByLevelAndType()
        {
            var engine = new ListEngine();
            var log = new LogSystem(engine, false);
            log.Log("Load", "disk", LogType.Error, LogLevel.Level_1, false);
            log.Log("Load", "deep", LogType.Error, LogLevel.Level_2, false);
            log.Log("Load", "note", LogType.Info, LogLevel.Level_1, false);
            // Under the starting configuration only the level 1 error gets through: the level 2
            // error is above the level and info is off.
            CollectionAssert.AreEqual(new[] { "E Plant1 - Load: Error - disk" }, engine.Lines);

            Assert.IsTrue(log.SetLogConfiguration(3, false, true, false));
            // The change itself is logged as an info line even though info logging is now off, and
            // it names warning as the only type enabled.
            Assert.AreEqual("I Plant1 - SetLogConfiguration: Info - Changed Log Configuration: Level: 3; Logging: Warning", engine.Lines[1]);
            Assert.AreEqual(LogLevel.Level_3, log.Level);
            Assert.IsFalse(log.LogInformation);
            log.Log("Save", "slow", LogType.Warning, LogLevel.Level_3, false);
            // Errors are now off, so "lost" is dropped and the count stays at three.
            log.Log("Save", "lost", LogType.Error, LogLevel.Level_1, false);
            Assert.AreEqual("W Plant1 - Save: Warning - slow", engine.Lines[2]);
            Assert.AreEqual(3, engine.Lines.Count);
        }

        [TestMethod]
        public void RefusesAnUndefinedLevelAndLogsWhy()
        {
            var engine = new ListEngine();
            var log = new LogSystem(engine, false) { LogError = false };
            // Level 9 is not defined, so the call returns false, logs the reason with the current
            // configuration, and leaves LogError as it was set.
            Assert.IsFalse(log.SetLogConfiguration(9, true, true, true));
            StringAssert.Contains(engine.Lines[0], "Invalid Log Level: 9 Current Log Configuration: Level: 1");
            Assert.IsFalse(log.LogError);
            // With the fifth argument set, the accepted change adds no line, so the count stays at
            // one.
            Assert.IsTrue(log.SetLogConfiguration(1, false, false, false, true));
            Assert.AreEqual(1, engine.Lines.Count);
        }

        [TestMethod]
        public void ExceptionsAreLoggedAsErrors()
        {
            var engine = new ListEngine();
            new LogSystem(engine, false).Log("Open failed.", new IOException("gone") { Source = "Disk" }, LogLevel.Level_1);
            // The exception overload logs an error under the name Log and appends the exception's
            // Source and, as "Inner Error", its message.
            Assert.AreEqual("E Plant1 - Log: Error - Open failed. Source: Disk, Inner Error: gone", engine.Lines[0]);
        }
    }

    [TestClass]
    public class ProjectDataTests
    {
        [TestMethod]
        public void SerializesAndReadsBack()
        {
            var data = new ProjectData { version = 3, project_file_name = "Plant.app", project_saved_time = new DateTime(2026, 1, 2) };
            var file = new ProjectFileData { relative_path = "Screens/Main.scr", attributes = FileAttributes.ReadOnly };
            file.content.Write(new byte[] { 1, 2, 3 }, 0, 3);
            data.files.Add(file);

            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, data);
            // Rewinding is needed because Serialize leaves the position at the end, where
            // Deserialize would find nothing to read.
            stream.Position = 0;
            var back = (ProjectData)new BinaryFormatter().Deserialize(stream);

            Assert.AreEqual(3, back.version);
            Assert.AreEqual("Plant.app", back.project_file_name);
            Assert.AreEqual("Screens/Main.scr", back.files[0].relative_path);
            Assert.AreEqual(FileAttributes.ReadOnly, back.files[0].attributes);
            // content is a stream, and ToArray copies all its bytes whatever the position.
            CollectionAssert.AreEqual(new byte[] { 1, 2, 3 }, back.files[0].content.ToArray());
        }
    }

    [TestClass]
    public class ProgressStatusTests
    {
        [TestMethod]
        public void ShowsStepsStatusAndInnerStatusUntilCancelled()
        {
            using (var dialog = new ProgressStatus("Import"))
            {
                // Show is modeless, so the test keeps control and drives the dialog directly.
                dialog.Show();
                Assert.IsTrue(dialog.IsOpen());
                Assert.IsTrue(dialog.ConfigStep(2));
                // A negative step count is refused.
                Assert.IsFalse(dialog.ConfigStep(-1));
                dialog.AddStep("Reading");
                Assert.IsTrue(dialog.ConfigStatus(1));
                dialog.AddStatus("Screen ");
                Assert.IsTrue(dialog.ConfigInnerStatus(4));
                dialog.SetInnerStatus("Main", 1);
                dialog.SetInnerStatus("ignored", 1);
                var step = (Label)dialog.Controls.Find("labelStepDescription", true)[0];
                var status = (Label)dialog.Controls.Find("labelStatusDescription", true)[0];
                Assert.AreEqual("Reading", step.Text);
                // One of four inner steps gives 25.00%, shown after the status prefix and the
                // inner text; the second call with the same index 1 leaves the text as it was.
                Assert.AreEqual("Screen Main ( 25.00% )", status.Text);
                dialog.AddInnerStatus(new string('x', 80));
                // A long inner text is cut short with an ellipsis, and adding it moves the count
                // to two of four, 50.00%.
                StringAssert.EndsWith(status.Text, "... ( 50.00% )");

                ((Button)dialog.Controls.Find("buttonCancel", true)[0]).PerformClick();
                // The Cancel click sets Status and closes the dialog.
                Assert.AreEqual(DialogResult.Cancel, dialog.Status);
                Assert.IsFalse(dialog.IsOpen());
            }
        }
    }
}
