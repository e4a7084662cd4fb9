/*
 * Command-line entry point. It parses name#value arguments, runs one CalroRel screen conversion,
 * and prints any conversion error to the console.
 */
using System;


namespace CalroRel
{
    class Program
    {
        
        static void Main(string[] args)
        {
            String app_path = null;
            String screen_name = null;
            bool obfuscate = false;
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            CalroRel converter = null;           
            for (int i = 0; i < args.Length; i++)
            {                
                // Arguments match by prefix; the value is the text between the first and second
                // '#'. For example, "app-path#c:/apppath" gives "c:/apppath". A repeated argument
                // overwrites the earlier one, and unrecognised arguments are ignored.
                if (args[i].IndexOf("app-path#") == 0)
                {
                    app_path = args[i].Split('#')[1];
                }
                else if (args[i].IndexOf("screen-name#") == 0)
                {
                    screen_name = args[i].Split('#')[1];
                }
                else if (args[i].IndexOf("obfuscate#") == 0)
                {
                    // Convert.ToBoolean accepts "true" or "false" in any case. Other text throws a
                    // FormatException here, outside the try block below.
                    obfuscate = Convert.ToBoolean(args[i].Split('#')[1]);
                }
                else if (args[i].IndexOf("help") == 0)
                {
                    // Any argument starting with "help" prints the help text and exits without
                    // converting.
                    show_help();
                    return;
                }
            }
            // Both values are required; the boolean flag defaults to false.
            if (app_path == null || screen_name == null)
            {
                Console.WriteLine("Error: Invalid number of parameters.");
                show_help();
                return;
            }
            try
            {
                converter = new CalroRel();
                converter.ConvertScreen(app_path, screen_name, obfuscate);
                converter = null;

                GC.Collect();
            }
            catch(Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Subscribed at the start of Main; the handler body is empty.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
        }

        static void show_help()
        {
            Console.WriteLine("The options available for the executable are: ");
            Console.WriteLine("\t app-path# and screen-name# ");
            Console.WriteLine("\t after the sharp signal you have to put the parameter value. ");
            Console.WriteLine("\t Example of a valid call:");
            Console.WriteLine("\t \t CalroRel app-path#c:/apppath screen-name#animations");
        }
        
    }
}
