// Stand-in for a Siemens PLC on the network: on an EXPORT request on TCP port 102 it sends its
// symbol database, read at each request from the symbol file it was set up with.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SiemensPLC
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SiemensPLC <symbol file> [port, 102 by default]");
                return 2;
            }
            string symbolFile = args[0];
            int port = args.Length > 1 ? int.Parse(args[1]) : 102;

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("PLC on 127.0.0.1:{0} serving {1}", port, symbolFile);

            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    string request = new StreamReader(stream, Encoding.ASCII).ReadLine();
                    if (request != "EXPORT")
                        continue;

                    byte[] symbols = File.ReadAllBytes(symbolFile);
                    stream.Write(symbols, 0, symbols.Length);
                    Console.WriteLine("exported {0} bytes", symbols.Length);
                }
            }
        }
    }
}
