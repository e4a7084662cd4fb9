using System;
using System.Collections.Generic;
using System.IO;
using SetupTools;

namespace OEMSettings
{
    /// <summary>
    /// Copies the company ID and version from OEMSettings.ini into the CEView.ini files.
    /// </summary>
    class UpdateCEView
    {
        /// <summary>
        /// Updates the CEView ini files
        /// </summary>
        /// <param name="installPath"></param>
        /// <param name="fromPath"></param>
        public static void setCEView(string installPath, string fromPath)
        {
            //Used to set the Bin\CEView.ini file
            string toPath = Path.Combine(installPath, "Bin\\CEView.ini");
            //update the Company ID
            setCompanyId(fromPath, toPath);
            //update the install version and service pack
            setInstallVersion(fromPath, toPath);

            //used to set the CEView\...\CEView.ini files
            toPath = Path.Combine(installPath, Resource.WEmCEViewINI);
            // This file is written with no existence check, unlike the per-platform files below.
            setCompanyId(fromPath, toPath);
            setInstallVersion(fromPath, toPath);

            List<string> folders = new List<string>();
            folders.Add("ArmV4I");
            folders.Add("MIPSII");
            folders.Add("MIPSII_FP");
            folders.Add("MIPSIV");
            folders.Add("MIPSIV_FP");
            folders.Add("SH4");
            folders.Add("X86");
            folders.Add("XScale");
            folders.Add("SmartPhone2003-ArmV4");
            folders.Add("Pocket2003-ArmV4");

            // Only platform folders whose CEView.ini already exists are touched, so no new files
            // appear for platforms that are not installed.
            foreach (var folder in folders)
            {
                toPath = Path.Combine(installPath, Resource.WCEViewINI);
                toPath = Path.Combine(toPath, folder);
                toPath = Path.Combine(toPath, "Bin\\CEView.ini");
                if (File.Exists(toPath))
                {
                    setCompanyId(fromPath, toPath);
                    setInstallVersion(fromPath, toPath);
                }
            }
        }

        /// <summary>
        /// Sets the company id in the CEView ini files
        /// </summary>
        /// <param name="fromPath"></param>
        /// <param name="toPath"></param>
        private static void setCompanyId(string fromPath, string toPath)
        {
            try
            {
                //update the Company ID value
                string companyID = CoreFunctions.IniReadValue("OEM", "CompanyID", fromPath, "");
                CoreFunctions.IniWriteValue("OEM", "CompanyID", companyID, toPath);
                // Company ID "40" also forces DisableDataProtection=1 in the target; no other ID
                // changes that key.
                if (companyID == "40")
                {
                    CoreFunctions.IniWriteValue("OEM", "DisableDataProtection", "1", toPath);
                }
            }
            catch
            {
                // Any failure is only logged, so one unwritable file does not stop the other
                // targets.
                Exception ex = new Exception("Could not update " + toPath);
                ExceptionControl ec = new ExceptionControl(ex, "OEMSettings");
                ec.WriteLog();
            }
        }


        /// <summary>
        /// Sets the install version in the CEView ini files
        /// </summary>
        /// <param name="fromPath"></param>
        /// <param name="toPath"></param>
        private static void setInstallVersion(string fromPath, string toPath)
        {
            try
            {
                //update the Version and Service Pack values
                string version = CoreFunctions.IniReadValue("Install", "Version", fromPath, "");
                string servicePack = CoreFunctions.IniReadValue("Install", "ServicePack", fromPath, "");
                // Version "8.1" with ServicePack "3" becomes "8.1.3"; an empty service pack leaves
                // the version as read.
                if (servicePack != string.Empty && servicePack != "")
                {
                    version = version + "." + servicePack;
                }
                CoreFunctions.IniWriteValue("Install", "Version", version, toPath);
            }
            catch (Exception ex)
            {
                ExceptionControl ec = new ExceptionControl(ex, "OEMSettings");
                ec.WriteLog();
            }
        }
    }
}
