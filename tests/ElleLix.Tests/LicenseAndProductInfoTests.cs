/*
 * Tests license reading and installer product lookup. Each license test writes a folder path into
 * a registry value under LocalMachine. It checks that the license file path is built from that
 * value, processes the file, and then queries the license type and serial number; cleanup deletes
 * the key after every test. The product test points the MSI_PRODUCTS environment variable at a
 * table file beside the test source and looks up version and name by upgrade code.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using ElleLix;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.Win32;

namespace ElleLix.Tests
{
    [TestClass]
    public class ExtractLicenseInfoTests
    {
        private const string KeyPath = @"SOFTWARE\Galleto\License";

        /// <summary>
        /// CallerFilePath makes the compiler pass this source file's path, so fixture folders
        /// resolve beside the test source rather than beside the built assembly.
        /// </summary>
        private static string Here([CallerFilePath] string path = null) => Path.GetDirectoryName(path);

        /// <summary>
        /// Order matters: the value is written and the key disposed before ExtractLicenseInfo is
        /// constructed, and ProcessLicenseFile runs only after the path check passes.
        /// </summary>
        private static ExtractLicenseInfo ProcessLicenseIn(string folder)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(KeyPath))
            {
                key.SetValue("FlexLicFileDir", folder);
            }
            var info = new ExtractLicenseInfo();
            Assert.AreEqual(Path.Combine(folder, "ElleLix.Lic"), info.GetLicenseFile());
            info.ProcessLicenseFile();
            return info;
        }

        [TestCleanup]
        public void Cleanup() => Registry.LocalMachine.DeleteSubKeyTree(KeyPath, false);

        [TestMethod]
        public void MissingLicenseFileGivesExpiryAndNoSerialNumber()
        {
            // A folder that does not exist still yields a path, and processing it must fall back
            // to Expiry and an empty serial number without throwing.
            var info = ProcessLicenseIn(Path.Combine(Here(), "no-such-folder"));
            Assert.AreEqual(LicenseType.Expiry, info.GetLicenseType("Historian", "10.5"));
            Assert.AreEqual(string.Empty, info.GetSerialNo("Historian", "10.5"));
        }

        [TestMethod]
        public void ExpiredLicenseGivesExpiryAndNoSerialNumber()
        {
            var info = ProcessLicenseIn(Path.Combine(Here(), "expired"));
            Assert.AreEqual(LicenseType.Expiry, info.GetLicenseType("Historian", "10.5"));
            Assert.AreEqual(string.Empty, info.GetSerialNo("Historian", "10.5"));
            // A version text that is not a version also gives Expiry.
            Assert.AreEqual(LicenseType.Expiry, info.GetLicenseType("Historian", "not a version"));
        }
    }

    [TestClass]
    public class ExtractProductInfoTests
    {
        private static string Here([CallerFilePath] string path = null) => Path.GetDirectoryName(path);

        [TestMethod]
        public void ProductVersionAndNameComeFromTheInstallerByUpgradeCode()
        {
            Environment.SetEnvironmentVariable("MSI_PRODUCTS", Path.Combine(Here(), "products.tsv"));
            try
            {
                Assert.AreEqual("17.2.000", ExtractProductInfo.GetProductVersion("{11111111-2222-3333-4444-555555555555}"));
                Assert.AreEqual("Historian Client", ExtractProductInfo.GetProductName("{11111111-2222-3333-4444-555555555555}"));
                // An unknown upgrade code and a malformed GUID both come back as null rather than
                // throwing.
                Assert.IsNull(ExtractProductInfo.GetProductVersion("{99999999-2222-3333-4444-555555555555}"));
                Assert.IsNull(ExtractProductInfo.GetProductName("not a guid"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("MSI_PRODUCTS", null);
            }
        }
    }
}
