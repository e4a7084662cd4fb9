/*
 * Reads command-line options naming a demo folder and an optional install folder, checks that each
 * given folder exists, and passes both to UpdateProgSettings.setProgramSettings. Arguments are
 * first normalized into tokens, then scanned as option/value pairs, so an option may carry its
 * value after '=' or in the next token. Each failure is logged through ExceptionControl and shown
 * in a message box, and the program then returns without updating any settings.
 */
using SetupTools;
using System;
using System.Windows.Forms;

namespace DemoInstall
{
    class Program
    {
        /// <summary>
        /// Update program settings with Demo Install Path
        /// </summary>
        /// <param name="args">
        /// /installpath= path to the folder where the program and help files are. Optional parameter
        /// /demopath= path to the folder where Demo Files are installed. Mandatory parameter
        /// </param>
        static void Main(string[] args)
        {
            string installPath = null;
            string demoPath = null;
            // param and value hold the pending option pair; it is applied only when both are
            // non-null, and both are reset to null afterwards.
            string param = null;
            string value = null;
            string[] words;
            char quote = '"';
            // True while an option has been read whose value is expected in the following token.
            bool optionFound = false;

            System.Collections.Generic.List<string> auxArgs = new System.Collections.Generic.List<string>();

            foreach (string s in args)
            {
                // A token with quotes is split on the quote character, so /demopath="C:\My Demo"
                // becomes the tokens /demopath= and C:\My Demo; empty pieces and single spaces are
                // dropped.
                if (s.Contains("\""))
                {
                    words = s.Split(quote);
                    foreach (string aux in words)
                    {
                        if (!aux.Equals("") && !aux.Equals(" "))
                        {
                            auxArgs.Add(aux);
                        }
                    }
                }
                else
                {
                    auxArgs.Add(s);
                }

            }

            foreach (string s in auxArgs)
            {
                if (!optionFound)
                {
                    // Splitting at the first '=' only keeps a value containing '=' whole, and
                    // lower-casing makes /DemoPath and /demopath the same option.
                    words = s.Split(new char[] { '=' }, 2);
                    param = words[0].ToLower();
                    if (words.Length == 2)
                    {
                        if (!words[1].Equals(""))
                        {
                            value = words[1];
                        }
                        else
                        {
                            // An option ending in '=' with nothing after it takes its value from
                            // the next token.
                            optionFound = true;
                        }
                    }
                    else
                    {
                        // A token without '=' is also treated as an option whose value follows,
                        // e.g. /demopath then C:\Demo.
                        optionFound = true;
                    }
                }
                else
                {
                    // This token is the awaited value; a leading '=' is removed, so /demopath
                    // followed by =C:\Demo also works. A token starting with / is not taken as the
                    // value, and optionFound stays set.
                    string aux = s.TrimStart('=');
                    if (!aux.Equals("") && !aux.StartsWith("/"))
                    {
                        value = aux;
                        optionFound = false;
                    }
                }

                if (param != null && value != null)
                {
                    param = param.TrimStart(' ');
                    param = param.TrimEnd(' ');

                    value = value.TrimStart(' ');
                    value = value.TrimEnd(' ');

                    // Quotes are stripped only when the value ends with one; every quote character
                    // in it is then removed.
                    if (value.EndsWith("\""))
                    {
                        value = value.Replace("\"", "");
                    }
                    // The folder is checked before the option name, so an unknown option with a
                    // missing folder reports the folder error.
                    if (!System.IO.Directory.Exists(value))
                    {
                        Exception ex = new Exception("The directory " + value + " is invalid");
                        ExceptionControl exCtrl = new ExceptionControl(ex, mCallFrom: "DemoInstall");
                        exCtrl.WriteLog();
                        MessageBox.Show("Error in DemoInstall.exe: The directory " + value + " is invalid");
                        return;
                    }
                    switch (param)
                    {
                        case "/installpath":
                            installPath = value;
                            break;
                        case "/demopath":
                            demoPath = value;
                            break;
                        // An unknown option ends the run even if valid options were already read.
                        default:
                            {
                                Exception ex = new Exception("The option " + param + " is invalid");
                                ExceptionControl exCtrl = new ExceptionControl(ex, mCallFrom: "DemoInstall");
                                exCtrl.WriteLog();
                                MessageBox.Show("Error in DemoInstall.exe: The option " + param + " is invalid");
                            }
                            return;
                    }
                    // Clearing the pair lets the next token start a new option.
                    param = null;
                    value = null;
                }
            }

            if (demoPath == null)
            {
                Exception ex = new Exception("Demo Path must be specified");
                ExceptionControl exCtrl = new ExceptionControl(ex, mCallFrom: "DemoInstall");
                exCtrl.WriteLog();
                MessageBox.Show("Error in DemoInstall.exe: Demo Path must be specified");
            }
            else
            {
                // Without /installpath the parent of the working directory is used, e.g.
                // C:\App\bin gives C:\App.
                if (installPath == null)
                {
                    String localPath = System.IO.Directory.GetCurrentDirectory();
                    installPath = System.IO.Directory.GetParent(localPath).FullName;
                }
                UpdateProgSettings.setProgramSettings(installPath, demoPath);
            }
        }
    }
}
