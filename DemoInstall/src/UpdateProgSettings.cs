/*
 * Writes the demo location into a set of .ini files under a given folder: the main settings file,
 * an optional second file and any of nine language-specific files that exist. For each file the
 * Application section gets Directory set to the PCDemo subfolder of the demo path and
 * Configuration set to the first .app file found there. A failure on one file is logged through
 * ExceptionControl and shown in a message box, and processing continues with the remaining files.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DemoInstall
{
    class UpdateProgSettings
    {
        /// <summary>
        /// Set Demo Path and app file path keys in .ini files
        /// </summary>
        /// <param name="path">Folder path where .ini files are</param>
        /// <param name="dPath">Demo Path</param>
        public static void setProgramSettings(String path, string dPath)
        {
            // The main settings file is updated unconditionally, so if it is absent
            // updateProgramSettings reports it; the other files are skipped silently when missing.
            String iniPath = System.IO.Path.Combine(path, Resource.ProgSettingsINI);
            updateProgramSettings(iniPath, dPath);

            iniPath = System.IO.Path.Combine(path, Resource.ProgSettingsFI);
            if (System.IO.File.Exists(iniPath))
            {
                updateProgramSettings(iniPath, dPath);
            }

            List<String> lngPaths = new List<string>();

            lngPaths.Add(System.IO.Path.Combine(path, Resource.DePath));
            lngPaths.Add(System.IO.Path.Combine(path, Resource.FrPath));
            lngPaths.Add(System.IO.Path.Combine(path, Resource.JaPath));
            lngPaths.Add(System.IO.Path.Combine(path, Resource.PtPath));
            lngPaths.Add(System.IO.Path.Combine(path, Resource.EsPath));
            lngPaths.Add(System.IO.Path.Combine(path, Resource.RuPath));
            lngPaths.Add(System.IO.Path.Combine(path, Resource.CNPath));
            lngPaths.Add(System.IO.Path.Combine(path, Resource.TWPath));
            lngPaths.Add(System.IO.Path.Combine(path, Resource.PlPath));

            foreach (String iniWay in lngPaths)
            {
                if (System.IO.File.Exists(iniWay))
                {
                    updateProgramSettings(iniWay, dPath);
                }
            }
        }

        /// <summary>
        /// Both keys are written to the Application section of toPath; errors are reported here and
        /// never propagated to the caller.
        /// </summary>
        private static void updateProgramSettings(String toPath, string dPath)
        {
            if (System.IO.File.Exists(toPath))
            {
                try
                {
                    // Directory is written before the .app search, so it stays updated even when
                    // no .app file is found and Configuration is left unchanged.
                    String correctPath = System.IO.Path.Combine(dPath, "PCDemo");
                    SetupTools.CoreFunctions.IniWriteValue("Application", "Directory", correctPath, toPath);

                    // A missing PCDemo folder also throws here and is handled by the catch below.
                    String[] filePaths = System.IO.Directory.GetFiles(correctPath, "*.app");
                    if (filePaths.Length == 0)
                    {
                        throw new Exception("Error to install demo, app file not found");
                    }
                    // GetFiles returns paths that already include correctPath, so for an absolute
                    // demo path Combine yields filePaths[0] unchanged. When there are several .app
                    // files, the first one returned is used.
                    correctPath = System.IO.Path.Combine(correctPath, filePaths[0]);

                    SetupTools.CoreFunctions.IniWriteValue("Application", "Configuration", correctPath, toPath);
                }
                catch
                {
                    // Any exception from writing or searching is replaced by a generic message
                    // naming the file.
                    Exception ex = new Exception("Could not update " + toPath);
                    SetupTools.ExceptionControl exCtrl = new SetupTools.ExceptionControl(ex, mCallFrom: "DemoInstall");
                    exCtrl.WriteLog();
                    MessageBox.Show("Error in DemoInstall.exe: Could not update " + toPath);
                }
            }
            else
            {
                Exception ex = new Exception("Could not update " + toPath);
                SetupTools.ExceptionControl exCtrl = new SetupTools.ExceptionControl(ex, mCallFrom: "DemoInstall");
                exCtrl.WriteLog();
                // The log says "update" while the message box says "find" for the same missing
                // file.
                MessageBox.Show("Error in DemoInstall.exe: Could not find " + toPath);
            }
        }
    }
}
