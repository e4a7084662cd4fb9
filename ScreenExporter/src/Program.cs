/*
 * Command-line tool that exports either a symbol display or a screen through
 * MAExporter.MobileAccessExporter, driven by arguments of the form "name#value". Main parses the
 * arguments, points environment variables and a quoted-path config string at the application's web
 * folder, calls MAApp.Initialize, then runs the export. A symbol name takes precedence over a
 * screen name when both are given. The exit code stays 0 on success, -1 when Export returns false,
 * -2 when a reported output file is missing, and -3 when any exception is caught.
 */
using ElleLix.Visualization.Graphics.MACommon;
using System;
using System.IO;
using System.Reflection;

namespace ElleLix.Visualization.Graphics.IGConverter
{
   class Program
   {
      /// <summary>
      /// Gets the value of a passed parameter
      /// </summary>
      /// <param name="s">String with the passed parameter name and value</param>
      static private string getParameter(string s)
      {
         // Only the first '#' splits, so "app-path#c:\a#b" yields "c:\a#b"; with no '#', IndexOf
         // gives -1 and Substring(0) returns the whole argument.
         int i = s.IndexOf('#');
         return s.Substring(i + 1);
      }

      /// <summary>
      /// Main function. Reads parameters and calls the exporter
      /// </summary>
      /// <param name="args">Command line arguments</param>
      static void Main(string[] args) 
      {
         string sca_filename, sca_filepath, symbol_filename, symbol_filepath;
         string appPath = null;
         string screenName = null;
         string symbolDispName = null;

         try
         {
            for (int i = 0; i < args.Length; i++)
            {
               // A match requires the argument to start with the prefix; a repeated option
               // overwrites the earlier value, and unrecognized arguments are silently ignored.
               if (args[i].IndexOf("app-path#") == 0)
               {
                  appPath = getParameter(args[i]);
               }
               else if (args[i].IndexOf("symbol-name#") == 0)
               {
                  symbolDispName = getParameter(args[i]);
                  // ToUpper makes the extension check case-insensitive, so "Pump.aaDisp" becomes
                  // "Pump".
                  if (symbolDispName.ToUpper().EndsWith(".AADISP"))
                  {
                     symbolDispName = symbolDispName.Substring(0, symbolDispName.Length - 7); // .aadisp has 7 characters
                  }
               }
               else if (args[i].IndexOf("screen-name#") == 0)
               {
                  screenName = getParameter(args[i]);
                  if (screenName.ToUpper().EndsWith(".SCA"))
                  {
                     screenName = screenName.Substring(0, screenName.Length - 4); // .sca has 4 characters
                  }
               }
               else if (args[i].IndexOf("help") == 0)
               {
                  // Being a prefix match, "help" or anything starting with it ends the program
                  // here, even if valid options came earlier.
                  show_help();
                  return;
               }
            }

            // Only null counts as missing, so an empty value such as "screen-name#" passes this
            // check.
            if (appPath == null || (screenName == null && symbolDispName == null))
            {
               Console.WriteLine("Error: Invalid number of parameters.");
               show_help();
               return;
            }

            // Indicate that we want to delete the XML file created by the MobileAccess Converter
            MAExporter.MobileAccessConverter.DeleteXMLFile = true;
            // The executable's own folder is the base for the ViewAppFramework path three
            // directories up.
            string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // When both names are supplied, this branch runs and the screen name is ignored.
            if (symbolDispName != null)
            {
               Environment.SetEnvironmentVariable("MAViewAppPath", Path.GetFullPath(Path.Combine(assemblyPath, @"..\..\..\ViewAppFramework")));
               Environment.SetEnvironmentVariable("MAConvertedFilesPath", Path.Combine(appPath, @"web"));
               Environment.SetEnvironmentVariable("MASymbolFilesPath", Path.Combine(appPath, @"web\DisplayFiles"));
               Environment.SetEnvironmentVariable("AppXmlPath", Path.Combine(appPath, @"web\App.xml"));
               // The path is wrapped in double quotes and reused for all six keys; for appPath
               // "c:\app" each key gets "c:\app\web".
               string path = "\"" + Path.Combine(appPath, @"web") + "\"";
               string inTouchConfig = "{ ";
               inTouchConfig += "InTouchSymbolsPath: " + path + ",";
               inTouchConfig += "OutputPath: " + path + ",";
               inTouchConfig += "AppConfigPath: " + path + ",";
               inTouchConfig += "StylesPath: " + path + ",";
               inTouchConfig += "SymbolMetadataPath: " + path + ",";
               inTouchConfig += "AlarmGroupConfigPath: " + path;
               inTouchConfig += " }";
               Environment.SetEnvironmentVariable("InTouchConfig", inTouchConfig);

               MAApp.Initialize();
               // Export the symbol display using the exporter
               bool exportSymbolSuccess = MAExporter.MobileAccessExporter.Export(null, @"hmi!" + symbolDispName, out sca_filename, out sca_filepath, out symbol_filename, out symbol_filepath);
               if (!exportSymbolSuccess)
               {
                  Environment.ExitCode = -1;
               }
               else if (!(File.Exists(sca_filename) && File.Exists(sca_filepath)))
               {
                  // Export reported success, but at least one of the two returned files is not on
                  // disk.
                  Environment.ExitCode = -2;
               }
            }
            else
            {
               Environment.SetEnvironmentVariable("MAViewAppPath", Path.GetFullPath(Path.Combine(assemblyPath, @"..\..\..\ViewAppFramework")));
               Environment.SetEnvironmentVariable("MAConvertedFilesPath", Path.Combine(appPath, @"web"));
               Environment.SetEnvironmentVariable("MASymbolFilesPath", Path.Combine(appPath, @"web\DisplayFiles"));
               Environment.SetEnvironmentVariable("AppXmlPath", Path.Combine(appPath, @"web\App.xml"));
               string path = "\"" + Path.Combine(appPath, @"web") + "\"";
               string inTouchConfig = "{ ";
               inTouchConfig += "InTouchSymbolsPath: " + path + ",";
               inTouchConfig += "OutputPath: " + path + ",";
               inTouchConfig += "AppConfigPath: " + path + ",";
               inTouchConfig += "StylesPath: " + path + ",";
               inTouchConfig += "SymbolMetadataPath: " + path + ",";
               inTouchConfig += "AlarmGroupConfigPath: " + path;
               inTouchConfig += " }";
               Environment.SetEnvironmentVariable("InTouchConfig", inTouchConfig);
               MAApp.Initialize();
               // Export the screen using the exporter
               bool exportScreenSuccess = MAExporter.MobileAccessExporter.Export(null, "hmi!" + screenName, out sca_filename, out sca_filepath, out symbol_filename, out symbol_filepath);
               if (!exportScreenSuccess)
               {
                  Environment.ExitCode = -1;
               }
               else if (!(File.Exists(sca_filename) && File.Exists(sca_filepath)))
               {
                   Environment.ExitCode = -2;
               }
               // This handler is registered only in the screen branch and only after Export
               // returns, so an exception from Export skips it; at process exit it disposes the
               // HostConfiguration instance if one exists.
               AppDomain.CurrentDomain.ProcessExit += (s, e) =>
               {
                  if (ElleLix.Client.HostConfig.HostConfiguration.Instance != null)
                  {
                     ElleLix.Client.HostConfig.HostConfiguration.Instance.Dispose();
                  }
               };
            }
         }
         catch (Exception e)
         {
            // Any exception from parsing, setup or export lands here and is printed in full
            // through its ToString output.
            Console.Out.WriteLine("Error: " + e);
            Environment.ExitCode = -3;
         }
      }

      /// <summary>
      /// Shows the command line help of the exporter
      /// </summary>
      static void show_help()
      {
         Console.WriteLine("The options available for the exporter executable are: ");
         Console.WriteLine("\tapp-path# and screen-name# or symbol-name#");
         Console.WriteLine("\tafter the # character you have to put the parameter value without any space before. ");
         Console.WriteLine("\tExample of a valid call:");
         // The value follows the '#' directly; a space would split it into a separate argument
         // that no prefix matches.
         Console.WriteLine("\t\tScreenExporter app-path#c:\\myapppath screen-name#myscreen");
      }
   }
}
