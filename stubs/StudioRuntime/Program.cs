// Stand-in for the product's runtime server, as a program: StudioRuntime.exe <host> <port> <project file>; runs until stopped.
using System;

namespace StudioRuntime
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: StudioRuntime.exe <host> <port> <project file>");
                return 1;
            }
            RuntimeServer server = RuntimeServer.Start(args[2], args[0], int.Parse(args[1]));
            Console.WriteLine("Runtime serving " + args[2] + " on " + args[0] + ":" + server.Port + " until stopped.");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }
    }
}
