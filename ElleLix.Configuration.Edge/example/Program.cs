/*
 * A console host drives SymbolManager over a symbol folder: Initialize, then one of list, export
 * or import, then Terminate whatever happened. list writes the symbol tree as JSON to standard
 * output, export sends the IDs of the tree's "Symbol" elements to a package, and import loads a
 * package into an application folder. Progress goes to the console through a native function
 * pointer made from a delegate. The exit code is 2 for bad arguments, 1 on failure and 0
 * otherwise.
 */
namespace SymbolManagerHostExample
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization.Json;
    using ElleLix.Configuration.Edge;

    /// <summary>
    /// The host's part: SymbolManager over a symbol folder, as the Edge configurator calls it.
    /// </summary>
    public static class Program
    {
        private static void Progress(int iEvent, int iProgress, string status)
        {
            Console.WriteLine("progress {0} {1}% {2}", iEvent, iProgress, status);
        }

        public static int Main(string[] args)
        {
            // For example, "folder export" has only two arguments, so it prints the usage and
            // returns 2.
            if (args.Length < 2 || (args[1] == "export" && args.Length < 3) || (args[1] == "import" && args.Length < 4))
            {
                Console.WriteLine("SymbolManagerHostExample <symbol folder> list | export <package> | import <package> <application folder> [overwrite]");
                return 2;
            }
            SymbolManager manager = SymbolManager.Instance;
            // The host hands SymbolManager a native function pointer; this delegate stays alive until the call returns.
            ProgressCallback callback = Progress;
            IntPtr pointer = Marshal.GetFunctionPointerForDelegate(callback);
            string error;
            bool done = manager.Initialize(args[0], out error);
            SymbolManager.TreeElement tree;
            // A failed GetSymbolList sets done to false, so the later branches, which all test
            // done first, are skipped and the error is printed. An unrecognised command runs no
            // branch and returns 0.
            if (done && args[1] == "list" && (done = manager.GetSymbolList(out tree, out error)))
            {
                using (Stream output = Console.OpenStandardOutput())
                {
                    new DataContractJsonSerializer(typeof(SymbolManager.TreeElement)).WriteObject(output, tree);
                }
                Console.WriteLine();
            }
            else if (done && args[1] == "export" && (done = manager.GetSymbolList(out tree, out error)))
            {
                // Elements of any other Type are left out of the export.
                int[] symbols = Flatten(tree).Where(e => e.Type == "Symbol").Select(e => e.Id).ToArray();
                done = manager.ExportLibrary(args[2], out error, pointer, symbols);
            }
            else if (done && args[1] == "import")
            {
                // Existing content is overwritten only when the fifth argument is exactly
                // "overwrite".
                done = manager.ImportLibrary(args[2], out error, pointer, args.Length > 4 && args[4] == "overwrite", args[3], "These screens use symbols of the library:");
            }
            GC.KeepAlive(callback);
            string terminateError;
            // Terminate's error is not reported, so the exit code reflects only the earlier steps.
            manager.Terminate(out terminateError);
            if (!done)
            {
                Console.WriteLine("Error: " + error);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Yields the element before its children, depth first; Children must not be null.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<SymbolManager.TreeElement> Flatten(SymbolManager.TreeElement element)
        {
            return new[] { element }.Concat(element.Children.SelectMany(Flatten));
        }
    }
}
