/*
 * Drives the associate-application wizard dialog from start to finish against a temporary
 * installation. Install makes a unique temp folder holding a resolutions list and a zipped
 * application template, and writes an InstallPath registry value that points to it; Uninstall
 * removes both. Each test queues steps for EditorHost.Run and then shows the dialog modally. A
 * step returns false when what it needs is not on screen yet. After the dialog closes, the test
 * checks the dialog's properties and the ini file written into the application folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using ElleLix.UI.CommonControls.ApplicationTemplates.TemplateBrowser;
using Microsoft.Win32;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class AssociateAppWizardTests
    {
        /// <summary>
        /// The registry key is created under HKEY_LOCAL_MACHINE for each test and deleted with its
        /// whole tree in cleanup, so the test process needs rights to write there.
        /// </summary>
        private const string InstallationKey = @"SOFTWARE\Galleto\InTouch\Installation";
        /// <summary>
        /// This test's installation folder, made unique by a GUID; it is set in Install and deleted
        /// with all its contents in Uninstall.
        /// </summary>
        private string m_folder;

        // The IDE's view application object: its tag name and the folder it keeps its application in.
        private class ViewAppObject : IITViewAppObjectInfo
        {
            public string ObjectTagname { get; set; }
            public string ApplicationFolder { get; set; }
        }

        [TestInitialize]
        public void Install()
        {
            // The installation: the resolutions list and one application template (a package with
            // its InTouch.ini) in the folder the registry names.
            m_folder = Path.Combine(Path.GetTempPath(), "wizard" + Guid.NewGuid().ToString("N"));
            // The expected TemplatePackageFilePath below is built from this same
            // ApplicationTemplates path.
            Directory.CreateDirectory(Path.Combine(m_folder, "ApplicationTemplates"));
            // Resolutions.xml is copied from the test's base directory, so it must be deployed
            // next to the test assembly.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resolutions.xml"), Path.Combine(m_folder, "Resolutions.xml"));
            // The package holds a single ini entry, application Plant at 1280x1024; the second
            // wizard page is expected to show this size as a custom resolution.
            using (ZipArchive package = ZipFile.Open(Path.Combine(m_folder, "ApplicationTemplates", "Plant.zip"), ZipArchiveMode.Create))
            using (StreamWriter ini = new StreamWriter(package.CreateEntry("InTouch.ini").Open()))
                ini.Write("[InTouch]\r\nAppName=Plant\r\nResolutionX=1280\r\nResolutionY=1024\r\n");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(InstallationKey))
                key.SetValue("InstallPath", m_folder);
        }

        [TestCleanup]
        public void Uninstall()
        {
            // Passing false means no exception is thrown if the key is already gone.
            Registry.LocalMachine.DeleteSubKeyTree(InstallationKey, false);
            // The recursive delete also removes the application folders the wizard created inside
            // m_folder.
            Directory.Delete(m_folder, true);
        }

        // The IDE's part: the wizard for its view application object, its buttons set for the start page.
        private static AssociateItAppDialog NewDialog(ViewAppObject app)
        {
            var dialog = new AssociateItAppDialog();
            ((IAssociateItAppContainer)dialog).ITViewAppObjectInfo = app;
            // The view application info is set first, then the buttons are arranged for the first
            // page.
            dialog.AdjustButtonsProperties();
            return dialog;
        }

        /// <summary>
        /// Searches all descendants; Single throws unless exactly one control has that name, so
        /// duplicate names fail the test.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        [TestMethod]
        public void WizardCreatesTheApplicationFromTheTemplateAtTheChosenResolution()
        {
            var app = new ViewAppObject { ObjectTagname = "Line1_App", ApplicationFolder = Path.Combine(m_folder, "Line1_App") };
            // Both values are set by the steps and checked after ShowDialog. nextWithoutTemplate
            // starts true, so its assert fails if the first step never ran.
            string templatePage2 = null;
            bool nextWithoutTemplate = true;
            using (var dialog = NewDialog(app))
            {
                // A lambda, because the first control of m_mainPanel is replaced each time Next
                // moves to another page.
                Func<Control> page = () => Find<Panel>(dialog, "m_mainPanel").Controls[0];
                var next = Find<Button>(dialog, "m_btnNext");
                EditorHost.Run(new Queue<Func<bool>>(new Func<bool>[]
                {
                    () => { if (!dialog.Visible) return false; Find<CheckBox>(page(), "m_chkUseTemplate").Checked = true;
                            // Read right after the template box is ticked and before any template
                            // is chosen, when Next is expected to be disabled.
                            nextWithoutTemplate = next.Enabled;
                            // BeginInvoke posts the Browse click to the message loop, so this step
                            // returns true before the template browser is shown.
                            dialog.BeginInvoke((Action)(() => Find<Button>(page(), "m_btnBrowse").PerformClick())); return true; },
                    () => { var browser = Application.OpenForms.OfType<TemplateThumnailBrowser>().FirstOrDefault(f => f.Visible);
                            if (browser == null) return false;
                            // Selects the first and only template, Plant.zip, and accepts the
                            // browser.
                            browser.Controls.OfType<ListView>().Single().Items[0].Selected = true; browser.AcceptButton.PerformClick(); return true; },
                    () => { if (!next.Enabled) return false; next.PerformClick(); return true; },
                    () => { var resolutions = Find<ComboBox>(page(), "cmbResolution");
                            // Joins the name, the selected resolution and the custom size, giving
                            // "Line1_App Custom Resolution 1280x1024": the tag name with the
                            // template's size.
                            templatePage2 = Find<TextBox>(page(), "m_tbxAppName").Text + " " + resolutions.SelectedItem + " "
                                + Find<NumericUpDown>(page(), "txtCustX").Value + "x" + Find<NumericUpDown>(page(), "txtCustY").Value;
                            Find<TextBox>(page(), "m_tbxDescription").Text = "Line one";
                            // Choosing 1920x1080 leads to CustomResolutionWidth 1920,
                            // CustomResolutionHeight 1080 and IsScreenResolution 1 in the asserts
                            // below.
                            resolutions.SelectedItem = "1920x1080"; next.PerformClick(); return true; },
                    () => { var done = Find<Button>(dialog, "m_btnCancel"); if (done.Text != "Done") return false; done.PerformClick(); return true; },
                }));
                // The finish button is m_btnCancel relabelled Done; pressing it closes the dialog
                // with DialogResult.Yes.
                Assert.AreEqual(DialogResult.Yes, dialog.ShowDialog());

                // What the IDE reads back.
                Assert.IsFalse(nextWithoutTemplate);
                Assert.AreEqual("Line1_App Custom Resolution 1280x1024", templatePage2);
                Assert.AreEqual(Options.CreateNewApp, dialog.SelectedOption);
                Assert.IsTrue(dialog.UseTemplate);
                Assert.AreEqual(Path.Combine(m_folder, "ApplicationTemplates", "Plant.zip"), dialog.TemplatePackageFilePath);
                Assert.AreEqual(1920, dialog.CustomResolutionWidth);
                Assert.AreEqual(1080, dialog.CustomResolutionHeight);
                Assert.AreEqual(1, dialog.IsScreenResolution);
            }
            // The written ini takes its name from the tag, its description from the text typed on
            // the second page, and its view key is 0.
            string ini = File.ReadAllText(Path.Combine(app.ApplicationFolder, "InTouch.ini"));
            StringAssert.Contains(ini, "AppName=Line1_App");
            StringAssert.Contains(ini, "AppDesc=Line one");
            StringAssert.Contains(ini, "InTouchView=0");
        }

        [TestMethod]
        public void WizardImportsTheApplicationUnderItsNewName()
        {
            // An application whose name is split over two keys, with the editor's lock file.
            string old = Path.Combine(m_folder, "Old");
            Directory.CreateDirectory(Path.Combine(old, "Windows"));
            // The name is split over AppName and AppName2, and the name page is expected to show
            // the two parts joined by a space, "Line Two".
            File.WriteAllText(Path.Combine(old, "InTouch.ini"), "[InTouch]\r\nAppName=Line\r\nAppName2=Two\r\nAppDesc=Old line\r\nInTouchView=1\r\n");
            File.WriteAllText(Path.Combine(old, "Windows", "Main.win"), "window");
            // The lock file is not expected in the imported application.
            File.WriteAllText(Path.Combine(old, "appedit.lok"), "lock");
            var app = new ViewAppObject { ObjectTagname = "Line2_App", ApplicationFolder = Path.Combine(m_folder, "Line2_App") };
            string namePage = null;
            using (var dialog = NewDialog(app))
            {                Func<Control> page = () => Find<Panel>(dialog, "m_mainPanel").Controls[0];
                var next = Find<Button>(dialog, "m_btnNext");
                // The steps choose import, give the old folder's path, rename the application and
                // press Done.
                EditorHost.Run(new Queue<Func<bool>>(new Func<bool>[]
                {
                    () => { if (!dialog.Visible) return false; Find<RadioButton>(page(), "m_rdbImport").Checked = true; next.PerformClick(); return true; },
                    () => { Find<TextBox>(page(), "m_tbxAppPath").Text = old; next.PerformClick(); return true; },
                    () => { namePage = Find<TextBox>(page(), "m_tbxAppName").Text; Find<TextBox>(page(), "m_tbxAppName").Text = "Line 2"; next.PerformClick(); return true; },
                    () => { var done = Find<Button>(dialog, "m_btnCancel"); if (done.Text != "Done") return false; done.PerformClick(); return true; },
                }));
                Assert.AreEqual(DialogResult.Yes, dialog.ShowDialog());
                Assert.AreEqual(Options.ImportExistingApp, dialog.SelectedOption);
            }
            Assert.AreEqual("Line Two", namePage);
            // The window file is copied over, the lock file is left behind, AppName2 is removed,
            // and the old view key value 1 is kept.
            Assert.IsTrue(File.Exists(Path.Combine(app.ApplicationFolder, "Windows", "Main.win")));
            Assert.IsFalse(File.Exists(Path.Combine(app.ApplicationFolder, "appedit.lok")));
            string ini = File.ReadAllText(Path.Combine(app.ApplicationFolder, "InTouch.ini"));
            StringAssert.Contains(ini, "AppName=Line 2");
            Assert.IsFalse(ini.Contains("AppName2"));
            StringAssert.Contains(ini, "InTouchView=1");
        }
    }
}
