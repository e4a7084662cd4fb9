/*
 * Parses the command line passed by the installer and runs one install or uninstall action on the
 * product folder. Arguments are first split at quote marks. Each item is then read as a dash
 * option, which sets a key in the options dictionary, or as a slash parameter, which carries a
 * value after '='. An unknown item or a /installpath folder that does not exist is logged and
 * shown, and it ends the program before any action runs. Values from /parameterspdf,
 * /parametersdebug and /companyid are then copied into the matching option keys, and the
 * dictionary goes to InstallCmds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SetupTools;

namespace CompleteInstall
{
    /// <summary>
    /// Main sets this while reading each item; only path triggers the extra directory check after
    /// the switch.
    /// </summary>
    enum ParameterType
    {
        unknown = 0,
        option = 1, // ex. -e, -p, -s
        parameter = 2, // ex. /installpath -parameter1="yes" -parameter2="no"
        path = 3 //ex. c:\Program Files\Setup_Files
    }
    class Program
    {
        /// <summary>
        /// Main entry into the program
        /// Gets parameters from msi
        /// Makes calls to sub functions
        /// based on parameters
        /// 
        /// ret - void
        /// 
        /// params - string[] args:
        /// The parameters defined in the msi installer
        /// 
        /// </summary>
        static void Main(string[] args)
        {
            string path = null;
            string parameter = null;
            string value = null;
            bool uninstall = false;
            Dictionary<string, string> options = new Dictionary<string, string>();
            string pdf_parameters = null;
            string debug_parameters = null;
            string company_id = null;

            List<string> params_list = new List<string>();
            foreach (string param in args)
            {
                // An item holding quotes is cut at every quote, and each piece other than "" or a
                // single space becomes its own item. For example, -e"-p" gives -e and -p.
                if (param.Contains("\""))
                {
                    foreach (string args_part in param.Split('"'))
                    {
                        if (!args_part.Equals("") && !args_part.Equals(" "))
                        {
                            params_list.Add(args_part);
                        }
                    }
                }
                else
                {
                    params_list.Add(param);
                }
            }

            foreach (string item in params_list)
            {
                string trimmedItem = item.Trim(' '); //remove start and end spaces
                parameter = null;
                value = null;
                ParameterType parameterType = ParameterType.unknown;
                // Dash options are lowercased whole, so -E and -e match the same case.
                if (trimmedItem.StartsWith("-"))
                {
                    parameterType = ParameterType.option;
                    parameter = trimmedItem.ToLower();
                }
                if (parameterType == ParameterType.unknown && trimmedItem.StartsWith("/"))
                {
                    parameterType = ParameterType.parameter;
                    // Slash items split at the first '=' only, so a value may itself contain '='.
                    // The name is lowercased only when a value is present: /INSTALLPATH=C:\x
                    // matches, but /UNINST alone does not.
                    string[] parts = trimmedItem.Split(new char[] { '=' }, 2);
                    if (parts.GetLength(0) > 1)
                    {
                        parameter = parts[0].ToLower();
                        value = parts[1];
                    }
                    else
                    {
                        parameter = parts[0];
                    }
                }

                // An item starting with neither sign leaves parameter null, which reaches default
                // like any unknown name and ends the program.
                switch (parameter)
                {
                    case "/installpath":
                        path = value;
                        parameterType = ParameterType.path;
                        break;
                    case "/uninst":
                        uninstall = true;
                        break;
                    case "/parameterspdf":
                        pdf_parameters = value;
                        break;
                    case "/parametersdebug":
                        debug_parameters = value;
                        break;
                    case "/companyid":
                        company_id = value;
                        break;
                    case "-e":
                        options["Eval"] = "";
                        break;
                    case "-p":
                        options["PDF"] = "";
                        break;
                    case "-f":
                        options["KBDBlock"] = "";
                        options["PDF"] = "";
                        options["HardKey"] = "";
                        break;
                    case "-k":
                        options["KBDBlock"] = "";
                        break;
                    case "-h":
                        options["HardKey"] = "";
                        break;
                    case "-d":
                        options["Debug"] = "";
                        break;
                    case "-r":
                        options["Registry"] = "";
                        break;
                    default:
                        Exception ex = new Exception(parameter + " is not a valid option");
                        ExceptionControl ec = new ExceptionControl(ex, "CompleteInstall");
                        ec.WriteLog();
                        MessageBox.Show("Error in CompleteInstall.exe: " + parameter + " is not a valid option");
                        return; //exit program
                }
                if (parameterType == ParameterType.path)
                {
                    // An /installpath without '=' gives a null value, which is treated as "" and
                    // is then rejected by Directory.Exists.
                    if (value == null)
                    {
                        value = "";
                    }

                    value = value.TrimStart(' ');
                    value = value.TrimEnd(' ');
                    // A value ending in a quote has all its quotes removed, so C:\Program
                    // Files\Studio" becomes C:\Program Files\Studio.
                    if (value.EndsWith("\""))
                    {
                        value = value.Replace("\"", "");
                    }
                    if (!Directory.Exists(value))
                    {
                        Exception ex = new Exception("The directory " + value + " is invalid");
                        ExceptionControl ec = new ExceptionControl(ex, "CompleteInstall");
                        ec.WriteLog();
                        MessageBox.Show("Error in CompleteInstall.exe: The directory " + value + " is invalid");
                        return; //exit program
                    }
                    path = value;
                }
            }
            //By now we're guarenteed to have a valid install path

            if (path == null)
            {
                //set the path to one above where the program was run if it is blank
                string currentPath = Directory.GetCurrentDirectory();
                // For example, when run from C:\Studio\Setup, the path becomes C:\Studio.
                path = Directory.GetParent(currentPath).FullName;
            }

            // The options hold "" until here. Each is replaced by its slash value, which stays
            // null when that parameter was not given.
            if (options.ContainsKey("PDF"))
            {
                options["PDF"] = pdf_parameters;
            }

            if (options.ContainsKey("Debug"))
            {
                options["Debug"] = debug_parameters;
            }

            if (options.ContainsKey("Registry"))
            {
                options["Registry"] = company_id;
            }

            if (uninstall)
            {
                InstallCmds.UninstallCommands(path, options);
            }
            else
            {
                InstallCmds.InstallCommands(path, options);
            }
        }
    }
}
