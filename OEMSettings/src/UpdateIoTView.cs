/*
 * Copies the OEM company ID and the install version from the OEM settings file into IoTView
 * runtime ini files. setIoTView walks fixed lists of Linux and VxWorks device folders under the
 * install path's Redist\IoTView tree. For each folder whose Bin\IoTView.ini exists, it calls
 * setCompanyId and then updateVersion. Device folders that are not installed are skipped silently.
 * A failure inside either helper is logged and swallowed, so the remaining files are still
 * processed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SetupTools;

namespace OEMSettings
{
    class UpdateIoTView
    {
        /// <summary>
        /// Updates the IoTView ini files
        /// </summary>
        public static void setIoTView(string installPath, string fromPath)
        {
            string linuxPath = Path.Combine(installPath, "Redist\\IoTView\\Linux");
            string vxWorksPath = Path.Combine(installPath, "Redist\\IoTView\\VxWorks");
            string devicePath = "";
            string toPath = "";
            List<string> linuxFolders = new List<string>();
            List<string> vxWorksFolders = new List<string>();
            linuxFolders.Add("armv6-gnueabihf-2.13-6.0.17");
            linuxFolders.Add("arm-gnueabihf-2.13-6.0.17");
            linuxFolders.Add("armv4t-gnueabi-2.12.2-6.0.14");
            linuxFolders.Add("armv7a-gnueabi-2.12.2-6.0.14");
            linuxFolders.Add("x64-2.19-6.0.19");
            linuxFolders.Add("x86-2.12.2-6.0.14");

            foreach (string folder in linuxFolders)
            {
                devicePath = Path.Combine(linuxPath, folder);
                toPath = Path.Combine(devicePath, "Bin\\IoTView.ini");
                // Without this existence check, the helpers would be called for device folders
                // that are not installed; with it, those folders are passed over.
                if (File.Exists(toPath))
                {
                    setCompanyId(fromPath, toPath);
                    updateVersion(fromPath, toPath);
                }
            }

            vxWorksFolders.Add("armv5-ARMARCH5gnu-vx69");
            vxWorksFolders.Add("x86-SIMPENTIUMgnu-vx69");

            foreach(string folder in vxWorksFolders)
            {
                devicePath = Path.Combine(vxWorksPath, folder);
                toPath = Path.Combine(devicePath, "Bin\\IoTView.ini");
                if (File.Exists(toPath))
                {
                    setCompanyId(fromPath, toPath);
                    updateVersion(fromPath, toPath);
                }
            }
        }

        /// <summary>
        /// Sets the company ID in the IoTView ini files
        /// </summary>
        private static void setCompanyId(string fromPath, string toPath)
        {
            try
            {
                //update the Company ID value
                string companyID = CoreFunctions.IniReadValue("OEM", "CompanyID", fromPath, "");
                // The write happens even when the read fell back to its empty default.
                CoreFunctions.IniWriteValue("OEM", "CompanyID", companyID, toPath);
            }
            catch
            {
                Exception ex = new Exception("Could not update CompanyID in " + toPath);
                ExceptionControl ec = new ExceptionControl(ex, "OEMSettings");
                ec.WriteLog();
            }
        }

        /// <summary>
        /// Updates the version in the IoTView ini files
        /// </summary>
        private static void updateVersion(string fromPath, string toPath)
        {
            try
            {
                //update the Version and Service Pack values
                string version = CoreFunctions.IniReadValue("Install", "Version", fromPath, "");
                string servicePack = CoreFunctions.IniReadValue("Install", "ServicePack", fromPath, "");
                // Here only a service pack of "0" is left off; an empty service pack still adds a
                // trailing dot, e.g. "8.1.".
                if (servicePack != "0")
                {
                    // Example: Version "8.1" with ServicePack "2" gives "8.1.2"; with ServicePack
                    // "0" the version stays "8.1".
                    version = version + '.' + servicePack;
                }
                CoreFunctions.IniWriteValue("Install", "Version", version, toPath);
            }
            catch
            {
                // The error is logged with the target path and not rethrown, so the caller's loop
                // moves on to the next device folder.
                Exception ex = new Exception("Could not update Version in " + toPath);
                ExceptionControl ec = new ExceptionControl(ex, "OEMSettings");
                ec.WriteLog();
            }
        }
    }
}
