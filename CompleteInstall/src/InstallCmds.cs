/*
 * Runs the installer's follow-up steps for one product folder by starting external programs and
 * editing the registry. InstallCommands and UninstallCommands pick one action from the options
 * dictionary built in Main and pass the install directory on. Each action builds paths under that
 * folder's Bin, bin or Redist subfolders, starts a process and waits for it to exit. Most failures
 * are caught where they happen, written to the log through ExceptionControl and shown in a message
 * box, so in RegisterFiles and UnRegisterFiles one failed step does not stop the later ones. The
 * registry part tracks which OEM companies and directories are installed under HKLM, and it
 * registers debug COM files only when they are newer than the registered copy.
 */
using SetupTools;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CompleteInstall
{
    /*****************************
     * 
     * Contains all functions
     * that interact with the
     * OS and programs such
     * as installations and
     * registrations
     * ***************************/
    
    public class InstallCmds
    {
        #region install functions

        /// <summary>
        /// Run all installation commands
        /// 
        /// ret - void
        /// 
        /// params - string install_dir: The current installation directory
        /// Dictionary options - List of parameters to install
        /// 
        /// </summary>
        public static void InstallCommands(string install_dir, Dictionary<string, string> options)
        {
            // Only the first key found in this order runs: KBDBlock, PDF, HardKey, Debug, Eval,
            // Registry. With none of them, the COM servers and controls are registered. Keys are
            // matched by presence only; the value carries the argument for PDF, Debug and
            // Registry.
            if(options.ContainsKey("KBDBlock"))
            {
                InstallKBDBlock(true, install_dir);
            }
            else if(options.ContainsKey("PDF"))
            {
                // The PDF value is the folder holding novapk.exe. It is null when Main saw -p
                // without /parameterspdf, and then Path.Combine in InstallPDF throws inside its
                // try and ends in the logged error.
                string parameters = options["PDF"];
                InstallPDF(parameters, install_dir);
            }
            else if(options.ContainsKey("HardKey"))
            {
                InstallHardKey(install_dir);
            }
            else if (options.ContainsKey("Debug"))
            {
                // The Debug value is the target folder the debug files are copied to, while
                // install_dir is the folder they are copied from.
                string parameters = options["Debug"];
                InstallDebugDependencies(parameters, install_dir);
            }
            else if (options.ContainsKey("Eval"))
            {
                RunEval(install_dir);
            }
            else if (options.ContainsKey("Registry"))
            {
                // The Registry value is the company ID given with /companyid.
                string company_id = options["Registry"];
                IncrementOEMRegistry(company_id, install_dir);
            }
            else
            {
                RegisterFiles(install_dir);
            }
        }

        /// <summary>
        /// Run all uninstallation commands
        /// 
        /// ret - void
        /// 
        /// params - string install_dir: The current installation directory
        /// Dictionary options - List of parameters to install
        /// 
        /// </summary>
        public static void UninstallCommands(string install_dir, Dictionary<string, string> options)
        {
            // KBDBlock, PDF, HardKey and Debug have no uninstall step and return at once. Eval has
            // no branch here, so a set holding only Eval falls through to UnRegisterFiles, as an
            // empty set does.
            if (options.ContainsKey("KBDBlock"))
            {
                return;
            }
            else if (options.ContainsKey("PDF"))
            {
                return;
            }
            else if (options.ContainsKey("HardKey"))
            {
                return;
            }
            else if (options.ContainsKey("Debug"))
            {
                return;
            }
            else if (options.ContainsKey("Registry"))
            {
                string company_id = options["Registry"];
                DecrementOEMRegistry(company_id, install_dir);
            }
            else
            {
                UnRegisterFiles(install_dir);
            }
        }

        /// <summary>
        /// Run Studio Manager
        /// 
        /// ret - void
        /// 
        /// params - string path: The Bin folder containing Studio Manager.exe
        /// 
        /// </summary>
        public static void RunEval(string path)
        {
            Process process = null;
            string file = null;

            // Process.Start throws if the executable cannot be found or started, and the catch
            // turns that into a log entry and a message box. WaitForExit blocks until the program
            // ends, so the installer waits for it.
            try
            {
                file = Path.Combine(path, "Bin\\Studio Manager.exe");
                process = Process.Start(file, " /install");
                process.WaitForExit();
            }
            catch
            {
                Exception ex = new Exception("Could not run Studio Manager.exe");
                ExceptionControl ec = new ExceptionControl(ex, "CompleteInstall");
                ec.WriteLog();
                MessageBox.Show("Error in CompleteInstall.exe: Could not run Studio Manager.exe");
            }
        }

        /// <summary>
        /// Install the KBDBlock
        /// 
        /// ret - void
        /// 
        /// params - bool install:
        /// string path:
        /// 
        /// </summary>
        public static void InstallKBDBlock(bool install, string path)
        {
            Process process = null;
            string file = null;
            string parameters = null;

            // The 64-bit installer is tried first. Any exception from starting or waiting for it
            // switches to the 32-bit copy, and only a failure of that second attempt reaches the
            // outer catch.
            file = Path.Combine(path, "Redist\\KBDBlock\\kbdblockinstallx64\\KBDBLOCKINSTALL.EXE");
            if (install == true)
            {
                parameters = " /install /silent";
            }
            else
            {
                parameters = " /uninstall /silent";
            }

            try
            {
                try
                {
                    process = Process.Start(file, parameters);
                    process.WaitForExit();
                }
                catch
                {
                    file = Path.Combine(path, "Redist\\KBDBlock\\kbdblockinstallx86\\KBDBLOCKINSTALL.EXE");
                    process = Process.Start(file, parameters);
                    process.WaitForExit();
                }
            }
            catch
            {
                if (parameters.Contains("/uninstall")) //If this is uninstalling return if failure
                {
                    return;
                }

                // Reached only for an install that failed with both installers.
                Exception ex = new Exception("Could not install KBDBlock");
                ExceptionControl ec = new ExceptionControl(ex, "CompleteInstall");
                ec.WriteLog();
                MessageBox.Show("Error in CompleteInstall.exe: Could not install KBDBlock");
            }
        }

        /// <summary>
        /// Install the PDF Printer
        /// 
        /// ret - void
        /// 
        /// params - string installerPath: The Bin folder containing novapk.exe
        /// string installPath: the current installation directory
        /// 
        /// </summary>
        public static void InstallPDF(string installerPath, string installPath)
        {
            Process process = null;
            string file = null;
            string parameters = null;

            // Each value is wrapped in quotes so names with spaces stay one argument. /DIR points
            // into the Bin folder of installPath: for example, installPath C:\Studio gives
            // /DIR="C:\Studio\Bin\".
            parameters = " /ApplicationName=" + '"' + "Studio" + '"' + " /CompanyName=" +
                '"' + "BRADARIA" + '"' + " /VERYSILENT /RegisterWin32COM /SUPPRESSMSGBOXES /NOCANCEL /NORESTART " +
                "/GROUP=StudioPDFTmp " + " /DIR=" + '"' + installPath + "\\Bin\\" + '"' + 
                " /PrinterName=" + '"' + "Studio PDF2" + '"';

            try
            {
                file = Path.Combine(installerPath, "novapk.exe");
                process = Process.Start(file, parameters);
                process.WaitForExit();
            }
            catch
            {
                Exception ex = new Exception("Could not install PDF");
                ExceptionControl ec = new ExceptionControl(ex, "CompleteInstall");
                ec.WriteLog();
                MessageBox.Show("Error in CompleteInstall.exe: Could not install PDF");
            }
        }

        /// <summary>
        /// UnInstall the PDF Printer
        /// 
        /// ret - void
        /// 
        /// params - string path: the current installation directory
        /// 
        /// </summary>
        public static void UninstPDF(string path)
        {
            Process process = null;
            string file = null;
            string parameters = null;

            // When unins000.exe is not in Bin, the method returns without any message or log
            // entry.
            file = Path.Combine(path, "Bin\\unins000.exe");
            if (File.Exists(file))
            {
                parameters = "/VERYSILENT /SUPPRESSMSGBOXES /NORESTART";

                try
                {
                    process = Process.Start(file, parameters);
                    process.WaitForExit();
                }
                catch
                {
                    Exception ex = new Exception("Could not uninstall PDF");
                    ExceptionControl ec = new ExceptionControl(ex, "CompleteInstall");
                    ec.WriteLog();
                    MessageBox.Show("Error in CompleteInstall.exe: Could not uninstall PDF");
                }
            }
        }

        /// <summary>
        /// Install the HardKey
        /// ret - void
        /// 
        /// params - string path: The current installation directory
        /// 
        /// </summary>
        public static void InstallHardKey(string path)
        {
            Process process = null;
            string file = Path.Combine(path, "Bin\\PROTEQ\\REGINI.exe");
            // The full path of PROTEQ.ini in the PROTEQ folder is passed, quoted, so REGINI
            // finds it whatever this process's working directory is.
            string parameters = " \"" + Path.Combine(path, "Bin\\PROTEQ\\PROTEQ.ini") + "\"";

            // A missing REGINI.exe makes Process.Start throw, and that is logged and shown.
            try
            {
                process = Process.Start(file, parameters);
                process.WaitForExit();
            }
            catch
            {
                Exception ex = new Exception("Could not install the HardKey");
                ExceptionControl ec = new ExceptionControl(ex, "CompleteInstall");
                ec.WriteLog();
                MessageBox.Show("Error in CompleteInstall.exe: Could not install the HardKey");
            }
        }

        /// <summary>
        /// Register all com files in the Bin
        /// 
        /// ret - void
        /// 
        /// params - string path: The current installation directory
        /// 
        /// </summary>
        public static void RegisterFiles(string path)
        {
            Process process = null;
            string file = null;
            string parameters = null;

            string settingsFile = null;
            string company_id = null;
            settingsFile = Path.Combine(path, "Bin\\Program Settings.ini");
            // Reads Company from the [OEM] section, defaulting to "". Only the exact,
            // case-sensitive value "Selmetra" picks the OEM-branded server executables below.
            company_id = CoreFunctions.IniReadValue("OEM", "Company", settingsFile, "");

            // Each registration has its own try, so a failure is logged and shown and the next
            // step still runs. -RegServer asks the server executable to register itself, and
            // WaitForExit keeps the steps in order.
            try
            {
                if (company_id != "Selmetra")
                {
                    file = Path.Combine(path, "Bin\\HDAOPCSERVER.EXE");
                    process = Process.Start(file, " -RegServer");
                    process.WaitForExit();
                }
                else
                {
                    file = Path.Combine(path, "Bin\\SelmetraHDAOPCServer.EXE");
                    process = Process.Start(file, " -RegServer");
                    process.WaitForExit();
                }
            }
            catch
            {
                Exception ex = new Exception("Could not register HDAOPCSERVER");
                ExceptionControl ec = new ExceptionControl(ex, "CompleteInstall");
                ec.WriteLog();
                MessageBox.Show("Error in CompleteInstall.exe: Could not register HDAOPCSERVER");
            }

            try
            {
                // The two branches differ only in the helper's file name; both run it with /s.
                if (company_id != "Selmetra")
                {
                    file = Path.Combine(path, "Bin\\OPCServerReg.exe");
                    process = Process.Start(file, " /s");
                    process.WaitForExit();
                }
                else
                {
                    file = Path.Combine(path, "Bin\\SelmetraOPCServerReg.exe");
                    process = Process.Start(file, " /s");
                    process.WaitForExit();
                }
            }
            catch
            {
                Exception ex = new Exception("Could not register OPCServerReg.exe");
                ExceptionControl ec = new ExceptionControl(ex, "CompleteInstall");
                ec.WriteLog();
                MessageBox.Show("Error in CompleteInstall.exe: Could not register OPCServerReg.exe");
            }

            try
            {
                file = Path.Combine(path, "Bin\\StudioOleServerReg.exe");
                process = Process.Start(file, " /s");
                process.WaitForExit();
            }
            catch
            {
                Exception ex = new Exception("Could not register StudioOleServerReg.exe");
                ExceptionControl ec = new ExceptionControl(ex, "CompleteInstall");
                ec.WriteLog();
                MessageBox.Show("Error in CompleteInstall.exe: Could not register StudioOleServerReg.exe");
            }

            try
            {
                file = Path.Combine(path, "Bin\\RENMENOServer.exe");
                process = Process.Start(file, " /RegServer");
                process.WaitForExit();
            }
            catch
            {
                Exception ex = new Exception("Could not register RENMENOServer");
                ExceptionControl ec = new ExceptionControl(ex, "CompleteInstall");
                ec.WriteLog();
                MessageBox.Show("Error in CompleteInstall.exe: Could not register RENMENOServer");
            }

            // The same nine controls and libraries are listed in UnRegisterFiles. A name added
            // here needs the matching entry there, or it stays registered after uninstall.
            List<string> files = new List<string>();
            files.Add("Treeview.ocx");
            files.Add("ISSymbol.ocx");
            files.Add("PMControl.ocx");
            files.Add("StOleProxy.dll");
            files.Add("StudioDateTimePicker.ocx");
            files.Add("StudioEdit.ocx");
            files.Add("StudioHstServer.dll");
            files.Add("StudioTabBar.ocx");
            files.Add("StudioTreeView.ocx");
            foreach (string item in files)
            {
                try
                {
                    file = Path.Combine(path, "Bin\\" + item);
                    // The full path is quoted so a folder with spaces stays one argument, and /s
                    // keeps regsvr32 from showing its result dialog. For example, install folder
                    // C:\Program Files\Studio gives /s "C:\Program Files\Studio\Bin\Treeview.ocx".
                    parameters = "/s \"" + file + "\"";
                    Process typeInstaller = new Process();
                    typeInstaller.StartInfo.FileName = "regsvr32.exe";
                    typeInstaller.StartInfo.Arguments = parameters;
                    // UseShellExecute must be false to redirect output and hide the window. The
                    // exit code of regsvr32 is not read, so only a failure to start it reaches the
                    // catch.
                    typeInstaller.StartInfo.UseShellExecute = false;
                    typeInstaller.StartInfo.CreateNoWindow = true;
                    typeInstaller.StartInfo.RedirectStandardOutput = true;
                    typeInstaller.Start();
                    typeInstaller.WaitForExit();
                    typeInstaller.Close();
                }
                catch
                {
                    Exception ex = new Exception("Could not register " + item);
                    ExceptionControl ec = new ExceptionControl(ex, "CompleteInstall");
                    ec.WriteLog();
                    MessageBox.Show("Error in CompleteInstall.exe: Could not register " + item);
                }
            }
        }

        #endregion

        #region uninstall functions
        
        /// <summary>
        /// Unregister all com files in the Bin
        /// 
        /// ret - void
        /// 
        /// params - string path: The current installation directory
        /// 
        /// </summary>
        public static void UnRegisterFiles(string path)
        {
            Process process = null;
            string file = null;
            string parameters = null;

            string settingsFile = null;
            string company_id = null;
            // The same ini lookup as in RegisterFiles picks the same branded names, so the servers
            // removed match the ones that were registered.
            settingsFile = Path.Combine(path, "Bin\\Program Settings.ini");
            company_id = CoreFunctions.IniReadValue("OEM", "Company", settingsFile, "");

            // StudioOleServerReg.exe and RENMENOServer.exe, registered on install, are not
            // unregistered here.
            try
            {
                if (company_id != "Selmetra")
                {
                    file = Path.Combine(path, "Bin\\HDAOPCSERVER.EXE");
                    process = Process.Start(file, " -UnRegServer");
                    process.WaitForExit();
                }
                else
                {
                    file = Path.Combine(path, "Bin\\SelmetraHDAOPCServer.EXE");
                    process = Process.Start(file, " -UnRegServer");
                    process.WaitForExit();
                }
            }
            catch
            {
                Exception ex = new Exception("Could not unregister HDAOPCSERVER");
                ExceptionControl ec = new ExceptionControl(ex, "CompleteInstall");
                ec.WriteLog();
                MessageBox.Show("Error in CompleteInstall.exe: Could not unregister HDAOPCSERVER");
            }

            try
            {
                if (company_id != "Selmetra")
                {
                    file = Path.Combine(path, "Bin\\OPCServerReg.exe");
                    // Here the helper gets -UnRegServer ahead of /s, where RegisterFiles passed /s
                    // alone.
                    process = Process.Start(file, " -UnRegServer /s");
                    process.WaitForExit();
                }
                else
                {
                    file = Path.Combine(path, "Bin\\SelmetraOPCServerReg.exe");
                    process = Process.Start(file, " -UnRegServer /s");
                    process.WaitForExit();
                }
            }
            catch
            {
                Exception ex = new Exception("Could not unregister OPCServerReg.exe");
                ExceptionControl ec = new ExceptionControl(ex, "CompleteInstall");
                ec.WriteLog();
                MessageBox.Show("Error in CompleteInstall.exe: Could not unregister OPCServerReg.exe");
            }

            List<string> files = new List<string>();
            files.Add("Treeview.ocx");
            files.Add("ISSymbol.ocx");
            files.Add("PMControl.ocx");
            files.Add("StOleProxy.dll");
            files.Add("StudioDateTimePicker.ocx");
            files.Add("StudioEdit.ocx");
            files.Add("StudioHstServer.dll");
            files.Add("StudioTabBar.ocx");
            files.Add("StudioTreeView.ocx");
            foreach (string item in files)
            {
                try
                {
                    file = Path.Combine(path, "Bin\\" + item);
                    // /u makes regsvr32 unregister the file instead of registering it.
                    parameters = "/s /u \"" + file + "\"";
                    Process typeInstaller = new Process();
                    typeInstaller.StartInfo.FileName = "regsvr32.exe";
                    typeInstaller.StartInfo.Arguments = parameters;
                    typeInstaller.StartInfo.UseShellExecute = false;
                    typeInstaller.StartInfo.CreateNoWindow = true;
                    typeInstaller.StartInfo.RedirectStandardOutput = true;
                    typeInstaller.Start();
                    typeInstaller.WaitForExit();
                    typeInstaller.Close();
                }
                catch
                {
                    Exception ex = new Exception("Could not unregister " + item);
                    ExceptionControl ec = new ExceptionControl(ex, "CompleteInstall");
                    ec.WriteLog();
                    MessageBox.Show("Error in CompleteInstall.exe: Could not unregister " + item);
                }
            }
        }
        #endregion

        #region Registry functions
        /// <summary>
        /// Native shell call that writes the folder for the code nFolder into the caller-allocated
        /// lpszPath buffer.
        /// </summary>
        [DllImport("shell32.dll")]
        static extern bool SHGetSpecialFolderPath(
                   IntPtr hwndOwner,
                   [Out] StringBuilder lpszPath,
                   int nFolder,
                   bool fCreate);

        /// <summary>
        /// Get the current Windows System Directory
        /// 
        /// ret - The path of the System folder
        /// 
        /// </summary>
        static string GetSystemDirectory()
        {
            // 260 characters is the classic Windows path limit for this buffer.
            // Environment.SpecialFolder values equal the shell's folder codes, so SystemX86 asks
            // for the 32-bit system folder. The bool result is not read; InstallComFile rejects an
            // empty string.
            StringBuilder path = new StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, path, (int)Environment.SpecialFolder.SystemX86, false);
            return path.ToString();
        }

        /// <summary>
        /// Get the current file version
        /// 
        /// ret - fileVersion: The installed version of the file
        /// bool: True: The file exists and was successfully versioned
        /// False: It wasn't able to get the file version
        /// 
        /// params - string filePath: The file location
        /// 
        /// </summary>
        private static bool GetFileVersion(out string fileVersion, string filePath)
        {
            // fileVersion is set to "" first, so callers see an empty string on every false
            // return.
            fileVersion = "";
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            if (!File.Exists(filePath))
            {
                return false;
            }
            FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(filePath);
            if (fileInfo == null)
            {
                return false;
            }
            // The version is built from the four numeric fields rather than the FileVersion text,
            // for example 6.1.7600.16385, so CompareFileVersion gets dot-separated numbers.
            fileVersion = fileInfo.FileMajorPart.ToString();
            fileVersion += "." + fileInfo.FileMinorPart.ToString();
            fileVersion += "." + fileInfo.FileBuildPart.ToString();
            fileVersion += "." + fileInfo.FilePrivatePart.ToString();
            return true;
        }

        /// <summary>
        /// Get the version of the file whose location is stored in the registry
        /// 
        /// ret - fileVersion: The installed version of the file
        /// bool: True: The file exists and was successfully versioned
        /// False: It wasn't able to get the file version
        /// 
        /// params - string keyName: The registry key holding the file location
        /// string valueName: The registry value holding the file location
        /// 
        /// </summary>
        private static bool GetFileVersionFromRegistry(out string fileVersion, string keyName, string valueName)
        {
            // The method reads keyName under HKLM, takes the data of valueName as a file path and
            // returns that file's version. A missing key, value or file gives false with
            // fileVersion left as "".
            fileVersion = "";

            RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName);
            if (key == null)
            {
                return false;
            }
            object value = key.GetValue(valueName);
            if (value == null)
            {
                return false;
            }
            string filePath = value.ToString();
            if (!GetFileVersion(out fileVersion, filePath))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// An empty value name reads the key's default value, which is the value the CLSID server
        /// keys in InstallDebugDependencies are read from.
        /// </summary>
        private static bool GetFileVersionFromRegistry(out string fileVersion, string keyName)
        {
            return GetFileVersionFromRegistry(out fileVersion, keyName, "");
        }

        /// <summary>
        /// Compare two file versions
        /// 
        /// ret - did the individual numbers match
        /// 
        /// params - string version1: the first file
        /// string version2: the second file
        /// 
        /// </summary>
        private static int CompareFileVersion(string version1, string version2)
        {
            string[] numbers1 = version1.Split('.');
            string[] numbers2 = version2.Split('.');

            int minLength = Math.Min(numbers1.GetLength(0), numbers2.GetLength(0));
            int valueA = 0;
            int valueB = 0;

            for (int index = 0; index < minLength; index++)
            {
                if (!int.TryParse(numbers1[index], out valueA))
                {
                    valueA = 0;
                }
                if (!int.TryParse(numbers2[index], out valueB))
                {
                    valueB = 0;
                }
                if (valueA != valueB)
                {
                    return valueA - valueB;
                }
            }
            return numbers1.GetLength(0) - numbers2.GetLength(0);
        }

        /// <summary>
        /// Register the current com file
        /// 
        /// ret - true: register/unregister successful
        /// false: fail to register/unregister 
        /// </summary>
        private static bool InstallComFile(string filePath, bool registry, bool copyToSystem)
        {
            // An empty path gives false before anything is copied or run.
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            filePath.Trim();
            filePath.ToLower();

            // With copyToSystem, the file is first copied into the 32-bit system folder,
            // overwriting any file of that name, and that copy is registered instead.
            if (copyToSystem)
            {
                // The part after the last backslash becomes the file name in the system folder, so
                // D:\Dbg\bin\pdm.dll is copied as pdm.dll. A path ending in a backslash leaves an
                // empty name and gives false.
                string[] fileParts = filePath.Split('\\');
                int numParts = fileParts.GetLength(0);
                if (numParts <= 0)
                {
                    return false;
                }
                string fileName = fileParts[numParts - 1];
                if (string.IsNullOrEmpty(fileName))
                {
                    return false;
                }

                string systemPath = GetSystemDirectory();
                if (string.IsNullOrEmpty(systemPath))
                {
                    return false;
                }
                systemPath += "\\" + fileName;

                // File.Copy is not caught here, so a locked or missing source throws to the
                // caller; InstallDebugDependencies catches it.
                File.Copy(filePath, systemPath, true);
                filePath = systemPath;
            }

            string args = "";
            string file = "";
            // Files ending in .exe register themselves with /regserver or /unregserver. Any other
            // file goes through regsvr32 with the quoted path and /s, plus /u to unregister.
            bool isExecutable = filePath.EndsWith(".exe");
            if (isExecutable)
            {
                file = filePath;
                args = registry ? " /regserver" : " /unregserver";
            }
            else
            {
                file = "regsvr32.exe";
                args = "\"" + filePath + "\"";
                args += registry ? " /s" : " /s /u";
            }

            Process process = null;
            // A true result means the registration process was started and has ended; its exit
            // code is not read.
            process = Process.Start(file, args);
            process.WaitForExit();

            return true;
        }

        /// <summary>
        /// Registers all relevant dependencies for the debug process
        /// </summary>
        public static bool InstallDebugDependencies(string target, string path)
        {
            // ret stays true unless a registration or a version read fails. Any exception inside
            // the try ends the method with false instead.
            bool ret = true;
            try
            {
                Dictionary<string, string> files = new Dictionary<string, string>();

                // Both folders use a bin subfolder: with path C:\Studio and target D:\Dbg,
                // C:\Studio\bin\pdm.dll is copied to D:\Dbg\bin\pdm.dll. The folder is created
                // when missing so File.Copy has a destination, and the copies overwrite older
                // files.
                string destPath = target + "\\bin";
                if (!Directory.Exists(destPath))
                {
                    Directory.CreateDirectory(destPath);
                }

                string pdmFileName = "bin\\pdm.dll";
                string mdmFileName = "bin\\mdm.exe";
                string msdbgFileName = "bin\\msdbg2.dll";
                string pdmFile = Path.Combine(path, pdmFileName);
                string pdmFileDest = Path.Combine(target, pdmFileName);
                File.Copy(pdmFile, pdmFileDest, true);
                string mdmFile = Path.Combine(path, mdmFileName);
                string mdmFileDest = Path.Combine(target, mdmFileName);
                File.Copy(mdmFile, mdmFileDest, true);
                string msdbgFile = Path.Combine(path, msdbgFileName);
                string msdbgFileDest = Path.Combine(target, msdbgFileName);
                File.Copy(msdbgFile, msdbgFileDest, true);

                // Each copied file maps to the HKLM key whose default value names the currently
                // registered server file, so that file's version can be compared with the new
                // copy.
                files[target + "\\bin\\pdm.dll"] =
                    "SOFTWARE\\Classes\\CLSID\\{78A51822-51F4-11D0-8F20-00805F2CD064}\\InprocServer32";
                files[target + "\\bin\\mdm.exe"] =
                    "SOFTWARE\\Classes\\CLSID\\{0C0A3666-30C9-11D0-8F20-00805F2CD064}\\LocalServer32";
                // The class ID of msdbg2.dll is not fixed here; it is read from the default value
                // of the interface's ProxyStubClsid32 key. If that key or value is missing, the
                // mapping is "", which forces registration below.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(
                    "SOFTWARE\\Classes\\Interface\\{51973C2A-CB0C-11D0-B5C9-00A0244A0E7A}\\ProxyStubClsid32"))
                {
                    string guid = null;
                    if (key != null)
                    {
                        object value = key.GetValue("");
                        if (value != null)
                        {
                            guid = value.ToString();
                        }
                    }
                    files[target + "\\bin\\msdbg2.dll"] = string.IsNullOrEmpty(guid) ? "" :
                        "SOFTWARE\\Classes\\CLSID\\" + guid + "\\InprocServer32";
                }

                string newFileVersion = "";
                string oldFileVersion = "";
                foreach (KeyValuePair<string, string> file in files)
                {
                    // No key, or no readable registered file, means nothing usable is registered,
                    // so the new file is registered at once and copied to the system folder.
                    if (string.IsNullOrEmpty(file.Value)
                        || !GetFileVersionFromRegistry(out oldFileVersion, file.Value))
                    {
                        if (!InstallComFile(file.Key, true, true))
                        {
                            ret = false;
                        }
                        continue;
                    }
                    // When the new copy's version cannot be read, the file is reported and
                    // skipped, and the method returns false.
                    if (!GetFileVersion(out newFileVersion, file.Key))
                    {
                        System.Windows.Forms.MessageBox.Show("Error in CompleteInstall.exe (InstallDebugDependencies): \n" + 
                            " Could not get the file version for the following file:\n" + file.Key);
                        ret = false;
                        continue;
                    }
                    if (CompareFileVersion(newFileVersion, oldFileVersion) > 0)
                    {
                        if (!InstallComFile(file.Key, true, true))
                        {
                            ret = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a failed copy, stops the remaining files and returns
                // false after logging.
                Exception ex = new Exception("Failed to install debug dependencies: "+e.Message);
                ExceptionControl ec = new ExceptionControl(ex, "InstallDebugDependencies");
                ec.WriteLog();
                MessageBox.Show("Error in CompleteInstall.exe (InstallDebugDependencies): \n" + ex.Message);
                return false;
            }
            // The summary message is shown once when one or more files failed, in addition to any
            // per-file message.
            if (ret == false)
            {
                System.Windows.Forms.MessageBox.Show("Error in CompleteInstall.exe:\n" +
                    "Fail to install debug dependencies!");
            }
            return ret;
        }
        public static bool UninstallDebugDependencies(string path)
        {
            return true;
        }

        /// <summary>
        /// Remove the specified string from the passed string list
        /// 
        /// ret - list: the current list
        /// 
        /// params - string list: The current list
        /// string item: The item to be removed
        /// char separator: the seperator of the list
        /// 
        /// </summary>
        private static string RemoveItemFromStringList(string list, string item, char separator)
        {
            // The list is split on separator, and every part that is not exactly equal to item is
            // kept; the kept parts are joined with ';'. For example, "C:\A;C:\B;C:\A" with "C:\A"
            // removed builds ";C:\B" and returns "C:\B", so every duplicate goes. An empty list
            // gives "".
            string[] list_parts = list.Split(separator);
            string new_list = "";
            foreach (string item_part in list_parts)
            {
                if (item != item_part)
                {
                    new_list += ";" + item_part;
                }
            }
            // Drops the leading ';' that was added before the first kept part.
            if (new_list != "" && new_list[0] == ';')
            {
                new_list = new_list.Remove(0, 1);
            }
            return new_list;
        }
        /// <summary>
        /// Add an item to the string list
        /// 
        /// ret - list: The current list
        /// 
        /// params - string list: The current list
        /// string item: the item to be added
        /// char separator: the seperator of the list
        /// 
        /// </summary>
        private static string AddItemToStringList(string list, string item, char separator)
        {
            // No duplicate check is made here; callers decide. For example, "" plus "ACME" gives
            // "ACME", and "ACME" plus "BETA" gives "ACME;BETA".
            string new_list = list;
            if (list != "")
            {
                new_list += separator;
            }
            new_list += item;
            return new_list;
        }
        /// <summary>
        /// Increment the registry
        /// 
        /// ret - bool: True: registration successful
        /// False: Registration failed
        /// 
        /// params - string company_id:
        /// string install_dir: The Bin folder containing the install_dir
        /// 
        /// </summary>
        private static bool IncrementOEMRegistry(string company_id, string install_dir)
        {
            // Both values are required, and an empty one stops the method before the registry is
            // touched.
            if (install_dir == "" || company_id == "")
            {
                string error_message = "Could not remove common registry (Company ID: " + 
                    company_id + "). Invalid Parameters.";
                MessageBox.Show(error_message);
                return false;
            }
            // The key HKLM\SOFTWARE\Studio\InstalledOEMs holds OEMs, a ';' list of company IDs,
            // and one <company>_Directories list per company with the directories installed for
            // it. Writing under HKLM needs administrator rights, and a refusal ends in the catch.
            string key_name = "SOFTWARE\\Studio\\InstalledOEMs";
            string oems_key_name = "OEMs";
            string directories_key_name = company_id + "_Directories";
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(key_name, true);
                if (key == null)
                {
                    key = Registry.LocalMachine.CreateSubKey(key_name);
                }
                string directories = "";
                object key_value = key.GetValue(directories_key_name);
                if (key_value != null)
                {
                    directories = (string)key_value;
                }
                // An empty directory list means this is the company's first install, so its ID is
                // added to OEMs. For example, OEMs "ACME" with a first install for BETA becomes
                // "ACME;BETA".
                if (directories == "")
                {
                    string oems = "";
                    key_value = key.GetValue(oems_key_name);
                    if (key_value != null)
                    {
                        oems = (string)key_value;
                    }
                    oems = AddItemToStringList(oems, company_id, ';');
                    key.SetValue(oems_key_name, oems);
                }
                // The directory is appended only if it is not already found, so repeating an
                // install keeps one entry. The test is a substring search over the whole list. For
                // example, "C:\A" plus "C:\B" gives "C:\A;C:\B".
                if (directories.IndexOf(install_dir) < 0)
                {
                    directories = AddItemToStringList(directories, install_dir, ';');
                    key.SetValue(directories_key_name, directories);
                }
                key.Close();
            }
            catch (Exception e)
            {
                string error_message = "Could not add common registry (Company ID: " + 
                    company_id + ").";
                Exception ex = new Exception(error_message, e);
                ExceptionControl exControl = new ExceptionControl(ex, "CompleteInstall");
                exControl.WriteLog();
                MessageBox.Show(error_message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decrement the current Registry
        /// 
        /// ret - bool: True: registration successful
        /// False: Registration failed
        /// 
        /// params - string company_id:
        /// string install_dir: The Bin folder containing the install_dir
        /// 
        /// </summary>
        private static bool DecrementOEMRegistry(string company_id, string install_dir)
        {
            if (install_dir == "" || company_id == "")
            {
                string error_message = "Could not remove common registry (Company ID: " +
                    company_id + "). Invalid Parameters.";
                MessageBox.Show(error_message);
                return false;
            }

            string key_name = "SOFTWARE\\Studio\\InstalledOEMs";
            string oems_key_name = "OEMs";
            string directories_key_name = company_id + "_Directories";
            try
            {
                // A missing key or value is reported and gives false with no change made.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(key_name, true);
                if (key == null)
                {
                    string error_message = "Could not remove common registry (Company ID: " +
                        company_id + ") key does not exist.";
                    MessageBox.Show(error_message);
                    return false;
                }
                object key_value = key.GetValue(directories_key_name);
                if (key_value == null)
                {
                    string error_message = "Could not remove common registry (Company ID: " +
                        company_id + ") directories does not exist.";
                    MessageBox.Show(error_message);
                    key.Close();
                    return false;
                }
                string directories = (string)key_value;
                // Every exact match of install_dir is removed, so it must be written as it was
                // when added. For example, "C:\A;C:\B" less "C:\B" leaves "C:\A".
                directories = RemoveItemFromStringList(directories, install_dir, ';');
                // When the last directory is gone, the company is removed from OEMs as well; this
                // reverses the first-install step in IncrementOEMRegistry.
                if (directories == "")
                {
                    key_value = key.GetValue(oems_key_name);
                    if (key_value == null)
                    {
                        string error_message = "Could not remove common registry (Company ID: " +
                            company_id + ") OEMs does not exist.";
                        MessageBox.Show(error_message);
                        key.Close();
                        return false;
                    }
                    string oems = (string)key_value;
                    oems = RemoveItemFromStringList(oems, company_id, ';');
                    key.SetValue(oems_key_name, oems);
                }
                // The directory list is written back even when empty, so the value stays as ""
                // instead of being deleted. A later IncrementOEMRegistry reads that "" as a first
                // install.
                key.SetValue(directories_key_name, directories);
                key.Close();
            }
            catch (Exception e)
            {
                string error_message = "Could not remove common registry (Company ID: " +
                    company_id + ").";
                Exception ex = new Exception(error_message, e);
                ExceptionControl exControl = new ExceptionControl(ex, "CompleteInstall");
                exControl.WriteLog();
                MessageBox.Show(error_message);
                return false;
            }
            return true;
        }

        #endregion
    }
}
