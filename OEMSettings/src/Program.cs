using SetupTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace OEMSettings
{
    /// <summary>
    /// Entry point of the post-install helper: parses /installpath, /oempath and /language, then
    /// pushes the OEMSettings.ini values into program settings, CEView and IoTView files in that
    /// order.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            string installPath = null;
            string oemPath = null;
            string path = null;
            string option = null;
            string val = null;
            string language = null;
            string[] subLine;
            string[] parameters;
            Boolean valuePending = false;
            List<string> arguments = new List<string>();

            //Separates the command line arguments by space
            foreach (string argument in args)
            {
                //If the line includes a quotation mark then the line is separated by quotation mark
                if (argument.Contains("\""))
                {
                    // Splitting on the quote character drops the quotes and leaves "/oempath=" and
                    // the quoted path as separate pieces, which the pending-value logic below
                    // joins again.
                    parameters = argument.Split('"');
                    foreach (string parameter in parameters)
                    {
                        // Empty and single-space pieces come from text next to the quotes and
                        // would otherwise be taken as a value.
                        if (!parameter.Equals("") && !parameter.Equals(" "))
                        {
                            arguments.Add(parameter);
                        }
                    }
                }
                else
                {
                    arguments.Add(argument);
                }
            }

            //At this point arguments should contain all the arguments before and after the "/argument="
            //Example:  arguments = ["/argument", "value", "today", "/secondargument" "havefun"]
            foreach (string argument in arguments)
            {
                //If the value is not pending the line is split into option and value,
                //otherwise the line is used as the value
                if (!valuePending)
                {
                    // A limit of 2 keeps any '=' inside the value, so "/oempath=C:\a=b" gives
                    // option "/oempath" and value "C:\a=b".
                    subLine = argument.Split(new char[] { '=' }, 2);
                    // Options are lowercased so "/InstallPath" matches the switch cases; the value
                    // keeps its case.
                    option = subLine[0].ToLower();
                    if (subLine.Length == 2)
                    {
                        if (!subLine[1].Equals(""))
                        {
                            val = subLine[1];
                        }
                        else
                        {
                            //The value comes in the next argument
                            valuePending = true;
                        }
                    }
                    else
                    {
                        //The value comes in the next argument
                        valuePending = true;
                    }
                }
                else
                {
                    // A leading '=' is stripped so "/oempath" followed by "=C:\OEM" still yields
                    // the path.
                    path = argument.TrimStart('=');
                    //Check if the path is a "/" which is used as delimeter for many cases
                    if (!path.Equals("") && !path.StartsWith("/"))
                    {
                        // A piece starting with "/" is never taken as the pending value, so the
                        // pending option keeps waiting and the next option is dropped.
                        val = path;
                        valuePending = false;
                    }
                }

                //If the line is not empty and is properly terminated
                //The it will do the delimiter action
                if (option != null && val != null)
                {
                    option = option.TrimStart(' ');
                    option = option.TrimEnd(' ');
                    val = val.TrimStart(' ');
                    val = val.TrimEnd(' ');

                    // Only a value ending in a quote is cleaned, and then every quote in it is
                    // removed.
                    if (val.EndsWith("\""))
                    {
                        val = val.Replace("\"", "");
                    }

                    // Every option except /language must name an existing directory; the first bad
                    // one is logged and shown, and the program exits without changing any file.
                    if (!Directory.Exists(val) && !option.Equals("/language"))
                    {
                        Exception ex = new Exception("The directory " + val + " is invalid");
                        ExceptionControl ec = new ExceptionControl(ex, "OEMSettings");
                        ec.WriteLog();
                        MessageBox.Show("Error in OEMSettings.exe: " + "The directory " + val + " is invalid");
                        return;
                    }

                    //Evaluate if the command line arguments are valid
                    switch (option)
                    {
                        case "/installpath":
                            installPath = val;
                            break;
                        case "/oempath":
                            oemPath = val;
                            break;
                        case "/language":
                            language = val;
                            break;
                        default:
                            // An unknown option also stops the whole run, even when earlier
                            // options were valid.
                            Exception ex = new Exception("The option " + option + " is invalid");
                            ExceptionControl ec = new ExceptionControl(ex, "OEMSettings");
                            ec.WriteLog();
                            MessageBox.Show("Error in OEMSettings.exe: " + "The option " + option + " is invalid");
                            return;
                    }

                    //Reset parameters for the next argument
                    option = null;
                    // Both are cleared so a value is never paired with the next option.
                    val = null;
                }
            }

            //Check if the installPath was specified
            if (installPath == null)
            {
                //Go one level further to make sure that the program is not being run on CodeSys folder
                string currentPath = Directory.GetCurrentDirectory();
                // Without /installpath the parent of the working directory is used, so running
                // from C:\App\Bin gives C:\App.
                installPath = Directory.GetParent(currentPath).FullName;
            }

            //Check if the oemPath was specified, if not use the default location
            if (oemPath == null)
            {
                // The default OEM folder comes from the resource string, relative to the install
                // path.
                oemPath = Path.Combine(installPath, Resource.OEMPath);
            }

            //Specify the location of the OEMSettings.ini file
            string fromPath = Path.Combine(oemPath, "OEMSettings.ini");

            //call setProgramSettings function
            UpdateProgSettings.setProgramSettings(installPath, fromPath, language);
            // CEView and IoTView are updated after the program settings and take no language.
            UpdateCEView.setCEView(installPath, fromPath);
            UpdateIoTView.setIoTView(installPath, fromPath);
        }
    }
}
