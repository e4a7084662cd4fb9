/*
 * Sets application-wide properties at startup: a default registration file path is stored first,
 * then each command-line argument may set a force-close flag or replace that path.
 */
using System.IO;
using System.Windows;

namespace ElleLix.Historian.CloudConfigurator
{
    using System;
    using System.Windows;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            InitializeDefaultFileOutput();
            // Arguments are read after the default is stored, so an -F value overwrites it; with
            // several -F arguments the last wins.
            if (e != null && e.Args != null && e.Args.Length > 0)
            {
                foreach (string command in e.Args)
                {
                    InitializeCommandProperties(command);
                }
            }
        }

        private static void InitializeCommandProperties(string command)
        {
            // Example: "-f=out.txt" splits into "-f" and "out.txt"; the switch is matched
            // case-insensitively, and text after a second '=' is dropped.
            string[] commandParts = command.Split('=');
            switch (commandParts[0].ToUpperInvariant())
            {
                case("-C"):
                    Current.Properties["ForceClose"] = true;
                    break;
                case("-F"):
                    // A bare "-F" leaves the current path unchanged.
                    if (commandParts.Length > 1)
                    {
                        Current.Properties["RegistrationFile"] = commandParts[1];
                    }
                    break;
            }
        }

        private static void InitializeDefaultFileOutput()
        {
            Current.Properties["RegistrationFile"] = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DataSourceReg.txt");
        }
    }
}
