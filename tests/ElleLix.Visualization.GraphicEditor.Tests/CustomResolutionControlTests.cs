/*
 * Tests the custom resolution control on its own, hosted on a plain form. Open can first write the
 * installation key's InstallPath as the test output folder, where Resolutions.xml sits. The
 * cleanup after every test disposes the form and deletes that key. The tests check the choices
 * listed in the combo box, the sizes and aspect ratio for a chosen or template resolution, which
 * fields can be edited, and that the list is empty when no installation is registered.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicEditor.AssociateAppWizard.CustomResolution;
using Microsoft.Win32;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class CustomResolutionControlTests
    {
        /// <summary>
        /// The key is written only when Open(true) asks for it and is removed after every test.
        /// </summary>
        private const string InstallationKey = @"SOFTWARE\Galleto\InTouch\Installation";
        /// <summary>
        /// Kept so the cleanup can dispose it; it stays null if a test never called Open, which
        /// `?.` handles.
        /// </summary>
        private Form form;

        // The wizard page's part: the control on a page, with the installation folder holding
        // Resolutions.xml (the build copies it beside the tests).
        private CustomResolutionControl Open(bool installed)
        {
            if (installed)
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(InstallationKey))
                {
                    // BaseDirectory is the test output folder that holds the copied
                    // Resolutions.xml.
                    key.SetValue("InstallPath", AppDomain.CurrentDomain.BaseDirectory);
                }
            }
            var control = new CustomResolutionControl();
            form = new Form();
            form.Controls.Add(control);
            // Showing the form and pumping messages lets the control's load-time work fill the
            // combo box before the test reads it.
            form.Show();
            Application.DoEvents();
            return control;
        }

        [TestCleanup]
        public void Close()
        {
            form?.Dispose();
            // With throwOnMissingSubKey false, a key that was never created raises no error here.
            Registry.LocalMachine.DeleteSubKeyTree(InstallationKey, false);
        }

        /// <summary>
        /// Controls.Find searches all children; [0] takes the first match and throws if none is
        /// found.
        /// </summary>
        private static T Find<T>(Control control, string name) where T : Control => (T)control.Controls.Find(name, true)[0];

        [TestMethod]
        public void ControlListsTheResolutionsAndTakesTheChosenOne()
        {
            CustomResolutionControl control = Open(true);
            var resolutions = Find<ComboBox>(control, "cmbResolution");
            // The first two entries are fixed choices; the three sizes after them come from
            // Resolutions.xml.
            Assert.AreEqual("Screen Resolution|Custom Resolution|1024x768|1280x1024|1920x1080", string.Join("|", resolutions.Items.Cast<object>()));
            Assert.AreEqual("Screen Resolution", resolutions.SelectedItem);
            Assert.AreEqual(0, control.SelectedResolution());
            // "Screen Resolution" fills the width field from the primary screen's bounds.
            Assert.AreEqual((decimal)Screen.PrimaryScreen.Bounds.Width, Find<NumericUpDown>(control, "txtCustX").Value);

            resolutions.SelectedItem = "1920x1080";
            Assert.AreEqual(1920m, Find<NumericUpDown>(control, "txtCustX").Value);
            Assert.AreEqual(1080m, Find<NumericUpDown>(control, "txtCustY").Value);
            // 1920 and 1080 share the divisor 120, giving 16 : 9.
            Assert.AreEqual("16 : 9", Find<TextBox>(control, "txtAspectRatio").Text);
            Assert.AreEqual(1, control.SelectedResolution());
            // A listed size fixes the fields; choosing "Custom Resolution" below enables them
            // again.
            Assert.IsFalse(Find<NumericUpDown>(control, "txtCustX").Enabled);

            resolutions.SelectedItem = "Custom Resolution";
            Assert.IsTrue(Find<NumericUpDown>(control, "txtCustX").Enabled);
        }

        [TestMethod]
        public void TemplateResolutionIsFixedAndItsRatioWorkedOut()
        {
            CustomResolutionControl control = Open(true);
            // A template size shows as custom but fixed: 3000 by 1000 reduces by 1000 to 3 : 1.
            control.SetResolutionType(true, 3000, 1000);
            Assert.AreEqual("Custom Resolution", Find<ComboBox>(control, "cmbResolution").SelectedItem);
            Assert.AreEqual("3 : 1", Find<TextBox>(control, "txtAspectRatio").Text);
            Assert.IsFalse(Find<NumericUpDown>(control, "txtCustY").Enabled);

            // Width stays first, so 1080 by 1920 reduces by 120 to 9 : 16 rather than 16 : 9.
            control.SetResolutionType(true, 1080, 1920);
            Assert.AreEqual("9 : 16", Find<TextBox>(control, "txtAspectRatio").Text);
        }

        [TestMethod]
        public void WithoutTheInstallationNothingIsListed()
        {
            CustomResolutionControl control = Open(false);
            // Without the installation key, Open(false) leaves the combo box empty.
            Assert.AreEqual(0, Find<ComboBox>(control, "cmbResolution").Items.Count);
        }
    }
}
