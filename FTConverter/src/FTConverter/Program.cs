/*
 * Reads command-line switches into the static settings on FtGlobal, converts each .par file in the
 * application's PAR folder into a .mne file, then runs Converter.Parse and Converter.Generate. The
 * arguments are scanned twice. The first pass finds only the output folder, because the log path
 * and the .mne folder are built from it. The second pass handles every other switch in the order
 * given. A tag, alarm or image path that does not exist is logged and blanked rather than stopping
 * the run.
 */
using System;
using System.IO;
using System.Linq;
using FTConverter.ObjectsScreen;

namespace FTConverter
{
    class Program
    {
        static void Main(string[] args)
        {
            // Only the first -out: switch is used, because of the break. If no -out: is given,
            // pathOutXMLs keeps whatever value FtGlobal started with.
            for (int i = 0; i < args.Count(); i++)
            {
                if (args[i] != null && args[i].StartsWith("-out:"))
                {
                    // The trailing backslash lets later paths be built by plain concatenation. For
                    // example, "-out:C:\Proj\Out" gives "C:\Proj\Out\" and a log at
                    // "C:\Proj\Out\LogImportFile.txt".
                    FtGlobal.pathOutXMLs = args[i].Replace("-out:", "") + "\\";

                    //Once path out screen is identified in args, job should be finalized.
                    break;
                }
            }

            FtGlobal.logFileCreated = false;

            if (!Directory.Exists(FtGlobal.pathOutXMLs))
            {
                Directory.CreateDirectory(FtGlobal.pathOutXMLs);
            }

            //Deleting old file, create new instance.
            FtGlobal.pathLogFile = FtGlobal.pathOutXMLs + "LogImportFile.txt";
            if (File.Exists(FtGlobal.pathLogFile))
            {
                File.Delete(FtGlobal.pathLogFile);
            }

            // A later -prefix: overrides an earlier one. "-prefix:" with nothing after it leaves
            // prefix null, not empty.
            FtGlobal.prefix = null;
            // Each switch is matched with StartsWith, and its value is the argument with the
            // switch text removed. -out: arguments match no branch here and are skipped.
            for (int i = 0; i < args.Count(); i++)
            {
                if (args[i] != null && args[i].StartsWith("-prefix:"))
                {
                    FtGlobal.prefix = (args[i].Replace("-prefix:", ""));

                    if (FtGlobal.prefix == string.Empty)
                    {
                        FtGlobal.prefix = null;
                    }
                }
                else if (args[i] != null && args[i].StartsWith("-tag:"))
                {
                    FtGlobal.pathTagXML = args[i].Replace("-tag:", "");

                    // An empty value is treated as no tag file and is not logged. A non-empty path
                    // that does not exist is logged, then blanked so the later empty/null check
                    // treats it as absent.
                    if ((!File.Exists(FtGlobal.pathTagXML)) && (FtGlobal.pathTagXML != String.Empty))
                    {
                        FtGlobal.Log(FtGlobal.pathTagXML, "Checking paths", "Tag file - Path is not valid", "");
                        FtGlobal.pathTagXML = "";
                    }
                }
                else if (args[i] != null && args[i].StartsWith("-screen:"))
                {
                    String path = args[i].Replace("-screen:", "");
                    // -screen: may be repeated. Each occurrence appends one path, with no
                    // existence check.
                    FtGlobal.pathScreenXML.Add(path);

                    if (FtGlobal.pathScreenXML.Count <= 0)
                    {
                        FtGlobal.Log(FtGlobal.pathTagXML, "Checking paths", "Screen file - Invalid screen", "");
                    }
                }
                else if (args[i] != null && args[i].StartsWith("-images:"))
                {
                    FtGlobal.pathImages = (args[i].Replace("-images:", ""));

                    // Same rule as the tag file, but checked as a directory.
                    if ((!Directory.Exists(FtGlobal.pathImages)) && (FtGlobal.pathImages != String.Empty))
                    {
                        FtGlobal.Log(FtGlobal.pathImages, "Checking paths", "Path images folder - Path is not valid", "");
                        FtGlobal.pathImages = "";
                    }
                }
                else if (args[i] != null && args[i].StartsWith("-alarm:"))
                {
                    FtGlobal.pathAlarmXML = args[i].Replace("-alarm:", "");

                    if ((!File.Exists(FtGlobal.pathAlarmXML)) && (FtGlobal.pathAlarmXML != String.Empty))
                    {
                        FtGlobal.Log(FtGlobal.pathAlarmXML, "Checking paths", "Alarm file - Path is not valid", "");
                        FtGlobal.pathAlarmXML = "";
                    }
                }
                else if (args[i] != null && args[i].StartsWith("-pathFtApp:"))
                {
                    // One converter instance turns every parameter value read from this folder's
                    // .par files into output text. Conversion runs only if the PAR subfolder
                    // exists and holds at least one .par file.
                    GenerateScreenObjects generateScreenObjects = new GenerateScreenObjects();
                    FtGlobal.pathFtApp = args[i].Replace("-pathFtApp:", "");

                    if (FtGlobal.pathFtApp.Equals("") == false && Directory.Exists(FtGlobal.pathFtApp + "\\" + "PAR") && Directory.GetFiles(FtGlobal.pathFtApp + "\\" + "PAR", "*.par").Length > 0)
                    {
                        string[] files = Directory.GetFiles(FtGlobal.pathFtApp + "\\" + "PAR", "*.par");
                        string[] arrParts = null;

                        for (int count = 0; count < files.Length; count++)
                        {
                            FtGlobal.currentFileGenerating = files[count];

                            // Each .par file maps to a .mne file with the same base name in a Web
                            // folder beside the output folder. For example, output "C:\Proj\Out\"
                            // and "Main.par" give "C:\Proj\Out\..\Web\Main.mne". An existing file
                            // is deleted first.
                            String fileOut = FtGlobal.pathOutXMLs + "..\\Web\\" + Path.GetFileNameWithoutExtension(files[count]) + ".mne";
                            if (!Directory.Exists(FtGlobal.pathOutXMLs + "..\\Web\\"))
                            {
                                Directory.CreateDirectory(FtGlobal.pathOutXMLs + "..\\Web\\");
                            }
                            if (File.Exists(fileOut))
                            {
                                File.Delete(fileOut);
                            }

                            StreamWriter linesBuilder = File.CreateText(fileOut);
                            using (StreamReader filesReader = new StreamReader(files[count]))
                            {
                                string rline;

                                while ((rline = filesReader.ReadLine()) != null)
                                {
                                    // Nulls are stripped before the "#" test, so a line whose "#"
                                    // is preceded by nulls is still kept.
                                    rline = rline.Replace("\0", ""); //it was breaking process

                                    // Only lines starting with "#" reach the .mne file. All
                                    // spaces, including those inside the value, are removed before
                                    // splitting on "=".
                                    if (rline.StartsWith("#") && !rline.Equals(""))
                                    {
                                        rline = rline.Replace(" ", "");

                                        arrParts = rline.Split('=');

                                        ScreenFT.Parameters parameter = new ScreenFT.Parameters();
                                        parameter.fileName = Path.GetFileName(files[count]);
                                        // Example: "#1 = Tank Level" becomes "#1=TankLevel",
                                        // giving number "#1" and value "TankLevel".
                                        parameter.number = arrParts[0];
                                        parameter.value = arrParts[1];

                                        // Every parameter read is also kept in the shared FtGlobal
                                        // list, tagged with its source file name.
                                        FtGlobal.parametersFT.Add(parameter);

                                        FtGlobal.currentObjectGenerating = parameter.value;

                                        // Example: number "#1" yields a line that starts "#_1:"
                                        // and is followed by the converted value.
                                        // ConvertExpression is called with both flags false.
                                        rline = "#" + parameter.number.Replace("#", "_") + ":" + generateScreenObjects.ConvertExpression(parameter.value, false, false);

                                        linesBuilder.WriteLine(rline);
                                    }
                                }

                                linesBuilder.Close();
                            }
                        }
                    }
                }
            }

            // An invalid tag path was blanked above, so it also counts as missing here.
            if (FtGlobal.pathTagXML == string.Empty || FtGlobal.pathTagXML == null)
            {
                if (FtGlobal.pathScreenXML.Count > 0)
                {
                    FtGlobal.Log("Warning: You are importing screens without informing the\u00A0tag\u00A0database. If you inform also the\u00A0tag\u00A0database, you\u00A0will guarantee a more reliable result.");
                    FtGlobal.importingScreenWithoutTagFile = true;
                }
            }

            // Conversion starts only after every switch has been applied to FtGlobal, calling
            // Parse and then Generate.
            Converter importer = new Converter();
            importer.Parse();
            importer.Generate();

            // The exit code is 0 even when path errors were logged.
            Environment.Exit(0);
        }
    }
}
