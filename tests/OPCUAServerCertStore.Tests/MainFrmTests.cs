/*
 * Tests the certificate-store window against a throwaway application folder whose Config/uaserver
 * tree holds one real certificate, one file that is not a certificate and one non-.der file. The
 * first test works the window's lists and buttons to move a certificate between the trusted and
 * rejected folders. It then reaches the window's private manager by reflection to call Import and
 * Remove and to read TrustedCertificates directly. The second test checks that moving a
 * certificate onto a file of the same name in the target folder leaves only one copy.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace OPCUAServerCertStore.Tests
{
    [TestClass]
    public class MainFrmTests
    {
        /// <summary>
        /// The per-test root, plus the trusted and rejected folders under it that the window is
        /// expected to read and move files between.
        /// </summary>
        private string appDir, trusted, rejected;

        [TestInitialize]
        public void Init()
        {
            // A new GUID folder keeps tests from seeing each other's files, and Cleanup deletes it
            // recursively.
            appDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            trusted = Path.Combine(appDir, "Config", "uaserver", "trusted", "certs");
            rejected = Path.Combine(appDir, "Config", "uaserver", "rejected");
            Directory.CreateDirectory(trusted);
            Directory.CreateDirectory(rejected);
            // one.der must be copied to the test output folder next to the assembly, which is
            // where Data looks.
            File.Copy(Data("one.der"), Path.Combine(trusted, "one.der"));
            // Neither this file nor note.txt may appear in the trusted list: the window test
            // expects exactly one entry.
            File.WriteAllText(Path.Combine(trusted, "broken.der"), "not a certificate");
            File.WriteAllText(Path.Combine(trusted, "note.txt"), "ignored");
        }

        [TestCleanup]
        public void Cleanup() => Directory.Delete(appDir, true);

        private static string Data(string name) => Path.Combine(Path.GetDirectoryName(typeof(MainFrmTests).Assembly.Location), name);

        /// <summary>
        /// Searches child controls recursively; it throws if no control has the name, or if the
        /// first match is not a T.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        /// <summary>
        /// Reads the form's private _mgr field; GetField returns null if the field is renamed, and
        /// the call then throws.
        /// </summary>
        private static object Manager(Form form) =>
            typeof(MainFrm).GetField("_mgr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        [TestMethod]
        public void WindowListsShowsMovesImportsAndRemovesCertificates()
        {
            using (var form = new MainFrm(appDir))
            {
                // Show raises the form's Load and creates its controls, so the lists are filled
                // before the first assertions.
                form.Show();
                var listTrusted = Find<ListBox>(form, "listTrusted");
                var listRejected = Find<ListBox>(form, "listRejected");
                Assert.AreEqual(1, listTrusted.Items.Count);
                Assert.AreEqual(0, listRejected.Items.Count);

                listTrusted.SelectedIndex = 0;
                StringAssert.Contains(Find<TextBox>(form, "textIssuedTo").Text, "CN=Client one");
                Assert.AreEqual("urn:test:one", Find<TextBox>(form, "textClientUri").Text);

                Find<Button>(form, "buttonReject").PerformClick();
                Assert.AreEqual(0, listTrusted.Items.Count);
                Assert.AreEqual(1, listRejected.Items.Count);
                Assert.IsTrue(File.Exists(Path.Combine(rejected, "one.der")));
                Assert.IsFalse(File.Exists(Path.Combine(trusted, "one.der")));
                // Once the selected certificate has moved away, the details boxes are expected to
                // be cleared.
                Assert.AreEqual("", Find<TextBox>(form, "textIssuedTo").Text);

                listRejected.SelectedIndex = 0;
                Find<Button>(form, "buttonTrust").PerformClick();
                Assert.IsTrue(File.Exists(Path.Combine(trusted, "one.der")));
                Assert.AreEqual(1, listTrusted.Items.Count);

                object manager = Manager(form);
                var import = manager.GetType().GetMethod("Import");
                Assert.IsTrue((bool)import.Invoke(manager, new object[] { Data("two.der") }));
                Assert.IsTrue(File.Exists(Path.Combine(trusted, "two.der")));
                // A file that does not parse as a certificate makes Import return false.
                Assert.IsFalse((bool)import.Invoke(manager, new object[] { Path.Combine(trusted, "broken.der") }));

                var trustedList = (System.Collections.IList)manager.GetType().GetProperty("TrustedCertificates").GetValue(manager);
                Assert.AreEqual(2, trustedList.Count);
                Assert.IsTrue((bool)manager.GetType().GetMethod("Remove").Invoke(manager, new[] { trustedList[0] }));
                Assert.AreEqual(1, trustedList.Count);
                // "*.der" also matches broken.der, hence the minus one: after Remove, one
                // certificate plus broken.der gives 2 files, and 2 - 1 = 1.
                Assert.AreEqual(1, Directory.GetFiles(trusted, "*.der").Length - 1);
            }
        }

        [TestMethod]
        public void MovingOntoAnExistingFileDropsTheDuplicate()
        {
            // Puts a copy of one.der in the rejected folder first, so the move below lands on an
            // existing file of the same name.
            File.Copy(Data("one.der"), Path.Combine(rejected, "one.der"));
            using (var form = new MainFrm(appDir))
            {
                form.Show();
                Find<ListBox>(form, "listTrusted").SelectedIndex = 0;
                Find<Button>(form, "buttonReject").PerformClick();
                Assert.IsFalse(File.Exists(Path.Combine(trusted, "one.der")));
                Assert.AreEqual(1, Find<ListBox>(form, "listRejected").Items.Count);
            }
        }
    }
}
