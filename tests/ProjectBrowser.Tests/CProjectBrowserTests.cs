/*
 * Drives the project-picker dialog through CProjectBrowser.BrowseProject with a fixed map of
 * project names to folders. Browse starts a Windows Forms timer before opening the dialog. Because
 * that timer ticks on the dialog's message loop, the tick handler can find the open
 * SelectProjectForm, record its list, set the selection and press a button. The tests check that
 * OK returns the chosen folder and that Cancel or an empty selection returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ProjectBrowser;

namespace ProjectBrowser.Tests
{
    // Opens the real dialog (run under xvfb-run) and works it as a user would, from a timer on its message loop.
    [TestClass]
    public class CProjectBrowserTests
    {
        /// <summary>
        /// Maps each name shown in the dialog to the folder that BrowseProject should return; the
        /// OK test expects the names to be listed in this order.
        /// </summary>
        private static readonly Dictionary<string, string> Projects = new Dictionary<string, string>
        {
            { "Water plant", "/projects/water" }, { "Boiler", "/projects/boiler" }, { "Line 3", "/projects/line3" },
        };

        /// <summary>
        /// Opens the dialog, selects index select and presses the button whose DialogResult is
        /// press; listed, if given, receives the names shown.
        /// </summary>
        private static string Browse(int select, DialogResult press, List<string> listed = null)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is SelectProjectForm);
                // The dialog may not be open yet; the next tick tries again.
                if (form == null)
                    return;
                // Stopped before acting, so the dialog is worked only once even if more ticks are
                // queued.
                timer.Stop();
                ListBox list = form.Controls.OfType<ListBox>().Single();
                listed?.AddRange(list.Items.Cast<string>());
                // -1 clears the selection, which the second test uses to press OK with nothing
                // chosen.
                list.SelectedIndex = select;
                // Single throws unless exactly one button carries the requested DialogResult.
                form.Controls.OfType<Button>().Single(b => b.DialogResult == press).PerformClick();
            };
            timer.Start();
            try
            {
                return new CProjectBrowser().BrowseProject(Projects);
            }
            finally
            {
                // Disposed in finally so a timer never outlives a call that threw.
                timer.Dispose();
            }
        }

        [TestMethod]
        public void OkReturnsTheChosenProjectFolder()
        {
            var listed = new List<string>();

            Assert.AreEqual("/projects/boiler", Browse(1, DialogResult.OK, listed));
            CollectionAssert.AreEqual(new[] { "Water plant", "Boiler", "Line 3" }, listed);
        }

        [TestMethod]
        public void CancelOrNoSelectionReturnsNothing()
        {
            Assert.AreEqual("", Browse(2, DialogResult.Cancel));
            Assert.AreEqual("", Browse(-1, DialogResult.OK));
        }
    }
}
