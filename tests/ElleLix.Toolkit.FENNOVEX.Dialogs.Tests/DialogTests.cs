/*
 * Drives two WinForms dialogs through ShowDialog. The options dialog is answered from its own
 * Shown event by ticking a radio button and clicking OK. The status dialog gets a project path and
 * a wait limit and closes by itself, either when it finds a marker file in the Web folder beside
 * that path or when the limit runs out.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Toolkit.FENNOVEX.Tests
{
    [TestClass]
    public class DialogTests
    {
        [TestMethod]
        public void AddProjectOptionsReturnsTheChoiceOnOk()
        {
            using (var dialog = new AddProjectOptions())
            {
                // Shown fires inside the modal loop, so the handler can set controls and close the
                // form before ShowDialog returns; Find searches nested containers by control name.
                dialog.Shown += (s, e) =>
                {
                    ((RadioButton)dialog.Controls.Find("radioSelectProject", true)[0]).Checked = true;
                    ((Button)dialog.Controls.Find("btnOk", true)[0]).PerformClick();
                };
                Assert.AreEqual(DialogResult.OK, dialog.ShowDialog());
                // Choosing the select-project option makes NewProject false.
                Assert.IsFalse(dialog.NewProject);
            }
        }

        [TestMethod]
        public void AddProjectStatusClosesWhenTheProjectIsCreatedAndDeletesTheMarker()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The marker sits in a Web folder next to the Plant path handed to the dialog, not
            // inside it.
            string marker = Path.Combine(root, "Web", "ProjectCreated.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(marker));
            File.WriteAllText(marker, "");
            using (var dialog = new AddProjectStatus(Path.Combine(root, "Plant"), 30))
            {
                dialog.ShowDialog();
                Assert.IsTrue(dialog.ProjectCreated);
            }
            // The dialog deletes the marker once it has seen it.
            Assert.IsFalse(File.Exists(marker));
            Directory.Delete(root, true);
        }

        [TestMethod]
        public void AddProjectStatusReportsTheTimeout()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            using (var dialog = new AddProjectStatus(Path.Combine(root, "Plant"), 1))
            {
                DateTime start = DateTime.Now;
                dialog.ShowDialog();
                Assert.IsFalse(dialog.ProjectCreated);
                // With a limit of 1 and no marker, the dialog must give up well within ten
                // seconds.
                Assert.IsTrue(DateTime.Now - start < TimeSpan.FromSeconds(10));
            }
        }
    }
}
