// Stand-in for the Windows programs that 072 CompleteInstall starts (installers, regsvr32.exe, the product's COM servers).
using System;
using System.IO;
using System.Reflection;

namespace InstallerProgram
{
    /// <summary>
    /// Copied under the name of each program it stands in for. Every start appends one line to the file named by
    /// the STANDIN_CALLS environment variable (calls.txt in the working directory when unset): the path it was
    /// started from, then its arguments, quoted where they hold a space.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            string log = Environment.GetEnvironmentVariable("STANDIN_CALLS");
            if (string.IsNullOrEmpty(log))
            {
                log = "calls.txt";
            }
            string line = Assembly.GetEntryAssembly().Location;
            foreach (string arg in args)
            {
                line += " " + (arg.Contains(" ") ? "\"" + arg + "\"" : arg);
            }
            File.AppendAllText(log, line + Environment.NewLine);
        }
    }
}
